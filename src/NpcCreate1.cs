/*
 * Runs an endless enemy schedule while the game state is GameRun. Half a second after Start the
 * first planeList2 formation spawns, and each later CreatePlaneNew call spawns the next one. A
 * call past the last formation switches the two random streams on by setting their indices to 0.
 * The streams shorten their intervals as spawns accumulate. A boss timer, independent of both
 * streams, repeats a warning and a boss every bossTime seconds from the start.
 */
using UnityEngine;
using System.Collections;

public class NpcCreate1 : MonoBehaviour
{

    public static NpcCreate1 Instance;

    Transform thisTransform;

    public Transform rampagePlane;

    public Transform[] planeList;
    public Transform[] planeList1;
    public Transform[] planeList2;

    int planeTime;
    int planeIndex;
    float curPlaneTime;

    int planeTime1;
    int planeIndex1;
    float curPlaneTime1;

    int planeIndex2;

    bool isBossWarningCreate;

    /// <summary>
    /// Boss的索引
    /// </summary>
    int bossIndex;

    /// <summary>
    /// Boss的当前时间
    /// </summary>
    float curBossTime;

    public Transform[] boss;

    /// <summary>
    /// Private and never assigned in this class, so it stays false and CreateBoss always takes the
    /// z-offset branch.
    /// </summary>
    bool bossPos;

    /// <summary>
    /// Seconds between bosses; each warning comes four seconds before its boss.
    /// </summary>
    public int bossTime = 10;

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

        isBossWarningCreate = false;
        
        CreatePlaneNew();

    }

    void Update()
    {
        if (GameRun.GameState == GameRun.GAMESTATE.GameRun)
        {
            updateCreatePlane();
            updateCreatePlane1();
            updateCreateBoss();
        }
    }

    void OnDestroy() {
        Instance = null;
    }

    void init()
    {
        planeIndex = -1;
        planeIndex1 = -1;
        planeIndex2 = 0;

        // Starting intervals in seconds. Because they are ints, they shrink in whole-second steps.
        planeTime = 8;
        planeTime1 = 11;

        curPlaneTime = 0;
        curPlaneTime1 = 0;

        bossIndex = 0;
        curBossTime = 0;
    }

    void updateCreatePlane()
    {
        // Stays at -1 until CreatePlaneNew has run out of formations.
        if (planeIndex < 0)
        {
            return;
        }
        curPlaneTime += Time.deltaTime;
        if (curPlaneTime >= planeTime)
        {
            CreatePlane();
            curPlaneTime = 0;
            planeIndex++;

            //难度递增
            if (planeIndex % 3 == 0 && planeTime > 4)
            {
                planeTime--;
            }
        }
    }

    void updateCreatePlane1()
    {
        if (planeIndex1 < 0)
        {
            return;
        }
        curPlaneTime1 += Time.deltaTime;
        if (curPlaneTime1 >= planeTime1)
        {
            CreatePlane1();
            curPlaneTime1 = 0;
            planeIndex1++;

            //难度递增
            if (planeIndex1 % 6 == 0 && planeTime1 > 8)
            {
                planeTime1--;
            }
        }
    }

    void updateCreateBoss()
    {
        curBossTime += Time.deltaTime;

        if (curBossTime >= bossTime - 4 && !isBossWarningCreate)
        {
            CreateBossWarning();
            isBossWarningCreate = true;
        }

        if (curBossTime >= bossTime)
        {
            CreateBoss();
            // Resetting the timer and the warning flag repeats the cycle. Example: bossTime 10
            // gives warnings at 6, 16 and 26 s and bosses at 10, 20 and 30 s.
            curBossTime = 0;
            isBossWarningCreate = false;
        }
    }

    /// <summary>
    /// 生成Boss警报
    /// </summary>
    void CreateBossWarning()
    {
        GameRun.Instance.StartCoroutine("ShowBossWarning");
    }

    /// <summary>
    /// 生成Boss
    /// </summary>
    void CreateBoss()
    {
        int index = bossIndex;
        // The first three bosses are boss[0], boss[1] and boss[2] in order; from the fourth boss
        // on, the pick is random.
        if (bossIndex > 2)
        {
            index = Random.Range(0, boss.Length);
        }
        Transform temp = Instantiate(boss[index]) as Transform;
        Vector3 controlPos = UIManager.Instance.control.position;
        Vector3 originPos = boss[index].position;
        if (bossPos)
        {
            temp.position = originPos;
        }
        else
        {
            temp.position = new Vector3(originPos.x, originPos.y, controlPos.z + originPos.z);
        }
        temp.name = boss[index].name;
        UIManager.AddCurLevelSocreCount(EnemyScore.Score);
        bossIndex++ ;
    }

    /// <summary>
    /// 创造普通飞机
    /// </summary>
    void CreatePlane()
    {
        int index = Random.Range(0, planeList.Length);
        Transform temp = Instantiate(planeList[index]) as Transform;
        temp.name = "(planeList:index" + planeIndex + ")" + temp.name;
        temp.parent = thisTransform;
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

    /// <summary>
    /// 生成飞机成队
    /// </summary>
    public void CreatePlaneNew()
    {

        // With no formations left, this enables both random streams instead of spawning.
        // planeIndex2 is not reset, so every later call does the same.
        if(planeIndex2 > planeList2.Length - 1)
        {
            planeIndex = 0;
            planeIndex1 = 0;
            return;
        }
        Transform temp = Instantiate(planeList2[planeIndex2]) as Transform;
        temp.name = "(planeList2:index" + planeIndex2 + ")" + temp.name;
        temp.parent = thisTransform;
        temp.localPosition = planeList2[planeIndex2].position;
        temp.localRotation = planeList2[planeIndex2].rotation;
        // Each formation root receives its own PlaneGroup component.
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
}
