/*
 * Fires enemy bullets in cycles like the basic emitter, but each bullet spawns at the emit point
 * projected by CountTarget and a spawn effect may be shown. shootTime delays only the first cycle.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 电脑根据target为终点射击子弹
/// </summary>
public class Flower02 : FlowerAttribute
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
        yield return new WaitForSeconds(shootTime);
        // Clearing shootTime makes every later cycle start at once; a reused component keeps the
        // zero.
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
                    // CountTarget places the bullet on the camera ray through the point, at the
                    // distance where its drop below the camera equals UIManager.h.
                    ObjectBuffer.InstantiateObject(bullet,CountTarget(tra),Quaternion.Euler(0,tra.eulerAngles.y,0));
                }
            }
            yield return new WaitForSeconds(numTime);
        }
        yield return new WaitForSeconds(intervalTime);
        isShoot = true;
    }
}
