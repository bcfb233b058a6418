/*
 * Moves a cloud CloudSpeed units toward negative z each frame while keeping x and y, and destroys
 * it DestroyTime seconds after Start launches DestroyCloud.
 */
using UnityEngine;
using System.Collections;

public class KV_CloudMove : MonoBehaviour {
	

    public float CloudSpeed = 0.6f;
    public float DestroyTime = 5.0f;
	
	private Transform thisTransform;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		SendMessage("DestroyCloud");
	}
	
	// Update is called once per frame
	void Update () {
		
		thisTransform.position = new Vector3(transform.position.x,thisTransform.position.y,thisTransform.transform.position.z-CloudSpeed);
	}
	

    public IEnumerator DestroyCloud()
    {
        yield return new WaitForSeconds(DestroyTime);

        Destroy(this.gameObject);
    }
}
