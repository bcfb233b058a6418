/*
 * Scores the player for passing over this object. Each frame in run state, it casts rays from the
 * game camera through a grid of points over the object's box footprint, testing only the player
 * layer. On the first hit it plays the score sound, spawns a burst effect and floating text at the
 * matching UI position, adds the enemy score and destroys itself.
 */
using UnityEngine;

public class ScoreRay : MonoBehaviour {

	/// <summary>
	/// 传进来一个transform，对应着音符
	/// </summary>
	
	public Transform textEffect;
	public GameObject Effect;

	private Transform thisTransform;
	private RaycastHit hit;
	private LayerMask layer;

	private BoxCollider box;
	private bool destroyed;
	
	void Awake(){
		thisTransform = transform;
		// Bit mask containing only the "player" layer, so the raycasts ignore everything else.
		layer = 1 << LayerMask.NameToLayer("player");
		box = gameObject.GetComponent<BoxCollider>();
		destroyed = false;
		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(GameRun.GameState == GameRun.GAMESTATE.GameRun){
			rayScore();
		}
	}
	
	void rayScore(){
		if(destroyed)
			return;

		// The footprint uses localScale times the collider size and ignores the collider's center.
		// For example, scale 10 with size 1 gives width 10.
		float boxWidth = transform.localScale.x 
						* box.size.x ;
		float boxHeight = transform.localScale.z 
						* box.size.z ;
		// Samples every 2 units from edge to edge: a width of 10 gives x = -5, -3, -1, 1, 3, 5. A
		// zero width gives just the centre line.
		for(float x = - boxWidth / 2.0f; x <= boxWidth / 2.0f; x += 2.0f){
			for(float z = - boxHeight / 2.0f; z <= boxHeight / 2.0f; z += 2.0f){

				Vector3 targetPos = new Vector3(thisTransform.position.x + x, thisTransform.position.y, thisTransform.position.z + z);
				Vector3 start = UIManager.Instance.gameCameraTrans.position;
				Vector3 direction = targetPos - UIManager.Instance.gameCameraTrans.position;
				// Rays start at the camera and reach at most 230 units.
				if(Physics.Raycast(start, direction, out hit, 230, layer)){
					SoundManager.mInstance.PlaySound(SoundManager.mInstance.scoreAudio, 1.0f, false);
					// The object's world position goes through the game camera to screen space and
					// then through the UI camera to UI space, so the text appears over the object.
					Vector3 targetScreenPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
					Vector3 targetUIPos = UIManager.Instance.uiCamera.ScreenToWorldPoint(targetScreenPos);
					
					Instantiate(Effect, gameObject.transform.position + new Vector3(0, 1, 0), Quaternion.Euler(new Vector3(270, 0, 0)));
					
					Transform text = Instantiate(textEffect) as Transform;
					text.parent = UIManager.Instance.texEffectsParent;
					text.position = new Vector3(targetUIPos.x, targetUIPos.y, 0);
					
					UIManager.AddScore(EnemyScore.Score);
					// Set before Destroy, which only takes effect at the end of the frame, so the
					// object cannot score a second time.
					destroyed = true;
					Destroy(gameObject);
					return;
				}
			}
		}

	}
}
