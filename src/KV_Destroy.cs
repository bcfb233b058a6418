using UnityEngine;
using System.Collections;

public class KV_Destroy : MonoBehaviour {
	

    public float DestroyTime;
	
	// Use this for initialization
	void Start () {
		// A DestroyTime of 0 still waits one frame before destroying.
		StartCoroutine(DestroyThis());
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    IEnumerator DestroyThis()
    {
		 yield return new WaitForSeconds(DestroyTime);

        Destroy(this.gameObject);
    }
	

}
