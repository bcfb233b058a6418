/*
 * Moves an enemy bullet forward at a speed that a coroutine steps through speedList, holding each
 * value for the matching timeList entry. Start begins the schedule on first spawn and OnEnable
 * restarts it when a pooled bullet is reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 子弹改变速度
/// </summary>
public class Bullet_ChangeSpeed : BulletAttribute 
{
    /// <summary>
    /// 改变速度的时间段
    /// </summary>
    public List<float> timeList;
    /// <summary>
    /// 改变速度的数组
    /// </summary>
    public List<float> speedList;
    /// <summary>
    /// 当前的速度
    /// </summary>
    private float curSpeed;

	// Use this for initialization
	void Start () 
    {
        Init();
        curSpeed = speed;
        StopAllCoroutines();
        StartCoroutine(changeSpeed());
	}
    public override void OnEnable()
    {
        base.OnEnable();
        // OnEnable runs before Start, so on first spawn thisTrans is still null and Start starts
        // the coroutine instead; this branch handles later reuses.
        if (thisTrans != null)
        {
            curSpeed = speed;
            StopAllCoroutines();
            StartCoroutine(changeSpeed());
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
            // Besides its own speed, every bullet also drifts 6 units per second along world
            // forward.
            thisTrans.Translate(Vector3.forward * 6 * Time.deltaTime, Space.World);
            thisTrans.Translate(Vector3.forward * Time.deltaTime * curSpeed);
        }
	}
    /// <summary>
    /// 根据时间改变速度
    /// </summary>
    /// <returns></returns>
    private IEnumerator changeSpeed() 
    {
        if (timeList == null || speedList == null)
        {
            yield break;
        }
        // For example timeList [1, 2] with speedList [5, 10] gives speed 5 for 1 second, then 10
        // for 2 seconds, and 10 stays after the loop; an index with no speedList entry keeps the
        // previous speed.
        for (int i = 0; i < timeList.Count; i++)
        {
            if (i < speedList.Count)
            {
                curSpeed = speedList[i];
            }
            yield return new WaitForSeconds(timeList[i]);
        }
    }
    
}
