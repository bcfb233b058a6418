/*
 * Fires enemy bullets aimed at the player, working out the direction separately for each shot from
 * its projected spawn point. Volleys, numTime, intervalTime and the first-cycle shootTime delay
 * work as in the other emitters.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 电脑追踪射击
/// </summary>
public class Flower10 : FlowerAttribute
{
    private Quaternion angle;
    private Vector3 pos;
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
                    // The aim is measured from the CountTarget spawn point, not the raw emit
                    // point, so the bullet heads straight at the player from where it appears.
                    pos = CountTarget(tra);
                    if ((PCManager.Instance != null) && PCManager.Instance.pcObj)
                    {
                        // The full LookRotation is kept, pitch included, unlike the yaw-only aims
                        // of the other emitters.
                        angle = Quaternion.LookRotation(PCManager.Instance.pcObj.position - pos);
                    }
                    if (Control.IsTest)
                    {
                        Transform testPc = Control.Instance.transform.FindChild("PC");
                        if (testPc != null)
                        {
                            // In test mode a child named PC of Control overrides the player.
                            angle = Quaternion.LookRotation(testPc.position - pos);
                        }
                    }
                    // With no player and no test target, angle keeps its value from an earlier
                    // shot.
                    ObjectBuffer.InstantiateObject(bullet, pos, angle);
                }
            }
            yield return new WaitForSeconds(numTime);
        }
        yield return new WaitForSeconds(intervalTime);
        isShoot = true;
    }
}
