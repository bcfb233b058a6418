/*
 * Runs a single-core boss whose flower pattern follows the health ratio of the BoxCollision named
 * boss. After reaching 65% of screen height it stops the scroll and loops shoot1, shoot2 and
 * shoot3. In that loop, part 0 is armed for 3 s, disarmed while idle0 plays, and re-armed 1 s
 * after that. When part BOSS11_06 dies, MyDead switches to dead. The dead state issues rewards,
 * then after 1 s waitDestroy dissolves the boss and destroys it.
 */
using UnityEngine;
using System.Collections;

//主控制脚本
public class Boss11 : Boss {
	public GameObject lightObj;
	public Transform[] axi;
	public GameObject[] obj;
	Animation anima;
	public BoxCollision boss;
	float amount;

	void Start ()
	{
		// Clears the dissolve amount on the shared death material before any renderer uses it.
		mat[2].SetFloat("_Amount",0);
		Init();
		anima = animation;
		SetState("move");
	}
	
	void MyDead (string name)
	{
	    switch (name)
		{
		case "BOSS11_06":
			SetState("dead");
			for (int i = 1; i < 5; i++)
			{
			    flower[i].enabled=false;
			}
			for (int i = 0; i < myRender.Length; i++)
			{
			    myRender[i].material=mat[2];
			}
			anima.Stop();
			break;
		}
	}

	void Update ()
	{
	    base.Update();
		if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
		{
		    if (state!="dead" && state!="dead1" && state!="waitDestroy" && state!="move")
			{
				// Phase thresholds on health: below 30%, flowers 1 and 2 fire; below 50%, 3 and 4
				// replace them; below 80%, 1 and 2 fire. At 40%, 3 and 4 fire and 1 and 2 are off;
				// at or above 80%, nothing changes.
				if (boss.curBlood / boss.maxBlood < 0.3f)
				{
					flower[1].enabled=true;
					flower[2].enabled=true;
				}
				else if (boss.curBlood / boss.maxBlood < 0.5f)
				{
					flower[1].enabled=false;
					flower[2].enabled=false;
					flower[3].enabled=true;
					flower[4].enabled=true;
				}
				else if (boss.curBlood / boss.maxBlood < 0.8f)
				{
					flower[1].enabled=true;
					flower[2].enabled=true;
				}
			}
		    switch (state)
			{
			case "move":
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y <= Screen.height * 0.65f)
				{
					SetState("shoot1");
					UIManager.Instance.controlScript.moveSpeed = 0;
					anima.Play("idle");
				}
				break;
			case "shoot1":
				if (!anima.IsPlaying("idle"))
				{
					flower[0].enabled = true;
					obj[0].layer = 8;
					SetState("shoot2");
					UIManager.npcBoss=new Transform[]{obj[0].transform};
				}
				break;
			case "shoot2":
				t += Time.deltaTime;
				// After 3 s armed, part 0 is made untargetable and cleared from npcBoss; the
				// rotate check below then sees layer 0 and skips.
				if (t>3)
				{
					t = 0;
					anima.Play("idle0");
					flower[0].enabled = false;
					obj[0].layer = 0;
					UIManager.npcBoss = new Transform[0];
					SetState("shoot3");
				}
				if (obj[0].layer == 8)
				{
					axi[0].Rotate(Vector3.up * Time.deltaTime * 80);
				}
				break;
			case "shoot3":
				// The 1 s wait only counts once idle0 has finished playing.
				if (!anima.IsPlaying("idle0"))
				{
					t += Time.deltaTime;
					if (t > 1)
					{
						t = 0;
						SetState("shoot1");
						anima.Play("idle");
					}
				}
				break;
			case "dead":
				// Dead runs once and moves straight to dead1, which has no case, so the boss idles
				// until the Invoke fires.
				lightObj.SetActiveRecursively(false);
				for (int i = 0; i < reward.Length; i++)
				{
					for (int m = 0; m < rewardNum[i]; m++)
					{
			    		ObjectBuffer.InstantiateObject(reward[i],Perspective(thisTransform.position),Quaternion.identity);
					}
				}
				UIManager.AddScore(EnemyScore.Score);
				UIManager.Instance.GameOver(true);
				Invoke("WaitDestroy",1);
				SetState("dead1");
				break;
			case "waitDestroy":
				if (!isBoom)
				{
					StartCoroutine(PlayBoom());
					isBoom = true;
				}
				// Ramps the dissolve at 0.1 per second, so the boss is destroyed about 10 s into
				// waitDestroy.
				amount+=Time.deltaTime*0.1f;
				if (amount > 1)
				{
					amount = 1;
					Destroy(gameObject);
				}
				mat[2].SetFloat("_Amount",amount);
				break;
			}	
		}
	}
	
	void WaitDestroy()
	{
		SetState("waitDestroy");
	}
	
	IEnumerator PlayBoom()
	{
		for (int i = 0; i < explosionPos.Length; i++)
		{
			yield return new WaitForSeconds(0.2f);
			if (explosion)
			{
		  	  	Instantiate(explosion, explosionPos[i].position, Quaternion.identity);
			}
  		}	
    }
}
