/*
 * On a TriggerEnter-tagged trigger, asks the parent to run TriggerEnter; on a TriggerExit-tagged
 * one, destroys itself.
 */
using UnityEngine;

public class Collision : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		/// <summary>
		/// 实例化光束触发器已经碰撞盒
		/// </summary>
		if(other.tag == "TriggerEnter"){
			transform.parent.SendMessage("TriggerEnter");
		}
		if(other.tag == "TriggerExit"){
			Destroy(this.gameObject);
		}
	}
}
