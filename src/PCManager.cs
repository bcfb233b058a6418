/*
 * Runs the player's aircraft through a per-frame state machine. birth spawns the plane below the
 * control point, and invincible flies it up the screen. initShoot rebuilds its guns for the
 * current fire level and type, and shoot waits out the rebirth grace period before raising a
 * shield. death spends a life and either ends the game or waits in rebirthWait before birth again.
 * Hits arrive through PCApplyDamage, which checks the invincibility flags, the shield and a dodge
 * roll before lowering the static blood value. Fire changes only set a level and switch to
 * initShoot, so the guns are rebuilt on the next Update. Reaching level 5 starts a wingman pair
 * that LateUpdate steps through its own fade-in, shoot, wait and fade-out cycle.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Awake stores the live component in the static Instance, and other code reaches the plane, its
/// fire level and the static life, blood and shield fields through that reference.
/// </summary>
public class PCManager : MonoBehaviour
{
    /// <summary>
    /// 飞行器状态
    /// </summary>
    public enum PCSTATE
    {
        birth = 0,
        invincible = 1,
        initShoot = 2,
        shoot = 3,
        death = 4,
        deathWait = 5,
        rebirthWait = 6,
        stopShoot = 7,
    }

    [HideInInspector]
    public PCSTATE pcState;
    public static int InitialFire = 0;
    public Transform shieldPrefab;
    public static bool pcSkill;
    public static bool destroyNpcBullet;
    public GameObject exp;
    public GameObject miss;
    public GameObject[] FailDrops;
    public GameObject DamagedDrops;

    [HideInInspector]
    public int currentPC;
    [HideInInspector]
    public Transform pcObj;
    public List<PC> pcList { get; set; }
    public PC curPc { get { return pcList[currentPC]; } }
    /// <summary>
    /// Remaining lives. It is held in an ObscuredInt from the anti-cheat library, so the count is
    /// not stored as a plain int in memory. It is static, so it survives each plane rebirth and is
    /// shared with the static AddLife.
    /// </summary>
    public static ObscuredInt life;
    /// <summary>
    /// The level runs from 0 to 5 and selects the gun set: 0 uses fire01 and 5 uses fire06 in
    /// ChangeFireLevel.
    /// </summary>
    public int fireLevel { get; set; }//限定类型为火力等级
    public int fireAtt { get; set; }
    public int dodgeAtt { get; set; }
    public int armorAtt { get; set; }
    /// <summary>
    /// Current hit points. Awake sets it to 10, each birth refills it to armorAtt, and AddBlood
    /// caps it at armorAtt.
    /// </summary>
    public static float blood;
    private int currentBlood;
    public static PCManager Instance;
    [HideInInspector]
    public PlaneCtrl pcCtrl;
    public static int pcSkillDamage = 200;

    public static bool IsRebirth;
    public GameObject[] GlassBroken;
    /// <summary>
    /// Counts how long IsInvincible has been set; Update clears the flag once this reaches half a
    /// second.
    /// </summary>
    private float InvincibleTime = 0;
    /// <summary>
    /// Counts how long the skill invincibility has lasted; Update clears isSkillInvincible after
    /// two seconds.
    /// </summary>
    private float SkillIncincibleTime = 0;
    private bool IsInvincible = false;
    private bool isSkillInvincible = false;
    private float FireMaxEffectTime = 0;
    public static bool canFireMaxEffect = false;
    /// <summary>
    /// When set, the next time a reborn plane reaches its firing position it gets every property at
    /// full and its blood refilled to the new armorAtt.
    /// </summary>
    public bool isSuperRebirth = false;

    /// <summary>
    /// Driven by the waitInvincible coroutine rather than by Update, so its timer keeps running
    /// outside the splash and run states.
    /// </summary>
    private bool isInvincibleNew = false;
    private float t = 0;
    private float thrashSoundTimer = 0;

    private void Awake()
    {
        Instance = this;
        blood = 10;
    }

    public void PCApplyDamage(float Damage)
    {
        // Any one of these conditions discards the hit completely: no dodge roll, no combo reset
        // and no shield use.
        if (UIManager.bossOver || IsRebirth || IsInvincible || isSkillInvincible || isInvincibleNew)
        {
            return;
        }

        // A shield absorbs a whole hit whatever its size. The hit turns the bullets to gold and
        // removes the shield, and blood is left untouched.
        if (shieldTrans != null)
        {
            GameRun.Instance.BulletBecomeGold();
            DestroyShield();
            return;
        }

        // Random.Range with ints returns 0 to 49, so the chance to dodge is (difference + 1) / 50.
        // For example, dodgeAtt 5 and a plane dodge of 2 give a difference of 3; the values 0 to 3
        // dodge, which is 4 in 50 or 8%. A negative difference never dodges.
        if (Random.Range(0, 50) <= dodgeAtt - pcList[currentPC].dodge)
        {
            Instantiate(miss, pcObj.position, Quaternion.identity);
        }
        else
        {
            // The combo is cleared on every hit that is not dodged, even while the plane is
            // already in a death state.
            UIManager.comboPoint=0;
            // Every hit that gets this far costs at least one point of blood, even when the
            // incoming damage is zero or negative.
            if (Damage <= 0)Damage = 1;

            if (pcState != PCSTATE.death && pcState != PCSTATE.deathWait)
            {
                blood -= Damage;
                UIManager.HurtNumber++;
                UIManager.Instance.SetCameraOffset();
                
                if (Application.platform == RuntimePlatform.Android && UIManager.playVibrate)
                {
                    Handheld.Vibrate();
                }

                // The short half-second guard is set on every damaging hit, lethal ones included.
                // It stops several bullets from landing in the same moment.
                IsInvincible = true;
                Instantiate(GlassBroken[0],new Vector3(Random.Range(-0.4f,0.4f),Random.Range(-0.9f,0.9f),0), Quaternion.identity);
                Instantiate(GlassBroken[1],new Vector3(Random.Range(-0.4f,0.4f),Random.Range(-0.9f,0.9f),0), Quaternion.identity);
                // Random.Range(0,2) returns 0 or 1, so a third shard appears half the time. It
                // uses the first or second glass prefab at random.
                if (Random.Range(0,2)==0)
                {
                    Instantiate(GlassBroken[Random.Range(0,2)],new Vector3(Random.Range(-0.4f,0.4f),Random.Range(-0.9f,0.9f),0), Quaternion.identity);
                }

                // A surviving hit also grants two seconds of isInvincibleNew through the
                // coroutine, on top of the half-second guard.
                if (blood > 0)
                {
                    pcCtrl.Flash();
                    SetInvincibleTime(2);
                }
                else
                {
                    // A lethal hit clamps blood to zero and only sets the state. The life is spent
                    // and the plane is destroyed by the death case on the next Update.
                    UIManager.isClickButton = true;
                    blood = 0;
                    pcState = PCSTATE.death;
                }

                SoundManager.mInstance.PlaySound(SoundManager.mInstance.damageAudio);
                SoundManager.mInstance.PlaySound(SoundManager.mInstance.glassBrokeAudio);
                // A surviving hit costs one fire level and drops a pickup away from the plane.
                // FireDown switches to initShoot, so the guns shrink on the next frame.
                if (fireLevel > 0 && pcState != PCSTATE.death)
                {
                    FireDown();
                    Vector3 randomPos = getDropRandomPos();
                    ObjectBuffer.InstantiateObject(DamagedDrops, randomPos,Quaternion.identity);
                }
            }
        }
    }

    /// <summary>
    /// Picks a random point around the plane, from -8 to 8 across and 0 to 8 ahead, retrying until
    /// it is at least 5 units away. The start point is the plane itself, so at least one draw
    /// always happens. For example, offsets (3, 2) lie about 3.6 away and are redrawn; offsets (4,
    /// 4) lie about 5.7 away and are kept.
    /// </summary>
    private Vector3 getDropRandomPos()
    {
        Vector3 randomPos = pcObj.position;
        while (Vector3.Distance(randomPos,pcObj.position)<5)
        {
           float randomX = pcObj.position.x +Random.Range(-8f,8f);
           float randomY = pcObj.position.y;
           float randomZ = pcObj.position.z +Random.Range(0f,8f);
           randomPos=new Vector3(randomX,randomY,randomZ);
        }

        return randomPos;
    }

    /// <summary>
    /// 设定玩家无敌时间
    /// </summary>
    /// <param name="time"></param>
    public void SetInvincibleTime(float time)
    {
        StartCoroutine(waitInvincible(time));
    }

    /// <summary>
    /// Each call runs its own coroutine. With overlapping calls, the first one to finish clears the
    /// flag.
    /// </summary>
    private IEnumerator waitInvincible(float time)
    {
        isInvincibleNew = true;
        yield return new WaitForSeconds(time);
        isInvincibleNew = false;
    }

    /// <summary>
    /// 获取当前飞机并初始化
    /// </summary>
    public void InitPcProperty()
    {
        // Copies the current plane's base values. Birth refills blood to armorAtt, so these values
        // must be set before a plane is spawned, or it starts with whatever armorAtt held.
        fireLevel = curPc.fireLevel;
        fireAtt = curPc.fireAtt;
        dodgeAtt = curPc.dodgeAtt;
        armorAtt = curPc.curArmorAdd;
    }

    /// <summary>
    /// 所有属性满级
    /// </summary>
    public void PcPropertyFull()
    {
        FireFull();
        // Raises attack and dodge by four above the plane's base; for example, a base fireAtt of 2
        // becomes 6. It also forces fire level 5 through FireFull, which starts the wingmen.
        fireAtt = curPc.fireAtt + 5 - 1;
        dodgeAtt = curPc.dodgeAtt + 5 - 1;
        armorAtt = curPc.armorAddFull;
    }

    /// <summary>
    /// 加血
    /// </summary>
    public void AddBlood(int Blood)
    {
        // Heals up to the armor value. For example, blood 8 plus 5 with armorAtt 10 gives 13,
        // which is clamped to 10.
        blood = blood + Blood;
        if (blood > armorAtt)
            blood = armorAtt;
    }

    /// <summary>
    /// 加命
    /// </summary>
    public static void AddLife(ObscuredInt life)
    {
        // Adds to the static life count and saves at once through the UI manager. It can be called
        // with no plane present.
        PCManager.life = PCManager.life + life;
        UIManager.Instance.SaveData();
    }

    /// <summary>
    /// 加盾
    /// </summary>
    public void AddShield(ObscuredInt shield)
    {
        // Shield charges live in the UI manager's skill counts, indexed by the Shield skill id,
        // and are saved right away.
        UIManager.skillNum[(int)ItemManager.SkillID.Shield] += shield;
        UIManager.Instance.SaveData();
    }
    private void Update()
    {
        // All timers and the whole state machine advance only in the splash and run game states;
        // in any other state everything here pauses.
        if (GameRun.GameState == GameRun.GAMESTATE.GameSplash || GameRun.GameState == GameRun.GAMESTATE.GameRun)
        {

            if (IsInvincible)
            {
                if (InvincibleTime < 0.5f)
                {
                    InvincibleTime = InvincibleTime + Time.deltaTime;
                }
                else
                {
                    IsInvincible = false;
                    InvincibleTime = 0;
                }
            }

            if (isSkillInvincible)
            {
                if (SkillIncincibleTime < 2)
                {
                    SkillIncincibleTime = SkillIncincibleTime + Time.deltaTime;
                }
                else
                {
                    isSkillInvincible = false;
                    SkillIncincibleTime = 0;
                }
            }

            // Whenever this flag is false, it is set back to true after half a second of running
            // game time.
            if (!canFireMaxEffect)
            {
                if (FireMaxEffectTime < 0.5f)
                {
                    FireMaxEffectTime = FireMaxEffectTime + Time.deltaTime;
                }
                else
                {
                    canFireMaxEffect = true;
                    FireMaxEffectTime = 0;
                }
            }

            // At maximum fire the thrash sound plays about ten times a second, while thrashSoundTimer
            // counts up to 0.1 seconds.
            if (fireLevel == 5)
            {
                thrashSoundTimer = thrashSoundTimer + Time.deltaTime;
                if (thrashSoundTimer > 0.1f)
                {
                    SoundManager.mInstance.PlaySound(SoundManager.mInstance.thrashAudio);
                    thrashSoundTimer = 0;
                }
            }
            // birth spawns the plane and initShoot rebuilds the guns, each in one frame; the
            // invincible state flies the plane onto the screen over many frames, and shoot waits out
            // the rebirth grace period.
            switch (pcState)
            {
                case PCSTATE.birth:// 出生飞行器状态
                    // IsRebirth makes PCApplyDamage ignore hits from the moment of spawning until
                    // the shoot state grants the rebirth shield.
                    IsRebirth = true;
                    GameRun.Instance.propWaitSprite[0].fillAmount = 1;
                    BirthTime = 0;
                    t = 0;
                    Vector3 vec = UIManager.Instance.control.position;
                    // The plane spawns 30 units below and 20 behind the control point, off screen,
                    // so the invincible state can fly it into view.
                    Vector3 pos = new Vector3(vec.x, vec.y - 30, vec.z - 20);
                    GameObject go = (GameObject)Instantiate(pcList[currentPC].prefab, pos, Quaternion.identity);
                    pcObj = go.transform;
                    // Parenting to the control transform makes the plane follow player input from
                    // then on.
                    pcObj.parent = UIManager.Instance.control;
                    pcCtrl = pcObj.GetComponent<PlaneCtrl>();
                    pcCtrl.SetModelType(PlaneModelType.Visual);
                    pcState = PCSTATE.invincible;
                    // The child named Effect is the level-5 effect. FireFull and FireUp turn it
                    // on, and the end of the wingman cycle turns it off.
                    BaoZouEffect = pcObj.FindChild("Effect").gameObject;
                    UIManager.stopMove = false;
                    // Every new plane starts with full blood equal to armorAtt.
                    blood = armorAtt;
                    SoundManager.mInstance.PlaySound(SoundManager.mInstance.rebirthAudio);
                    break;
                case PCSTATE.invincible: // 玩家重生无敌状态
                    // The plane climbs at 15 units per second until its screen position is above
                    // 30% of the screen height. On a 1080-pixel screen that is 324 pixels.
                    if (UIManager.Instance.gameCamera.WorldToScreenPoint(pcObj.position).y <= Screen.height * 0.3f)
                    {
                        pcObj.Translate(Vector3.forward * Time.deltaTime * 15);
                    }
                    else
                    {
                        // The super rebirth is applied here, not at birth, so the full properties
                        // take effect once the plane is in position.
                        if (isSuperRebirth)
                        {
                            isSuperRebirth = false;
                            PcPropertyFull();
                            blood = armorAtt;
                        }
                        pcState = PCSTATE.initShoot;
                        // The level's opening dialog is shown once, on the first arrival, and only
                        // in the first game mode; clearing start stops it from appearing again on
                        // later rebirths.
                        if (GameRun.Instance.start && UIManager.curGameMode == (int)UIManager.GameMode.GameMode1)
                        {
                            GameRun.Instance.ShowTalk(UIManager.curLevelID, false);
                            GameRun.Instance.start = false;
                        }
                    }
                    break;
                case PCSTATE.initShoot:
                    // A freshly spawned plane has its controller disabled, so input control starts
                    // only after the fly-in; the rotation tween is stopped first.
                    if (!pcCtrl.enabled)
                    {
                        pcObj.GetComponent<TweenRotation>().enabled = false;
                        pcCtrl.enabled = true;
                    }
                    // ChangeFireLevel only switches guns on, so every gun must be closed first, or
                    // the guns of an earlier level or type would stay active.
                    CloseFire(pcCtrl);
                    ChangeFireLevel(pcCtrl, fireLevel, pcList[currentPC].fireType);
                    pcState = PCSTATE.shoot;
                    break;
                case PCSTATE.shoot:
                    // After reaching firing position the plane keeps rebirth immunity for just
                    // over one second. It then gets a shield, and the stored shield count is
                    // topped up to at least one.
                    if (IsRebirth && BirthTime > 1)
                    {
                        if (UIManager.skillNum[(int)ItemManager.SkillID.Shield] < 1)
                        {
                            UIManager.skillNum[(int)ItemManager.SkillID.Shield] = 1;
                            GameRun.Instance.ChangeSkillNum();
                        }
                        IsRebirth = false;
                        BirthTime = 0;
                        InsShield();
                    }
                    else
                    {
                        BirthTime = BirthTime + Time.deltaTime;
                        
                    }
                    break;
                case PCSTATE.death:
                    UIManager.ChangeAchievement(2);
                    #region 购买火力重生
                    // Dying clears a purchased fire level: buyFire is reset and buyPreFire returns
                    // to -1, which marks that no level is stored.
                    if (pcList[currentPC].buyFire == 1)
                    {
                        pcList[currentPC].buyFire = 0;
                        if (pcList[currentPC].buyPreFire != -1)
                        {
                            fireLevel = pcList[currentPC].buyPreFire;
                        }
                        pcList[currentPC].buyPreFire = -1;
                    }
                    #endregion
                    // Both the live life count and the stored prop count drop. The LifePropCount
                    // setter ignores negative values, so the stored count stays at zero rather
                    // than going below it.
                    life--;
                    LifePropCount--;
                    if (life <= 0)
                    {
                        // On the final death, five damage drops and every FailDrops item scatter
                        // by whole units, -2 to 1 to the side and 0 to 3 ahead.
                        for (int i = 0; i < 5; i++)
                        {
                            Vector3 randomPos = new Vector3(pcObj.position.x + Random.Range(-2, 2), pcObj.position.y, pcObj.position.z + Random.Range(0, 4));
                            var drops =ObjectBuffer.InstantiateObject(DamagedDrops,randomPos,Quaternion.identity);
                            drops.GetComponent<Props>().moveSpeed = 7;
                        }

                        for (int i = 0; i < FailDrops.Length; i++)
                        {
                            Vector3 randomPos = new Vector3(pcObj.position.x + Random.Range(-2, 2), pcObj.position.y, pcObj.position.z + Random.Range(0, 4));
                            var drops =ObjectBuffer.InstantiateObject(FailDrops[i],randomPos,Quaternion.identity);
                            drops.GetComponent<Props>().moveSpeed = 7;
                        }

                        life = 0;
                        UIManager.Instance.GameOver(false);
                        pcState = PCSTATE.deathWait;
                    }
                    else
                    {
                        // A non-final death drops one damage pickup per fire level held. For
                        // example, level 3 drops three.
                        for (int i = 0; i < fireLevel; i++)
                        {
                            Vector3 randomPos = new Vector3(pcObj.position.x + Random.Range(-2, 2), pcObj.position.y, pcObj.position.z + Random.Range(0, 4));
                            var drops =ObjectBuffer.InstantiateObject(DamagedDrops,randomPos,Quaternion.identity);
                            drops.GetComponent<Props>().moveSpeed = 7;
                        }
                        pcState = PCSTATE.rebirthWait;
                        UIManager.isClickButton = false;
                    }
                    // Every new plane restarts at one below the plane's pcLevel. For example, a
                    // pcLevel of 2 restarts at level 1, which uses the fire02 guns.
                    fireLevel = pcList[currentPC].pcLevel-1;
                    Instantiate(exp, pcObj.position, Quaternion.identity);
                    // Once pcObj is destroyed, the next LateUpdate finds it null and removes any
                    // wingmen straight away.
                    Destroy(pcObj.gameObject);
                    break;
                case PCSTATE.rebirthWait:
                    PlaneRebirth();
                    break;
                case PCSTATE.stopShoot:
                    CloseFire(pcCtrl);
                    break;
            }
        }
    }

    private float BirthTime;
    Transform[] wingmanObj = new Transform[2];
    PlaneCtrl[] wingmanCtrl = new PlaneCtrl[2];
    public static Transform shieldTrans;

    private GameObject BaoZouEffect;


    private float rebirthWaitTime = 0;
    /// <summary>
    /// 飞行器重生
    /// </summary>
    void PlaneRebirth()
    {
        // The wait is measured in Update frames, so it only counts while the game is in the splash
        // or run state; after more than 2.5 seconds the birth state spawns a new plane.
        rebirthWaitTime = rebirthWaitTime + Time.deltaTime;
        if (rebirthWaitTime > 2.5)
        {
            pcState = PCSTATE.birth;
            rebirthWaitTime = 0;
        }
    }

    /// <summary>
    /// The wingmen are placed after Update has moved and rotated the main plane, so they track its
    /// position for the current frame.
    /// </summary>
    private void LateUpdate()
    {

        Wingman();
    }

    /// <summary>
    /// 关闭当前飞机火力
    /// </summary>
    public void CloseCurPcFire()
    {
        CloseFire(pcCtrl);
    }

    /// <summary>
    /// 关闭火力
    /// </summary>
    /// <param name="ctrl"></param>
    public void CloseFire(PlaneCtrl ctrl)
    {
        // A null controller is ignored, which lets wingman and current-plane calls pass before
        // those planes exist.
        if (ctrl == null)
        {
            return;
        }
        // Every fire type's guns are switched off, so after a change of type none of the old
        // type's guns stay active.
        for (int type = 0; type < ctrl.fireType.Length; type++)
        {
            for (int i = 0; i < ctrl.fireType[type].fire01.Length; i++)
            {
                ctrl.fireType[type].fire01[i].SetActive(false);
            }
            for (int i = 0; i < ctrl.fireType[type].fire02.Length; i++)
            {
                ctrl.fireType[type].fire02[i].SetActive(false);
            }
            for (int i = 0; i < ctrl.fireType[type].fire03.Length; i++)
            {
                ctrl.fireType[type].fire03[i].SetActive(false);
            }
            for (int i = 0; i < ctrl.fireType[type].fire04.Length; i++)
            {
                ctrl.fireType[type].fire04[i].SetActive(false);
            }
            for (int i = 0; i < ctrl.fireType[type].fire05.Length; i++)
            {
                ctrl.fireType[type].fire05[i].SetActive(false);
            }
            for (int i = 0; i < ctrl.fireType[type].fire06.Length; i++)
            {
                ctrl.fireType[type].fire06[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 修改火力
    /// </summary>
    /// <param name="ctrl">飞行器控制器</param>
    /// <param name="level">火力等级</param>
    /// <param name="type">火力类型</param>
    public void ChangeFireLevel(PlaneCtrl ctrl, int level, int type)
    {
        // Only activates guns, and only the array for the given level; a level outside 0 to 5
        // activates nothing. The type indexes the controller's fireType array, so it must be
        // within that array's length.
        if (ctrl == null)
        {
            return;
        }
        if (level == 0)
        {
            for (int i = 0; i < ctrl.fireType[type].fire01.Length; i++)
            {
                if (!ctrl.fireType[type].fire01[i].activeSelf)
                {
                    ctrl.fireType[type].fire01[i].SetActive(true);
                }
            }
        }
        if (level == 1)
        {
            for (int i = 0; i < ctrl.fireType[type].fire02.Length; i++)
            {
                if (!ctrl.fireType[type].fire02[i].activeSelf)
                {
                    ctrl.fireType[type].fire02[i].SetActive(true);
                }
            }
        }
        if (level == 2)
        {
            for (int i = 0; i < ctrl.fireType[type].fire03.Length; i++)
            {
                if (!ctrl.fireType[type].fire03[i].activeSelf)
                {
                    ctrl.fireType[type].fire03[i].SetActive(true);
                }
            }
        }
        if (level == 3)
        {
            for (int i = 0; i < ctrl.fireType[type].fire04.Length; i++)
            {
                if (!ctrl.fireType[type].fire04[i].activeSelf)
                {
                    ctrl.fireType[type].fire04[i].SetActive(true);
                }
            }
        }
        if (level == 4)
        {
            for (int i = 0; i < ctrl.fireType[type].fire05.Length; i++)
            {
                if (!ctrl.fireType[type].fire05[i].activeSelf)
                {
                    ctrl.fireType[type].fire05[i].SetActive(true);
                }
            }
        }
        if (level == 5)
        {
            for (int i = 0; i < ctrl.fireType[type].fire06.Length; i++)
            {
                if (!ctrl.fireType[type].fire06[i].activeSelf)
                {
                    ctrl.fireType[type].fire06[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 火力全开
    /// </summary>
    public void FireFull()
    {
        // Below the maximum, the level jumps straight to 5, starts the rampage effect and wingmen,
        // and asks whichever NPC spawner exists to create a rampage plane.
        if (fireLevel != 5)
        {
            SoundManager.mInstance.PlaySound(SoundManager.mInstance.fireUpAudio);
            fireLevel = 5;
            pcState = PCSTATE.initShoot;
            isFireMaxIng = false;
            if (BaoZouEffect != null)
            {
                BaoZouEffect.SetActive(true);
            }
            Instance.Wingman01(0);
            if (null != NpcCreate.Instance)
            {
                NpcCreate.Instance.CreateRampagePlane();
            }
            else if(null != NpcCreate1.Instance)
            {
                NpcCreate1.Instance.CreateRampagePlane();
            }
        }
        else
        {
            // Already at maximum, the call only marks the max state and resets the wingman timer
            // to seven seconds, which extends an escort that is still running.
            isFireMaxIng = true;
            WingmanTime = 7;
        }
    }

    /// <summary>
    /// 火力提升
    /// </summary>
    public void FireUp()
    {
        if (fireLevel < 5)
        {
            SoundManager.mInstance.PlaySound(SoundManager.mInstance.fireUpAudio);
            isFireMaxIng = false;
            fireLevel++;
            pcState = PCSTATE.initShoot;
            // Reaching level 5 through a single step triggers the same effects as FireFull.
            if (fireLevel == 5)
            {
                if (BaoZouEffect != null)
                {
                    BaoZouEffect.SetActive(true);
                }
                Instance.Wingman01(0);
                if (null != NpcCreate.Instance)
                {
                    NpcCreate.Instance.CreateRampagePlane();
                }
                else if(null != NpcCreate1.Instance)
                {
                    NpcCreate1.Instance.CreateRampagePlane();
                }
            }
        }
        else
        {
            isFireMaxIng = true;
            WingmanTime = 7;
        }
        
    }

    /// <summary>
    /// 火力降低
    /// </summary>
    public void FireDown()
    {
        // Level 0 is the floor. A call at level 0 changes nothing and leaves the state alone, so
        // no gun rebuild happens.
        if (fireLevel > 0)
        {
            fireLevel--;
            pcState = PCSTATE.initShoot;
        }
    }

    /// <summary>
    /// 设置当前类型
    /// </summary>
    /// <param name="i"></param>
    public void SetType(int i)
    {
        // The type is stored on the plane data, not on the manager, so it carries over to the next
        // spawned plane.
        pcList[currentPC].fireType = i;
        pcState = PCSTATE.initShoot;
    }

    /// <summary>
    /// 购买火力
    /// </summary>
    public void BuyFire()
    {
        //临时火力用于购买
        if (pcList[currentPC].buyPreFire == -1)
        {
            // Only the first purchase records the level, so repeated purchases keep the level from
            // before any of them; death clears the record.
            pcList[currentPC].buyPreFire = fireLevel;
        }
        //用于死时重置火力
        pcList[currentPC].buyFire = 1;
        // A purchase fixes the level at 4, which uses the fire05 guns.
        fireLevel = 4;
        pcState = PCSTATE.initShoot;
    }

    /// <summary>
    /// 购买类型
    /// </summary>
    public void ChangeType()
    {
        //临时火力用于购买
        if (pcList[currentPC].buyPreFire == -1)
        {
            pcList[currentPC].buyPreFire = fireLevel;
        }
        //用于死亡时重置火力
        pcList[currentPC].buyFire = 1;
        fireLevel = 4;
        // Types cycle 0, 1, 2 and then back to 0. For example, type 2 becomes 3 and wraps to 0.
        pcList[currentPC].fireType++;
        if (pcList[currentPC].fireType > 2)
        {
            pcList[currentPC].fireType = 0;
        }
        pcState = PCSTATE.initShoot;
    }

    /// <summary>
    /// 类型升级
    /// </summary>
    public void TypeUp()
    {
        // Unlike ChangeType, stepping up stops at type 2 and stepping down stops at type 0, and
        // neither wraps.
        if (pcList[currentPC].fireType < 2)
        {
            pcList[currentPC].fireType++;
            pcState = PCSTATE.initShoot;
        }
    }

    /// <summary>
    /// 类型降低
    /// </summary>
    public void TypeDown()
    {
        if (pcList[currentPC].fireType > 0)
        {
            pcList[currentPC].fireType--;
            pcState = PCSTATE.initShoot;
        }
    }

    /// <summary>
    /// Set when a fire-up arrives while already at level 5, and cleared when a real level rise
    /// happens.
    /// </summary>
    public static bool isFireMaxIng;
    GameObject skill;
    /// <summary>
    /// 技能
    /// </summary>
    public void Skill()
    {
        // Two seconds of skill invincibility start at once, counted down by Update.
        isSkillInvincible = true;
        if (skill == null)
        {
            // The skill object is created once through the object pool and then reused. Its
            // position is the control point plus the prefab's own offset.
            skill =ObjectBuffer.InstantiateObject(pcList[currentPC].skillPrefab, UIManager.Instance.control.position + pcList[currentPC].skillPrefab.transform.position, Quaternion.identity);
            StartCoroutine(SkillShack());
        }
        else
        {
            skill.transform.position = UIManager.Instance.control.position + pcList[currentPC].skillPrefab.transform.position;
            // A reused skill object is moved back to the control point and reactivated along with
            // all its children.
            skill.SetActiveRecursively(true);
            StartCoroutine(SkillShack());
        }
    }

    IEnumerator SkillShack()
    {
        // The camera shake comes one second after the skill starts.
        yield return new WaitForSeconds(1);
        GameRun.Instance.SetCameraOffset();
    }

    /// <summary>
    /// 创建护盾
    /// </summary>
    public bool InsShield()
    {
        // Only one shield exists at a time. A call while one is present changes nothing and
        // returns false.
        if (shieldTrans == null)
        {
            shieldTrans = Instantiate(shieldPrefab) as Transform;

            shieldTrans.GetComponent<PlaneShield>().ShieldSetPosition();
            // A new shield removes itself after six seconds unless a hit removes it first.
            Invoke("DestroyShield", 6);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 销毁护盾
    /// </summary>
    public void DestroyShield()
    {
        if (shieldTrans)
        { 
            // Cancelling the pending timed call keeps an earlier timer from firing against a later
            // shield.
            CancelInvoke("DestroyShield");
            Destroy(shieldTrans.gameObject);
        }
    }
    /// <summary>
    /// 销毁敌机子弹
    /// </summary>
    public void DestroyBullet()
    {
        // Enemy bullet removal is switched on at once through a zero-delay invoke and switched off
        // again one second later.
        Invoke("OnBullet", 0);
        Invoke("OffBullet", 1);
    }
    /// <summary>
    /// 销毁开
    /// </summary>
    void OnBullet()
    {
        destroyNpcBullet = true;
    }
    /// <summary>
    /// 销毁关
    /// </summary>
    void OffBullet()
    {
        destroyNpcBullet = false;
    }

    /// <summary>
    /// 僚机
    /// </summary>
    public void Wingman01(int type)
    {
        // Every call resets the escort time to seven seconds and the wingman guns to level 4, and
        // restarts the cycle at init.
        WingmanTime = 7;
        wingmanFireLevel = 4;
        if (wingmanObj[0] == null)
        {
            amount = 1;
            // Both wingmen come from the current plane's wingman prefabs; the second index must
            // exist in that array.
            wingmanObj[0] = ((GameObject)Instantiate(pcList[currentPC].wingman[0])).transform;
            wingmanCtrl[0] = wingmanObj[0].GetComponent<PlaneCtrl>();
            wingmanObj[1] = ((GameObject)Instantiate(pcList[currentPC].wingman[1])).transform;
            wingmanCtrl[1] = wingmanObj[1].GetComponent<PlaneCtrl>(); 
            // Only the first wingman's material is faded. Its _Amount starts at 1, and the init
            // state lowers it.
            winmanMat = wingmanCtrl[0].winmanMat;
            if (winmanMat != null)
            {
                winmanMat.SetFloat("_Amount", 1);
            }
            wingmanState = "init";
        }
        else
        {
            // Existing wingmen are not recreated. They re-enter init, and if their fade is already
            // at 0 they go straight on to shoot in the next frame.
            wingmanState = "init";
        }
    }

    /// <summary>
    /// The escort time counts down only in the wait state of the wingman cycle.
    /// </summary>
    private float WingmanTime;
    private Material winmanMat;
    /// <summary>
    /// 僚机火力等级
    /// </summary>
    private int wingmanFireLevel = 0;
    /// <summary>
    /// Holds the wingman cycle state: empty means idle, then init, shoot, wait, dead and destroy,
    /// in that order.
    /// </summary>
    private string wingmanState="";
    /// <summary>
    /// The value sent to the wingman material's _Amount. It falls from 1 to 0 in init and rises
    /// back to 1 in destroy.
    /// </summary>
    private float amount;
    void Wingman()
    {
        // Without a player plane the wingmen are destroyed straight away and the cycle resets,
        // with no fade-out.
        if (pcObj == null)
        {
            wingmanState = "";
            WingmanTime = 0;
            if (wingmanObj[0])
            {
                Destroy(wingmanObj[0].gameObject);
            }
            if (wingmanObj[1])
            {
                Destroy(wingmanObj[1].gameObject);
            }
            return;
        }
        if (wingmanObj[0])
        {
            // The wingmen copy the main plane's rotation every frame.
            wingmanCtrl[0].rotate.rotation = pcCtrl.rotate.rotation;
            wingmanCtrl[1].rotate.rotation = pcCtrl.rotate.rotation;

            // Wingmen use the plane's two anchor points when it has them, and otherwise sit 4
            // units to each side.
            if (pcCtrl.wingmanPosList != null && pcCtrl.wingmanPosList.Length >= 2)
            {
                wingmanObj[0].position = pcCtrl.wingmanPosList[0].position;
                wingmanObj[1].position = pcCtrl.wingmanPosList[1].position;
            }
            else
            {
                wingmanObj[0].position = pcObj.position + new Vector3(-4, 0, 0);
                wingmanObj[1].position = pcObj.position + new Vector3(4, 0, 0);
            }
        }
        if (wingmanState == "init")
        {
            // At 0.5 per second the fade takes two seconds, from 1 down to 0, before the wingmen
            // start shooting.
            amount -= Time.deltaTime * 0.5f;
            if (amount < 0)
            {
                amount = 0;
                wingmanState = "shoot";
            }
            if (winmanMat != null)
            {
                winmanMat.SetFloat("_Amount", amount);
            }
        }
        else if (wingmanState == "shoot")
        {
            // If the escort time has already run out, the cycle goes idle with no fade-out and no
            // guns turned on.
            if (WingmanTime <= 0)
            {
                wingmanState = "";
                return;
            }
            // The wingmen's guns are rebuilt once at level 4, using the player's current fire
            // type.
            CloseFire(wingmanCtrl[0]);
            ChangeFireLevel(wingmanCtrl[0], wingmanFireLevel, pcList[currentPC].fireType);
            CloseFire(wingmanCtrl[1]);
            ChangeFireLevel(wingmanCtrl[1], wingmanFireLevel, pcList[currentPC].fireType);
            wingmanState = "wait";
        }
        else if (wingmanState == "wait")
        {
            WingmanTime -= Time.deltaTime;
            if (WingmanTime <= 0)
            {
                // The dead state closes the wingman guns on the next frame, and destroy then fades
                // them out.
                wingmanState = "dead";
                // When the escort time ends, the player drops from level 5 to 4 and the guns are
                // rebuilt; a level already lost to a hit stays lost.
                if (fireLevel > 4) fireLevel = 4;
                if (BaoZouEffect != null)
                {
                    BaoZouEffect.SetActive(false);
                }
                pcState = PCSTATE.initShoot;
            }
        }
        else if (wingmanState == "dead")
        {
            CloseFire(wingmanCtrl[0]);
            CloseFire(wingmanCtrl[1]);
            wingmanState = "destroy";
        }
        else if (wingmanState == "destroy")
        {
            // Fades from 0 back to 1 in two seconds, then destroys both wingmen and returns to
            // idle.
            amount += Time.deltaTime * 0.5f;
            if (amount > 1)
            {
                amount = 1;
                if (wingmanObj[0])
                {
                    Destroy(wingmanObj[0].gameObject);
                }
                if (wingmanObj[1])
                {
                    Destroy(wingmanObj[1].gameObject);
                }
                wingmanState = "";
                WingmanTime = 0;
            }
            if (winmanMat != null)
            {
                winmanMat.SetFloat("_Amount", amount);
            }
        }
    }
    /// <summary>
    /// 飞机自旋
    /// </summary>
    public void PlaneRotation()
    {

        StartCoroutine(PlaneRotationIE());
    }
    /// <summary>
    /// Plays the rotation tween for 0.4 seconds, then switches it off and puts the plane back to
    /// its rest rotation.
    /// </summary>
    IEnumerator PlaneRotationIE()
    {
        pcObj.GetComponent<TweenRotation>().Reset();
        pcObj.GetComponent<TweenRotation>().enabled = true;
        yield return new WaitForSeconds(0.4f);
        // The plane can be destroyed during the wait, so it is checked again before being touched.
        if (pcObj != null)
        {
            pcObj.GetComponent<TweenRotation>().enabled = false;
            pcObj.transform.localRotation = Quaternion.identity;
        }
    }

    public int LifeCount
    {
        get
        {
            try
            {
                return 2;
            }
            catch(System.Exception ex)
            {
                Debug.Log("Plane Log --> " + ex.Message);
                return 2 + LifePropCount;
            }
        }
    }
    /// <summary>
    /// The stored count lives in PlayerPrefs and is saved on every write. Negative writes are
    /// ignored, so the stored count never goes below zero.
    /// </summary>
    public int LifePropCount
    {
        get
        {
            return PlayerPrefs.GetInt("LifePropCount",0);
        }
        set
        {
            if (value >= 0)
            {
                PlayerPrefs.SetInt("LifePropCount", value);
                PlayerPrefs.Save();
            }
        }
    }

    public void addLifeProp(int addLife)
    {
        // Adds five to both the stored prop count and the current lives.
        LifePropCount += 5;
        life = life + 5;
    }
}

/// <summary>
/// 火力种类
/// </summary>
[System.Serializable]
public class FireType
{
    /// <summary>
    /// 火力等级1
    /// </summary>
    public GameObject[] fire01 ;
    /// <summary>
    /// 火力等级2
    /// </summary>
    public GameObject[] fire02 ;
    /// <summary>
    /// 火力等级3
    /// </summary>
    public GameObject[] fire03 ;
    /// <summary>
    /// 火力等级4
    /// </summary>
    public GameObject[] fire04 ;
    /// <summary>
    /// 火力等级5
    /// </summary>
    public GameObject[] fire05 ;
    /// <summary>
    /// 火力等级6
    /// </summary>
    public GameObject[] fire06 ;
}
