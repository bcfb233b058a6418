using UnityEngine;

/// <summary>
/// カメラをなめるように移動する
/// </summary>
public class CameraController : MonoBehaviour {
	private Transform _transform;
	private float angularScale = 1;//倍率
	
	void Awake(){
		_transform = transform;
	}
	
	// Use this for initialization
	void Start () {
		//視野角を元に倍率を出す
		Vector3 forward = _transform.forward;
		float magnitudeOfForward = forward.magnitude;
		// Ratio of the forward length to its vertical part. Example: forward (0,-0.5,0.866) gives
		// 2; this is infinite when the camera looks level.
		angularScale = magnitudeOfForward  / Mathf.Abs(forward.y);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// パースが入ったカメラなので、カメラの向きから垂直方向の距離を求める
	/// </summary>
	/// <returns>The perspective distance.</returns>
	public float GetPerspectiveDistance(){
		// Height times the ratio is the distance along the view direction to the y=0 plane: height
		// 10 with ratio 2 gives 20.
		return _transform.position.y * angularScale;
	}
}
