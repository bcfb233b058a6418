/*
 * Flies an enemy bullet along its forward axis and, while 0 to time1 has passed but time2 has not,
 * turns its yaw toward the player, keeping its heading outside that window. Init runs once in
 * Start, and the base OnEnable resets t on every reuse.
 */
using UnityEngine;

public class Bullet04 : BulletAttribute {

	/// <summary>
	/// 拐弯时间
	/// </summary>
    public float time1;
    /// <summary>
    /// 结束拐弯时间
    /// </summary>
    public float time2;
    private bool isHoming = false;
    void Start()
    {
        Init();
    }
    void Update()
    {
        // This Update hides the base one, so the base lifetime timer and near-player check run
        // only through this explicit call.
        base.Update();

        if (PCManager.destroyNpcBullet == true)//战士地震
        {
            DestroyObj();
            return;
        }
        if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
        {
                if (PCManager.Instance.pcState != PCManager.PCSTATE.death)
                {
                    t += Time.deltaTime;
                    // time2 is tested first, so once t passes time2 homing stays off even though t
                    // is also past time1.
                    if (t > time2)
                    {
                        isHoming = false;
                    }
                    else if (t > time1)
                    {
                        isHoming = true;
                    }
                    if (isHoming && PCManager.Instance.pcObj)
                    {
                        Quaternion angle = Quaternion.LookRotation(PCManager.Instance.pcObj.position - thisTrans.position);
                        // The lerp factor is eight times the frame time, about 0.13 per frame at
                        // 60 fps, so the turn eases in; only yaw is kept, so the bullet stays
                        // level.
                        thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation, Quaternion.Euler(0, angle.eulerAngles.y, 0), Time.deltaTime * 8);
                    }
                }
                thisTrans.Translate(Vector3.forward * Time.deltaTime * speed);
        }
    }
}
