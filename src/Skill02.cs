/*
 * Sets PCManager.pcSkill one second after the object is enabled and clears it a second later;
 * disabling cancels both calls and clears the flag.
 */
using UnityEngine;

public class Skill02 : MonoBehaviour {
    void OnEnable()
    {
        Invoke("OnSkill", 1f);
        Invoke("OffSkill", 2f);
    }
    void OnDisable()
    {	
        CancelInvoke("OnSkill");
        CancelInvoke("OffSkill");
        PCManager.pcSkill = false;
    }

    void OnSkill()
    {
        PCManager.pcSkill = true;
    }

    void OffSkill()
    {
        PCManager.pcSkill = false;
    }
}
