/*
 * Fires enemy bullets in a fan: each volley's yaw moves further from the first emit point's yaw,
 * downward from a start offset of num times 5 degrees, or upward when invert is set. Every emit
 * point in a volley shares that yaw.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 电脑根据target为终点射击子弹(形成射击扇形状)
/// </summary>
public class Flower06 : FlowerAttribute
{
    public bool invert = false;
    private float angle;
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
        yield return new WaitForSeconds(shootTime);
        shootTime = 0;
        if (invert)
        {
            // All volleys take their base from bulletPos[0], whatever yaw the other points have.
            angle = bulletPos[0].eulerAngles.y+num*5;
        }
        else
        {
            angle = bulletPos[0].eulerAngles.y-num*5;
        }
        for (int i = 0; i < num; i++)
        {
            if (invert)
            {
                // The step grows by i*5 each volley, so with num 3 the offsets are +15, +10, 0: not
                // symmetric.
                angle -= i * 5;
            }
            else
            {

                // With num 4 the offsets are -20, -15, -5 and +10.
                angle += i * 5;
            }
            foreach (Transform tra in bulletPos)
            {
                if (enabled && IsInScreen() && ObjectBuffer.IsShootBullet())
                {
                    if (effects)
                    {
                        Instantiate(effects, tra.position, Quaternion.identity);
                    } 
                    // The spawn position is each point's CountTarget projection, but the yaw is
                    // the shared fan angle.
                    ObjectBuffer.InstantiateObject(bullet, CountTarget(tra), Quaternion.Euler(0, angle, 0));
                }
            }
            yield return new WaitForSeconds(numTime);
        }
        yield return new WaitForSeconds(intervalTime);
        isShoot = true;
    }
}
