/*
 * Drives a collectible prop through a child object that reads the Props component on its parent.
 * Before collection starts, a canMove prop drifts in the XZ plane toward a random point near the
 * parent, with a new point chosen every 2 s. Touching a PCTag trigger sets startMove. From then
 * on, types 6 and 10 home in on the player, and any type within 4 units of the player is
 * collected. A TriggerExit trigger hands the parent back through ObjectBuffer.
 */
using UnityEngine;

public class RandomPropsTrans : MonoBehaviour {
	public bool canMove;
	public float smoothTime = 3.0f;
	private Transform thisTrans;
	private int RandomPos = 0;
	private float t; 

	private Vector3 position = new Vector3();
	private float yVelocity = 0.0f;

	private Props props;

	void Awake(){
		thisTrans = transform;
		// Requires a Props component on the parent; the Update and trigger paths all use it.
		props = this.transform.parent.GetComponent<Props>();
	}
	// Use this for initialization
	void Start () {
		RandomPos = Random.Range(0,16);

		// Initial drift target. Integer Random.Range excludes its maximum, so the x and z offsets
		// range from -10 to 9.
		position = new Vector3(thisTrans.position.x + Random.Range(-10, 10) , 
                                                thisTrans.position.y ,
		                                      thisTrans.position.z + Random.Range(-10, 10));
	}
	
	// Update is called once per frame
	void Update () {
		if(GameRun.GameState != GameRun.GAMESTATE.GameRun)
			return;
		if(!props.startMove){
			if(canMove){
				t += Time.deltaTime;
				// After 2 s the timer restarts and a new target is picked around the parent: x
				// offset -10 to 9, z offset 3 to 9 ahead.
				if(t > 2.0f){//延时2秒移动
					t = 0;
					position = new Vector3(thisTrans.parent.position.x + Random.Range(-10, 10), 
					                       thisTrans.parent.position.y ,
					                       thisTrans.parent.position.z + Random.Range(3, 10));
				}

				if(thisTrans.position == position) 
					return;

				// The lerp factor is the frame time, so at 60 fps each frame closes about 1/60 of
				// the remaining gap. The motion eases out and rarely lands exactly on the target.
				float x = Mathf.Lerp(thisTrans.position.x, position.x, Time.deltaTime * 1.0f); 
				float z = Mathf.Lerp(thisTrans.position.z, position.z, Time.deltaTime * 1.0f); 
				thisTrans.position = new Vector3(x, thisTrans.position.y, z);
			}
			else
				return;
		}
		else {
			if(!PCManager.Instance.pcObj){
				return;
			}
			else {
				Props pro = thisTrans.parent.GetComponent<Props>();
				if(pro != null){
					if(pro.type == 6 || pro.type == 10){
						// Moves the whole parent toward the player at 45 units per second; only
						// types 6 and 10 home in.
						thisTrans.parent.Translate((PCManager.Instance.pcObj.position - thisTrans.parent.position).normalized * Time.deltaTime * 45.0f);
					}
				}
			}

			// Collection happens within 4 units of the player for every type, but only types 6 and
			// 10 play the coin sound.
			if(Vector3.Distance(PCManager.Instance.pcObj.position, thisTrans.position) < 4.0f){
				if(props.type == 6 || props.type == 10){
					SoundManager.mInstance.PlayCoinAudio();
				}
				props.DestroyThis();
			}
		}
	}

	void OnEnable(){
		// Pooled parents are reused, so the child is snapped back onto its parent each time it is
		// enabled again.
		thisTrans.localPosition = new Vector3(0, 0, 0);;
	}

	public void OnTriggerEnter(Collider other){
		//触发收集触发器检测前方是否有道具
		if(other.tag.Equals("PCTag")){
			if(!props.startMove){
				props.startMove = true;
			}
		}
		else if(other.tag.Equals("TriggerExit")){
			// Pooled parents are deactivated and overflow copies destroyed, as DestroyBufferObject
			// decides.
			ObjectBuffer.DestroyBufferObject(thisTrans.parent.gameObject);
		}
	}

}
