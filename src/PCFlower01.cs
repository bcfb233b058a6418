using UnityEngine;
using System.Collections;

/// <summary>
/// Fires num volleys from every spawn point, numTime apart, then waits the current plane's fire
/// rate and repeats for as long as the object is active.
/// </summary>
public class PCFlower01 : FlowerAttribute
{
	private PC curPc;
	private int curLevel;
	// Use this for initialization
	void Start ()
	{
		Init();
		curPc = PCManager.Instance.pcList[PCManager.Instance.currentPC];
	}
	
	public void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(Flower());
	}
	
	IEnumerator Flower()
	{
		yield return new WaitForSeconds(0f);
		while (true){
			for (int k = 0; k < num; k++){
				for (int i = 0; i < bulletPos.Length; i++){
					if (enabled){
						Quaternion rot = Quaternion.Euler(0f, bulletPos[i].eulerAngles.y, 0f);
						if (ObjectBuffer.IsPreview()){
							rot = bulletPos[i].rotation;
						}
						ObjectBuffer.InstantiateObject(bullet, bulletPos[i].position, rot);
					}
				}
				yield return new WaitForSeconds(numTime);
			}
			
			// The rate of the plane's current level, read each round so an upgrade shows at once.
			curLevel = curPc.pcLevel - 1;
			float fireRate = curPc.fireRates[curLevel];
			yield return new WaitForSeconds(fireRate);
		}
	}
}
