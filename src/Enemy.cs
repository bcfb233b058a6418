/*
 * Holds an enemy's health and drives an optional health bar. On Start, ordinary enemies gain 3
 * health per level, while Boss and BoxCollision objects skip this. Update pushes the health ratio
 * and message to the bar each frame. SendDeadToGroup notifies the PlaneGroup given through Setup,
 * if any.
 */
using UnityEngine;

//飞机血量条
public class Enemy : MonoBehaviour
{
    public float maxBlood;
    [HideInInspector]
	public float curBlood;
	public bool showBloodProgress = true;
    protected GameObject bloodProgressObj;
	private string message;
	// Plane group
	private PlaneGroup planeGroup;
	/// <summary>
	/// With the limit at 0, any enemy with positive maxBlood gets a bar.
	/// </summary>
	static int showBloodLimit = 0;

	/// <summary>
	/// Sends the dead to group.
	/// </summary>
	public void SendDeadToGroup()
	{
    	if (planeGroup != null)
    	{
	    	planeGroup.PlaneDead();        
    	}	
	}
	
	public void Setup(PlaneGroup group, string message)
	{
    	planeGroup = group;
    	this.message = message;
	}
	
	public void Start()
	{
		if(gameObject.GetComponent<Boss>() == null&&gameObject.GetComponent<BoxCollision>()==null)
		{
			// At level 4, for example, 12 is added to the inspector value.
			maxBlood += UIManager.curLevelID * 3;
		}
		curBlood=maxBlood;
		CreateBloodProgress();
	}
	
	/// <summary>
	/// Creates the blood progress.
	/// </summary>
	protected void CreateBloodProgress()
	{
    	if (showBloodProgress && maxBlood > showBloodLimit)
    	{
        	// The bar is parented under the UI root and follows this transform through
        	// UIFollowTarget.
        	bloodProgressObj = (GameObject)Instantiate(UIManager.Instance.bloodObject);
        	bloodProgressObj.transform.parent = UIManager.Instance.uiParent;
        	UIFollowTarget script = bloodProgressObj.GetComponent<UIFollowTarget>();
        	script.Target = transform;	        
    	}
	}
	
	/// <summary>
	/// Destroys the blood progress.
	/// </summary>
	protected void DestroyBloodProgress()
	{
    	if (bloodProgressObj != null)
    	{
			Destroy (bloodProgressObj);
    	}
	}
	
	/// <summary>
	/// Updates the blood progress.
	/// </summary>
	public void Update()
	{
    	if (bloodProgressObj != null)
    	{
    		EnemyBloodProgress script = bloodProgressObj.GetComponent<EnemyBloodProgress>();
        	if (script != null)
        	{
            	script.Message = message;
	        	// At 75 of 300 health, the bar gets 0.25.
	        	script.Progress = curBlood/maxBlood;	            
        	}
    	}	
	}	
}
