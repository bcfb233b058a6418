/*
 * Extends the level by one segment per TriggerEnter message. It first uses the cycle1 segments in
 * order, then random picks from cycle2 with no end. If cycle2 is empty, it sets the player's
 * forward speed to zero instead. Each segment becomes a child placed along local z at the running
 * total of segment lengths.
 */
using UnityEngine;

[System.Serializable]
public class Cycle{
	public Transform obj;
	public float length;
}

public class GeomorphicCycle : MonoBehaviour {

	public Cycle[] cycle1;
	public Cycle[] cycle2;

	private int cycle1Index = 0;
	private int cycle2Index = 0;

	public float currentLength = 0;

	private Transform segment;

	void TriggerEnter(){
		if(cycle1Index < cycle1.Length){
			// The length is added before placing, so lengths 50 and 40 put the first two segments
			// at z 50 and z 90.
			currentLength += cycle1[cycle1Index].length;
			segment =  Instantiate(cycle1[cycle1Index].obj) as Transform;
			segment.parent = transform;
			segment.localPosition = new Vector3(0, 0, currentLength);
			segment.localScale = Vector3.one;
			++ cycle1Index;
		}
		else{
			//最后一段

			if(cycle2.Length == 0){
				UIManager.Instance.controlScript.moveSpeed = 0;
			}
			else{
				// Integer Random.Range excludes the upper bound, so every cycle2 entry can be
				// picked, and repeats are possible.
				cycle2Index = Random.Range(0, cycle2.Length);
				
				currentLength += cycle2[cycle2Index].length;
				segment =  Instantiate(cycle2[cycle2Index].obj) as Transform;
				segment.parent = transform;
				segment.localPosition = new Vector3(0, 0, currentLength);
				segment.localScale = Vector3.one;

			}
		}
	}
}
