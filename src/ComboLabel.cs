/*
 * Mirrors UIManager.comboPoint on a label every frame. Whenever the count has risen since the
 * previous frame, the label pops to scale 15, and ScaleBack returns it to 10 after 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class ComboLabel : MonoBehaviour {

	public UILabel label;
	public GameObject Font;

	private int lastCombo;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//连击数起作用
		if(lastCombo < UIManager.comboPoint){
			transform.localScale = new Vector3(15, 15, 1);
			StartCoroutine(ScaleBack());
		}

		if(UIManager.comboPoint == 0){
			label.text =  string.Empty + UIManager.comboPoint.ToString() + '\n';
		}
		else{
			label.text =  string.Empty + UIManager.comboPoint.ToString() + '\n';
		}
		lastCombo = UIManager.comboPoint;
	}
	IEnumerator ScaleBack(){
		yield return new WaitForSeconds(0.1f);
		// Restores the size only if the count still matches the value recorded by the last Update.
		if(lastCombo == UIManager.comboPoint){
			transform.localScale = new Vector3(10, 10, 1);
		}
	}
}
