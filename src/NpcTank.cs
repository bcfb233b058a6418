using UnityEngine;

/// <summary>
/// Tank path and turret logic layered on NpcPlane, which supplies state, moveSpeed and smokeObj.
/// </summary>
public class NpcTank : NpcPlane {

	private int movePosIndex;
	private bool waitDestroy;
	private Quaternion angle;
	
	private Vector3[] movePos = new Vector3[0];
	
	void Start () {
		// Npc setup must run before Init and before the first Update.
		base.Start ();
		Init();
	}
	
	/// <summary>
	/// Sets the path points and speed that Move follows each Update; an empty path leaves the
	/// tank still.
	/// </summary>
	public void InitValue(Vector3[] MovePos, float Speed){
		movePos=MovePos;
		moveSpeed=Speed;
	}
	
	void Update () {
		base.Update();
		if(GameRun.GameState==GameRun.GAMESTATE.GameRun){
	        switch (state) {
	            case "move":
				    Move();
					GunRotate();
					// While PCManager.pcSkill is set, every moving tank takes 100 damage each
					// frame.
					if(PCManager.pcSkill)ApplyDamage(100);
					break;
				case "dead":
					// Smoke is removed by hand so it does not outlive the tank.
					if(flower!=null)flower.enabled=false;
					if(smokeObj)Destroy(smokeObj);
					Destroy(gameObject);
					break;
				case "destroy":
					if(smokeObj)Destroy(smokeObj);
					Destroy(gameObject);
					break;
			}
		}
	}
	
	private void Move() {
		if(movePosIndex < movePos.Length) {
			thisTransform.Translate(thisTransform.forward * Time.deltaTime * moveSpeed, Space.World);
			angle=Quaternion.LookRotation(movePos[movePosIndex]-thisTransform.position);
			thisTransform.rotation=Quaternion.Slerp(thisTransform.rotation,angle,Time.deltaTime*5);
			if (Vector3.Distance(thisTransform.position, movePos[movePosIndex]) < moveSpeed) {
	            movePosIndex++;	
				if(!waitDestroy){
					waitDestroy=true;
				}
			}
		}
	}
	
	private void OnTriggerEnter (Collider other) {
		if(other.tag=="TriggerExit"){
			state="destroy";
		}		
	}

	public void GoDead(){
		state="destroy";
	}
}
