/*
 * Fires enemy bullets one emit point at a time, waiting EachTime between points, and gives each
 * bullet the emit point as its stop position. Delay holds only the first cycle after each enable,
 * and type picks which bullet component receives the stop point.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 电脑根据target为终点射击子弹
/// </summary>
public class Flower03 : FlowerAttribute
{
    public float Delay;
    /// <summary>
    /// Wait before the next cycle: Delay after an enable, 0 once a cycle has started.
    /// </summary>
    private float DelayX;
    public float EachTime;
    public int type = 1;

    public void OnEnable()
    {
        base.OnEnable();
        // The base OnEnable stops any running cycle; this arms the start delay for the fresh one.
        DelayX = Delay;
    }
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
            // StartCoroutine runs Flower up to its first yield at once, so the wait has already
            // read DelayX before it is zeroed here.
            DelayX = 0f;

        }
    }
    private IEnumerator Flower()
    {
        yield return new WaitForSeconds(DelayX);
        for (int i = 0; i < num; i++)
        {
            foreach (Transform tra in bulletPos)
            {
                if (enabled && IsInScreen() && ObjectBuffer.IsShootBullet())
                {
                    GameObject shot = ObjectBuffer.InstantiateObject(bullet, tra.position, Quaternion.Euler(0, tra.eulerAngles.y, 0));
					// Type 1 to 4 select the component given stopPos; any other type spawns the
					// bullet without setting it.
					if(type==1)
					{
						shot.GetComponent<PCBullet02>().stopPos=tra;
					}
					else if(type==2)
					{
						shot.GetComponent<Bullet03>().stopPos=tra;
					}
					else if(type==3)
					{
						shot.GetComponent<PCBullet04>().stopPos=tra;
					}
					else if(type==4)
					{
						shot.GetComponent<PCBullet05>().stopPos=tra;
					}
                }
                // This wait runs for every point, even when that point's shot was skipped.
                yield return new WaitForSeconds(EachTime);
            }
            yield return new WaitForSeconds(numTime);
        }

        yield return new WaitForSeconds(intervalTime);
        isShoot = true;
    }
}
