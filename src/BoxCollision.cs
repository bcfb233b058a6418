/*
 * Handles a damageable boss part. It takes skill damage only while on layer 8 and flashes a hit
 * material for 0.1 s. On death it swaps to the dead material, drops to layer 0, disables its
 * flower and tells messageObj via MyDead with its own name.
 */
using UnityEngine;
using System.Collections;

//机翼盒子碰撞脚本
public class BoxCollision : Enemy
{
	public Transform messageObj;
	public MeshRenderer[] myRender;
	public Material[] mat;
    public FlowerAttribute flower;
    public GameObject explosion;
	public Transform explosionPos;
	public GameObject smoke;
	bool isHurted;
	bool isFlash;
	GameObject thisObj;
	protected int enemyNum;
	
	/// <summary>
	/// Normal difficulty (value 2) scales health by 1.5, e.g. 200 becomes 300.
	/// </summary>
	void Start ()
	{
		base.Start();
		if (UIManager.gameFacilityValue == 2)
		{
			maxBlood = maxBlood*1.5f;
		}
		curBlood = maxBlood;
		isFlash = false;
		if (!explosionPos)
		{
			explosionPos = transform;
		}
		if (!flower)
		{
			flower = transform.GetComponent<FlowerAttribute>();
		}
		
		thisObj=gameObject;
		// Counts every BoxCollision under the parent, this one included, plus one. With 5 parts it
		// is 6, so 100 skill damage gives each part 100/6=16.
		enemyNum=transform.parent.GetComponentsInChildren<BoxCollision>().Length+1;
	}
	
	void Update ()
	{
		base.Update();
		if (PCManager.pcSkill)
		{
			// isHurted latches so one skill activation hits once; it clears only when the skill
			// ends.
			if (!isHurted && thisObj.layer==8)
			{
				ApplyDamage(PCManager.pcSkillDamage/enemyNum);
				isHurted = true;
			}			
		}
		else
		{
		    isHurted = false;
		}
	}
	
	void ApplyDamage (int damage)
	{
		if (curBlood>0)
		{
			Flash();
			curBlood-=damage;			
		}
		// This is checked separately from the hit, so it also runs when called with health already
		// at or below zero.
		if (curBlood<=0)
		{
			DestroyBloodProgress();
			// Stopping the flash first prevents FlashChange from restoring mat[0] over the dead
			// material.
			StopCoroutine("FlashChange");
			
			if (explosion)
			{
				Instantiate(explosion,explosionPos.position,Quaternion.identity);
			}
			
			for (int i = 0; i < myRender.Length; i++)
			{
			    myRender[i].material=mat[2];
			}
			gameObject.layer=0;
			if (flower != null)
			{
				flower.enabled = false;
			}
			// RequireReceiver makes Unity log an error if messageObj has no MyDead method.
			messageObj.SendMessage("MyDead",gameObject.name,SendMessageOptions.RequireReceiver);
		}
	}
	
	void Flash()
	{
		if (!isFlash)
		{
			isFlash=true;
			StartCoroutine("FlashChange");			
		}
	}
	
	IEnumerator FlashChange ()
	{
	    for (int i = 0; i < myRender.Length; i++)
		{
		    myRender[i].material=mat[1];
		}
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < myRender.Length; i++)
		{
		    myRender[i].material=mat[0];
		}
		isFlash=false;
	}
}
