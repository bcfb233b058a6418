/*
 * Wraps a static Java payment class in a singleton so game code can start charges, read results,
 * pause, exit and open the more-games page on Android. initPaymentSDK must run first: it loads the
 * Java class into mJavaClass and passes the current Unity activity to onCreate and then
 * initOperator. Every other method calls through mJavaClass, so none of them work before that.
 * Methods that need the activity fetch it from UnityPlayer on each call and dispose the proxies
 * when the call returns.
 */
using UnityEngine;

/// <summary>
/// CHARGE_SUCCESS has the same text, "1", that PaymentUnityManager.handleResult treats as success.
/// </summary>
public class PaymentResultCode
{
	public const int PAYMENT_SUCCESS = 1;
	public const int PAYMENT_FAILED = 2;
	public const int PAYMENT_NORESULT = -1;
	public const string CHARGE_SUCCESS = "1";
	public const string CHARGE_FAILED = "2";	
}

public class PaymentSDK 
{
	private AndroidJavaClass mJavaClass;
	/// <summary>
	/// Guards initPaymentSDK so that a repeat call logs and returns instead of running onCreate
	/// again.
	/// </summary>
	private bool isCreated = false;

	private PaymentSDK(){}
	
	private static PaymentSDK mInstance = null;
	
	/// <summary>
	/// Created on first access; the private constructor keeps this the only instance.
	/// </summary>
	public static PaymentSDK getInstance
	{
		get{
			if(mInstance == null)
				mInstance = new PaymentSDK();
			return mInstance;
		}
	}

    public void initPaymentSDK()
    {
        if (isCreated)
        {
            Debug.Log("already created");
            return;
        }else
        {
            // The flag is set before the Java calls, so even if they throw, later calls still
            // return early.
            isCreated = true;
        }

        mJavaClass = new AndroidJavaClass("com.joymeng.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
 
        using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
        mJavaClass.CallStatic ("onCreate",currentActivity);
        mJavaClass.CallStatic ("initOperator",currentActivity);
        }
		}
	}
	
	//int payType，为共通计费点所指向的计费方式索引
	public void doCharge(int chargeIndex)
	{
        mJavaClass.CallStatic("doCharge", chargeIndex);//payType，为共通计费点所指向的计费方式索引
	}
	
	/// <summary>
	/// Returns the int the Java getResult gives for that index; PaymentResultCode names 1, 2 and
	/// -1.
	/// </summary>
	public int getResult(int chargeIndex)
	{
        return mJavaClass.CallStatic<int>("getResult", chargeIndex);//payType，为共通计费点所指向的计费方式索引
	}

    //退出游戏
    public void exitGame()
    {
      using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
        using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
        mJavaClass.CallStatic ("exitGame",currentActivity);
        }
       }
    }

    public bool haveMoreGame()
    {
        return mJavaClass.CallStatic<bool>("haveMoreGame");
    }
	public void pause(){
	using (AndroidJavaClass jc =new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject currentActivity=jc.GetStatic<AndroidJavaObject>("currentActivity")) {
			mJavaClass.CallStatic("pause",currentActivity);
			}
		}
	}
    public void startMoreGame() {
        using (AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject currentActivity=jc.GetStatic<AndroidJavaObject>("currentActivity")) {
            mJavaClass.CallStatic("startMoreGame",currentActivity);
            }
        }
    }
    public bool isMusic(){
        return mJavaClass.CallStatic<bool>("isMusicon");
    }
    public void setHandleName(string name){
        mJavaClass.CallStatic("setHandleName",name);
    }

}
