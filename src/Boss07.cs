/*
 * Runs a multi-phase boss as a string-keyed state machine driven from Update. It slides the camera
 * control down, moves the boss into view, then arms waves of parts: 0–6, then 7–14, then 15–19. A
 * part is armed by enabling its flower, setting its layer to 8 and listing it in
 * UIManager.npcBoss. Each wave ends once every part in it is back on layer 0. Part deaths arrive
 * through MyDead and switch off that part's firing. Clearing the last wave grants rewards and
 * score, ends the game as won and starts the explosions.
 */
using UnityEngine;
using System.Collections;

//主控制脚本
public class Boss07 : Boss
{
	/// <summary>
	/// Explosion runs one round per entry; only the array's length is read.
	/// </summary>
	public Transform[] ep;
	public Transform axi;
	public GameObject[] obj;
	public Animation[] anima;

	void Start ()
	{
	    base.Start();
		Init();
		SetState("move1");
	}
	
	/// <summary>
	/// Receives BoxCollision's death message with the part's GameObject name. It stops that part's
	/// rotation animation and disables its flower. Any name not listed is parsed as a flower index,
	/// so such parts must be named with digits only.
	/// </summary>
	void MyDead (string name)
	{
	    switch (name)
		{
		case "BOSS07_16":
			anima[0].Stop("Rotate01");
			flower[0].enabled = false;
			break;
		case "BOSS07_15":
			anima[1].Stop("Rotate02");
			flower[1].enabled = false;
			break;
		case "BOSS07_04":
			flower[17].enabled = false;
			break;
		case "BOSS07_03":
			anima[2].Stop("Rotate01");
			flower[18].enabled = false;
			break;
		case "BOSS07_02":
			anima[3].Stop("Rotate02");
			flower[19].enabled = false;
			break;
		default :
			flower[int.Parse(name)].enabled = false;
			break;
		}
	}
	
