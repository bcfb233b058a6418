/*
 * Wraps one Java SDK class behind a lazily created singleton. On Android, Init resolves the class
 * and passes the current activity to its init. LandScapeLogin forwards the orientation choice and
 * does nothing until Init has set the class.
 */
using LT.Zdk;
using UnityEngine;

public class _360SDK
{
    private static _360SDK _instance;

    /// <summary>
    /// Get an instance of 360SDK.
    /// </summary>
    public static _360SDK Instance
    {
        get
        {
            // Created on first access and reused after that.
            if (_instance == null)
            {
                _instance = new _360SDK();
            }
            return _instance;
        }
    }


    private UnityEngine.AndroidJavaClass _sdkClass;


    /// <summary>
    /// Init360SDK
    /// </summary>
    public void Init()
    {
        UnityEngine.Debug.LogError("_360SDK 1");
        if (Application.platform == RuntimePlatform.Android)
        {
            _sdkClass = new AndroidJavaClass("com.dorteza.sdk360.api.SDK360API");
            if (_sdkClass == null)
            {
                UnityEngine.Debug.LogError("SDK class cannot be created");
                return;
            }
            // The using blocks release the Java references to UnityPlayer and the activity once
            // init returns.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    _sdkClass.CallStatic("init", jo);
                }
            }
        }
        UnityEngine.Debug.LogError("_360SDK 2");
    }


    /// <summary>
    /// use this method to set landscape login(default is portrait login)
    /// </summary>
    /// <param name="isLandScape">IsLandScape</param>
    public void LandScapeLogin(bool isLandScape)
    {
        // On other platforms, or before Init, _sdkClass is null and the call is skipped.
        if (_sdkClass != null)
        {
            UnityEngine.Debug.LogError("_360SDK 3");
            _sdkClass.CallStatic("isLandScapeLogin", isLandScape);
            UnityEngine.Debug.LogError("_360SDK 4");
        }
    }
}
