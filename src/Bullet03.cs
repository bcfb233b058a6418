using UnityEngine;

/// <summary>
/// Enemy bullet held at stopPos (the muzzle that fired it) for 0.3 s, then flying straight on.
/// </summary>
public class Bullet03 : BulletAttribute
{
    void Start()
    {
        Init();
    }

    void LateUpdate()
    {
        if (PCManager.destroyNpcBullet == true)//战士地震
        {
            DestroyObj();
            return;
        }
        if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
        {
            t += Time.deltaTime;
            if (t < 0.3f)
            {
                // As in the PCBullet02/04/05 family, a bullet without a muzzle goes back to the pool.
                if (stopPos)
                {
                    thisTrans.position = stopPos.position;
                }
                else
                {
                    DestroyObj();
                }
            }
            else
            {
                thisTrans.Translate(Vector3.forward * Time.deltaTime * speed);
            }
        }
    }

    public Transform stopPos
    { get; set; }
}
