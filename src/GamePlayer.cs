using UnityEngine;

/// <summary>
/// Holds the player identity from the SDK; every setter raises PlayerInfoChanged so the UI can
/// refresh.
/// </summary>
public class GamePlayer : MonoBehaviour {

    public delegate void PlayerInfoHandler();
    public static event PlayerInfoHandler PlayerInfoChanged;
    public static GamePlayer Instance;

    /// <summary>
    /// 玩家昵称
    /// </summary>
    private string nickName;
    /// <summary>
    /// 玩家UID
    /// </summary>
    private string uid;
    /// <summary>
    /// 玩家渠道ID
    /// </summary>
    private string channelId;
    /// <summary>
    /// 玩家渠道ID
    /// </summary>
    public string ChannelId
    {
        get
        {
            return channelId;
        }
        set
        {
            channelId = value;
            RaisePlayerInfoChanged();
        }
    }
    /// <summary>
    /// 玩家UID
    /// </summary>
    public string UID
    {
        get
        {
            return uid;
        }
        set
        {
            uid = value;
            RaisePlayerInfoChanged();
        }
    }
    /// <summary>
    /// 玩家昵称
    /// </summary>
    public string NickName
    {
        get
        {
            return nickName;
        }
        set
        {
            nickName = value;
            RaisePlayerInfoChanged();
        }
    }

    /// <summary>
    /// Raised even when the new value equals the old one.
    /// </summary>
    public static void RaisePlayerInfoChanged()
    {
        if (PlayerInfoChanged != null) PlayerInfoChanged();
    }

    void Awake()
    {
        Instance = this;
       
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
