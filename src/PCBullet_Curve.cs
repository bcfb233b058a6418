/*
 * A bullet that flies forward while turning about its own up axis at rotateSpeed degrees per
 * second, so its path is an arc. Hits use the camera-ray test and return it to ObjectBuffer. A
 * check once per second despawns it off screen.
 */
using UnityEngine;

public class PCBullet_Curve : MonoBehaviour
{
	public GameObject bulletHitParticle;
	public float speed;
	public int damage;
	public float rotateSpeed = -50;
	private int curDamage;
	
	protected Transform _transform;
	
	private Vector3 initAngle;
	private Vector3  pos;
	private RaycastHit hit;
	private LayerMask layer;
	private float HitY;
	private float iHitScale;

	void Start ()
	{
		
		_transform = gameObject.transform;
		
		layer = 1 << LayerMask.NameToLayer ("Enemy");
		
		// fireAtt 1 adds nothing, so damage 5 becomes 5 - 2 = 3.
		float  extenal = (PCManager.Instance.fireAtt  - 1) / 5.0f ;
		curDamage =(int)(damage + extenal * damage);
		curDamage -=2;
		if (curDamage <=0)
		{
			curDamage = 1;
		}
		// The spawn rotation is saved so that each reuse restarts the arc from the same heading.
		initAngle = _transform.rotation.eulerAngles;
	}
	
	void OnEnable ()
	{
		// On the first enable Start has not run yet and _transform is null, so no rotation reset
		// is needed.
		if (_transform != null)
		{
			_transform.rotation = Quaternion.Euler (initAngle);
		}
		if (ObjectBuffer.IsPreview ())
		{
			StartCoroutine (ObjectBuffer.waitforDestroy (this.gameObject));
		}
		else
		{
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
			_transform.Translate (Vector3.forward * Time.deltaTime * speed);
			// Constant speed with constant turning traces a circle of radius speed divided by turn
			// rate in radians. Speed 20 at 50°/s (0.873 rad/s) gives about 22.9 units.
			_transform.Rotate (_transform.up * Time.deltaTime * rotateSpeed,  Space.World);
			rayTest ();
		}
		else if (ObjectBuffer.IsPreview () && gameObject.layer == LayerMask.NameToLayer ("UI"))
		{
			_transform.Translate (Vector3.forward * Time.deltaTime * speed / 60.0f);
			_transform.Rotate (_transform.up * Time.deltaTime * rotateSpeed,  Space.World);
			rayTestForPreview ();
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
