/*
 * Keeps this pooled marker 0.3 units above TargetTrans. It returns the marker to ObjectBuffer 1.8
 * seconds after each enable, or as soon as the target is gone.
 */
using UnityEngine;
using System.Collections;

public class KV_LockTarget : MonoBehaviour {
	
	public Transform TargetTrans;
	private Transform ThisTrans;
	private bool isLock = false;
	
	// Use this for initialization
	void OnEnable()
	{
		ThisTrans = transform;
		isLock = true;
        StartCoroutine(EndLockTarget());
		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(TargetTrans!=null)
		{
			ThisTrans.position = new Vector3(TargetTrans.position.x,TargetTrans.position.y+0.3f,TargetTrans.position.z);
		}
		else
		{
			// isLock makes the target-lost release run only once per enable.
			if(isLock)
			{
				isLock = false;
                ObjectBuffer.DestroyBufferObject(gameObject);
			}
		}
	}
	
	IEnumerator EndLockTarget()
	{
	    yield return new WaitForSeconds(1.8f);
		
        ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
