/*
 * Fires a full ring of enemy bullets from the first emit point in each volley, repeating num
 * volleys with numTime between them and intervalTime before the next cycle. shootTime delays only
 * the first cycle.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 电脑云呼射击，将360度分为18份全方面发射
/// </summary>
public class Flower07 : FlowerAttribute
{
    // Use this for initialization
    void Start()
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
        for (int i = 0; i < num; i++)
        {
            // 360 / 20 is 18 integer steps, giving yaws 0, 20, up to 340 degrees.
            for (int j = 0; j < 360 / 20; j++)
            {
                if (enabled && IsInScreen() && ObjectBuffer.IsShootBullet())
                {
                    if (effects)
                    {
                        Instantiate(effects, bulletPos[0].position, Quaternion.identity);
                    } 
                    // The yaws are absolute world angles, so the ring ignores the emitter's
                    // rotation.
                    ObjectBuffer.InstantiateObject(bullet, CountTarget(bulletPos[0]), Quaternion.Euler(0, j * 20, 0));
                }
            }
            yield return new WaitForSeconds(numTime);
        }
        yield return new WaitForSeconds(intervalTime);
        isShoot = true;
    }
}
