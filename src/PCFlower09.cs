/*
 * After an initial Delay, fires one bullet per mount point numTime apart, with an optional effect
 * spawned at each point. It then waits intervalTime and repeats with no delay. Outside preview,
 * only the mount's yaw is used.
 */
using UnityEngine;
using System.Collections;

public class PCFlower09 : FlowerAttribute
{
	public float Delay = 0;
	private float DelayX = 0;
	// Use this for initialization
	void Start ()
	{
		Init();
		curBullet = bullet;
	}
	
	public void OnEnable()
	{
		DelayX = Delay;
		StopAllCoroutines();
		StartCoroutine(Flower());
	}
	
	IEnumerator Flower()
	{
		yield return new WaitForSeconds(DelayX);

		for (int i = 0; i < bulletPos.Length; i++){
			if (enabled){
				if (effects){
					// Effects are plain instances, not taken from ObjectBuffer.
					Instantiate(effects, bulletPos[i].position, Quaternion.identity);
				}
				
				Quaternion rot = Quaternion.Euler(0f, bulletPos[i].eulerAngles.y, 0f);
				if (ObjectBuffer.IsPreview()){
					rot = bulletPos[i].rotation;
				}
				
				ObjectBuffer.InstantiateObject(bullet, bulletPos[i].position, rot);
			}
			yield return new WaitForSeconds(numTime);
		}
		yield return new WaitForSeconds(intervalTime);
		DelayX = 0;
		StartCoroutine(Flower());
	}
}
