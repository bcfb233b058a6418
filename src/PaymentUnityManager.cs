/*
 * A persistent MonoBehaviour that runs purchases through PaymentSDK and keeps spending totals in
 * PlayerPrefs. The tracked Buy stores the caller's GameObject, method name, charge index and page
 * in static fields, starts the charge, and ignores further Android purchases until handleResult
 * runs. handleResult must therefore reach this object by name; on success it adds the price to the
 * lifetime and daily totals, logs the charge and sends "Positive" to the stored caller. Off
 * Android a purchase counts as successful at once. paymentLog is read by 1-based pay id, so entry
 * n-1 describes charge n.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One charge point; price is divided by 100 for totals and logs, so 600 becomes 6.
/// </summary>
public class PaymentLog
{
	public int id;
	public int price;
	public int type;
	public int itemId;
	public int pageId;
	
}

public class PaymentUnityManager : MonoBehaviour {
	//Save player_prefs_key
	public const string PLAYERKEY_RECHARGE		= "LtRecharge";
	/// <summary>
	/// The day total is stored as "date;amount" text; see saveDayCharge.
	/// </summary>
	public const string PLAYERKEY_DAYCHARGE		= "LtDayCharge";

	public static PaymentUnityManager mInstance;
	private static GameObject thisObj;
	private static string thisFunction;
	/// <summary>
	/// Indexed by curPayId - 1, so a pay id of 0 or one past Count throws.
	/// </summary>
	public static List <PaymentLog> paymentLog = new List<PaymentLog>();
	public static int curPayId = -1;
	
	private AndroidJavaClass mJavaClass;
	/// <summary>
	/// Cleared only in handleResult; until it runs, the tracked Android Buy drops new requests.
	/// </summary>
	private static bool inPaymeny = false;
	
	void Awake(){
		mInstance = this;		
		DontDestroyOnLoad(gameObject);
		
		if (Application.platform == RuntimePlatform.Android) {
			PaymentSDK.getInstance.initPaymentSDK();
		}
	}
	
	void Start(){
		if (Application.platform == RuntimePlatform.Android) {
			SoundManager.isMusicOn=PaymentSDK.getInstance.isMusic();
		}
	}

	/// <summary>
	/// Only "1" counts as success; any other text, including empty, sends an empty string to the
	/// stored callback.
	/// </summary>
	public void handleResult(string result){
		inPaymeny=false;
		if (result == "1"){ // success
				int forRMBCharge = PlayerPrefs.GetInt(PLAYERKEY_RECHARGE, 0);
				// The cast truncates: a price of 650 adds 6 (6.5 becomes 6).
				int resultRMBCharge = forRMBCharge + (int)(paymentLog[curPayId - 1].price / 100f);
				PlayerPrefs.SetInt(PLAYERKEY_RECHARGE, resultRMBCharge);
				
				SetDayCharge((int)(paymentLog[curPayId - 1].price / 100f)); //记录当天充值

			// The log key is type_itemId followed by four zero fields, e.g. type 2 and item 5 give
			// "2_5_0_0_0_0".
			string itemForLog = paymentLog[curPayId-1].type+"_"+paymentLog[curPayId-1].itemId+"_"+"0"+"_"+"0"+"_"+"0"+"_"+"0";
			GameCenter.Instance.SendChargeTypeLog((float)paymentLog[curPayId-1].price/100f,curPayId,itemForLog,fromPage);
			thisObj.SendMessage(thisFunction, "Positive");
		}else{
			thisObj.SendMessage(thisFunction, string.Empty);
		}
	}

    /// <summary>
    /// Starts a charge with no callback and leaves inPaymeny and curPayId as they are, so a
    /// handleResult for it uses whatever the last tracked Buy stored.
    /// </summary>
    public static void Buy(int index)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            PaymentSDK.getInstance.doCharge(index);
        }
    }

    /// <summary>
    /// Loads the Java class again into this instance's own field, separate from PaymentSDK; the
    /// activity is fetched but not passed to getaboutstr.
    /// </summary>
    public string GetHelpAbout()
    {
        mJavaClass = new AndroidJavaClass("com.joymeng.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return mJavaClass.CallStatic<string>("getaboutstr");
            }
        }
    }


    private static int fromPage;

	/// <summary>
	/// A call made while a charge is pending is dropped, and obj gets no message.
	/// </summary>
	public static void Buy(int index, GameObject obj, string function, int page=0){
		if (Application.platform == RuntimePlatform.Android) {
			if (!inPaymeny) {
				inPaymeny=true;
				thisObj=obj;
				thisFunction=function;
				PaymentSDK.getInstance.doCharge(index);
				curPayId = index;
				fromPage=page;

			}

		}else{
			// Off Android the purchase succeeds at once: it is logged and obj gets "Positive", but
			// the recharge totals are not changed.
			curPayId = index;
			fromPage=page;

			string itemForLog = paymentLog[curPayId-1].type+"_"+paymentLog[curPayId-1].itemId+"_"+"0"+"_"+"0"+"_"+"0"+"_"+"0";
			GameCenter.Instance.SendChargeTypeLog((float)paymentLog[curPayId-1].price/100f,curPayId,itemForLog,fromPage);
			
			obj.SendMessage(function , "Positive");
		}
	}

	public static bool HaveMoreGame()
    {
		if (Application.platform == RuntimePlatform.Android)
        {
			return PaymentSDK.getInstance.haveMoreGame();
		}
		// Off Android, more games are reported as available.
		return true;
	}
	
	public static void MoreGame()
    {
        if (Application.platform == RuntimePlatform.Android && PaymentSDK.getInstance.haveMoreGame())
        {
            PaymentSDK.getInstance.startMoreGame();
        }
	}

	public static void ExitGame() {
		if (Application.platform == RuntimePlatform.Android)
        {
			PaymentSDK.getInstance.exitGame();
		}

	}

	/// <summary>
	/// Adds rmb to today's total; e.g. a stored "today;12" plus rmb 6 saves 18. An entry from an
	/// older day, or one with fewer than two fields, starts again at rmb.
	/// </summary>
	public void SetDayCharge(int rmb)
    {
        System.DateTime date = System.DateTime.Now.Date;

        string[] strChargeInfo = PlayerPrefs.GetString(PLAYERKEY_DAYCHARGE, string.Empty).Split(';');
        if (strChargeInfo.Length < 2)
        {
            saveDayCharge(date, rmb);
            return;
        }

        // Parsed with the current culture, the same one date.ToString() uses in saveDayCharge;
        // text that is not a date throws here.
        System.DateTime dateOld = System.DateTime.Parse(strChargeInfo[0]);
        int rmbOld = System.Convert.ToInt32(strChargeInfo[1]);

        if (dateOld == date)
        {
            saveDayCharge(date, rmbOld + rmb);
        }else
        {
            saveDayCharge(date, rmb);
        }
    }

    private void saveDayCharge(System.DateTime date, int rmb)
    {
        // Only the latest day is kept, so each save overwrites the previous day's total.
        string strInfo = string.Format("{0};{1}", date.ToString(), rmb.ToString());
        PlayerPrefs.SetString(PLAYERKEY_DAYCHARGE, strInfo);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns 0 when nothing is stored or the stored day is not today.
    /// </summary>
    public int GetDayCharge()
    {
        System.DateTime date = System.DateTime.Now.Date;
        string[] strChargeInfo = PlayerPrefs.GetString(PLAYERKEY_DAYCHARGE, string.Empty).Split(';');
        if (strChargeInfo.Length < 2)
        {
            return 0;
        }

        System.DateTime dateOld = System.DateTime.Parse(strChargeInfo[0]);
        int rmbOld = System.Convert.ToInt32(strChargeInfo[1]);

        if (dateOld == date)
        {
            return rmbOld;
        }else
        {
            return 0;
        }
    }
}
