/*
 * Fires enemy bullets in cycles from each emit point at its own position and yaw, repeating num
 * volleys with numTime between them. intervalTime then passes before isShoot re-arms Update to
 * start the next cycle.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 电脑根据positon为终点射击子弹
/// </summary>
public class Flower01 : FlowerAttribute
{
	// Use this for initialization
	void Start () 
    {
        Init();
	}
    public void Update()
    {
        if (isShoot)
        {
            isShoot = false;
            //播放发射子弹延时效果
            StartCoroutine(Flower());
        }
    }
    private IEnumerator Flower()
    {
        yield return new WaitForSeconds(0);
        for (int i = 0; i < num; i++)
        {
            foreach(Transform tra in bulletPos)
            {
                // The check is repeated per shot, so a point whose shot is skipped because the
                // emitter is off-screen or disabled is not retried in that volley.
                if (enabled && IsInScreen() && ObjectBuffer.IsShootBullet())
                {
                    ObjectBuffer.InstantiateObject(bullet, tra.position, Quaternion.Euler(0, tra.eulerAngles.y, 0));
                }
            }
            yield return new WaitForSeconds(numTime);
        }
        yield return new WaitForSeconds(intervalTime);
        isShoot = true;
    }
}
