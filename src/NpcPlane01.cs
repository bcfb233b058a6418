/*
 * A concrete enemy plane driven by the string state inherited from NpcPlane. In "move" it can be
 * killed by the player's skill, may drift and turn toward the player when low on screen, spins its
 * propellers and is marked for removal after leaving the screen. "dead" lasts one frame: it
 * disables the path and FlowerAttribute, raises NpcPlaneDead and drops the shadow. It then picks
 * either a falling crash in "destroy" (30% chance) or immediate removal in "destroy1". A detached
 * shadow follows the plane 20 units below, updated in LateUpdate.
 */
using UnityEngine;

//NPC飞机类型1
public class NpcPlane01 : NpcPlane
{
    public Transform shadow;
    public Transform[] axi;
    public GameObject bullet;

    [HideInInspector]
    public PlanePath path;
    //状态
    /// <summary>
    /// 对准自机。
    /// </summary>
    public bool IsLookAt;
    public bool IsBack;
    public bool canUIShake;

    /// <summary>
    /// Raised with the plane's GameObject once per plane, as it passes through the dead state.
    /// </summary>
    public static System.Action<GameObject> NpcPlaneDead;


    //初始化
    void Start()
    {
        base.Start();
        Init();
        // Unparented so that LateUpdate alone sets the shadow's pose.
        shadow.parent = null;
    }
    void LateUpdate()
    {
        if (shadow && GameRun.GameState == GameRun.GAMESTATE.GameRun)
        {
            shadow.rotation = thisTransform.rotation;
            shadow.position = new Vector3(thisTransform.position.x, thisTransform.position.y - 20, thisTransform.position.z);
        }
    }
    //行为
    void Update()
    {
        base.Update();
        if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
        {
            switch (state)
            {
                case "move":
                    // While pcSkill is set, every on-screen plane in "move" takes 100 damage per
                    // frame.
                    if (PCManager.pcSkill && IsPlaneInScreen())
                    {
                        ApplyDamage(100);
                    }
                    if (IsLookAt)
                    {

                        // Uses Camera.main, not UIManager's gameCamera, to test for the lowest 30%
                        // of the screen.
                        if (Camera.main.WorldToScreenPoint(transform.position).y < Screen.height * 0.3f)
                        {
                            GunRotate();
                            // Rolls 0 and 2 out of 0–3 move left and 1 and 3 move right. Each
                            // frame is therefore an even coin toss, jittering the plane sideways
                            // at 3 units/s.
                            int roll = Random.Range(0, 4);
                            if (roll == 0 || roll == 2)
                            {
                                thisTransform.Translate(Vector3.left * Time.deltaTime * 3, Space.World);
                            }
                            else
                            {
                                thisTransform.Translate(Vector3.right * Time.deltaTime * 3, Space.World);
                            }
                        }
                    }
                    if (IsBack)
                    {
                        thisTransform.rotation = Quaternion.identity;
                    }
                    //螺旋桨转动
                    for (int i = 0; i < axi.Length; i++)
                    {
                        axi[i].Rotate(Vector3.forward * Time.deltaTime * 800);
                    }
                    Move();
                    break;
                case "dead":
                    if (path != null)
                    {
                        path.enabled = false;
                    }
                    if (flower) {
                        flower.enabled = false;
                    }
                    if (NpcPlaneDead != null)
                    {
                        NpcPlaneDead(gameObject);
                    }
                    // Destroyed in the dead frame, before either destroy state runs.
                    Destroy(shadow.gameObject);
                    if (canUIShake) {
                        GameRun.Instance.SetCameraOffset();
                    }



                    // Example: a Random.value of 0.25 chooses the falling crash, while 0.5 removes
                    // the plane at once. Here only the crash branch calls SendDeadToGroup;
                    // "destroy1" calls it itself.
                    if (Random.value < 0.3f)
                    {
                        state = "destroy";
                        SendDeadToGroup();
                    }
                    else
                    {
                        state = "destroy1";
                    }
                    break;
                case "destroy":
                    {
                        DestroyBloodProgress();
                        Fall();
                        break;
                    }
                case "destroy1":
                    // Destroying the parent object removes this plane along with it.
                    Destroy(thisTransform.parent.gameObject);
                    if (shadow)
                    {
                        Destroy(shadow.gameObject);
                    }
                    SendDeadToGroup();
                    break;
            }
        }
    }

    float g;
    bool hasEnteredScreen;

    /// <summary>
    /// 飞机掉落
    /// </summary>
    void Fall()
    {
        // g rises by one per frame up to 10, so the drop speed ramps to 10 units/s over the first
        // ten frames of the fall.
        if (g < 10)
        {
            g++;
        }
        thisTransform.Translate(-Vector3.up * g * Time.deltaTime, Space.World);
        // Rolls 180°/s about the nose, moves forward at 10 units/s and tilts 30°/s about a
        // horizontal axis, producing a spiralling dive.
        thisTransform.Rotate(thisTransform.forward, Time.deltaTime * 180, Space.World);
        thisTransform.Translate(thisTransform.forward * 10 * Time.deltaTime, Space.World);
        thisTransform.Rotate(Quaternion.Euler(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * -30, Space.World);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PCTag")
        {
            //碰撞到主机之后，应用伤害
            PCManager.Instance.PCApplyDamage(1f);
            // Ramming the player deals the plane its own maxBlood as damage.
            ApplyDamage(maxBlood);
        }
    }

    void Move()
    {
        Vector3 planeScreenPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
        float leftX = 0;
        float bottomY = 0;
        float rightX = Screen.width;
        float topY = Screen.height;
        // hasEnteredScreen latches, so a plane that spawns off screen is not removed before it
        // first appears.
        if (!hasEnteredScreen)
        {
            if (planeScreenPos.x > leftX && planeScreenPos.x < rightX && planeScreenPos.y >
                bottomY && planeScreenPos.y < topY)
            {
                hasEnteredScreen = true;
            }
        }
        if (hasEnteredScreen)
        {
            // Example: on a 1920-pixel-wide screen the plane is marked once x drops below -200 or
            // rises above 2120.
            if (planeScreenPos.x < leftX - 200 || planeScreenPos.x > rightX + 200 || planeScreenPos.y < bottomY - 200 || planeScreenPos.y > topY + 200)
            {
                state = "destroy1";
            }
        }
    }

    bool IsPlaneInScreen()
    {
        Vector3 planeScreenPos = UIManager.Instance.gameCamera.WorldToScreenPoint(thisTransform.position);
        float leftX = 0;
        float bottomY = 0;
        float rightX = Screen.width;
        float topY = Screen.height;
        if (planeScreenPos.x > leftX && planeScreenPos.x < rightX && planeScreenPos.y >
            bottomY && planeScreenPos.y < topY)
        {
            return true;
        }
        return false;
    }

    public void GoDead() {
        // Skips ApplyDamage's score and rewards and goes straight to removal.
        state = "destroy1";
    }
}
