/*
 * When quality is above 0, spawns CloudObj every 5 seconds after a 2-second delay. Each cloud sits
 * at CloudHeight, 100 units ahead in z of the Control-tagged object, at an x offset from -15 to
 * 14.
 */
using UnityEngine;

public class KV_PlaneParticle : MonoBehaviour {
	
    public GameObject CloudObj;
	
	private Transform ControlTransform;
	
	private int iRandom;
	
    public float CloudHeight = 40f;
	
	// Use this for initialization
	void Start () {

        if (UIManager.GameQuality > 0)
        {

            ControlTransform = GameObject.FindWithTag("Control").transform;

            InvokeRepeating("CreateCloud", 2, 5);
        }
	}

	void OnDestroy()
	{
		CancelInvoke("CreateCloud");
		
	}
	
    void CreateCloud()
    {

        iRandom = Random.Range(-15, 15);
		if(null!=ControlTransform)
		{
			Object.Instantiate(CloudObj, new Vector3(ControlTransform.position.x + iRandom, CloudHeight, ControlTransform.position.z+100f), Quaternion.identity);
		}

    }
	
}
