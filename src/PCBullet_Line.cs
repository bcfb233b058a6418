/*
 * Draws a continuous beam. Awake lays copies of lineObj end to end up to maxLength. Each frame
 * checkRay probes points along the beam, cuts it at the first enemy hit and damages that enemy
 * every delayTime seconds. In preview the beam gets a fixed length and never probes or deals
 * damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class PCBullet_Line : MonoBehaviour
{
	public float maxLength = 200f;
	public float damage = 1f;
	public float delayTime = 0.1f;
	
	public GameObject lineObj;
	public GameObject hitEffectObj;
	
	RaycastHit hit;
	LayerMask layer;
	
	List<GameObject> lineList;
	
	float curLength;
	
	bool isHit = false;
	float curTime = 0f;
	float lineWidth;
	
	// Use this for initialization
	void Awake()
	{
		curLength = maxLength;
		lineWidth = lineObj.transform.localScale.y;
		initLineList();
		
		if (ObjectBuffer.IsPreview()){
			if (UIManager.UIFocus == "UpAtt"){
				// The preview length is 7 or 14 world units, converted to local units by the
				// object's z scale.
				curLength = 7f / transform.localScale.z;
			}
			else{
				curLength = 14f / transform.localScale.z;
			}
			updateLineList();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		layer = 1 << LayerMask.NameToLayer("Enemy");
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkRay();
	}
	
	void checkRay()
	{
		if (ObjectBuffer.IsPreview())
		{
			return;
		}
		
		// Samples every 2 units. rayTest resets curLength to maxLength on a miss, so after a miss
		// the scan goes on to full length.
		for (int r = 0; r < curLength; r+=2){
			rayTest(lineObj.transform.position + transform.forward*r);
			if (isHit == true){
				attackEnemy();
				return;
			}
		}
		
		// No enemy was found, so the damage timer starts again.
		curTime = 0f;
	}
	
	void rayTest(Vector3 pos)
	{
		//非游戏状态
		if (UIManager.Instance.gameCameraTrans == null){ return; }
		float distance;
		Vector3 orignPos = UIManager.Instance.gameCameraTrans.position;
		Vector3 direction = pos - UIManager.Instance.gameCameraTrans.position;
		// The ray runs from the game camera through the sample point, so hits are judged as seen
		// on screen. It reaches up to 230 units on the Enemy layer.
		if (Physics.Raycast(orignPos, direction, out hit, 230f, layer))
		{			
			Debug.DrawRay(orignPos, direction, Color.red);
			
			hitEffectObj.transform.position = pos;
			hitEffectObj.SetActive(true);
			
			// The beam is cut at the hit effect's local distance from the first segment.
			distance = Vector3.Distance(hitEffectObj.transform.localPosition, lineObj.transform.localPosition);
			isHit = true;
		}
		else{
			hitEffectObj.SetActive(false);
			distance = maxLength;
			isHit = false;
		}
		
		if (curLength != distance){
			curLength = distance;
			updateLineList();
		}
	}
	
	void attackEnemy()
	{
		curTime += Time.deltaTime;
		// With delayTime 0.1 and a steady hit, damage is sent about ten times a second.
		if (curTime >= delayTime){
			curTime = 0f;
			hit.transform.SendMessage("ApplyDamage",damage);
		}
	}
	
	void initLineList()
	{
		lineList = new List<GameObject>();
		// With maxLength 200 and a segment width of 2, this gives 100 segments: lineObj plus 99
		// clones.
		int totalLine = Mathf.FloorToInt(maxLength / lineWidth);
		lineList.Add(lineObj);
		for (int i = 1; i < totalLine; i++){
			GameObject obj = Instantiate(lineObj) as GameObject;
			Transform lineTransform = lineObj.transform;
			obj.transform.parent = lineTransform.parent;
			obj.transform.localRotation = lineTransform.localRotation;
			obj.transform.localScale = lineTransform.localScale;
			obj.transform.localPosition = lineTransform.localPosition + transform.forward*lineTransform.localScale.y*i;
			
			MonoBehaviour[] cList = obj.GetComponents<MonoBehaviour>();
			foreach(MonoBehaviour c in cList){
				// Clones only draw, because their scripts are disabled.
				c.enabled = false;
			}
			lineList.Add(obj);
		}
	}
	
	void updateLineList()
	{
		// Segments nearer than curLength stay active, and the last one is shortened to what is
		// left. With width 2 and length 5, the segments at 0, 2 and 4 stay on, and the last is
		// scaled to 1.
		for (int i = lineList.Count-1; i >= 0; i--){
			GameObject obj = lineList[i];
			float distance = Vector3.Distance(lineObj.transform.localPosition, obj.transform.localPosition);
			obj.SetActive(distance < curLength);
			Vector3 scale = obj.transform.localScale;
			if (curLength - distance < lineWidth){
				scale.y = curLength - distance;
			}
			else{
				scale.y = lineWidth;
			}
			obj.transform.localScale = scale;
		}
	}
}
