/*
 * Bridges the game to an Android SDK through two static Java classes: one for account, pack,
 * activity and CD-key calls, and one for analytics logs. Start resolves the current activity and
 * both classes, then starts initialization. The SDK answers by method name, and initCallback fills
 * GamePlayer with nickname, channel ID and UID, then requests the pack list. Replies arrive as
 * JSON strings parsed with MiniJSON, and reward strings are applied to UIManager currencies,
 * skills and unlocks through addInventory. Each log method opens a record with initLogT, fills it
 * with setters, then closes it with sendLogT using the same LOGTYPE value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LT.Zdk.ZMiniJSON;

public class GameCenter : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the component from their own Start; a later
    /// instance's Awake overwrites it.
    /// </summary>
    public static GameCenter Instance;
    /// <summary>
    /// Values passed to initLogT and sendLogT to pick the record type; every send method passes the
    /// same value to both calls.
    /// </summary>
    private enum LOGTYPE
    {
        DEATH = 1,
        CONSUME = 2,
        CHARGE = 3,
        OUTPUT = 5,
        SNAP = 6,
        CLICK = 7,
        PAGE = 8
    }

    /// <summary>
    /// Set before the first initAPIT call and not cleared anywhere in this class, so InitAPIT
    /// reaches the SDK at most once unless other code clears it.
    /// </summary>
    [HideInInspector]
    public bool IsInitAPITing = false;              //防止重复初始化
    const int appId = 267;                          //appid
    private const string LOG_TAG = "[GameCenter] "; //标识
    /// <summary>
    /// Keeps its default of 1 until a packs reply with status 1 supplies ShowBtUI.
    /// </summary>
    public static int buyButton = 1;                //礼包购买按钮UI控制
    /// <summary>
    /// Both Java handles are filled in Start and stay null before it runs.
    /// </summary>
    private static AndroidJavaClass unityPlayer;    //UnityPlayer
    private static AndroidJavaObject curActivity;   //当前activity 
    private AndroidJavaClass mJavaClass;            //sdk api
    private AndroidJavaClass mLogClass;             //log api
    private string nickName;
    /// <summary>
    /// Holds the "param" object of the last packs reply with status 1; null until one arrives.
    /// </summary>
    public Dictionary<String, System.Object> param;
    /// <summary>
    /// Holds the status of the last parsed packs reply, or 0 if it had none.
    /// </summary>
    int statuss = 0;
    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // The handles must be resolved before InitAPIT, because it passes curActivity and calls
        // through mJavaClass; calling it earlier would hit null references.
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI");
        mLogClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.LogAPI");
        // Keeps this object and the Java handles it holds alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        InitAPIT();
    }

    /// <summary>
    /// 初始化功能,该函数可以在任意位置进行调用。为确保服务器不掉单，初始化请夹杂强制进入游戏行为。
    /// </summary>
    public void InitAPIT()
    {
        if (IsInitAPITing)
        {
            return;
        }
        // The flag goes up before the Java call, so any repeat call, during or after
        // initialization, returns at once.
        IsInitAPITing = true;

        // The last argument is the name of the method here that takes the reply, initCallback.
        mJavaClass.CallStatic("initAPIT", curActivity, appId, "initCallback");
    }

    /// <summary>
    /// 初始化成功后回调处理业务逻辑，
    /// </summary>
    /// <param name="str"></param>
    void initCallback(string str)
    {
        // The first three steps write through GamePlayer.Instance, so GamePlayer must have run
        // Awake before the SDK calls back.
        GetNickName();
        GetChannelId();
        GetUid();
        getPacksList();
    }

    /// <summary>
    /// 处理获取昵称业务
    /// </summary>
    public void GetNickName()
    {
        GamePlayer.Instance.NickName = mJavaClass.CallStatic<string>("getNickNameT");
        Debug.Log(LOG_TAG + "nickname is:" + GamePlayer.Instance.NickName);
    }
    /// <summary>
    /// 收取渠道ID业务
    /// </summary>
    private void GetChannelId()
    {
        GamePlayer.Instance.ChannelId = mJavaClass.CallStatic<string>("getChannelId");
        Debug.Log(LOG_TAG + "channelId is:" + GamePlayer.Instance.ChannelId);
    }
    /// <summary>
    /// 获取UID业务
    /// </summary>
    public void GetUid()
    {
        GamePlayer.Instance.UID = mJavaClass.CallStatic<string>("getUid");
        Debug.Log(LOG_TAG + "uid is:" + GamePlayer.Instance.UID);
    }
    /// <summary>
    ///修改昵称
    /// </summary>
    /// <param name="name">新昵称</param>
    public void UpdateNickName(String name)
    {
        // The requested name is kept so the callback can apply it only after the SDK accepts it.
        nickName = name;
        mJavaClass.CallStatic("updateNickNameT", name, "UpdateNickNameCallBack");
    }
    public void UpdateNickNameCallBack(String data)
    {
        Dictionary<String, System.Object> body = null;
        if (data != null)
        {
            body = (Dictionary<String, System.Object>)Json.Deserialize(data);
        }
        // A null reply, or one without a status, counts as 0 and is treated as a rejected name.
        int status = 0;
        if (body != null)
        {
            status = body.GetOrDefault("status", 0);
        }
        // Status values other than 0 and 1 change nothing and show no message.
        if (status == 0)
        {
            UIManager.SetMessage("昵称不符合规范");
        }
        else if (status == 1)
        {
            GamePlayer.Instance.NickName = nickName;
            UIManager.SetMessage("修改昵称成功");
        }
    }

    private void getPacksList()
    {
        mJavaClass.CallStatic("getPacksListT", "packsCallback");

    }
    /// <summary>
    /// The parameter hides the param field, which is why the field is written as this.param below.
    /// </summary>
    private void packsCallback(string param)
    {
        Debug.Log("[GameCenter]  packsCallback param " + param);
        Dictionary<String, System.Object> body = null;
        if (param != null)
        {
            body = (Dictionary<String, System.Object>)Json.Deserialize(param);
        }
        if (body != null)
        {
            // Status 0 returns early and leaves buyButton at its current value.
            statuss = body.GetOrDefault("status", 0);
            if (statuss == 0)
            {
                return;
            }
            else if (statuss == 1)
            {

                this.param = body.GetDictionary("param");
                // A missing ShowBtUI key sets buyButton back to 1.
                buyButton = this.param.GetOrDefault("ShowBtUI", 1);
                Debug.Log("ShowBtUI" + buyButton);
            }
        }
    }
    public bool ShowActivityPage()
    {
        // All player stats are pushed before getActivityPage is queried; score is always sent as
        // 0.
        mJavaClass.CallStatic("setPlayerLevel", UIManager.curLevelID);
        mJavaClass.CallStatic("setPlayerDayCharge", PaymentUnityManager.mInstance.GetDayCharge());
        mJavaClass.CallStatic("setPlayerTotalPrice", PlayerPrefs.GetInt("LtRecharge", 0));
        mJavaClass.CallStatic("setPlayerScore", 0);
        mJavaClass.CallStatic("setPlayerDropCount", getDropCount());

        return mJavaClass.CallStatic<bool>("getActivityPage");
    }
    /// <summary>
    /// Builds id_amount_1 entries joined by commas: with 50 diamonds, 300 gold, 2 bombs and 1
    /// shield it returns "1_50_1,2_300_1,3_2_1,4_1_1".
    /// </summary>
    private String getDropCount()
    {
        String drop1 = String.Format("{0}_{1}_1", "1", UIManager.diamonds);
        String drop2 = String.Format("{0}_{1}_1", "2", UIManager.golds);
        String drop3 = String.Format("{0}_{1}_1", "3", UIManager.skillNum[(int)ItemManager.SkillID.Bomb]);
        String drop4 = String.Format("{0}_{1}_1", "4", UIManager.skillNum[(int)ItemManager.SkillID.Shield]);
        return String.Format("{0},{1},{2},{3}", drop1, drop2, drop3, drop4);
    }

    /// <summary>
    /// 历史遗留接口
    /// </summary>
    private void giveUserReward(string message)
    {

        Dictionary<String, object> body = null;
        if (message != null)
        {
            // MiniJSON reads a JSON object as a dictionary of objects; "data" holds a string.
            body = (Dictionary<String, object>)Json.Deserialize(message);
        }
        if (body != null)
        {
            object data = string.Empty;
            body.TryGetValue("data", out data);
            // Each comma-separated entry, such as the two in "12_100_0,13_5_0", is handed to
            // addInventory as one grant.
            string[] datas = ((string)data).Split(',');
            foreach (string dt in datas)
            {
                addInventory(dt, R.GiveUserReward_Add);
            }
        }
    }

    /// <summary>
    /// 发放背包物品处理，奖励格式[itemId]_[itemNumber]_[itemTime],钻石格式： 12_100_0
    /// </summary>
    /// <param name="data"></param>
    private void addInventory(string data, string reason)
    {
        // Entries with fewer than three underscore parts are ignored and the third part is never
        // read. An id or count that fails to parse becomes 0.
        string[] prizes = data.Split('_');
        if (prizes.Length >= 3)
        {
            int invenId = 0; int.TryParse(prizes[0], out invenId);
            int num = 0; int.TryParse(prizes[1], out num);
            // Dispatch goes by the item key ItemManager maps the numeric id to, not by the number
            // itself.
            string curId = ItemManager.GetIdByItemId(invenId);
            if (curId.Equals("diamond"))
            {
                UIManager.AddDiamond(num);
            }
            else if (curId.Equals("gold"))
            {
                UIManager.AddGold(num);
            }
            else if (curId.Equals("bomb"))
            {
                UIManager.skillNum[(int)ItemManager.SkillID.Bomb] += num;
            }
            else if (curId.Equals("shield"))
            {
                UIManager.skillNum[(int)ItemManager.SkillID.Shield] += num;
            }
            else if (curId.StartsWith("plane"))
            {
                // The plane number follows the prefix, so "plane3" sets planeUnlock[3] to 1.
                int sub = System.Convert.ToInt32(curId.Replace("plane", string.Empty));
                UIManager.planeUnlock[sub] = 1;
            }
            else if (curId.StartsWith("gift"))
            {

                // A key such as "gift2" applies every reward in GiftManager.gifts[2]; the entry's
                // count num is not used for gifts.
                int giftIndex = System.Convert.ToInt32(curId.Replace("gift", string.Empty));
                for (int i = 0; i < GiftManager.gifts[giftIndex].reward.Count; ++i)
                {
                    Items item = GiftManager.gifts[giftIndex].reward[i];
                    if (item.id.Equals("gold"))
                    {
                        UIManager.AddGold(item.num);
                    }
                    else if (item.id.Equals("diamond"))
                    {
                        UIManager.AddDiamond(item.num);
                    }
                    else if (item.id.Equals("bomb"))
                    {
                        UIManager.skillNum[(int)ItemManager.SkillID.Bomb] += item.num;
                    }
                    else if (item.id.Equals("shield"))
                    {
                        UIManager.skillNum[(int)ItemManager.SkillID.Shield] += item.num;
                    }
                    else if (item.id.StartsWith("plane"))
                    {
                        int sub = System.Convert.ToInt32(item.id.Replace("plane", string.Empty));
                        UIManager.planeUnlock[sub] = 1;
                    }
                    else if (item.id.StartsWith("character"))
                    {
                        // Character rewards set the level to 0 instead of adding to it, so
                        // "character1" sets characterLevel[1] to 0.
                        int sub = System.Convert.ToInt32(item.id.Replace("character", string.Empty));
                        UIManager.characterLevel[sub] = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 扣除金钱
    /// </summary>
    /// <param name="message">扣除货币数据 [itemId]_[itemNumber],钻石格式： 12_100</param>
    private void reduceUserItems(string message)
    {
        if (message == null)
        {
            return;
        }
        // The format is id_count entries joined by commas, e.g. "12_100,13_50". Entries with fewer
        // than two parts are skipped, and ids mapping to neither diamond nor gold are ignored.
        string[] datas = message.Split(',');
        foreach (string dt in datas)
        {
            string[] prizes = dt.Split('_');
            if (prizes.Length >= 2)
            {
                int invenId = 0; int.TryParse(prizes[0], out invenId);
                int num = 0; int.TryParse(prizes[1], out num);
                string curId = ItemManager.GetIdByItemId(invenId);
                if (curId.Equals("diamond"))
                {
                    // Deducts only if the balance stays at or above zero; otherwise the entry is
                    // dropped with no event. With 80 diamonds, a cost of 100 leaves 80.
                    if (UIManager.diamonds - num >= 0)
                    {
                        UIManager.diamonds -= num;
                        UIManager.RaiseResourceChanged();
                    }
                }
                else if (curId.Equals("gold"))
                {
                    if (UIManager.golds - num >= 0)
                    {
                        UIManager.golds -= num;
                        UIManager.RaiseResourceChanged();
                    }
                }
            }
        }

    }

    /// <summary>
    /// 兑换物品
    /// </summary>
    public void ExchangeCDKey(String cdkey)
    {
        mJavaClass.CallStatic("getCDKeyT", cdkey, "cdkeyCallback");
    }
    private void cdkeyCallback(string message)
    {
        Dictionary<String, System.Object> body = null;
        if (message != null)
        {
            // The as-cast turns any non-object reply into null, which falls through to status 0
            // and the invalid-code message.
            body = Json.Deserialize(message) as Dictionary<String, System.Object>;
        }
        int status = 0;
        if (body != null)
        {
            status = body.GetOrDefault("status", 0);
        }

        if (status == 0)
        {

            UIManager.SetMessage(TextMap.GetValue("InvalidCode"));
            return;
        }
        else if (status == 1)
        {
            // Each string in data is one reward entry in addInventory's format. The success
            // message shows even when data is absent.
            List<String> list = body.GetList<String>("data");
            if (list != null)
            {
                foreach (string l in list)
                {
                    addInventory(l, R.GiveUserReward_Add);
                }
            }
            UIManager.SetMessage(TextMap.GetValue("CDKey_Success"));
        }
    }

    /// <summary>
    /// 发送死亡日志
    /// </summary>
    /// <param name="score">分数：可为0</param>
    /// <param name="success">玩家是否过关（1-是，0-否）</param>
    /// <param name="stars">星级</param>
    public void SendDeathTypeLog(int score, int success, int stars)
    {
        Debug.Log(".................................SendDeathTypeLog");

        // initLogT must come first and sendLogT last, both with DEATH; the setters in between fill
        // that record.
        mLogClass.CallStatic("initLogT", (int)LOGTYPE.DEATH);
        mLogClass.CallStatic("setDeathScore", score);//ok
        mLogClass.CallStatic("setDeathDistance", 0);//暂时不进入统计
        // Carries the level id only in GameMode1; other modes send -1.
        mLogClass.CallStatic("setDeathRoadName", UIManager.curGameMode == (int)UIManager.GameMode.GameMode1 ? UIManager.curLevelID : -1);//ok
        mLogClass.CallStatic("setDeathRevieveCount", UIManager.RebirthNumber);//ok
        // Used items as id_count pairs: 2 bombs and 1 shield used gives "3_2,4_1".
        mLogClass.CallStatic("setDeathItemCosts", "3_" + UIManager.BombUseNumber + ",4_" + UIManager.ShieldUseNumber);//ok
        mLogClass.CallStatic("setDeathDiamondNum", (int)UIManager.diamonds);//ok
        mLogClass.CallStatic("setDeathResult", success);//ok
        mLogClass.CallStatic("setDeathItems", "3_" + UIManager.skillNum[(int)ItemManager.SkillID.Bomb] + ",4_" + UIManager.skillNum[(int)ItemManager.SkillID.Shield]);//ok
        mLogClass.CallStatic("setDeathGameStar", stars);//ok
        mLogClass.CallStatic("setDeathCoinCollection", (int)UIManager.goldsTemp);
        mLogClass.CallStatic("setDeathGameTime", 0);//暂时不进入统计
        mLogClass.CallStatic("setDeathPath", 1);
        // Plane index, its pcLevel, then five zeros: plane 1 at level 3 gives "1_3_0_0_0_0_0".
        mLogClass.CallStatic("setDeathHeroId", SelectPlane.curPlane + "_" + PCManager.Instance.curPc.pcLevel + "_0_0_0_0_0");//ok
        mLogClass.CallStatic("sendLogT", (int)LOGTYPE.DEATH, null);
        Debug.Log(".................................SendDeathTypeLog");
    }

    /// <summary>
    /// 发送消费日志
    /// </summary>
    /// <param name="id">消耗货币ID 见packs.csv表,如钻石12</param>
    /// <param name="type">1. 飞机,如1;2. 武器,如2;3. 炸弹,如3;4. 护盾,如4;5.钻石包,如6;6.金钱包,如7;7.体力包,如8;8.能量道具,如9;9. 钻石礼包,如10;10.道具礼包,如11</param>
    /// <param name="itemId">飞机类型ID:1,2,3,4,5</param>
    /// <param name="itemLevel">级别</param>
    /// <param name="costId">消耗金币或砖石的具体数量</param>
    /// <param name="costAmount">货币单价，见packs.txt表</param>
    /// <param name="page">点击位置（0：商城；1：背包）</param>
    public void SendConsumeTypeLog(int id, int type, int itemId, int itemLevel, int costId, int costAmount, int page)
    {
        Debug.Log(type + "_" + itemId + "_" + itemLevel + "_0_0_0");
        Debug.Log("page_" + page);
        mLogClass.CallStatic("initLogT", (int)LOGTYPE.CONSUME);
        mLogClass.CallStatic("setConsumeItemId", id);//ok
        // Sends -9999 when no GameRun exists; otherwise the level id in GameMode1 and -1 in other
        // modes.
        mLogClass.CallStatic("setConsumeDistance", GameRun.Instance == null ? -9999 : (UIManager.curGameMode == (int)UIManager.GameMode.GameMode1 ? UIManager.curLevelID : -1));
        mLogClass.CallStatic("setConsumeCardNum", costId);//ok
        mLogClass.CallStatic("setConsumeDiamondNum", costAmount);//ok
        // For example, type 3, itemId 0 and level 1 give "3_0_1_0_0_0".
        mLogClass.CallStatic("setConsumeHeroId", type + "_" + itemId + "_" + itemLevel + "_0_0_0");//ok

        mLogClass.CallStatic("setConsumePath", page);//ok
        mLogClass.CallStatic("sendLogT", (int)LOGTYPE.CONSUME, null);
    }

    /// <summary>
    /// 发送充值日志
    /// </summary>
    /// <param name="money">消费金额</param>
    /// <param name="chargeID">商品ID</param>
    /// <param name="id">attach属性，格式为："heroID_viplevel"，如："0_1_0_0_0_0_0"</param>
    /// <param name="page">点击位置（0：商城；1：背包；2：验证界面）</param>
    public void SendChargeTypeLog(float money, int chargeID, string id, int page)
    {
        Debug.Log((GameRun.Instance == null || GameWin.Instance != null) ? -9999 : ((UIManager.curGameMode == (int)UIManager.GameMode.GameMode1) ? UIManager.curLevelID + 1 : -1));
        Debug.Log("page_" + page);
        mLogClass.CallStatic("initLogT", (int)LOGTYPE.CHARGE);
        mLogClass.CallStatic("setChargeMoney", money);//ok
        mLogClass.CallStatic("setChargeId", chargeID);//ok
        // Sends -9999 when no run is active or the win screen exists. In GameMode1 it sends
        // curLevelID + 1, so level id 4 goes out as 5; other modes send -1. The Debug.Log above
        // prints the same value.
        mLogClass.CallStatic("setChargeLevel", (GameRun.Instance == null || GameWin.Instance != null) ? -9999 : ((UIManager.curGameMode == (int)UIManager.GameMode.GameMode1) ? UIManager.curLevelID + 1 : -1));//ok
        mLogClass.CallStatic("setChargeHeroId", id);//ok
        mLogClass.CallStatic("setChargePath", page);//ok
        mLogClass.CallStatic("sendLogT", (int)LOGTYPE.CHARGE, null);
    }
    /// <summary>
    /// 发送页面日志
    /// </summary>
    public void SendPageTypeLog(int type, string from, string to, string message)
    {
        Debug.Log("[GameCenter]  from:" + from + "to:" + to);
        mLogClass.CallStatic("initLogT", (int)LOGTYPE.PAGE);
        mLogClass.CallStatic("setPageType", type);
        mLogClass.CallStatic("setPageFrom", from);
        mLogClass.CallStatic("setPageTo", to);
        mLogClass.CallStatic("setPageRemark", message);
        mLogClass.CallStatic("sendLogT", (int)LOGTYPE.PAGE, null);
    }

    public void LoginQHSuccess()
    {
        // Without a loaded MainMenu nothing changes, and the login flag stays unset.
        if (MainMenu.Instance != null)
        {
            MainMenu.Instance.loginBtn360.SetActive(false);
            MainMenu.is360Login = true;
        }
    }
}
