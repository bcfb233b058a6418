/*
 * Runs a scrolling boss that first rushes above the screen, then arms four successive part pairs.
 * Between waves it speeds the control to moveSpeed 25 until the boss's screen y falls below a
 * lower threshold: 1.3, then 1.1, then 0.9 of screen height. Each new pair is armed at moveSpeed
 * 6. Parts either spin their axis or aim at the player. The fourth wave's clearance grants
 * rewards, score and a won GameOver. The dead state then accelerates the boss away while
 * explosions play.
 */
using UnityEngine;
using System.Collections;

//主控制脚本
public class Boss09 : Boss {
	public Transform[] axi;
	public GameObject[] obj;

	void Start ()
	{
	    base.Start();
		Init();
		SetState("move");
	}

	void MyDead (string name)
	{
	}
	
	void Update ()
	{
	    base.Update();
		
		if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
		{
			thisTransform.Translate(Vector3.forward * Time.deltaTime * 6,Space.World);
		    switch (state)
			{
			case "move":
				// Adds 30 to the base drift, 36 units/s in all, until the boss is 1.4 screen
				// heights up, above the visible area.
				thisTransform.Translate(Vector3.forward * Time.deltaTime * 30,Space.World);
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y>=Screen.height*1.4f)
				{
					SetState("move1");
				}
				break;
			// Arms parts 0 and 1 and moves on to shoot1 in the same frame.
			case "move1":
				flower[0].enabled = true;
				flower[1].enabled=true;
				
				obj[0].layer = 8;
				obj[1].layer = 8;
				UIManager.npcBoss=new Transform[]{obj[0].transform,obj[1].transform};
				SetState("shoot1");
				break;
			case "shoot1":
				if (obj[0].layer == 8)
					axi[0].Rotate(Vector3.up * Time.deltaTime * 100);
				if (obj[1].layer == 8)
					axi[1].Rotate(-Vector3.up * Time.deltaTime * 100);
				if (obj[0].layer == 0 && obj[1].layer == 0)
				{
					SetState("move2");
				}
				break;
			case "move2":
				// Setting moveSpeed every frame keeps the fast scroll until the boss reaches the
				// next screen threshold.
				UIManager.Instance.controlScript.moveSpeed = 25;
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y<=Screen.height*1.3f)
				{
					UIManager.Instance.controlScript.moveSpeed = 6;
					// Flower 3 fires for this whole wave even though its part is never armed, and
					// is turned off when parts 2 and 4 are both gone.
					flower[2].enabled=true;
					flower[4].enabled=true;
					flower[3].enabled=true;
					
					obj[2].layer = 8;
					obj[4].layer = 8;
					SetState("shoot2");
					UIManager.npcBoss=new Transform[]{obj[2].transform,obj[4].transform};
				}
				break;
			case "shoot2":
				if (obj[2].layer == 8)
				{
					GunRotate(axi[2]);
				}
				if (obj[2].layer==0 && obj[4].layer==0)
				{
					flower[3].enabled = false;
					SetState("move3");
				}
				break;
			case "move3":
				UIManager.Instance.controlScript.moveSpeed = 25;
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y<=Screen.height*1.1f)
				{
					UIManager.Instance.controlScript.moveSpeed = 6;
					flower[5].enabled=true;
					flower[6].enabled=true;
					
					flower[7].enabled=true;
					obj[5].layer = 8;
					obj[6].layer = 8;
					SetState("shoot3");
					UIManager.npcBoss=new Transform[]{obj[5].transform,obj[6].transform};
				}
				break;
			case "shoot3":
				// Part 5 aims at the player while part 6 spins, and flower 7 stops when both are
				// down.
				if (obj[5].layer == 8)
				{
					GunRotate(axi[5]);
				}
				if (obj[6].layer == 8)
					axi[6].Rotate(Vector3.up * Time.deltaTime * 100);
				if (obj[5].layer==0 && obj[6].layer==0)
				{
					flower[7].enabled = false;
					SetState("move4");
				}
				break;
			case "move4":
				UIManager.Instance.controlScript.moveSpeed = 25;
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y<=Screen.height*0.9f)
				{
					UIManager.Instance.controlScript.moveSpeed = 6;
					flower[8].enabled=true;
					flower[9].enabled=true;
					
					obj[8].layer = 8;
					obj[9].layer = 8;
					SetState("shoot4");
					UIManager.npcBoss=new Transform[]{obj[8].transform,obj[9].transform};
				}
				break;
			case "shoot4":
				if (obj[8].layer == 8)
					axi[8].Rotate(Vector3.up * Time.deltaTime * 100);
				if (obj [9].layer == 8)
					axi[9].Rotate(-Vector3.up * Time.deltaTime * 100);
				if (obj[8].layer==0 && obj[9].layer==0)
				{
				    for (int i = 0; i < reward.Length; i++)
					{
						for (int m = 0; m < rewardNum[i]; m++)
						{
			    			ObjectBuffer.InstantiateObject(reward[i],Perspective(thisTransform.position),Quaternion.identity);
						}
					}
					UIManager.AddScore(EnemyScore.Score);
				    UIManager.Instance.GameOver(true);
					SetState("dead");
				}
				break;
			case "dead":
				// Moves 40 units/s plus the base 6 forward; isBoom keeps PlayBoom from restarting
				// on later frames.
				thisTransform.Translate(Vector3.forward * Time.deltaTime * 40,Space.World);
				if (!isBoom)
				{
					StartCoroutine(PlayBoom());
					isBoom = true;
				}
				break;
			}	
		}
	}
	
	/// <summary>
	/// Yaw-only aim that moves 3×deltaTime of the way toward the player each frame, and only while
	/// the player object exists.
	/// </summary>
	public void GunRotate(Transform axi)
	{
		if(PCManager.Instance.pcObj)
		{
			Quaternion rotAngle = Quaternion.LookRotation(PCManager.Instance.pcObj.position-Perspective(axi.position));
			axi.rotation = Quaternion.Slerp(axi.rotation,Quaternion.Euler(0,rotAngle.eulerAngles.y,0),Time.deltaTime*3.0f);
		}
	}
	
	/// <summary>
	/// Spawns explosions one by one at each explosionPos, 0.2 s apart, skipping them if no
	/// explosion prefab is set.
	/// </summary>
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
