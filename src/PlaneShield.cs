/*
 * Keeps the shield on the player's plane by copying its position in LateUpdate, after movement
 * runs in Update; with no plane it stays where it is.
 */
using UnityEngine;

public class PlaneShield : MonoBehaviour 
{
	Transform thisTrans;

	void Awake ()
	{
		thisTrans=transform;		
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		ShieldSetPosition();
	}

    public void ShieldSetPosition()
    {
        if (PCManager.Instance.pcObj)
        {
            thisTrans.position = PCManager.Instance.pcObj.position;
        } 
    }
}
