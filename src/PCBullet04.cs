/*
 * A non-homing launched bullet. On enable it is held on stopPos for 0.3 s, then it shows its smoke
 * and flies straight along its current facing. Each LateUpdate it raycasts from the camera through
 * its position, damages the first Enemy-layer hit and returns to ObjectBuffer. If it hits nothing
 * it is despawned after 3 s of flight. In preview it moves at a tenth of its speed and is
 * destroyed on contact.
 */
using UnityEngine;
public class PCBullet04 : MonoBehaviour
{
	public int damage;
	public float speed = 35f;
	public GameObject smorkObj;

	public GameObject BulletHitParticle;
	private int curDamage;
	private bool startMove;

	protected Transform thisTrans;
	private LayerMask layer;
	private GameObject lockTargetObj;
	private RaycastHit hit;
	private float t;
	
	void Start ()
	{
		thisTrans = transform;
		layer = 1 << LayerMask.NameToLayer ("Enemy");		
		float  extenal = (PCManager.Instance.fireAtt  / 10.0f)  ;
		// Damage 10 with fireAtt 5 gives 15, minus 2 is 13. The result never drops below 1.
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
			if (smorkObj != null)
			{
				smorkObj.SetActive (false);
			}
			startMove = false;
			// OnDisable cancels this call, so a bullet despawned while waiting does not launch on
			// its next reuse.
			Invoke ("GoToTarget", 0.3f);
		}
	}
	
	void OnDisable ()
	{
		CancelInvoke ("GoToTarget");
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
				// Without a stopPos the bullet is despawned instead of waiting.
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
				if (t > 3f)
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
