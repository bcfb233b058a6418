/*
 * A fast, short-lived aimed shot. On enable it chooses a visible plane, else a visible tank, else
 * a layer-8 boss. GoToTarget then turns it once toward a point above that target, and it flies
 * straight at 280 units per second by default. It lives only 0.3 s of flight, about 84 units at
 * the default speed. Hits use the camera-through-bullet ray, with an optional particle and a
 * bullet sound below fire level 5.
 */
using UnityEngine;
public class PCBullet05 : MonoBehaviour
{
	public int damage;
	public float speed = 280f;
	public GameObject smorkObj;
	public GameObject LockTargetPrefab;
	public GameObject BulletHitParticle;
	private int curDamage;
	private bool startMove;
	private Transform target;
	protected Transform thisTrans;
	private LayerMask layer;
	private GameObject lockTargetObj;
	private float t;
	
	
	private RaycastHit hit;

	void Start ()
	{
		thisTrans = transform;
		layer = 1 << LayerMask.NameToLayer ("Enemy");	
		float  extenal = (PCManager.Instance.fireAtt / 10.0f)  ;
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
			GetTarget ();
		}
	}
	
	void OnDisable ()
	{
		CancelInvoke ("GoToTarget");
	}
	
	void GetTarget ()
	{
	
		// If UIManager or the player object is missing, GoToTarget is never scheduled. startMove
		// then stays false, and LateUpdate pins or despawns the bullet.
		if (UIManager.Instance == null || PCManager.Instance.pcObj == null)
		{
			return;
		}   
		int tankCount = UIManager.Instance.npcTanks.childCount;
		Transform [] tankTrans = new Transform[tankCount];
		int tankInCameraCount = 0;
		for (int i = 0; i < tankCount; i++)
		{
			Vector3 screenPos = UIManager.Instance.gameCamera.WorldToScreenPoint (UIManager.Instance.npcTanks.GetChild (i).position);
			// The on-screen test keeps a 0.1-pixel margin inside each screen edge.
			if (screenPos.x > 0.1f && screenPos.x < Screen.width - 0.1f && screenPos.y > 0.1f && screenPos.y < Screen.height - 0.1f)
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
		
			if (screenPos.x > 0.1f && screenPos.x < Screen.width - 0.1f && screenPos.y > 0.1f && screenPos.y < Screen.height - 0.1f)
			{
				planeTrans [planeInCameraCount] = UIManager.Instance.npcPlanes.GetChild (i);
				planeInCameraCount ++;					
			}
		}

		if (PCManager.Instance.pcObj == null)
		{
			return;
		}

		
		if (planeInCameraCount != 0)
		{
			// Planes win over tanks, and a plane is aimed at through its first child.
			target = planeTrans[UnityEngine.Random.Range (0, planeInCameraCount)].GetChild (0);

		}
		else if (tankInCameraCount != 0)
		{
			target = tankTrans [UnityEngine.Random.Range (0, tankInCameraCount)];

		}
		else if (target == null)
		{
			// Picks the first boss that exists and is on layer 8. GoToTarget is scheduled here and
			// the method returns.
			for (int i =0; i< UIManager.npcBoss.Length; i++)
			{
				if (UIManager.npcBoss[i])
				{
					if (UIManager.npcBoss[i].gameObject.layer == 8)
					{
						target = UIManager.npcBoss[i];
						Invoke ("GoToTarget", 0f);
						return;
					}
				}
			}
		}

		Invoke ("GoToTarget", 0f);
		
	}
	
	void GoToTarget ()
	{
		
		if (smorkObj != null)
		{
			smorkObj.SetActive (true);
		}
		// startMove is set before the target check, so the bullet launches even if the target is
		// dropped below.
		startMove = true;
		
		if (target != null )
		{	
			// A target no longer on layer 8 is cleared, and the bullet keeps its current rotation.
			if (target.gameObject.layer != 8)
			{
				target  = null;
				return;
			}
			
			Ray cameraToTarget = new Ray(UIManager.Instance.gameCameraTrans.position,target.position - UIManager.Instance.gameCameraTrans.position );
			float angle = Vector3.Angle (cameraToTarget.direction , Vector3.down);
			Vector3 pos = cameraToTarget.GetPoint (40.0f / Mathf.Cos (angle / 180 * 3.1415926f));
			
			Quaternion rot = Quaternion.LookRotation (pos - thisTrans.position);
			// The turn is applied once, here; LateUpdate never steers again.
			thisTrans.rotation = rot;
			
		}
		else
		{
			// With no target the bullet flies level along its current yaw.
			thisTrans.eulerAngles = new Vector3(0,thisTrans.eulerAngles.y,0);
		}
	}
	void LateUpdate ()
	{
		if (GameRun.GameState == GameRun.GAMESTATE.GameSplash || GameRun.GameState == GameRun.GAMESTATE.GameRun)  
		{
			if (startMove == false)
			{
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
				
				thisTrans.Translate (Vector3.forward * Time.deltaTime * speed);
				// The lifetime is 0.3 s after launch.
				if (t > 0.3f)
				{
					destroyThis ();
				}
				
			}
		}
		else if (ObjectBuffer.IsPreview () && gameObject.layer == LayerMask.NameToLayer ("UI"))
		{
			thisTrans.Translate (Vector3.forward * Time.deltaTime * speed / 10f);
			rayTestForPreview ();
		}
	}
	
	void rayTest ()
	{
		Vector3 origin = UIManager.Instance.gameCameraTrans.position;
		Vector3 direction  =  thisTrans.position - UIManager.Instance.gameCameraTrans.position;
		if (Physics.Raycast (origin, direction, out hit, 230, layer))
		{
			UIManager.AddCombo ();
			if (BulletHitParticle != null && UIManager.GameQuality == 1)
			{
				Instantiate (BulletHitParticle, thisTrans.position, Quaternion.identity);
			}
			// The hit sound plays only while fireLevel is below 5.
			if (PCManager.Instance.fireLevel < 5)
			{
				SoundManager.mInstance.PlayBulletAudio ();
			}
			hit.transform.SendMessage ("ApplyDamage", curDamage);
			destroyThis ();
		}
	}
	
	void rayTestForPreview ()
	{
		if (Physics.Raycast (thisTrans.position, thisTrans.forward, out hit, 0.1f, layer))
		{
			Destroy (gameObject);
		}
	}
	
	void destroyThis ()
	{
		ObjectBuffer.DestroyBufferObject (gameObject);
	}
	
	public  Transform stopPos
	{ get; set; }
}
