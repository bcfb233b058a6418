/*
 * Pushes the player rig forward by moveSpeed in every LateUpdate while the game is in splash or
 * run state, and passes each frame's forward step to ControlMove subscribers. While the player is
 * shooting from an outer quarter of the screen, the rig also slides sideways at 15 units per
 * second, up to an accumulated 5 units in each direction. IsTest reports whether the test scene is
 * loaded.
 */
using UnityEngine;

public class Control : MonoBehaviour {
	
	public static Control Instance;
	
	public static System.Action<Vector3> ControlMove;
	
	public float moveSpeed = 3.0f;
	/// <summary>
	/// Running total of the sideways slide. The ±5 checks stop further sliding in that direction,
	/// and nothing here ever resets it.
	/// </summary>
	float ShakeDistance = 0.0f;
	
	private Transform thisTransform;
	
	void Awake(){
		Instance = this;
		
		thisTransform = transform;
	}
	
	
	void LateUpdate(){
		//PC 移动
		
		if(GameRun.GameState == GameRun.GAMESTATE.GameSplash || GameRun.GameState == GameRun.GAMESTATE.GameRun){
			
			move(); 
			
			if(PCManager.Instance.pcState == PCManager.PCSTATE.shoot){
				//射击状态  左右晃动
				Vector3 pcPosition = Camera.main.WorldToScreenPoint(PCManager.Instance.pcObj.position);
				
				// On a 1920-pixel-wide screen, a player x below 480 slides the rig left and an x
				// above 1440 slides it right.
				if(pcPosition.x < Screen.width * 0.25f){
					if(ShakeDistance > -5){
						ShakeDistance -= Time.deltaTime * 15;
						thisTransform.Translate(-thisTransform.right.normalized * 15 * Time.deltaTime, Space.World);
					}
				}
				if(pcPosition.x > Screen.width * 0.75f){
					if(ShakeDistance < 5){
						ShakeDistance += Time.deltaTime * 15;
						thisTransform.Translate(thisTransform.right.normalized * 15 * Time.deltaTime, Space.World);
					}
				}
			}
			
		}
	}
	
	
	void move(){
		// The step is world-forward, whatever the rig's rotation, and scales with frame time: 3
		// units/s at 60 fps gives 0.05 per frame.
		Vector3 moveVec = Vector3.forward * moveSpeed * Time.deltaTime;    
		thisTransform.Translate(moveVec, Space.World);
		if(ControlMove != null)
			ControlMove(moveVec);
	}
	
	public static bool IsTest {
		get {
			return Application.loadedLevelName.Equals("GameScene_Test");
		}
	}
}
