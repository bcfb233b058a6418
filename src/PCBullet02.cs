/*
 * A homing player bullet. On enable it picks an on-screen enemy, stays pinned to stopPos for 0.3
 * s, then flies forward and steers toward that enemy once it has flown for 0.2 s. Each LateUpdate
 * casts a ray from the game camera through the bullet, so a hit is whatever Enemy-layer collider
 * lies behind the bullet on screen. That collider gets ApplyDamage with curDamage and the bullet
 * goes back to ObjectBuffer. OnEnable resets t, target and startMove for each reuse, and OnDisable
 * cancels any pending GoToTarget.
 */
using UnityEngine;
public class PCBullet02 : MonoBehaviour
{
	public int damage;
	public float speed = 35f;
	public GameObject smorkObj;
	public GameObject LockTargetPrefab;
	public GameObject BulletHitParticle;
	private int curDamage;
	private bool startMove;
	private Transform target;
	protected Transform thisTrans;
	private LayerMask layer;
	private GameObject lockTargetObj;
	private RaycastHit hit;
	private float t;
	
	void Start ()
	{
		thisTrans = transform;
		// Mask with only the Enemy layer set, used by both raycasts.
		layer = 1 << LayerMask.NameToLayer ("Enemy");		
		// Damage grows by a tenth per fireAtt point and then drops by 2, with a floor of 1. Damage
		// 10 with fireAtt 5 gives 10 + 0.5 × 10 = 15, then 13. Damage 2 with fireAtt 0 gives 0,
		// which is raised to 1.
		float  extenal = (PCManager.Instance.fireAtt  / 10.0f)  ;
		curDamage =(int)(damage + extenal * damage);
		curDamage -=2;
		if (curDamage <=0)
		{
			curDamage = 1;
		}
	}
	
	void OnEnable ()
	{
		if (ObjectBuffer.IsPreview ())
		{
			if (smorkObj != null)
			{
				smorkObj.SetActive (true);
			}
			StartCoroutine (ObjectBuffer.waitforDestroy (this.gameObject));
		}
		else
		{
			t = 0f;
			target = null; 
			
			if (smorkObj != null)
			{
				smorkObj.SetActive (false);
			}
			startMove = false;
			// getTarget schedules GoToTarget. If it returns early, startMove stays false and
			// LateUpdate keeps the bullet on stopPos or despawns it.
			getTarget ();
		}
	}
	
	void OnDisable ()
	{
		CancelInvoke ("GoToTarget");
	}
	
	void getTarget ()
	{
		if (UIManager.Instance == null || PCManager.Instance.pcObj == null)
		{
			return;
		}   
		int tankCount = UIManager.Instance.npcTanks.childCount;
		Transform [] tankTrans = new Transform[tankCount];
		int tankInCameraCount = 0;
		// Only tanks strictly inside the screen rectangle are kept, packed into the first
		// tankInCameraCount slots of tankTrans.
		for (int i = 0; i < tankCount; i++)
		{
			Vector3 screenPos = UIManager.Instance.gameCamera.WorldToScreenPoint (UIManager.Instance.npcTanks.GetChild (i).position);
			if (screenPos.x > 0 && screenPos.x < Screen.width && screenPos.y > 0 && screenPos.y < Screen.height)
			{
				tankTrans [tankInCameraCount] = UIManager.Instance.npcTanks.GetChild (i);
				tankInCameraCount ++;				
			}
		}
		
		int planeCount = UIManager.Instance.npcPlanes.childCount;
		Transform [] planeTrans = new Transform[planeCount];
		int planeInCameraCount = 0;
		for (int i = 0; i < planeCount; i++)
		{
			Vector3 screenPos = UIManager.Instance.gameCamera.WorldToScreenPoint (UIManager.Instance.npcPlanes.GetChild (i).position);
			if (screenPos.x > 0 && screenPos.x < Screen.width && screenPos.y > 0 && screenPos.y < Screen.height)
			{
				planeTrans [planeInCameraCount] = UIManager.Instance.npcPlanes.GetChild (i);
				planeInCameraCount ++;					
			}
		}
		

		if (PCManager.Instance.pcObj == null)
		{
			return;
		}


		
		// Planes win over tanks, and the choice within a group is random among the visible ones.
		// For a plane, the aim point is its first child, not its root.
		if (planeInCameraCount != 0)
		{
			target = planeTrans[UnityEngine.Random.Range (0, planeInCameraCount)].GetChild (0);
			if (LockTargetPrefab != null)
			{
				// The lock marker is placed 0.3 above the target, turned 90° about x, and given
				// the target so it can follow it.
				lockTargetObj = ObjectBuffer.InstantiateObject (LockTargetPrefab, new Vector3 (target.position.x, target.position.y + 0.3f, target.position.z), Quaternion.Euler (90f, 0, 0));
				lockTargetObj.GetComponent<KV_LockTarget> ().TargetTrans = target;
			}
		}
		else if (tankInCameraCount != 0)
		{
			target = tankTrans [UnityEngine.Random.Range (0, tankInCameraCount)];
			if (LockTargetPrefab != null)
			{
				lockTargetObj = ObjectBuffer.InstantiateObject (LockTargetPrefab, new Vector3 (target.position.x, target.position.y + 0.3f, target.position.z), Quaternion.Euler (90f, 0, 0));
				lockTargetObj.GetComponent<KV_LockTarget> ().TargetTrans = target;
			}
		}
		else if (target == null)
		{
			// With nothing visible, the first boss entry that exists and is on layer 8 is chosen.
			// This branch schedules its own GoToTarget and returns, so the call below is not made
			// twice.
			for (int i =0; i< UIManager.npcBoss.Length; i++)
			{
				if (UIManager.npcBoss[i])
				{
					if (UIManager.npcBoss[i].gameObject.layer == 8)
					{
						target = UIManager.npcBoss[i];
						if (LockTargetPrefab != null)
						{
							lockTargetObj = ObjectBuffer.InstantiateObject (LockTargetPrefab, new Vector3 (target.position.x, target.position.y + 0.3f, target.position.z), Quaternion.Euler (90f, 0, 0));
							lockTargetObj.GetComponent<KV_LockTarget> ().TargetTrans = target;
						}

						Invoke ("GoToTarget", 0.3f);
						return;
					}
				}
			}

		}
		Invoke ("GoToTarget", 0.3f);
		
	}
	
