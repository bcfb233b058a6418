/*
 * Runs one enemy boat. While its state is "move", Update steers it along the movePos waypoints and
 * turns its turret parts; once every attackObj is on layer 0, it goes to "dead". In that state it
 * counts the kill and score and drops any reward. Separately, repeating invokes track whether the
 * boat is on screen, so UIManager.ScreenNpcNum counts it at most once.
 */
using UnityEngine;

public class NpcBoat : MonoBehaviour {

	public int id;
	public GameObject reward;
	[HideInInspector]
	public float moveSpeed;
	[HideInInspector]
    public Vector3[] movePos = new Vector3[0];
	[HideInInspector]
	public FlowerAttribute[] flower;	
	public GameObject[] attackObj;
	public BoatCollision[] boatCollision;	
	public Transform[] axi;
	public int type;	
	public Animation[] anima;

	protected string state;
	private int movePosIndex;	
	private bool waitDestroy;
	protected Transform thisTransform;	
    private bool inScreen;	
	private Ray ray;
	private float angleFromDown;
	private Quaternion angle;
	
	/// <summary>
	/// For type 0, boatCollision[i] is paired with flower[i], so flower must have at least as many
	/// entries as boatCollision.
	/// </summary>
	void Start() {	
        thisTransform = transform;
		if(type==5){
			anima[0].Play("Rotate01");
			anima[1].Play("Rotate02");
		}
		if(type==0){
			for(int i=0;i<boatCollision.Length;i++){
				boatCollision[i].flower=flower[i];
				boatCollision[i].flower.bulletPos=boatCollision[i].bulletPos;
				boatCollision[i].flower.enabled=true;
			}		
		}
		InvokeRepeating("CheckInScreen",1,0.5f);			
        state = "move";
	}
	
	/// <summary>
	/// Decrements only if this boat was counted in, which keeps ScreenNpcNum balanced however the
	/// boat ends.
	/// </summary>
	public void OnDestroy() {
        if (inScreen) {
            inScreen = false;
            UIManager.ScreenNpcNum--;
        }
	}
	
    /// <summary>
    /// Starts 1 s after Start and polls every 0.5 s. The first time the position projects strictly
    /// inside the screen, it counts the boat once and hands over to CheckOutScreen polling.
    /// </summary>
    private void CheckInScreen() {
        Vector3 screenPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
        if (screenPos.x > 0 && screenPos.x < Screen.width && screenPos.y > 0 && screenPos.y < Screen.height) {
            inScreen = true;
            UIManager.ScreenNpcNum++;
            CancelInvoke("CheckInScreen");
            InvokeRepeating("CheckOutScreen", 1, 0.5f);
        }
    }
    /// <summary>
    /// Once the boat has left the screen, or the dead state has cleared inScreen, polling stops for
    /// good. A boat that comes back on screen is not counted again.
    /// </summary>
    private void CheckOutScreen() {
        if (inScreen) {
            Vector3 screenPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
            if (screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y < 0 || screenPos.y > Screen.height) {
                UIManager.ScreenNpcNum--;
                inScreen = false;
            }
        }
        if (!inScreen) {
            CancelInvoke("CheckOutScreen");
        }
    }
	
	void Update () {
		if(GameRun.GameState==GameRun.GAMESTATE.GameRun){
	        switch (state) {
	            case "move":
				    Move();
					if(type==3){
						if(attackObj[1].layer==8)axi[0].Rotate(Time.deltaTime*80*Vector3.up);
						if(attackObj[2].layer==8)GunRotate(axi[1]);
					}else if(type==5){
						if(attackObj[2].layer==8)axi[0].Rotate(Time.deltaTime*80*Vector3.up);
						if(attackObj[3].layer==8)axi[1].Rotate((-Time.deltaTime*80)*Vector3.up);
						if(attackObj[0].layer!=8){
							anima[0].Stop();
						}else if(!anima[0].isPlaying){
							anima[0].Play("Rotate01");
						}
						if(attackObj[1].layer!=8){
							anima[1].Stop();
						}else if(!anima[1].isPlaying){
							anima[1].Play("Rotate02");
						}						
					}
					// Any part still off layer 0 ends this frame's Update here, so "dead" is
					// reached only when all attackObj are on layer 0.
					for(int i=0;i<attackObj.Length;i++){
						if(attackObj[i].layer!=0){
							return;
						}					
					}
					state="dead";
					break;
				case "dead":
					if(inScreen) {
			            inScreen = false;
			            UIManager.ScreenNpcNum--;		
					}
					UIManager.AddEnemy(id);
					UIManager.AddScore(EnemyScore.Boat);
					waitDestroy=true;
					transform.parent=null;
					if(type==5){
						anima[0].Stop();
						anima[1].Stop();						
					}
					if(reward)Instantiate(reward, Perspective(thisTransform.position), Quaternion.identity);
					// No case handles "waitdestroy", so the boat idles until OnTriggerEnter sets
					// "destroy".
					state = "waitdestroy";
					break;
				case "destroy":
					Destroy(gameObject);
					break;
			}
		}
	}
	
	/// <summary>
	/// Only the yaw of the player direction is used, so the gun turns flat. Slerp by deltaTime*5
	/// eases the turn over several frames.
	/// </summary>
	public void GunRotate(Transform axi){
		if(PCManager.Instance.pcState != PCManager.PCSTATE.death && PCManager.Instance.pcObj){
			Quaternion angle=Quaternion.LookRotation(PCManager.Instance.pcObj.position-Perspective(axi.position));
			axi.rotation=Quaternion.Slerp(axi.rotation,Quaternion.Euler(0,angle.eulerAngles.y,0),Time.deltaTime*5);
		}
	}
	
    /// <summary>
    /// Casts a ray from the camera through targetPos and returns the point h/cos(angle from
    /// straight down) along it. For example, at 60° cos is 0.5, so the point is 2h away, which is
    /// depth h below the camera.
    /// </summary>
    public Vector3 Perspective(Vector3 targetPos) {
        ray = new Ray(UIManager.Instance.gameCameraTrans.position, targetPos - UIManager.Instance.gameCameraTrans.position);
        angleFromDown = Vector3.Angle(ray.direction, Vector3.down);
        return ray.GetPoint(UIManager.h / Mathf.Cos(angleFromDown / 180 * Mathf.PI));
    }
	
	/// <summary>
	/// A waypoint counts as reached once the boat is closer than moveSpeed units, so faster boats
	/// use a wider arrival radius. An empty movePos leaves the boat still.
	/// </summary>
	private void Move() {
		if(movePosIndex < movePos.Length) {
			thisTransform.Translate(thisTransform.forward * Time.deltaTime * moveSpeed, Space.World);
			angle=Quaternion.LookRotation(movePos[movePosIndex]-thisTransform.position);
			thisTransform.rotation=Quaternion.Slerp(thisTransform.rotation,angle,Time.deltaTime*5);
			if (Vector3.Distance(thisTransform.position, movePos[movePosIndex]) < moveSpeed) {
	            movePosIndex++;	
				waitDestroy=true;
			}
		}
	}
	
	private void OnTriggerEnter (Collider other) {
		if(other.tag=="TriggerExit"){
			state="destroy";
		}		
	}
}
