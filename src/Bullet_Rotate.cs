/*
 * Moves an enemy bullet forward while a coroutine adds yaw turns at set times and Update eases the
 * rotation toward the latest target yaw. Start records the spawn rotation and starts the schedule,
 * and OnEnable restores both when a pooled bullet is reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 子弹改变方向
/// </summary>
public class Bullet_Rotate : BulletAttribute 
{
    /// <summary>
    /// 改变方向的时间段
    /// </summary>
    public List<float> timeList;
    /// <summary>
    /// 改变方向的角度数组
    /// </summary>
    public List<float> rotationList;
    private float angle;
    public float rotateSpeed = 10;
    private Vector3 initAngle;
    // Use this for initialization
	void Start () 
    {
        Init();
        initAngle = thisTrans.rotation.eulerAngles;
        angle = thisTrans.rotation.eulerAngles.y;
        StopAllCoroutines();
        StartCoroutine(changeRotation());
	}
    public override void OnEnable()
    {
        base.OnEnable();
        if (thisTrans != null)
        {
            // The rotation is reset before angle is read, so the target yaw starts from the spawn
            // heading and not from the last flight.
            thisTrans.rotation = Quaternion.Euler(initAngle);
            angle = thisTrans.rotation.eulerAngles.y;
            StopAllCoroutines();
            StartCoroutine(changeRotation());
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
            // The ease rate is rotateSpeed times frame time, 10 giving about 0.17 of the remaining
            // turn per frame at 60 fps.
            thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation, Quaternion.Euler(0, angle, 0), Time.deltaTime * rotateSpeed);
        }
	}

    /// <summary>
    /// 根据时间改变方向
    /// </summary>
    /// <returns></returns>
    private IEnumerator changeRotation()
    {
        if (timeList == null || rotationList == null)
        {
            yield break;
        }
        // Only indices present in both lists wait and turn; extra timeList entries pass with no
        // wait.
        for (int i = 0; i < timeList.Count; i++)
        {
            if (i < rotationList.Count)
            {
                yield return new WaitForSeconds(timeList[i]);
                // Each turn adds to the current actual yaw, not the previous target, so with [90,
                // -90] a turn still in progress when the second step fires ends short of the spawn
                // heading.
                angle = thisTrans.rotation.eulerAngles.y + rotationList[i];
            }
        }
    }

}