	void GoToTarget ()
	{
		if (smorkObj != null)
		{
			smorkObj.SetActive (true);
		}
		startMove = true;
	}
	void LateUpdate ()
	{
		if (GameRun.GameState == GameRun.GAMESTATE.GameSplash || GameRun.GameState == GameRun.GAMESTATE.GameRun)  
		{
			if (startMove == false)
			{
				// Before launch the bullet is moved onto stopPos every frame. Without a stopPos it
				// is despawned at once.
				if (stopPos)
				{
					thisTrans.position = stopPos.position;
				}
				else
				{
					destroyThis ();
				}
			}
			else
			{
				rayTest ();
				t += Time.deltaTime;
				if (t > 0.2f &&  target != null )
				{
					// A target that leaves layer 8 is dropped. This frame then skips the movement
					// and the lifetime check, and later frames fly level.
					if (target.gameObject.layer != 8)
					{
						target  = null;
						return;
					}
					Ray cameraToTarget = new Ray (UIManager.Instance.gameCameraTrans.position, target.position - UIManager.Instance.gameCameraTrans.position);
					float angle = Vector3.Angle (cameraToTarget.direction, Vector3.down);
					// The aim point is on the camera-to-target line, 40 units below the camera.
					// The distance along the ray is 40 / cos(angle from straight down): at 60°
					// that is 80 along the ray, and 80 × 0.5 = 40 down. Aiming there puts the
					// bullet over the target as seen from the camera.
					Vector3 pos = cameraToTarget.GetPoint (40.0f / Mathf.Cos (angle / 180 * 3.1415926f));
					Quaternion rot = Quaternion.LookRotation (pos - thisTrans.position);
					// A lerp factor of deltaTime × 9 turns the bullet about 15% of the remaining
					// angle per frame at 60 fps, so it curves rather than snaps.
					thisTrans.rotation = Quaternion.Lerp (thisTrans.rotation, rot, Time.deltaTime * 9.0f);
				}
				else if (t > 0.2f && target == null )
				{
					// With no target, pitch and roll are cleared and only the yaw is kept.
					thisTrans.eulerAngles = new Vector3 (0, thisTrans.eulerAngles.y, 0);
				}
				thisTrans.Translate (Vector3.forward * Time.deltaTime * speed);
				// A bullet that hits nothing is despawned after 2 s of flight.
				if (t > 2f)
				{
					destroyThis ();
				}
				
			}
		}
		else if (ObjectBuffer.IsPreview () && gameObject.layer == LayerMask.NameToLayer ("UI"))
		{
			thisTrans.Translate (Vector3.forward * Time.deltaTime * speed / 60f);
			rayTestForPreview ();
		}
	}
	
	void rayTest ()
	{
		Vector3 origin = UIManager.Instance.gameCameraTrans.position;
		Vector3 direction  =  thisTrans.position - UIManager.Instance.gameCameraTrans.position;
		// The ray runs from the camera through the bullet for up to 230 units, on the Enemy layer
		// only. The hit is decided by screen position, not by the bullet's own collider.
		if (Physics.Raycast (origin, direction, out hit, 230, layer))
		{
			UIManager.AddCombo ();
			if (BulletHitParticle != null && UIManager.GameQuality == 1)
			{
				Instantiate (BulletHitParticle, thisTrans.position, Quaternion.identity);
			}
			hit.transform.SendMessage ("ApplyDamage", curDamage);
			destroyThis ();
		}
	}
	
	void rayTestForPreview ()
	{
		// A preview hit uses a 0.1-unit ray along the bullet's facing, and the object is destroyed
		// instead of returned to the pool.
		if (Physics.Raycast (thisTrans.position, thisTrans.forward, out hit, 0.1f, layer))
		{
			Destroy (gameObject);
		}
	}
	
	void destroyThis ()
	{
		ObjectBuffer.DestroyBufferObject (gameObject);
	}
	
	/// <summary>
	/// Anchor that holds the bullet before launch. Nothing in this class sets it.
	/// </summary>
	public  Transform stopPos
	{ get; set; }
}
