/*
 * A straight bullet whose speed follows a schedule: changeSpeed walks timeList and speedList in
 * step, and Update moves the bullet by curSpeed. A hit from the camera-ray test returns it to
 * ObjectBuffer. A check once per second despawns it after it leaves the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PCBullet_ChangeSpeed : MonoBehaviour
{
	public GameObject bulletHitParticle;
	public float speed;
	public int damage;
	private int curDamage;
	
	protected Transform _transform;
	private float curSpeed;
	
	private Vector3  pos;
	private RaycastHit hit;
	private LayerMask layer;
	private float HitY;
	private float iHitScale;

	public List<float> timeList;
	public List<float> speedList;

	void Start ()
	{
		
		_transform = gameObject.transform;
		
		layer = 1 << LayerMask.NameToLayer ("Enemy");
		// Damage grows by a fifth per fireAtt point above 1. Damage 10 with fireAtt 6 gives 10 + 1
		// × 10 = 20, minus 2 is 18, and it never drops below 1.
		float  extenal = (PCManager.Instance.fireAtt  - 1) / 5.0f ;
		curDamage =(int)(damage + extenal * damage);
		curDamage -=2;
		if (curDamage <=0)
		{
			curDamage = 1;
		}
		
		curSpeed = speed;
		StopCoroutine ("changeSpeed");
		StartCoroutine ("changeSpeed");
	}
	
	void OnEnable ()
	{	if (_transform != null)
		{
			curSpeed = speed;
			StopAllCoroutines ();
			StartCoroutine (changeSpeed ());
		
		}
		if (ObjectBuffer.IsPreview ())
		{
			StartCoroutine (ObjectBuffer.waitforDestroy (this.gameObject));
		}
		else
		{
			// Off-screen checks begin 1 s after enable and repeat every second.
			InvokeRepeating ("OutScreen", 1.0f, 1f);
		}
	}
	
	void OnDisable ()
	{
		CancelInvoke ("OutScreen");
	}
	
	void OutScreen ()
	{
		pos = UIManager.Instance.gameCamera.WorldToScreenPoint (_transform.position);
		if (pos.y >= Screen.height || pos.y < 0 || pos.x < 0 || pos.x > Screen.width)
		{
			ObjectBuffer.DestroyBufferObject (gameObject);
		}
	}
	void Update ()
	{
		if (GameRun.GameState == GameRun.GAMESTATE.GameSplash || GameRun.GameState == GameRun.GAMESTATE.GameRun)  
		{
			_transform.Translate (Vector3.forward * Time.deltaTime * curSpeed);
			rayTest ();
		}
		else if (ObjectBuffer.IsPreview () && gameObject.layer == LayerMask.NameToLayer ("UI"))
		{
			_transform.Translate (Vector3.forward * Time.deltaTime * curSpeed / 60.0f);
			rayTestForPreview ();
		}
		
	}
	
	IEnumerator changeSpeed ()
	{
		if (timeList == null || speedList == null)
		{
			yield break;
		}
		
		// Each step sets the speed, then holds it for that step's time. Times {0.2, 0.5} with
		// speeds {10, 40} give 10 for 0.2 s, then 40, which stays after the list ends. Extra times
		// without a matching speed just extend the previous speed.
		for (int i = 0; i < timeList.Count; i ++)
		{
			if (i < speedList.Count)
			{
				curSpeed = speedList [i];
			}
			yield return new WaitForSeconds (timeList [i]);
		}
	}
	
	void rayTest ()
	{
		Vector3 origin = UIManager.Instance.gameCameraTrans.position;
		Vector3 direction  =  _transform.position - UIManager.Instance.gameCameraTrans.position;
		
		if (Physics.Raycast (origin, direction, out hit, 230, layer))
		{
			UIManager.AddCombo ();
			if (PCManager.Instance.fireLevel < 5)
			{
				SoundManager.mInstance.PlayBulletAudio ();
			}
			if (UIManager.GameQuality == 1 && bulletHitParticle != null)
			{
				Instantiate (bulletHitParticle, _transform.position, Quaternion.identity);
			}
			hit.transform.SendMessage ("ApplyDamage", curDamage);
			ObjectBuffer.DestroyBufferObject (gameObject);
		}
	}
	void rayTestForPreview ()
	{
		if (Physics.Raycast (transform.position, transform.forward, out hit, 0.1f, layer))
		{
			Destroy (gameObject);
		}
	}
}
