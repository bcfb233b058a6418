/*
 * Fires one enemy bullet from each emit point in turn, numTime apart, then waits intervalTime
 * before re-arming. Delay holds only the first cycle after each enable.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 延时后依次从各发射点发射子弹
/// </summary>
public class Flower09 : FlowerAttribute
{
    public float Delay;
    /// <summary>
    /// Wait before the next cycle: Delay after an enable, 0 once a cycle has started.
    /// </summary>
    private float DelayX;
	// Use this for initialization
	void Start () 
    {
        Init();
        curBullet = bullet;
	}

    public void OnEnable()
    {
        base.OnEnable();
        DelayX = Delay;
    }

    public void Update()
    {
        if (isShoot)
        {
            isShoot = false;
            //播放发射子弹延时效果
            StartCoroutine(Flower());
            // StartCoroutine runs Flower up to its first yield at once, so the wait has already
            // taken DelayX; zeroing it makes later cycles start without delay.
            DelayX = 0f;
        }
    }
    private IEnumerator Flower()
    {
        yield return new WaitForSeconds(DelayX);

        foreach (Transform tra in bulletPos)
        {
            if (enabled && IsInScreen() && ObjectBuffer.IsShootBullet())
            {
                if (effects)
                {

                    Instantiate(effects, tra.position, Quaternion.identity);

                }
                // Bullets spawn at the raw point position, not at a CountTarget projection.
                ObjectBuffer.InstantiateObject(bullet, tra.position, Quaternion.Euler(0, tra.eulerAngles.y, 0));
            }
            yield return new WaitForSeconds(numTime);
        }
            // The wait also runs when no point fired.
            yield return new WaitForSeconds(intervalTime);
     
        isShoot = true;
    }
}