	void Update ()
	{
	    base.Update();
		if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
		{
			// Drifts the boss forward in world space every running frame, on top of any phase
			// movement.
			thisTransform.Translate(Vector3.forward * Time.deltaTime * 6,Space.World);
		    switch (state)
			{
			case "move1":
				// Eases the control's y toward 60 by a deltaTime fraction of the gap each frame;
				// at 64 it counts as arrived, since a lerp never quite reaches 60.
				UIManager.Instance.control.position=new Vector3(UIManager.Instance.control.position.x,Mathf.Lerp(UIManager.Instance.control.position.y,60,Time.deltaTime),UIManager.Instance.control.position.z);
				if (UIManager.Instance.control.position.y < 64)
				{
					SetState("move2");
				}
				break;
			case "move2":
				// Backs the boss off until its screen y drops below 85% of screen height, then
				// arms wave one.
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y>= Screen.height * 0.85f)
				{
				    thisTransform.Translate(Vector3.back * Time.deltaTime * 20);
				}				
				else
				{
					UIManager.npcBoss=new Transform[]{obj[0].transform,obj[1].transform,obj[2].transform,obj[3].transform,obj[4].transform,obj[5].transform,obj[6].transform};
					for (int i = 0; i < 7; i++)
					{
					    flower[i].enabled=true;
					}
					for (int i = 0; i < 7; i++)
					{
						obj[i].layer = 8;
					}
					anima[0].Play("Rotate01");
					anima[1].Play("Rotate02");
					
					flower[0].enabled=true;
					flower[1].enabled=true;
					SetState("shoot1");
				}
				break;
			case "shoot1":
				// Firing cycle for parts 0 and 1: they fire for 0–4 s and pause for 4–6 s. At 6 s,
				// t resets and they restart only if still on layer 8. For example, t=5 keeps them
				// off and t=6.1 restarts them.
				t += Time.deltaTime;
				if (t>6)
				{
					t = 0;
					if (obj[0].layer == 8)
					{
						flower[0].enabled = true;
						anima[0].Play("Rotate01");
					}
					if (obj[1].layer == 8)
					{
						anima[1].Play("Rotate02");
						flower[1].enabled=true;
					}					
				}
				else if(t>4)
				{
					flower[0].enabled = false;
					flower[1].enabled = false;
				}
				for (int i = 0; i < 7; i++)
				{
					if (obj[i].layer != 0)
					{
						// Returning exits Update for this frame, so the state only advances once
						// all seven parts are on layer 0.
						return;
					}
				}
				SetState("move4");
				break;
			case "move4":
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height * 0.5f)
				{
				    thisTransform.Translate(Vector3.back * Time.deltaTime * 10);
				}				
				else
				{
					SetState("shoot3");
					for (int i = 7; i < 15; i++)
					{
					    flower[i].enabled=true;
					}
					UIManager.npcBoss=new Transform[]{obj[7].transform,obj[8].transform,obj[9].transform,obj[10].transform,obj[11].transform,obj[12].transform,obj[13].transform,obj[14].transform};
					for (int i = 7; i < 15; i++)
					{
						obj[i].layer = 8;
					}
				}
				break;
			case "shoot3":
				for (int i = 7; i < 15; i++)
				{
					if (obj[i].layer != 0)
					{
						return;
					}
				}
				SetState("move5");
				break;
			case "move5":
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height * 0.3f)
				{
				    thisTransform.Translate(Vector3.back * Time.deltaTime * 10);
				}				
				else
				{
					SetState("shoot4");
					obj[15].layer = 8;
					obj[16].layer = 8;
					obj[17].layer = 8;
					flower[15].enabled=true;
					flower[16].enabled=true;
					flower[17].enabled=true;
					
					obj[18].layer = 8;
					obj[19].layer = 8;
					anima[2].Play("Rotate01");
					anima[3].Play("Rotate02");
					flower[18].enabled=true;
					flower[19].enabled=true;
					UIManager.npcBoss=new Transform[]{obj[18].transform,obj[19].transform,obj[15].transform,obj[16].transform,obj[17].transform};
				}
				break;
			case "shoot4":
				// Part 17's gun tracks the player only while that part is alive.
				if (obj[17].layer != 0)
				{
					GunRotate();
				}
				t += Time.deltaTime;
				if (t>6)
				{
					t = 0;
					if (obj[18].layer == 8)
					{
						flower[18].enabled = true;
						anima[2].Play("Rotate01");
					}
					if (obj [19].layer == 8)
					{
						anima[3].Play("Rotate02");
						flower[19].enabled=true;
					}					
				}
				else if(t>4)
				{
					flower[18].enabled = false;
					flower[19].enabled = false;
				}
				// The win branch sets state to dead, so it runs once; isBoom further guards the
				// explosion coroutine.
				if (obj[15].layer==0 && obj[16].layer==0 && obj[17].layer==0 && obj[18].layer==0 && obj[19].layer==0)
				{
					t = 0;
					UIManager.Instance.GameOver(true);
					for (int i = 0; i < reward.Length; i++)
					{
						for (int m = 0; m < rewardNum[i]; m++)
						{
					    	ObjectBuffer.InstantiateObject(reward[i],Perspective(thisTransform.position),Quaternion.identity);
						}
					}
					UIManager.AddScore(EnemyScore.Score);
					SetState("dead");
					if (!isBoom)
					{
						StartCoroutine(Explosion());
						isBoom = true;
					}
				}
				break;
			case "dead":
				thisTransform.Translate(Vector3.forward * Time.deltaTime * 10);
				break;
			}	
		}
	}

	/// <summary>
	/// Runs ep.Length rounds 0.2 s apart, spawning an explosion at every explosionPos each round;
	/// with 3 ep and 4 positions, that is 12 spawns.
	/// </summary>
	IEnumerator Explosion() {
		for (int i = 0; i < ep.Length; i++)
		{
			yield return new WaitForSeconds(0.2f);
			for (int m = 0; m < explosionPos.Length; m++)
			{
				if (explosion)
				{
		   	 		Instantiate(explosion, explosionPos[m].position, Quaternion.identity);
				}
  			}
		}		
    }
	
	/// <summary>
	/// Turns axi toward the player on the horizontal plane only, keeping just the yaw. It moves
	/// 3×deltaTime of the way each frame, so it eases rather than snaps.
	/// </summary>
	public void GunRotate()
	{
		if(PCManager.Instance.pcObj)
		{
			Quaternion rotAngle = Quaternion.LookRotation(PCManager.Instance.pcObj.position-Perspective(axi.position));
			axi.rotation = Quaternion.Slerp(axi.rotation,Quaternion.Euler(0,rotAngle.eulerAngles.y,0),Time.deltaTime*3.0f);
		}
	}
}
