/*
 * Fires num volleys with one bullet per bulletPos each, then waits intervalTime and starts over
 * with no first delay. The first cycle after enabling waits Delay. A spawned bullet with a
 * PCBullet02, Bullet03, PCBullet04 or PCBullet05 component is given its mount point as stopPos.
 */
using UnityEngine;
using System.Collections;

public class PCFlower03 : FlowerAttribute
{
	public float Delay = 0;
	/// <summary>
	/// Static, so all instances share it. Each coroutine reads it at its first yield, right after
	/// OnEnable or after the reset below.
	/// </summary>
	private static float DelayX = 0;
	public float EachTime = 0;
	
	public int type = 1;//用于区分攻击方式
	
	public void OnEnable()
	{
		DelayX = Delay;
		StopAllCoroutines();
		StartCoroutine(Flower());
	}
	
	// Use this for initialization
	void Start ()
	{
		Init();
	}
	
	IEnumerator Flower()
	{
		yield return new WaitForSeconds(DelayX);
		
		for (int k = 0; k < num; k++){
			for (int i = 0; i < bulletPos.Length; i++){
				if (enabled){
					Quaternion rot = Quaternion.Euler(0f, bulletPos[i].eulerAngles.y, 0f);
					if (ObjectBuffer.IsPreview()){
						rot = bulletPos[i].rotation;
					}
					
					GameObject bulletObj = ObjectBuffer.InstantiateObject(bullet, bulletPos[i].position, rot);
					
					PCBullet02 p = bulletObj.GetComponent<PCBullet02>();
					if (p != null){
						p.stopPos = bulletPos[i];
					}
					
					Bullet03 p3 = bulletObj.GetComponent<Bullet03>();
					if (p3 != null){
						p3.stopPos = bulletPos[i];
					}
					
					PCBullet04 p4 = bulletObj.GetComponent<PCBullet04>();
					if (p4 != null){
						p4.stopPos = bulletPos[i];
					}
					
					PCBullet05 p5 = bulletObj.GetComponent<PCBullet05>();
					if (p5 != null){
						p5.stopPos = bulletPos[i];
					}
				}
				// An optional gap between mount points. Two points with EachTime 0.1 and numTime
				// 0.5 make each volley last 0.7 s.
				if (EachTime > 0){
					yield return new WaitForSeconds(EachTime);
				}
			}
			yield return new WaitForSeconds(numTime);
		}
		yield return new WaitForSeconds(intervalTime);
		DelayX = 0;
		StartCoroutine(Flower());
	}
}
