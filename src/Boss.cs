using UnityEngine;

/// <summary>
/// Base of the boss scripts (Boss07/08/09/11): emitters, rewards and explosion points from the
/// prefab, and the state and its timer t that the subclasses' phase machines run on.
/// </summary>
public class Boss : Enemy
{
	public string bossName;
	public FlowerAttribute[] flower;
	public MeshRenderer[] myRender;
	public Material[] mat;
	public GameObject explosion;
	public Transform[] explosionPos;
	public GameObject[] reward;
	public int[] rewardNum;

	protected string state;
	protected float t;
	protected bool isBoom;
	protected Transform thisTransform;

	//初始化
	public void Init()
	{
		if (thisTransform == null)
		{
			thisTransform = transform;
		}
	}

	/// <summary>
	/// Enters a new state; its timer t starts again from 0.
	/// </summary>
	public void SetState(string newState)
	{
		state = newState;
		t = 0;
	}

	/// <summary>
	/// 透视效果: the point on the camera ray through targetPos at depth UIManager.h, as in NpcPlane.
	/// </summary>
	public Vector3 Perspective(Vector3 targetPos)
	{
		Ray ray = new Ray(UIManager.Instance.gameCameraTrans.position, targetPos - UIManager.Instance.gameCameraTrans.position);
		float angleFromDown = Vector3.Angle(ray.direction, Vector3.down);
		return ray.GetPoint(UIManager.h / Mathf.Cos(angleFromDown / 180 * Mathf.PI));
	}
}
