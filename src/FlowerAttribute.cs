using UnityEngine;

/// <summary>
/// Base emitter: shared timing fields, projection of emit points onto the play plane and an
/// on-screen test.
/// </summary>
public class FlowerAttribute : MonoBehaviour {
    /// <summary>
    /// 发射子弹
    /// </summary>
    public GameObject bullet;
    public GameObject bullet2;
    /// <summary>
    /// 发射子弹的位置
    /// </summary>
    public Transform[] bulletPos ;
    /// <summary>
    /// 子弹发射次数
    /// </summary>
    public int num = 1;
    /// <summary>
    /// 发子弹的间隔时间
    /// </summary>
    public float shootTime;
    /// <summary>
    /// 每次发射一颗子弹
    /// </summary>
    public float intervalTime;
    /// <summary>
    /// 发射两次子弹的间隔时间
    /// </summary>
    public float numTime;
    public GameObject effects;

    public static bool isStartEnable = true;
    protected Transform thisTrans;
    protected GameObject thisObj;
    // isShoot starts true, so an emitter fires its first cycle on the first Update.
    protected bool isShoot=true;

    protected GameObject curBullet;
    //目标判定点到屏幕射线碰撞点
    private Ray ray;
    private float angleFromDown;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (thisTrans == null)
        {
            thisTrans = transform;
        }
        if (thisObj == null)
        {
            thisObj = thisTrans.gameObject;
        }
    }
    /// <summary>
    /// An emitter enabled again starts a fresh cycle: a deactivated object's cycle was stopped
    /// midway, and one left running while the component was off would fire twice.
    /// </summary>
    public void OnEnable()
    {
        StopAllCoroutines();
        isShoot = true;
    }

    /// <summary>
    /// 计算目标发射点
    /// </summary>
    /// <param name="tra"></param>
    /// <returns></returns>
    public Vector3 CountTarget(Transform tra)
    {
        Camera cam = UIManager.Instance != null ? UIManager.Instance.gameCamera : Camera.main;
        ray = new Ray(cam.transform.position, tra.position - cam.transform.position);
        angleFromDown = Vector3.Angle(ray.direction, -Vector3.up);
        // Length from the camera to the plane h below it along the ray: h divided by the cosine of
        // the angle from straight down. For h 10 at 60 degrees, 20 units.
        return ray.GetPoint(UIManager.h / Mathf.Cos(angleFromDown / 180.0f * Mathf.PI));
    }

    /// <summary>
    /// 在屏幕显示内
    /// </summary>
    public bool IsInScreen()
    {
        Camera cam = UIManager.Instance != null ? UIManager.Instance.gameCamera : Camera.main;
        Vector3 screenPos = cam.WorldToScreenPoint(transform.position);
        // The bottom 200 pixels count as off screen, so emitters there do not fire.
        if ((screenPos.x > 0) && (screenPos.x < Screen.width) && (screenPos.y > 200) && (screenPos.y < Screen.height))
        {
            return true;
        }
        return false;
    }
}
