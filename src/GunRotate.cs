/*
 * Empty component with no behavior in Start or Update.
 */
using UnityEngine;

public class GunRotate : MonoBehaviour {
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
