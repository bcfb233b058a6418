/*
 * Keeps the game's player state and per-run counters in static fields, loads them from PlayerPrefs
 * in Start through GetData, and writes them back through SaveData, which ChangeAchievement,
 * SkillMessage, OnGameWin, QuitGame and ResetLevelId call. The single instance assigned in Awake
 * survives scene loads and is reached through the static Instance field, so Awake must run before
 * any static helper that uses Instance or MessagePanelObjStatic. Currency changes go through the
 * Add and Less helpers, which raise ResourceChanged whenever they change a balance so listeners
 * can refresh. GameOver schedules the win or fail dialog with Invoke, guarded by the static over
 * flag that OnGameWin and OnGameFail clear. Update counts down the gift timer, removes the NPC
 * creator after a win and drops the combo after four idle seconds of play.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIManager : MonoBehaviour
{
	public delegate void ResourceChangeHandler();
	public enum GameMode { GameMode1 = 1 }

	/// <summary>
	/// GetData always forces index 0 to 1 whatever is stored; the other slots load from keys
	/// planeUnlock1 to planeUnlock3 with default 0.
	/// </summary>
	public static ObscuredInt[] planeUnlock = new ObscuredInt[4];
	public static ObscuredInt[] planeTry = new ObscuredInt[4];
	/// <summary>
	/// Same rule as planeUnlock: index 0 is forced to 1 on load, so the first level is always open.
	/// </summary>
	public static ObscuredInt[] levelUnlock = new ObscuredInt[10];
	public static int[] LevelStars = new int[10];
	
	//游戏模式0表示闯关模式1表示无限模式2表示终极挑战
	public static int curGameMode = 0;
    /// <summary>
    /// Loaded from a string key with default "true", so a fresh install starts locked.
    /// </summary>
    public static bool isMode2Locked; //用来记录lock，true表示没有解tier2
	
	public static int curLevelID = 0;//当前关卡ID
	
	[HideInInspector]
	public Transform npcTanks;
	[HideInInspector]
	public Transform npcPlanes;
	public Transform uiParent;
	public Transform texEffectsParent;
	
	//镜头
	[HideInInspector]
	public Camera gameCamera;//游戏摄像机
	[HideInInspector]
	public Transform gameCameraTrans;
	
	public Camera uiCamera;//UI摄像机
	
	[HideInInspector]
	public Transform control;
	[HideInInspector]
	public Control controlScript;
	public static GameObject uiAnimaObj;
	/// <summary>
	/// Four slots, saved and loaded under the keys EndlessRank0 to EndlessRank3.
	/// </summary>
	public static int[] EndlessRank = new int[4];
	
	public static UIManager Instance;
	
	public static int h = 45;
	/// <summary>
	/// Indexed by the id passed to AddEnemy, so ids must be 0 to 5; Init zeroes all six.
	/// </summary>
	public static int[] enemyNum = new int[6];
	public static bool isClickButton = false;
	
	/// <summary>
	/// GetData reads LastSelectPlane with default -1 and adds 1, so 0 means nothing saved yet and n
	/// + 1 means plane n; SaveData writes PCManager.Instance.currentPC without the offset.
	/// </summary>
	public static int LastSelectPlanePlusOne = 0;
	
	/// <summary>
	/// Defaults to 1 when no key exists, and SaveData always writes 0, so it reads 1 only until the
	/// first save.
	/// </summary>
	public static int intFirstInstall;   //是否第一次安装
	public static int IntTeach = 0;         //是否新手引导 0表示上次退出时没有进行引导，1表示进行到一半，2表示已经完成 
	public static int BombTeach = 0;        //是否新手引导 0表示上次退出时没有进行引导，1表示进行到一半，2表示已经完成 
	public static int ShieldTeach = 0;      //是否新手引导 0表示上次退出时没有进行引导，1表示进行到一半，2表示已经完成 
	public static int LevelUpTeach = 0;     //是否新手引导 0表示上次退出时没有进行引导，1表示进行到一半，2表示已经完成 
	public static int Mode2Teach = 0;//无尽模式0表示不是第一次，1表示是第一次
	public static bool IsTeach = false;//当前新手状态

    public static string UIFocus;
	
	public static ObscuredInt diamonds;//钻石数量
	public static ObscuredInt golds;//金币数量
	/// <summary>
	/// Raised by RaiseResourceChanged after every balance change made through the helpers below.
	/// </summary>
	public static event ResourceChangeHandler ResourceChanged;
	/// <summary>
	/// The cast truncates the float toward zero, so 99.9 reads as 99.
	/// </summary>
	public int scoreAmount { get { return (int)scoreTemp; } }
	public int goldAmount { get { return (int)goldsTemp; } }
	
	public static int score;
	
	[HideInInspector]
	public static ObscuredInt diamondsTemp;//临时钻石数量（只有游戏结束的时候才能获得）
	[HideInInspector]
	public static float goldsTemp = 0;//临时金币数量（只有游戏结束的时候才能获得）
	public static float scoreTemp = 0;//临时分数（只有游戏结束的时候才能获得）
	
    //礼物
	public Transform giftObj;
	[HideInInspector]
	public  Transform curGiftObj;
    
	
	//统计信息
	public static int Fire1Number = 0;//点击usefire2的次数
	public static int GiftNumberInScreen = 0;//点击屏幕领取礼包的次数
	public static int GiftNumber = 0;//点击小礼包的次数
		
	public static int RebirthNumber = 0;//续关次数
	public static int BombUseNumber = 0;//清屏次数
	public static int ShieldUseNumber = 0;//加血次数
	
	//页面停滞
	public static bool stopMove = false;//

	public static int HurtNumber = 0;

	public static int giftTime = 0;
	public static int getGiftIndex = 0;
	public static int[] getGiftTime = new int[] { 70, 150, 400 };
	public static int[] getGiftCoins = new int[] { 100, 600, 1500 };
	/// <summary>
	/// Seconds gathered toward the next two-second giftTime tick in Update.
	/// </summary>
	private float giftT = 0;
	
	public static float GameRunStartTime = 0;//游戏开始时间
	public static int EndlessTime = 0;//在无尽模式战斗的时间
	
	//游戏公告
	public static string MessageString;
	public GameObject MessagePanelObj;
	public static GameObject MessagePanelObjStatic;
	//成就统计
	public static int hitEnemyNum = 0;
	
	public static string nearestAchieve;
	//Boss过程的参数
	public static bool bossOver = false;
	/// <summary>
	/// Init resets this to an empty array rather than null, so readers can take Length without a
	/// null check.
	/// </summary>
	public static Transform[] npcBoss = new Transform[0];

	//标记当前屏幕上NPC的数量，用来控制balance
	public static int ScreenNpcNum = 0;
	public static int ScreenBulletNum = 0;//标记当前敌人子弹的数量
	
	//赢得游戏的标志
	public static bool IsGameWin = false;
	public static int skillPropType = 0;//世界弹窗类型
	
	public static string SDKAffirm;//是否接入第三方SDK

    //连击参数
    public static int comboPoint = 0;
    public static int MaxComboPoint = 0;
    /// <summary>
    /// Seconds since the last AddCombo; UpdateComboTime grows it only during play.
    /// </summary>
    private static float comboTime;

    public static bool isCameraShack = false;//是否开始摄影机震动
    public static bool isGameRunUIShack = false;//当前UI是否震动
   
	public static int GameQuality = 0;
	/// <summary>
	/// One-shot flag set by a winning GameOver and cleared by the next Update after it removes the
	/// NPC creator.
	/// </summary>
	private bool CanDestroy = false;

	public GameObject bloodObject;
	public static int CurLevelScoreCount;
	public float[] starPercent;
	public static int canSelectLevel;
	public GameObject planeMV;
	public static int isBuyNewbieGift;
	public static bool isFirstFire;
	public static bool over;
	
	/// <summary>
	/// systemMemorySize is reported in megabytes, so devices above 600 MB get quality 1. The
	/// inspector panel is copied to a static so static SetMessage can reach it.
	/// </summary>
	private void Awake(){
		MessagePanelObjStatic = MessagePanelObj;
		if (SystemInfo.systemMemorySize > 600) {
			GameQuality = 1;	
		}
        Instance = this;
        DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Only a "Positive" result sets openAllLevels to 1 and saves; any other result does nothing.
	/// </summary>
	private void ConfirmMessage(string result){
        if (result == "Positive") {
            openAllLevels = 1;
            Instance.SaveData();
        }
	}
    /// <summary>
    /// UIFocus is cleared for every result. On "Positive", type 4 adds 10 bombs, 10 shields and 5
    /// life props, type 2 adds only 5 life props, and any other type adds 10 to
    /// skillNum[skillPropType], so that type must be 0 or 1 to index the three-slot array.
    /// </summary>
    private void SkillMessage(string result) {
        UIFocus = string.Empty;
        if (result == "Positive") {
            ChangeAchievement(4);
            if (skillPropType == 4) {
                // Checked before the +10 below, so a shield object is created only when the player
                // had none.
                if (skillNum[(int)ItemManager.SkillID.Shield] < 1) {
                    PCManager.Instance.InsShield();
                }
                skillNum[(int)ItemManager.SkillID.Bomb] += 10;
                skillNum[(int)ItemManager.SkillID.Shield] += 10;
                PCManager.Instance.addLifeProp(5);
            }
            else if (skillPropType == 2) {
                PCManager.Instance.addLifeProp(5);
            } else {
                skillNum[skillPropType] += 10;
            }
            SaveData();
        }
    }
	/// <summary>
	/// GetData runs before the first yield, so saved state is loaded in the same frame the object
	/// starts. SDKAffirm stays null if reading the file fails.
	/// </summary>
	IEnumerator Start (){
		GetData();
        string url;
        // 如果是Android下的硬件解码，读取外部资源用WWW需要加"file://"前缀，不能把"file://"前缀加在URL前面，因为URL还要加一个"jar:"前缀
        if (Application.platform == RuntimePlatform.Android) {
            url = Application.streamingAssetsPath+ "/SDKAffirm.txt";
        } else {
            url = "file://"+Application.streamingAssetsPath+ "/SDKAffirm.txt";
        }

        WWW www = new WWW(url);
        yield return www;

        if (www.error == null) {
            SDKAffirm = www.text;
        }
	}
	/// <summary>
	/// AchievementName, AchievementTip and GameAchievement share indexes 0 to 7, so
	/// ChangeAchievement needs an index in that range.
	/// </summary>
	private static string[] AchievementName = new string[]{"新兵报到","救世主","第一滴血","重生成就","充值成就","破坏之王","空中霸主","传奇机械"};
    private static string[] AchievementTip = new string[] { "恭喜获得新兵报到成就，获得1000金币", "恭喜获得救世主成就，获得1000金币", "恭喜获得第一滴血成就，获得1000金币", "恭喜获得重生成就，获得1000金币", "恭喜获得充值成就，获得1000金币", "恭喜获得破坏之王成就，获得1000金币", "恭喜获得空中霸主成就，获得1000金币", "恭喜获得传奇机械成就，获得1000金币" };
	public static int[] GameAchievement = new int[8];

	public static bool playVibrate = true;
	public static int gameFacilityValue = 1;//游戏时下的其他设施
	public static int FacilityValue = 1;//打开游戏后下的其他设施
	/// <summary>
	/// These starting counts are also the fallback GetData uses when no skillNum key exists.
	/// </summary>
	public static ObscuredInt[] skillNum = new ObscuredInt[]{2,2,2};//拥有的技能数量时间炸弹地震吸雷
    /// <summary>
    /// GetData uses these values as fallbacks, so they stay as written until a save exists.
    /// </summary>
    public static ObscuredInt[] characterLevel = new ObscuredInt[] { 0, -1, -1, -1 }; //拥有的角色等级 0飞机 1坦克 2船 3潜艇
	/// <summary>
	/// GetData falls back to this current value when no key exists.
	/// </summary>
	public static int openAllLevels = 1;
	public static bool isGameBegin = true;
	public static bool isGameFail = false;
    /// <summary>
    /// Only the first 8 of the 10 levels have mission slots; GetData and SaveData skip levels 8 and
    /// 9.
    /// </summary>
    public static int[,] LevelMissionList = new int[8, 4];//存放那每一关已完成的任务



	/// <summary>
	/// Fires once per index: the first call sets the flag, shows the tip, grants 1000 gold and
	/// saves, and later calls see the flag as 1 and do nothing.
	/// </summary>
	public static void ChangeAchievement(int i){
		if(GameAchievement[i]==0){
			GameAchievement[i] = 1;
			SetMessage(AchievementTip[i]);
			AddGold(1000);
            nearestAchieve = AchievementName[i];
            Instance.SaveData();
		}
	}
	
	/// <summary>
	/// At most one gift exists at a time; depth becomes the local z. Setting parent keeps the world
	/// transform, so local scale is reset to one afterward.
	/// </summary>
	public void InsGift(float depth){
		if(curGiftObj==null){
			curGiftObj = Instantiate(giftObj) as Transform;
			curGiftObj.parent = uiParent;
		    curGiftObj.localPosition = new Vector3(0, 0, depth);
		    curGiftObj.localScale = Vector3.one;
		}
	}
	
	//每隔2s减少一次礼物时间
	void Update (){
		
		// Each tick resets giftT to 0 and drops any overshoot, so giftTime 3 reaches 0 after a
		// little over 6 seconds.
		if(giftTime > 0) {
			giftT += Time.deltaTime;
			if(giftT > 2f) {
				giftT = 0;
				giftTime--;
			}
		}
		
		
		if(CanDestroy) {
			GameObject npcCreator = GameObject.FindGameObjectWithTag("NpcCreat");
			if(npcCreator != null) {
				Destroy(npcCreator);
			}
			CanDestroy = false;
		}
        UpdateComboTime();
		
	}
	
	
	//初始化游戏信息
	public void Init(){
		
		ScreenNpcNum = 0;
		bossOver = false;
		npcBoss = null;
		npcBoss = new Transform[0];
		
		
		
		for (int i = 0; i < 6; i++) {
			enemyNum[i] = 0;
		}
	
	
		//镜头
		Instance.gameCamera = Camera.main;
		Instance.gameCameraTrans = Instance.gameCamera.transform;
		
		
		//控制
		Instance.control = GameObject.FindGameObjectWithTag("Control").transform;
		Instance.controlScript = Instance.control.GetComponent<Control>();
		
		Instance.npcPlanes = GameObject.FindGameObjectWithTag("PlaneTag").transform;
		Instance.npcTanks = GameObject.FindGameObjectWithTag("TankTag").transform;
		
		PCManager.Instance.pcState = PCManager.PCSTATE.birth;
		
	}
	
	
	//计分公式开发中自己确定
	public static void AddScore(EnemyScore score){
		try {
			int scoreAdd = PCManager.Instance.curPc.scoreAdds[PCManager.Instance.curPc.pcLevel-1];
			if(comboPoint >=1000){
				scoreAdd += 30;
			}else if(comboPoint >=500){
				scoreAdd += 20;
			}else if(comboPoint >=100){
				scoreAdd += 10;	
			}
			scoreTemp += (100+scoreAdd) * (int)score/100;
		} catch(Exception e) {
			Debug.Log("Plane Log --> " + e.Message);
			scoreTemp +=	(int)score;
		}
	}
	
	/// <summary>
	/// Adds the raw enemy score, with no plane or combo bonus.
	/// </summary>
	public static void AddCurLevelSocreCount(EnemyScore score){
		CurLevelScoreCount += (int)score;	
	}
	
	
	/// <summary>
	/// The null check lets this run safely when nothing has subscribed.
	/// </summary>
	public static void RaiseResourceChanged() {
		if( ResourceChanged != null ) {
			ResourceChanged();
		}
	}
	
	public static void AddGold(ObscuredInt Gold) {
		golds += Gold;
		RaiseResourceChanged();
	}
	
	public static void AddDiamodTemp(ObscuredInt diamod) {
		diamondsTemp += diamod;
		RaiseResourceChanged();
	}
	/// <summary>
	/// Same percent scheme as AddScore, without a combo tier: with goldAdds entry 50 and gold 10,
	/// (100 + 50) * 10 / 100 = 15. On any exception it falls back to the raw amount.
	/// </summary>
	public static void AddGoldTemp(ObscuredInt gold) {//没有UI界面
		
		try {
			int goldAdd = PCManager.Instance.curPc.goldAdds[PCManager.Instance.curPc.pcLevel-1];
			goldsTemp += (100 + goldAdd) * (int)gold / 100;
		} catch(Exception e) {
			Debug.Log("Plane Log --> " + e.Message);
			goldsTemp +=	(int)gold;
		}
		RaiseResourceChanged();
	}
	
	//购买道具
	public static void AddDiamond(ObscuredInt diamond) {
		diamonds += diamond;
		RaiseResourceChanged();
	}
	
	/// <summary>
	/// The achievement check runs each time from 100000 hits onward, but ChangeAchievement grants
	/// it only once. The id must index enemyNum.
	/// </summary>
	public static void AddEnemy(int id){
		hitEnemyNum++;
		if(hitEnemyNum >= 100000){
			ChangeAchievement(5);
		}
		enemyNum[id]++;
	}
	
	/// <summary>
	/// Deducts only when the balance covers the price. With 300 gold and price 500 it shows the
	/// message and opens the gift dialog with the callbacks. On success it logs the purchase with
	/// currency code 2 and does not call either callback.
	/// </summary>
	public bool LessGold(ObscuredInt price, int id, int type, int itemId, int itemLevel, int page, Action<bool> callback=null, Action callback2=null) {
		if(golds - price >= 0) {
			golds -= price;
			RaiseResourceChanged();
			GameCenter.Instance.SendConsumeTypeLog(id, type, itemId, itemLevel, 2, (int)price, page);
			return true;
		}
		SetMessage("金币不足请充值");
		GiftManager.Instance.OpenSmallGiftDialog(5, page, callback, callback2);
		return false;
	}
	
	/// <summary>
	/// Same flow as LessGold, logged with currency code 1.
	/// </summary>
	public bool LessDiamonds(ObscuredInt price, int id, int type, int itemId, int itemLevel, int page, Action<bool> callback=null, Action callback2=null) {
		if(diamonds - price >= 0) {
			diamonds -= price;
			RaiseResourceChanged();
			GameCenter.Instance.SendConsumeTypeLog(id, type, itemId, itemLevel, 1, (int)price, page);
			return true;
		}
		SetMessage("钻石不足请充值");
		GiftManager.Instance.OpenSmallGiftDialog(5, page, callback, callback2);
		return false;
	}
	
	//isWin==true时游戏胜利，反之失败
	public void GameOver(bool isWin) {
		if(isWin) {
			if(curGameMode == 2) {
				return;
			}
			isClickButton = true;
			IsGameWin = true;
			bossOver = true;
			CanDestroy = true;//摧毁所有的NPC
		}

		if(over) return;
		
		if(!isWin) {
			Invoke("OnGameFail", 4f);
		} else {
			PCManager.Instance.pcState = PCManager.PCSTATE.stopShoot;//不能发射
			Invoke("OnPlaneGoUp", 4f);
			Invoke("OnGameWin", 8);
			
			// The win tip is created only once and reused on later wins.
			if(winTipObj == null) {
				winTipObj = Instantiate(winTipPrefab) as Transform;
				winTipObj.parent = texEffectsParent;
				winTipObj.localPosition = new Vector3(0,0,0);
			}
		}
		over = true;
	}
	
	/// <summary>
	/// Schedules the win dialog after 3 seconds without setting over or any of the win flags.
	/// </summary>
	public void BossDead() {
		Invoke("OnGameWin", 3);
	}
	private void OnPlaneGoUp() {
		stopMove = true;
	}
	
	//游戏胜利之后的对话框
	private void OnGameWin() {
		// Progress is saved before the dialog opens; clearing over lets the next GameOver schedule
		// again.
		SaveData();
		SVUIManager.Instance.OpenDialogByName("GameWin", string.Empty);
		over = false;
	}
	//游戏失败后的对话框
	private void OnGameFail() {
		SVUIManager.Instance.OpenDialogByName("GameFail", string.Empty);
		GameFail.IsResurgenceFree = false;
		over = false;
	}
	
	public void SetGameFail(bool fail) {
		isGameFail = fail;
		GameFail.IsResurgenceFree = false;
	}
	
	//判断暂停游戏
	void OnApplicationPause(bool pause) {
		if(pause) {
			if(GameRun.GameState == GameRun.GAMESTATE.GameRun && !IsTeach && !IsGameWin && !GameRun.Instance.isInTalk)
			SVUIManager.Instance.OpenDialogByName("Pause", string.Empty);
		}
	}
	
	/// <summary>
	/// The timer stops outside GameRun, so a combo survives pauses. Past 4 seconds the combo is
	/// zeroed every frame until AddCombo resets the timer.
	/// </summary>
	private void UpdateComboTime() {
		if(GameRun.GameState != GameRun.GAMESTATE.GameRun) return;
        comboTime += Time.deltaTime;
		if(comboTime > 4f) {
			comboPoint = 0;
		}
    }
	
	/// <summary>
	/// Restarts the 4-second window, caps the combo at 9999 and keeps MaxComboPoint as the running
	/// peak.
	/// </summary>
	public static void AddCombo() {
		comboTime = 0;
		if(comboPoint < 9999) {
			comboPoint++;
        } else {
            comboPoint = 9999;
        }
		//和最高的连击数进行判断
		if(comboPoint > MaxComboPoint){
        		MaxComboPoint = comboPoint;
        }
	}
	
	
	/// <summary>
	/// Saves before exiting, so progress is kept on quit.
	/// </summary>
	public void QuitGame() {
		SaveData();
		PaymentUnityManager.ExitGame();
	}
	
	/// <summary>
	/// Every key read here is written by SaveData under the same name. It needs PCManager.Instance
	/// and its pcList to exist already. fireAtt and dodgeAtt fall back to the plane's current
	/// values.
	/// </summary>
	private void GetData() {
		for(int i = 0; i < planeUnlock.Length; i++) {
			if(i == 0) {
				planeUnlock[i] = 1;
			} else {
				planeUnlock[i] = PlayerPrefs.GetInt("planeUnlock" + i, 0);
			}
		}
		for(int i = 0; i < planeTry.Length; i++) {
			planeTry[i] = PlayerPrefs.GetInt("planeTry" + i, 0);
		}
		for(int i = 0; i < 4; i++){
			EndlessRank[i] = PlayerPrefs.GetInt("EndlessRank"+i,0);
		} 
		for(int i = 0; i < levelUnlock.Length; i++) {
			if(i == 0) {
				levelUnlock[i] = 1;
			} else {
				levelUnlock[i] = PlayerPrefs.GetInt("levelUnlock" + i, 0);
			}
			LevelStars[i] = PlayerPrefs.GetInt("LevelStars" + i, 0);
			if(i < 8) {
				for(int j = 0; j < 4; j++) {
					LevelMissionList[i, j] = PlayerPrefs.GetInt("Level" + i + "Mission" + j, 0);
				}
			}
		}
		for(int i = 0; i < PCManager.Instance.pcList.Count; i++) {
			PCManager.Instance.pcList[i].pcLevel = PlayerPrefs.GetInt("pcLevel" + i, 1);
			PCManager.Instance.pcList[i].fireLevel = PlayerPrefs.GetInt("fireLevel" + i, 0);
			PCManager.Instance.pcList[i].fireAtt = PlayerPrefs.GetInt("fireAtt" + i, PCManager.Instance.pcList[i].fireAtt);
			PCManager.Instance.pcList[i].dodgeAtt = PlayerPrefs.GetInt("dodgeAtt" + i, PCManager.Instance.pcList[i].dodgeAtt);
			PCManager.Instance.pcList[i].buyFire = PlayerPrefs.GetInt("buyFire" + i, 0);
			PCManager.Instance.pcList[i].buyPreFire = PlayerPrefs.GetInt("buyPreFire" + i, 0);
		}
		
		FacilityValue =  PlayerPrefs.GetInt("FacilityValue", 1);
		LastSelectPlanePlusOne = PlayerPrefs.GetInt("LastSelectPlane", -1) + 1;
		
		intFirstInstall = PlayerPrefs.GetInt("FirstInstall", 1);
		IntTeach = PlayerPrefs.GetInt("IntTeach", 0);
		BombTeach = PlayerPrefs.GetInt("BombTeach", 0);
		ShieldTeach = PlayerPrefs.GetInt("ShieldTeach", 0);
		LevelUpTeach = PlayerPrefs.GetInt("LevelUpTeach", 0);
		Mode2Teach = PlayerPrefs.GetInt("Mode2Teach", 0);
		golds = PlayerPrefs.GetInt("golds", 0);
		diamonds = PlayerPrefs.GetInt("diamonds", 0);
		score = PlayerPrefs.GetInt("score", 0);
		hitEnemyNum = PlayerPrefs.GetInt("hitEnemyNum", 0);
	
		for(int i = 0; i < GameAchievement.Length; i++) {
			GameAchievement[i] = PlayerPrefs.GetInt("GameAchievement" + i, 0);
		}
		openAllLevels = PlayerPrefs.GetInt("openAllLevels", openAllLevels);
       
		//游戏技能
		for(int i = 0; i < skillNum.Length; i++) {
			skillNum[i] = PlayerPrefs.GetInt("skillNum" + i, skillNum[i]);
		}
		//获取已经解锁的角色类型
		for(int i = 0; i < characterLevel.Length; i++) {
			characterLevel[i] = PlayerPrefs.GetInt("characterLevel" + i, characterLevel[i]);
		}
		
		canSelectLevel = PlayerPrefs.GetInt("canSelectLevel", 0);
		isBuyNewbieGift = PlayerPrefs.GetInt("isBuyNewbieGift", 0);
		// bool.ToString in SaveData writes "True" or "False", and Convert.ToBoolean parses either
		// case.
		SoundManager.isMusicOn = System.Convert.ToBoolean(PlayerPrefs.GetString("isMusicOn", "true"));
        isMode2Locked = System.Convert.ToBoolean(PlayerPrefs.GetString("isMode2Locked", "true"));
		isFirstFire = System.Convert.ToBoolean(PlayerPrefs.GetString("isFirstFire", "true"));
	
        Leaderboard.highScore = PlayerPrefs.GetString("highScore", LeaderboardManager.GetDefaultLeaderBoard());
        MaxComboPoint = PlayerPrefs.GetInt("MaxComboPoint", 0);
        nearestAchieve = PlayerPrefs.GetString("nearestAchieve", "无");

        //每日奖励功能
        DailyRewardManager.dailyRewardPreDayString = PlayerPrefs.GetString("dailyRewardPreDayString", System.DateTime.Now.AddDays(-2).ToString());
        DailyRewardManager.dailyRewardDayNum = PlayerPrefs.GetInt("dailyRewardDayNum", 1);
		curLevelID = PlayerPrefs.GetInt("curLevelID", 0);
   	}
	
	/// <summary>
	/// Writes every value GetData reads, plus fireType, then PlayerPrefs.Save flushes them to
	/// storage. ObscuredInt values are converted to int on write.
	/// </summary>
	public void SaveData() {
        for (int i = 0; i < levelUnlock.Length; i++) {
            PlayerPrefs.SetInt("levelUnlock" + i, levelUnlock[i]);
            PlayerPrefs.SetInt("LevelStars" + i, LevelStars[i]);
            if (i < 8) {
                for (int j = 0; j < 4; j++) {
                    PlayerPrefs.SetInt("Level" + i + "Mission" + j, LevelMissionList[i, j]);
                }
            }
        }
        for (int i = 0; i < 4; i++) {
            PlayerPrefs.SetInt("EndlessRank" + i, EndlessRank[i]);
        }
        for (int i = 0; i < planeUnlock.Length; i++) {
            PlayerPrefs.SetInt("planeUnlock" + i, planeUnlock[i]);
        }
        for (int i = 0; i < planeTry.Length; i++) {
            PlayerPrefs.SetInt("planeTry" + i, planeTry[i]);
        }
        for (int i = 0; i < PCManager.Instance.pcList.Count; i++) {
            PlayerPrefs.SetInt("pcLevel" + i, PCManager.Instance.pcList[i].pcLevel);
            PlayerPrefs.SetInt("fireLevel" + i, PCManager.Instance.pcList[i].fireLevel);
            PlayerPrefs.SetInt("fireType" + i, PCManager.Instance.pcList[i].fireType);
            PlayerPrefs.SetInt("fireAtt" + i, PCManager.Instance.pcList[i].fireAtt);
            PlayerPrefs.SetInt("dodgeAtt" + i, PCManager.Instance.pcList[i].dodgeAtt);
            PlayerPrefs.SetInt("buyFire" + i, PCManager.Instance.pcList[i].buyFire);
            PlayerPrefs.SetInt("buyPreFire" + i, PCManager.Instance.pcList[i].buyPreFire);
        }
        PlayerPrefs.SetInt("FacilityValue", FacilityValue);

        PlayerPrefs.SetInt("LastSelectPlane", PCManager.Instance.currentPC);

        // Always written as 0, which marks the install as no longer first.
        PlayerPrefs.SetInt("FirstInstall", 0);
        PlayerPrefs.SetInt("IntTeach", IntTeach);
        PlayerPrefs.SetInt("BombTeach", BombTeach);
        PlayerPrefs.SetInt("ShieldTeach", ShieldTeach);
        PlayerPrefs.SetInt("LevelUpTeach", LevelUpTeach);
        PlayerPrefs.SetInt("Mode2Teach", Mode2Teach);
        PlayerPrefs.SetInt("golds", golds);
        PlayerPrefs.SetInt("diamonds", diamonds);
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt("hitEnemyNum", hitEnemyNum);

        for (int i = 0; i < GameAchievement.Length; i++) {
            PlayerPrefs.SetInt("GameAchievement" + i, GameAchievement[i]);
        }
        PlayerPrefs.SetInt("openAllLevels", openAllLevels);

        for (int i = 0; i < skillNum.Length; i++) {
            PlayerPrefs.SetInt("skillNum" + i, skillNum[i]);
        }

        for (int i = 0; i < characterLevel.Length; i++) {
            PlayerPrefs.SetInt("characterLevel" + i, characterLevel[i]);
        }

        PlayerPrefs.SetInt("canSelectLevel", canSelectLevel);
        PlayerPrefs.SetInt("isBuyNewbieGift", isBuyNewbieGift);
        PlayerPrefs.SetString("isMusicOn", SoundManager.isMusicOn.ToString());
        PlayerPrefs.SetString("isMode2Locked", isMode2Locked.ToString());
        PlayerPrefs.SetString("isFirstFire", isFirstFire.ToString());
        PlayerPrefs.SetString("highScore", Leaderboard.highScore);
        PlayerPrefs.SetInt("MaxComboPoint", MaxComboPoint);
        PlayerPrefs.SetString("nearestAchieve", nearestAchieve);

        PlayerPrefs.SetString("dailyRewardPreDayString", DailyRewardManager.dailyRewardPreDayString);
        PlayerPrefs.SetInt("dailyRewardDayNum", DailyRewardManager.dailyRewardDayNum);
        
		PlayerPrefs.SetInt("curLevelID", curLevelID);
		
		PlayerPrefs.Save();
		Debug.Log("SAVA USER DATE");
    }
  
    /// <summary>
    /// The rest position is captured only when no shake is running, so overlapping shakes still
    /// return to the first position. For a camera at y 100, it tweens to y 80 over 0.1 s and starts
    /// moving back after 0.4 s. Each call starts another recovery coroutine.
    /// </summary>
    public void SetCameraFall() {
	 	if(isCameraShack == false) {
            shakeRestPos = gameCameraTrans.localPosition;
            isCameraShack = true;
			TweenPosition.Begin(gameCameraTrans.gameObject, 0.1f, new Vector3(shakeRestPos.x, shakeRestPos.y - 20, shakeRestPos.z));
		}
		StartCoroutine(SetCameraRecover(0.4f));
    }
    /// <summary>
    /// Nudges the camera +1 on x and z and starts moving back after 0.1 s, using the same
    /// rest-position rule as SetCameraFall.
    /// </summary>
    public void SetCameraOffset() {
	    if(isCameraShack == false) {
            shakeRestPos = gameCameraTrans.localPosition;
            isCameraShack = true;
		 	TweenPosition.Begin(gameCameraTrans.gameObject, 0.1f, new Vector3(shakeRestPos.x + 1, shakeRestPos.y, shakeRestPos.z + 1));
		} 
		StartCoroutine(SetCameraRecover(0.1f));
    }
	
	/// <summary>
	/// isCameraShack is cleared only after the 0.1 s return tween ends, so the next shake records
	/// the settled position.
	/// </summary>
	public IEnumerator SetCameraRecover(float time) {
		yield return new WaitForSeconds(time);
		TweenPosition.Begin(gameCameraTrans.gameObject, 0.1f, shakeRestPos);
		yield return new WaitForSeconds(0.1f);
		isCameraShack = false;
	}
    private Vector3 shakeRestPos;
	
	//胜利提示的变量
	public Transform winTipPrefab;
	private Transform winTipObj;
	
	//游戏中的公告
	public static void SetMessage(string Text) {
		MessageString = Text;
		MessagePanelObjStatic.SetActive(true);
	}
	
	/// <summary>
	/// Returns the name of the first playing state in enumeration order, or an empty string for a
	/// null component or when nothing is playing.
	/// </summary>
	public static string GetCurrentPlayingAnimationClip(Animation animation)
    {
        if (animation == null)
        {
            return string.Empty;
        }
        var enumerator = animation.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var c = enumerator.Current as AnimationState;
            if (animation.IsPlaying(c.name))
            {
                return c.name;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Passing all levels resets to 0. Otherwise the ID moves back to the first level of its group:
    /// 1–2 become 1, 3–5 become 3, 6–7 become 6, values of 0 or below become 0 and values above 7
    /// stay as they are. For example, 4 becomes 3. The result is then saved.
    /// </summary>
    public void ResetLevelId(bool isPassAllLevel=false)
    {
        if (isPassAllLevel)
        {
            curLevelID = 0;
        }
        else
        {
            if (curLevelID <= 0)
            {
                curLevelID = 0;
            }
            else if (curLevelID <= 2)
            {
                curLevelID = 1;
            }
            else if (curLevelID <= 5)
            {
                curLevelID = 3;
            }
            else if (curLevelID <= 7)
            {
                curLevelID = 6;
            }
        }
        SaveData();

    }
}
