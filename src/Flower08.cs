/*
 * Fires one enemy bullet per emit point in order, waiting intervalTime after each, and mirrors
 * each shot from the matching point in bulletPos1 when that array is non-empty. The next cycle
 * starts right after the last wait.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 电脑根据positon为终点射击子弹
/// </summary>
public class Flower08 : FlowerAttribute
{
    public Transform[] bulletPos1;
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
        for (int i=0;i<bulletPos.Length;i++ )
        {
            if (enabled && IsInScreen() && ObjectBuffer.IsShootBullet())
            {
                ObjectBuffer.InstantiateObject(bullet, bulletPos[i].position, Quaternion.Euler(0, bulletPos[i].eulerAngles.y, 0));
                // A non-empty bulletPos1 is indexed like bulletPos, so it needs at least as many
                // entries.
                if (bulletPos1.Length != 0)
                {
                    ObjectBuffer.InstantiateObject(bullet, bulletPos1[i].position, Quaternion.Euler(0, bulletPos1[i].eulerAngles.y, 0));
                }
            }
            yield return new WaitForSeconds(intervalTime);
        }
        isShoot = true;
    }
}
