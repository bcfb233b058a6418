/*
 * Drives a level's enemy schedule from Update, and only while the game state is GameRun. The
 * schedule is a first formation from planeList2, two timed random streams from planeList and
 * planeList1, one health pickup, and a boss announced by a warning four seconds ahead. After the
 * boss comes a fixed sequence of bossPlaneList escorts. Awake resets the counters and leaves the
 * stream indices at -1, which disables them; Start, half a second later, sets them to 0 and arms
 * the pickup timer. CreateBoss is what sets bossPlaneIndex to 0, so escorts begin only once the
 * boss exists.
 */
using UnityEngine;
using System.Collections;

//敌人创造
[ExecuteInEditMode]
public class NpcCreate : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the most recently awakened instance.
    /// </summary>
    public static NpcCreate Instance;
    private bool isBossCreate;
    private bool isBossWarningCreate;
    public int bossTime;
    public Transform boss;

    public Transform[] bossPlaneList;
    public float[] bossPlaneTime;
    public bool bossPos;

    public Transform rampagePlane;

    public Transform[] planeList;
    public float[] time;

    public Transform[] planeList1;
    public float[] time1;

    public Transform[] planeList2;
    public float[] time2;

    public GameObject bloodObj;
    /// <summary>
    /// Replaced in Start by bossTime + 4, so the pickup arrives four seconds after the boss.
    /// </summary>
    private float bloodTime = 180;

    Transform thisTransform;
    float curTime;
    float curTime1;
    float curBloodTime;
    float curBossTime;
    float curBossPlaneTime;
    int planeIndex;
    int planeIndex1;
    int planeIndex2;
    int bossPlaneIndex;

    void Awake()
    {
        Instance = this;
        init();
    }
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        thisTransform = transform;
        // Example: bossTime 60 gives a pickup at 64 s. Moving curBloodTime from -1 to 0 is what
        // arms updateCreateBlood.
        bloodTime = bossTime + 4;
        curBloodTime = 0;
        planeIndex = 0;
        planeIndex1 = 0;
        planeIndex2 = 0;
        isBossCreate = false;
        isBossWarningCreate = false;
    }

    void OnDestroy() {
        Instance = null;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
        {
            updateCreatePlaneNew();
            updateCreatePlane();
            updateCreatePlane1();
            updateCreateBlood();
            updateCreateBoss();
            updateCreateBossPlane();
        }

    }

    void updateCreatePlaneNew()
    {
        // Fires only while planeIndex2 is 0. CreatePlaneNew increments it, so from Update this
        // spawns only the first formation; further formations need CreatePlaneNew to be called
        // again.
        if (planeIndex2 == 0)
        {
            CreatePlaneNew();
        }
    }

    
    void init()
    {
        curTime = 0;
        curTime1 = 0;
        curBloodTime = -1;
        curBossTime = 0;
        curBossPlaneTime = 0f;
        planeIndex = -1;
        planeIndex1 = -1;
        planeIndex2 = 0;
        bossPlaneIndex = -1;
    }    

    void updateCreatePlane()
    {
        // An index of -1 (before Start) or one past the end of time stops this stream. Each entry
        // of time is the delay since the previous spawn: time {2, 5} spawns at 2 s and at 7 s,
        // then stops. The prefab is picked from planeList independently of time's length.
        if (time.Length <= 0 || planeIndex < 0 || planeIndex > time.Length - 1)
        {
            return;
        }
        curTime += Time.deltaTime;
        if (curTime >= time[planeIndex])
        {
            CreatePlane();
            planeIndex++;
            curTime = 0;
        }
    }

    void updateCreatePlane1()
    {
        if (time1.Length <= 0 || planeIndex1 < 0 || planeIndex1 > time1.Length - 1)
        {
            return;
        }
        curTime1 += Time.deltaTime;
        if (curTime1 >= time1[planeIndex1])
        {
            CreatePlane1();
            planeIndex1++;
            curTime1 = 0;
        }
    }

    void updateCreateBlood()
    {
        // A curBloodTime of -1 means disarmed. After one spawn it returns to -1, so each arming
        // produces at most one pickup.
        if (bloodObj == null || curBloodTime < 0)
        {
            return;
        }
        curBloodTime += Time.deltaTime;
        if (curBloodTime >= bloodTime)
        {
            CreateBlood();
            curBloodTime = -1;
        }
    }

    void updateCreateBoss()
    {
        if (isBossCreate)
        {
            return;
        }

        curBossTime += Time.deltaTime;

        // Example: bossTime 30 raises the warning at 26 s and creates the boss at 30 s. After
        // that, isBossCreate stops this timer for good.
        if (curBossTime >= bossTime - 4 && !isBossWarningCreate)
        {
            CreateBossWarning();
            isBossWarningCreate = true;
        }

        if (curBossTime >= bossTime)
        {
            CreateBoss();
            isBossCreate = true;
        }
    }
    
    void updateCreateBossPlane()
    {
        // bossPlaneIndex stays -1 until CreateBoss sets it to 0. bossPlaneTime and bossPlaneList
        // share the index, so bossPlaneList needs at least as many entries as bossPlaneTime.
        if (bossPlaneTime.Length <= 0 || bossPlaneIndex < 0 || bossPlaneIndex > bossPlaneTime.Length - 1)
        {
            return;
        }
        curBossPlaneTime += Time.deltaTime;
        if (curBossPlaneTime >= bossPlaneTime[bossPlaneIndex])
        {
            CreateBossPlane();
            bossPlaneIndex++;
            curBossPlaneTime = 0f;
        }
    }
    

    void CreatePlane()
    {
        // The integer overload of Random.Range excludes the upper bound, so every entry of
        // planeList can be picked.
        int index = Random.Range(0, planeList.Length);
        Transform temp = Instantiate(planeList[index]) as Transform;
        temp.name = "(planeList:index" + planeIndex + ")" + temp.name;
        temp.parent = thisTransform;
        // The prefab's own position and rotation are applied as local values, so they place the
        // plane relative to this spawner.
        temp.localPosition = planeList[index].position;
        temp.localRotation = planeList[index].rotation;
    }

    void CreatePlane1()
    {
        int index = Random.Range(0, planeList1.Length);
        Transform temp = Instantiate(planeList1[index]) as Transform;
        temp.name = "(planeList1:index" + planeIndex1 + ")" + temp.name;
        temp.parent = thisTransform;
        temp.localPosition = planeList1[index].position;
        temp.localRotation = planeList1[index].rotation;
    }

    void CreateBlood()
    {
        // Spawned at an offset from UIManager.Instance.control and left unparented, so it stays
        // where it appears in world space.
        Instantiate(bloodObj, UIManager.Instance.control.position + new Vector3(0f, -30f, 60f), Quaternion.identity);
    }

    void CreateBossPlane()
    {
        Transform temp = Instantiate(bossPlaneList[bossPlaneIndex]) as Transform;
        temp.parent = thisTransform;
        temp.localPosition = bossPlaneList[bossPlaneIndex].position;
        temp.localRotation = bossPlaneList[bossPlaneIndex].rotation;
    }

    /// <summary>
    /// 生成飞机成队
    /// </summary>
    public void CreatePlaneNew()
    {
        // Once the boss exists, no more formations spawn.
        if (isBossCreate)
        {
            return;
        }

        // Past the last entry the index wraps to 0, so repeated calls cycle through planeList2.
        if (planeIndex2 > planeList2.Length - 1)
        {
            planeIndex2 = 0;
        }
        Transform temp = Instantiate(planeList2[planeIndex2]) as Transform;
        temp.name = "(planeList2:index" + planeIndex2 + ")" + temp.name;
        temp.parent = thisTransform;
        temp.localPosition = planeList2[planeIndex2].position;
        temp.localRotation = planeList2[planeIndex2].rotation;
        temp.gameObject.AddComponent<PlaneGroup>();
        planeIndex2++;
    }

    /// <summary>
    /// 生成猛冲飞机
    /// </summary>
    public void CreateRampagePlane()
    {
        Transform temp = Instantiate(rampagePlane) as Transform;
        temp.name = "(RampagePlane)" + temp.name;
        temp.parent = thisTransform;
        temp.localPosition = rampagePlane.position;
        temp.localRotation = rampagePlane.rotation;
    }

    void CreateBossWarning()
    {
        // The coroutine is started by name on GameRun.Instance, so it belongs to that object
        // rather than to this spawner.
        GameRun.Instance.StartCoroutine("ShowBossWarning");
    }

    void CreateBoss()
    {
        Transform temp = Instantiate(boss) as Transform;
        Vector3 controlPos = UIManager.Instance.control.position;
        Vector3 originPos = boss.position;
        if (bossPos)
        {
            temp.position = originPos;
        }
        else
        {
            // With bossPos false only z is shifted, by the control's z. Example: prefab z 50 and
            // control z 200 put the boss at z 250.
            temp.position = new Vector3(originPos.x, originPos.y, controlPos.z + originPos.z);
        }
        temp.name = boss.name;
        UIManager.AddCurLevelSocreCount(EnemyScore.Score);
        // Starts the escort sequence in updateCreateBossPlane.
        bossPlaneIndex = 0;
    }
}
