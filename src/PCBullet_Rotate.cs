/*
 * A pooled bullet that flies forward and turns in steps. changeRotation sets a new target yaw
 * after each timeList delay, and Update eases the rotation toward it while moving. During play, a
 * ray from the game camera through the bullet finds enemies, applies damage and returns the bullet
 * to ObjectBuffer. A screen check once a second also returns it when it leaves the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PCBullet_Rotate : MonoBehaviour
{
	public GameObject bulletHitParticle;
	public float speed;
	public int damage;
	public float rotateSpeed = 10f;
	public List<float> timeList;
	public List<float> rotationList;
	
	int curDamage;
	protected Transform _transform;
	Vector3 pos;
	RaycastHit hit;
	private LayerMask layer;
	
	private float HitY;
	private float iHitScale;
	private float angle;
	private Vector3 initAngle;
	
	void Start()
	{
		_transform = gameObject.transform;
		layer = 1<< LayerMask.NameToLayer("Enemy");
		float attAdd = (PCManager.Instance.fireAtt-1)/5f;
		// Damage grows by a fifth per fireAtt point above 1, then drops by 2, with a floor of 1.
		// Damage 10 with fireAtt 6 gives 18; damage 2 with fireAtt 1 gives 1.
		curDamage = (int)(damage + attAdd*damage);
		curDamage = curDamage - 2;
		if (curDamage <= 0){
			curDamage = 1;
		}
		
		// Kept so that a reused bullet can start again from its spawn rotation.
		initAngle = _transform.rotation.eulerAngles;
		
		angle = _transform.rotation.eulerAngles.y;
		StopCoroutine("changeRotation");
		StartCoroutine("changeRotation");
	}
	
	void OnEnable()
	{
		// _transform is set only in Start, so this reset runs when a pooled bullet is enabled
		// again, not on its first enable.
		if (_transform != null){
			_transform.rotation = Quaternion.Euler(initAngle);
			angle = _transform.rotation.eulerAngles.y;
			StopAllCoroutines();
			StartCoroutine(changeRotation());
		}
		
		// Preview bullets are left to ObjectBuffer.waitforDestroy and skip the screen check.
		if (ObjectBuffer.IsPreview()){
			StartCoroutine(ObjectBuffer.waitforDestroy(gameObject));
			return;
		}
		
		InvokeRepeating("OutScreen", 1f, 1f);
	}
	
	void OnDisable()
	{
		CancelInvoke("OutScreen");
	}
	
	void OutScreen()
	{
		pos = UIManager.Instance.gameCamera.WorldToScreenPoint(_transform.position);
		if((pos.y >= Screen.height) || (pos.y < 0) || (pos.x < 0) || (pos.x > Screen.width)){
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
	}
	
	
	void Update()
	{
		if (GameRun.GameState == GameRun.GAMESTATE.GameSplash || GameRun.GameState == GameRun.GAMESTATE.GameRun){
			_transform.Translate(Vector3.forward*Time.deltaTime*speed);
			
			Quaternion rot = Quaternion.Euler(0f, angle, 0f);
			_transform.rotation = Quaternion.Lerp(_transform.rotation, rot, Time.deltaTime*rotateSpeed);
			
			rayTest();
			
		}else if (ObjectBuffer.IsPreview() && gameObject.layer == LayerMask.NameToLayer("UI")){
			_transform.Translate(Vector3.forward*Time.deltaTime*speed/60f);
			Quaternion rot = Quaternion.Euler(0f, angle, 0f);
			_transform.rotation = Quaternion.Lerp(_transform.rotation, rot, Time.deltaTime*rotateSpeed);
			rayTestForPreview();
		}
	}
	
	IEnumerator changeRotation()
	{
		if (timeList == null || rotationList == null){
			yield break;
		}
		
		// Pairs past the end of the shorter list are ignored. Each step adds rotationList[i] to
		// the yaw at that moment, so a 0.5 s entry with +90 moves the target a quarter turn after
		// half a second.
		for (int i = 0; i < timeList.Count; i++){
			if (i < rotationList.Count){
				yield return new WaitForSeconds(timeList[i]);
				angle = _transform.rotation.eulerAngles.y + rotationList[i];
			}
		}
	}
	
	void rayTest()
	{
		Vector3 orignPos = UIManager.Instance.gameCameraTrans.position;
		Vector3 direction = _transform.position - UIManager.Instance.gameCameraTrans.position;
		// On a hit the combo counter rises, and a sound plays below fire level 5. A hit particle
		// spawns only at GameQuality 1, and then the bullet goes back to the pool.
		if (Physics.Raycast(orignPos, direction, out hit, 230f, layer))
		{
			UIManager.AddCombo();
			if (PCManager.Instance.fireLevel < 5){
				SoundManager.mInstance.PlayBulletAudio();
			}
			
			if (UIManager.GameQuality == 1 && this.bulletHitParticle != null){
				Instantiate(bulletHitParticle, _transform.position, Quaternion.identity);
			}
			
			hit.transform.SendMessage("ApplyDamage",curDamage);
            ObjectBuffer.DestroyBufferObject(gameObject);
		}
	}

    void rayTestForPreview()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, 0.1f, layer))
        {
            // Preview bullets are destroyed rather than returned to the pool.
            Destroy(gameObject);
        }
    }
}
