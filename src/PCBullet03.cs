/*
 * A splitting bullet. It flies straight, and either after splitTime seconds or on its first hit it
 * replaces itself with splitCount copies of the bullet prefab, fanned out in yaw, then returns to
 * ObjectBuffer. Hit detection and damage scaling match the other player bullets.
 */
using UnityEngine;

public class PCBullet03 : MonoBehaviour
{
	public GameObject bullet;
	public float speed;
	public float splitTime = -1;
	public int splitCount = 3;
	public float splitAngles = 30;
	public int damage;
	private int curDamage;
	
	private Transform thisTrans;
	
	private RaycastHit hit;
	private LayerMask layer;
	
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
			StartCoroutine (ObjectBuffer.waitforDestroy (this.gameObject));
		}
		else
		{
			if (splitTime < 0)
			{
				// A negative splitTime is replaced by a value in [0, 1) taken from Time.time. At
				// Time.time 12.34 this is 123.4 % 10 = 3.4, giving 0.34 s. The value is stored, so
				// later enables of this instance reuse it.
				splitTime = (Time.time * 10.0f % 10f /10.0f);
			}
			
			Invoke ("Split", splitTime);
		}
	}
	
	void OnDisable ()
	{
		CancelInvoke ("Split");
	}
	void Update ()
	{
		if (GameRun.GameState == GameRun.GAMESTATE.GameSplash || GameRun.GameState == GameRun.GAMESTATE.GameRun)  
		{
			thisTrans.Translate (Vector3.forward * Time.deltaTime * speed);
			rayTest ();
		}
		else if (ObjectBuffer.IsPreview () && gameObject.layer == LayerMask.NameToLayer ("UI"))
		{
			thisTrans.Translate (Vector3.forward * Time.deltaTime * speed / 60);
			rayTestForPreview ();
		}
	}
	
	void rayTest ()
	{
		Vector3 origin = UIManager.Instance.gameCameraTrans.position;
		Vector3 direction  =  thisTrans.position - UIManager.Instance.gameCameraTrans.position;
		if (Physics.Raycast (origin, direction, out hit, 230, layer))
		{
			// On a hit the bullet splits before the damage is sent, so the copies start from the
			// hit position.
			Split ();
			UIManager.AddCombo ();
			hit.transform.SendMessage ("ApplyDamage", curDamage);
		}
	}
	
	void rayTestForPreview ()
	{
		if (Physics.Raycast (thisTrans.position, thisTrans.forward, out hit, 0.1f, layer))
		{
			Destroy (gameObject);
		}
		
	}
	
	void Split ()
	{
		if (splitCount <= 0)
		{
			ObjectBuffer.DestroyBufferObject (gameObject);
		}
		else
		{
			// The fan is centred on the current yaw. splitCount 3 with splitAngles 30 gives
			// offsets of -30, 0 and 30 degrees, and a count of 1 gives 0.
			float minEuler = -1 * (splitCount - 1) * splitAngles / 2;
			
			for (int i = 0; i < splitCount; i ++)
			{
				float yawOffset = minEuler + i * splitAngles;
				ObjectBuffer.InstantiateObject (bullet, thisTrans.position, Quaternion.Euler (0, thisTrans.eulerAngles.y + yawOffset, 0));
			}
			ObjectBuffer.DestroyBufferObject (gameObject);
		}
		
	}
}
