using UnityEngine;

/// <summary>
/// On the root of a spawned formation. Each plane of it reports PlaneDead once when it is gone
/// (shot down or flown off); when the last one has, the emptied root is removed.
/// </summary>
public class PlaneGroup : MonoBehaviour
{
	int planeNum;

	void Awake()
	{
		// NpcCreate adds this component right after instantiating the formation, while every
		// spawn point is still a child.
		planeNum = GetComponentsInChildren<CreatePlane>().Length;
	}

	public void PlaneDead()
	{
		planeNum--;
		if (planeNum <= 0)
		{
			Destroy(gameObject);
		}
	}
}
