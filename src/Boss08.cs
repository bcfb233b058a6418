/*
 * Runs a two-wave boss as a string-keyed state machine. It pulls the camera control down, raises
 * the boss until y reaches -2, and arms parts 0 and 1 with spinning axes. Once both are destroyed,
 * it backs the boss up the screen and arms parts 2–4. Parts 3 and 4 fire on a timed cycle. When
 * all three reach layer 0, the player wins: score, rewards and GameOver are issued, and the boss
 * sinks away while explosions play.
 */
using UnityEngine;
using System.Collections;

//主控制脚本
public class Boss08 : Boss
{
	public Transform[] ep;
	public Transform[] axi;
	public GameObject[] obj;
	public Animation[] anima;

	void Start ()
	{
	    base.Start();
		Init();
		SetState("move");
	}
	
	/// <summary>
	/// Called by a dying part via SendMessage; only the two rotating parts need their animation
	/// stopped, and other names are ignored.
	/// </summary>
	void MyDead (string name)
	{
	    switch (name)
		{
		case "BOSS08_03":
			anima[0].Stop("Rotate02");
			break;
		case "BOSS08_02":
			anima[1].Stop("Rotate01");
			break;
		}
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
				UIManager.Instance.control.position=new Vector3(UIManager.Instance.control.position.x,Mathf.Lerp(UIManager.Instance.control.position.y,60,Time.deltaTime),UIManager.Instance.control.position.z);
				if (UIManager.Instance.control.position.y < 64)
				{
					SetState("move1");
				}
				break;
			case "move1":
				// Rises at 10 units/s until world y is at least -2, then arms the first wave in
				// the same frame.
				if (thisTransform.position.y < -2)
				{
				    thisTransform.Translate(Vector3.up * Time.deltaTime * 10);
				}
				else
				{
					SetState("shoot1");
					
					flower[0].enabled=true;
					flower[1].enabled=true;
					
					obj[0].layer = 8;
					obj[1].layer = 8;
					UIManager.npcBoss=new Transform[]{obj[0].transform,obj[1].transform};
				}
				break;
			case "shoot1":
				// Each axis spins at 100°/s in opposite directions, stopping once its part leaves
				// layer 8.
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
				if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height * 0.45f)
				{
				    thisTransform.Translate(Vector3.back * Time.deltaTime * 18);
				}				
				else
				{
					SetState("shoot2");
					
					flower[2].enabled=true;
					obj[2].layer = 8;
					
					flower[3].enabled=true;
					flower[4].enabled=true;
					anima[0].Play("Rotate02");
					anima[1].Play("Rotate01");
					obj[3].layer = 8;
					obj[4].layer = 8;
					UIManager.npcBoss=new Transform[]{obj[2].transform,obj[3].transform,obj[4].transform};
				}
				break;
			case "shoot2":
				// Same cycle as the first wave: parts 3 and 4 fire for 4 s and pause 2 s, then
				// restart at 6 s only if they are still alive.
				t += Time.deltaTime;
				if (t>6)
				{
					t = 0;
					if (obj[3].layer == 8)
					{
						flower[3].enabled = true;
						anima[0].Play("Rotate02");
					}
					if (obj [4].layer == 8)
					{
						anima[1].Play("Rotate01");
						flower[4].enabled=true;
					}					
				}
				else if(t>4)
				{
					flower[3].enabled = false;
					flower[4].enabled = false;
				}
				if (obj[2].layer==0 && obj[3].layer==0 && obj[4].layer==0)
				{
					UIManager.Instance.GameOver(true);
					SetState("dead");
					UIManager.AddScore(EnemyScore.Score);
					for (int i = 0; i < reward.Length; i++)
					{
						for (int m = 0; m < rewardNum[i]; m++)
						{
			    			ObjectBuffer.InstantiateObject(reward[i],Perspective(thisTransform.position),Quaternion.identity);
						}
					}
					if (!isBoom)
					{
						StartCoroutine(Explosion());
						isBoom = true;
					}
				}
				break;
			case "dead":
				// Moves forward and down together, so the dead boss sinks while leaving.
				thisTransform.Translate(Vector3.forward * Time.deltaTime * 15);
				thisTransform.Translate(Vector3.down * Time.deltaTime * 5);
				break;
			}	
		}
	}

	/// <summary>
	/// Spawns one explosion at each ep transform, 0.2 s apart, using that transform's rotation.
	/// </summary>
	IEnumerator Explosion() {
		for (int i = 0; i < ep.Length; i++)
		{
			yield return new WaitForSeconds(0.2f);
	   	 	Instantiate(explosion, ep[i].position, ep[i].rotation);
  		}		
    }
}
