/*
 * Fires enemy bullets point by point with shotTime between points, switching to bullet2 for the
 * next cycle and back to bullet after that. shootTime delays only the first cycle.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 发射双向子弹
/// </summary>
public class Flower05 : FlowerAttribute
{
    public float shotTime;
	// Use this for initialization
	void Start () 
	{
        Init();
        // curBullet must be set before the first cycle spawns anything.
        curBullet = bullet;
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
        for (int i = 0; i < num; i++)
        {
            foreach (Transform tra in bulletPos)
            {
                if (enabled && IsInScreen() && ObjectBuffer.IsShootBullet())
                {
                    if (effects)
                    {
                        Instantiate(effects, tra.position, Quaternion.identity);
                    } 
                    ObjectBuffer.InstantiateObject(curBullet, CountTarget(tra), Quaternion.Euler(0, tra.eulerAngles.y, 0));
                }
                yield return new WaitForSeconds(shotTime);
            }
            yield return new WaitForSeconds(numTime);
        }
        yield return new WaitForSeconds(intervalTime);
        //切换子弹
        if ((curBullet == bullet) && (bullet2 != null))
        {
            curBullet = bullet2;
        }
        else
        {
            curBullet = bullet;
        }
        isShoot = true;
    }
}
