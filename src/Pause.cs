/*
 * Pause dialog. Start waits briefly, then freezes game time, clears the input lock, syncs the
 * music and vibration slash icons and marks GameRun as paused. Continue undoes the freeze and
 * closes the dialog. Return asks for confirmation before loading the "Null" scene, and Restart,
 * run from AnimaFinish, reloads the current level scene. Both scene loads set timeScale back to 1
 * and clear the input lock once loading finishes.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Pause : MonoBehaviour 
{
    public static Pause Instance;

	public TweenTransform[] anima;
	public GameObject VoideSlashObj;
	public GameObject VibrateSlashObj;
	public UISprite musicSprite;
	string curButton;
    AsyncOperation async;
	// Use this for initialization
	IEnumerator Start () 
	{
        Instance = this;
		// Waits 0.01 s of game time before freezing time. WaitForSeconds counts scaled time, so
		// this wait would never end if timeScale were already 0.
		yield return new WaitForSeconds(0.01f);
		// Clears the input lock so that ButtonMessage accepts presses from this point on.
		UIManager.isClickButton = false;
		Time.timeScale = 0;
		SetVoideSlash();
		SetVibrateSlash();
        GameRun.GameState = GameRun.GAMESTATE.GamePause;
	}
    void OnDestroy()
    {
        Instance = null;
    }
	// Update is called once per frame
	void Update () 
	{
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape resumes the game only when no Shop or ConfirmDialog is open on top of this
            // dialog.
            if (Shop.Instance == null && ConfirmDialog.Instance == null)
            {
                ButtonMessage("Continue");
            }
        }
	}
	
	void SetVoideSlash()
	{
		if(SoundManager.isMusicOn == true)
		{
			VoideSlashObj.SetActive(false);
		}
		else
		{
			VoideSlashObj.SetActive(true);
		}
	}
	
		
	void SetVibrateSlash()
	{
		if(UIManager.playVibrate == true)
		{
			VibrateSlashObj.SetActive(false);
		}
		else
		{
			VibrateSlashObj.SetActive(true);
		}
	}
	
	void ChangeMusic()
	{
		if(SoundManager.isMusicOn == true)
		{
			musicSprite.spriteName = ("MusicOn");			            
		}
		else
		{
			musicSprite.spriteName = ("MusicOff");
		}
		// Music is stopped whichever sprite was chosen above.
		SoundManager.mInstance.StopMusic();
	}
	
	void AnimaFinish()
	{
		// Only Restart and Setting do anything here; the other cases just clear curButton.
		switch (curButton)
		{
			case "Continue":
			break;
			case "Restart":
			StartCoroutine(Restart());
			break;
			case "Return":
			break;
			
			case "init":
			break;
			case "Setting":
                SVUIManager.Instance.OpenDialogByName("Setting", string.Empty);
                SVUIManager.Instance.CloseDialog(gameObject, false);
			break;
		}
		curButton="";
	}
	
	void ButtonMessage(string name)
	{
		if(UIManager.isClickButton)
			return;
		curButton = name;		
		switch (curButton)
		{
			case "Continue":
                GameRun.GameState = GameRun.GAMESTATE.GameRun;
                SVUIManager.Instance.CloseDialog(gameObject, false);
                Time.timeScale = 1;
                UIManager.isClickButton = false;
                // Logs the move from the pause page to the game page and records the game page as
                // the open dialog.
                GameCenter.Instance.SendPageTypeLog(1, "暂停界面", "游戏界面", string.Empty);
                SVUIManager.Instance.curOpenDialog = "游戏界面";
			break;
			case "Return":                
                    SVUIManager.Instance.OpenDialogByName("ConfirmDialog", string.Empty).GetComponent<ConfirmDialog>()
                    .Setup("提示", "是否确定返回主菜单", "确定", ()=> {StartCoroutine(Return()); }, null);    
			break;
			case "Setting":
				// Here Setting only toggles music; AnimaFinish is where the Setting dialog gets
				// opened.
				SetVoide();
			break;
			case "Vibrate":
				SetVibrate();
			break;
            case "GameShop":
                SVUIManager.Instance.OpenDialogByName("Shop", string.Empty);
            break;
		}		
	}
	
	void SetVoide()
	{
		if(SoundManager.isMusicOn == true)
		{
			SoundManager.isMusicOn = false;
			SoundManager.mInstance.StopMusic();
			VoideSlashObj.SetActive(true);
		}
		else
		{
			SoundManager.isMusicOn = true;
			SoundManager.mInstance.ResumeMusic();
			VoideSlashObj.SetActive(false);
		}
	}
	
	void SetVibrate()
	{
		if(UIManager.playVibrate == true)
		{
			UIManager.playVibrate = false;
			VibrateSlashObj.SetActive(true);
		}
		else
		{
			UIManager.playVibrate = true;
			// Turning vibration on vibrates the device once, on Android only.
			if(Application.platform == RuntimePlatform.Android)
			{
				Handheld.Vibrate();
			}
			VibrateSlashObj.SetActive(false);
		}
	}
	
	IEnumerator Restart()
	{
		async = Application.LoadLevelAsync("GameScene0" + (UIManager.curLevelID + 1));
		yield return async;
        if (GameRun.Instance != null)
        {
            SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject, false);
        }
        SVUIManager.Instance.CloseDialog(gameObject, false);
        SVUIManager.Instance.OpenDialogByName("GameRun", string.Empty);
		// The restarted run begins with fireLevel 0.
		PCManager.Instance.fireLevel = 0;
        Time.timeScale = 1;
        UIManager.isClickButton = false;
	}
	
	IEnumerator Return()
	{
        async = Application.LoadLevelAsync("Null");
        yield return async;
        if (GameRun.Instance != null)
        {
            SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject, false);
        }
         SVUIManager.Instance.CloseDialog(gameObject, false);

         // Mode 2 ends on the leaderboard with the current score, and any other mode ends on plane
         // selection.
         if (UIManager.curGameMode == 2)
         {
             GameObject obj = SVUIManager.Instance.OpenDialogByName("Leaderboard", string.Empty);
             obj.GetComponent<Leaderboard>().Setup(UIManager.Instance.scoreAmount);
         }
         else
         {
             SVUIManager.Instance.OpenDialogByName("SelectPlane", string.Empty);
         }
         Time.timeScale = 1;
         UIManager.isClickButton = false;
         UIManager.Instance.ResetLevelId(false);
         // Reverts a trial plane. Only a plane that is both on trial and currently selected loses
         // its trial and unlock flags and has its level and stats set back to 1. For example,
         // curPlane 2 with planeTry[2] == 1 ends with planeTry[2] = 0 and planeUnlock[2] = 0.
         for (int i = 0; i < UIManager.planeTry.Length; i++)
         {
             if (UIManager.planeTry[i] == 1 && SelectPlane.curPlane == i)
             {
                 UIManager.planeTry[i] = 0;
                 UIManager.planeUnlock[i] = 0;
                 PCManager.Instance.pcList[i].pcLevel = 1;
                 PCManager.Instance.pcList[i].fireLevel = 1;
                 PCManager.Instance.pcList[i].fireAtt = 1;
                 PCManager.Instance.pcList[i].dodgeAtt = 1;
             }
         }
	}
}
