/*
 * Fires one bullet per mount point in turn, intervalTime apart, and repeats forever. When
 * bulletPos1 is set, a second bullet with the same rotation spawns at the matching entry.
 */
using UnityEngine;
using System.Collections;

public class PCFlower08 : FlowerAttribute
{
	public Transform[] bulletPos1;
	
	// Use this for initialization
	void Start ()
	{
		Init();
	}
	
	public void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(Flower());
	}
	
	IEnumerator Flower()
	{
		yield return new WaitForSeconds(0f);
		for (int i = 0; i < bulletPos.Length; i++){
			if (enabled){
				Quaternion rot = Quaternion.Euler(0f, bulletPos[i].eulerAngles.y, 0f);
				if (ObjectBuffer.IsPreview()){
					rot = bulletPos[i].rotation;
				}
				ObjectBuffer.InstantiateObject(bullet, bulletPos[i].position, rot);
				// bulletPos1 is indexed with i, so when it is not empty it needs at least as many
				// entries as bulletPos.
				if (bulletPos1.Length > 0){
					ObjectBuffer.InstantiateObject(bullet, bulletPos1[i].position, rot);
				}
			}
			yield return new WaitForSeconds(intervalTime);
		}
		
		StartCoroutine(Flower());
	}
}
