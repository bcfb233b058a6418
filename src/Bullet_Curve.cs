/*
 * Moves an enemy bullet forward while steadily turning it about its up axis, so its path bends
 * into an arc. The starting rotation is recorded in Start and restored on reuse.
 */
using UnityEngine;

public class Bullet_Curve : BulletAttribute 
{
    private Vector3 initAngle;
    public float rotateSpeed = -50;
	// Use this for initialization
	void Start () 
    {
        Init();

        // The arc keeps changing rotation, so the spawn heading is stored here for OnEnable to
        // reset a pooled bullet.
        initAngle = thisTrans.rotation.eulerAngles;
	}
    public override void OnEnable()
    {
        base.OnEnable();
        if (thisTrans != null)
        {
            thisTrans.rotation = Quaternion.Euler(initAngle);
        }
    }
	// Update is called once per frame
	void Update () 
    {
        base.Update();
        if (PCManager.destroyNpcBullet == true)//战士地震
        {
            DestroyObj();
            return;
        }
        if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
        {
            thisTrans.Translate(Vector3.forward * 6 * Time.deltaTime, Space.World);
            thisTrans.Translate(Vector3.forward * Time.deltaTime * speed);
            // With the default rotateSpeed of -50 the bullet turns 50 degrees per second.
            thisTrans.Rotate(thisTrans.up * Time.deltaTime * rotateSpeed, Space.World);
        }
	}
}
