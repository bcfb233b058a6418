/*
 * Steers the player's plane toward the finger or mouse each frame, keeps its screen position
 * inside the play area, and tilts it by how far it still has to go. The first press records the
 * offset between the touch and the plane, so the plane keeps that gap instead of jumping under the
 * finger. When the boss is over and movement is stopped, it flies forward instead. Flash swaps to
 * the hit model for 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class PlaneCtrl : MonoBehaviour {
	public FireType[] fireType;
    public Transform rotate;
    public Material winmanMat;
    public Transform[] wingmanPosList;//僚机子机dian
	public GameObject planeUIModel;
	public GameObject planeVisualModel;
	public GameObject planeVisualHitModel;
	Transform thisTransform;
	private Vector2 temp_touchPoint;
	bool isFlash;
	private float BiLi;
	/// <summary>
	/// Distance left to the target as a fraction of screen size: x holds the vertical part, z the
	/// horizontal.
	/// </summary>
	private Vector3 slope;//斜率
    private Vector3 offsetPos;
    private Vector3 touchPos;
	void Start () {
		BiLi=(float)Screen.height/(float)Screen.width;
		thisTransform = transform;
		temp_touchPoint.x = Screen.width * 0.5f;
		temp_touchPoint.y = Screen.height * 0.3f;
		thisTransform.localRotation = Quaternion.identity;
		// The first target is the plane's own screen position, so with zero offset it stays still
		// until touched.
		touchPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
	}

	/// <summary>
	/// isFlash stops flashes from overlapping; a hit during the 0.1 s flash does not start another.
	/// </summary>
	public void Flash () {
		if (!isFlash) {
			isFlash = true;
			StartCoroutine ("FlashChange");			
		}
	}

	IEnumerator FlashChange () {
		SetModelType (PlaneModelType.VisualHit);
		yield return new WaitForSeconds (0.1f);
		SetModelType (PlaneModelType.Visual);
		
		isFlash = false;
	}

	void Update () {
		if (UIManager.bossOver && UIManager.stopMove)
		{
			GoUp();
			return;
		}
		if (!UIManager.stopMove && GameRun.GameState == GameRun.GAMESTATE.GameRun) {
			MoveToTouch();
		}
	}

 

private void MoveToTouch()
{
    Vector3 playerPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
    // A touch takes priority over the mouse in the same frame.
    if (Input.touchCount > 0)
    {
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            var touchPoint = Input.GetTouch(0).position;
            // The offset keeps the grab point: touching 50 px right of the plane makes the target
            // the plane's current spot, so the plane stays 50 px left of the finger.
            offsetPos = new Vector3(touchPoint.x, touchPoint.y, 0) - playerPos;
            touchPos.x = Input.GetTouch(0).position.x;
            touchPos.y = Input.GetTouch(0).position.y;
        }

        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            touchPos.x = Input.GetTouch(0).position.x;
            touchPos.y = Input.GetTouch(0).position.y;
        }
    }
    else if (Input.GetMouseButton(0))
    {
        if (Input.GetMouseButtonDown(0))
        {
            offsetPos = Input.mousePosition - playerPos;//first Touch
        }
        // Mouse positions in the top 15% of the screen are ignored, matching MaxY below; touches
        // are not filtered.
        if (Input.mousePosition.y <= Screen.height * 0.85f)
        {
            touchPos.x = Input.mousePosition.x;
            touchPos.y = Input.mousePosition.y;
        }
    }

    Vector2 targetScreenPos = new Vector2(touchPos.x - offsetPos.x, touchPos.y - offsetPos.y);

    // E.g. a target 200 px above on a 1000 px tall screen gives 0.2, which moves 0.2 * 500 = 100
    // units per second at higher quality.
    slope.x = (targetScreenPos.y - playerPos.y) / Screen.height;//tan
    slope.z = (targetScreenPos.x - playerPos.x) / Screen.width;

    if(UIManager.GameQuality == 0)
        thisTransform.position += new Vector3(slope.z, 0, slope.x) * Time.deltaTime * 400f;
    else
        thisTransform.position += new Vector3(slope.z, 0, slope.x) * Time.deltaTime * 500f;
    float MinX = 0;
    float MinY = 0;
    float MaxX = Screen.width;
    float MaxY = Screen.height * 0.85f;

    playerPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
    // Only one axis is clamped per frame: while x is out of range, y waits for a later frame.
    // Resetting the offset so the target equals the clamped spot stops the plane from pressing
    // against the edge.
    if (playerPos.x<MinX || playerPos.x>MaxX)
    {
        playerPos.x = Mathf.Clamp(playerPos.x, MinX, MaxX);
        offsetPos.x = touchPos.x - playerPos.x;
        Vector3 world = UIManager.Instance.gameCamera.ScreenToWorldPoint(playerPos);
        thisTransform.position = new Vector3(world.x, thisTransform.position.y, world.z);

        rotate.rotation = Quaternion.Slerp(rotate.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 10f);
    }
    else if (playerPos.y<MinY || playerPos.y>MaxY)
    {
        playerPos.y = Mathf.Clamp(playerPos.y, MinY, MaxY);
        offsetPos.y = touchPos.y - playerPos.y;
        Vector3 world = UIManager.Instance.gameCamera.ScreenToWorldPoint(playerPos);
        thisTransform.position = new Vector3(world.x, thisTransform.position.y, world.z);
        rotate.rotation = Quaternion.Slerp(rotate.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 10f);
    }
    else
    {
        // Pitches by the vertical distance and rolls much more strongly by the horizontal one,
        // easing toward the tilt at rate 10; at an edge it eases back to level.
        rotate.rotation = Quaternion.Slerp(rotate.rotation, Quaternion.Euler(slope.x * 80, 0, -slope.z * 1000), Time.deltaTime * 10f);
    }
}
	/// <summary>
	/// Preview shows the same model as Visual.
	/// </summary>
	public void SetModelType(PlaneModelType type) {
		planeUIModel.SetActive (type == PlaneModelType.UI);
		planeVisualModel.SetActive (type == PlaneModelType.Visual || type == PlaneModelType.Preview);
		planeVisualHitModel.SetActive (type == PlaneModelType.VisualHit);
	}

    public void GoUp() {
        // Moves forward at 50 units per second until the plane's depth from the game camera
        // reaches 1000.
        if (UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position).z < 1000)
            transform.Translate(Vector3.forward * 50 * Time.deltaTime);
    }
}
