/*
 * Removes bosses and NPC planes that touch this trigger by destroying the parent of the collider
 * they touched. When an effect prefab is set and GameQuality is 1, it spawns that effect first.
 * CountTarget gives a boss effect its spawn point.
 */
using UnityEngine;

public class TerrainCollision : MonoBehaviour {

	public GameObject destroyParticle;
	public GameObject destroyParticle1;

	private Transform thisTransform;

	private Ray ray;
	private float a;
	private float h = 10; 

	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	public void OnTriggerEnter(Collider other){
		if(other.name == "Boss"){
			// The effect needs both a prefab and quality 1, but the boss's parent is destroyed in
			// every case.
			if(destroyParticle1)
			if(UIManager.GameQuality == 1)
				Instantiate(destroyParticle1, CountTarget(other.transform), Quaternion.identity);
			Destroy(other.gameObject.transform.parent.gameObject );
		}


		else if(other.tag == "NpcPlaneTag"){
			// The NPC effect spawns at the collider's own position rather than at a CountTarget
			// point.
			if(destroyParticle)
			if(UIManager.GameQuality == 1)
				Instantiate(destroyParticle, other.transform.position, Quaternion.identity);
			Destroy(other.transform.parent.gameObject);
		}
	}



	
	// Update is called once per frame
	void Update () {
		thisTransform.position += Vector3.up * 0 ;
	}

	public Vector3 CountTarget( Transform tra  ){
		// Ray from the game camera toward the target.
		ray = new Ray(UIManager.Instance.gameCameraTrans.position, tra.position - UIManager.Instance.gameCameraTrans.position); 
		a = Vector3.Angle(ray.direction, Vector3.down);
		h = 10;
		// Returns the point on the ray that lies h = 10 units below the camera. At 60° from
		// straight down, cos is 0.5, so the distance along the ray is 20. Rays at or above
		// horizontal (90° or more) give an infinite or negative distance.
		return ray.GetPoint( ( h / Mathf.Cos( a / 180 * Mathf.PI ) ) );
	}

}
