/*
 * Runs the main menu. Start enables the tweeners, plays the looping theme and blocks input through
 * UIManager.isClickButton. ButtonMessage receives button names, such as those MyUIButton sends.
 * Buttons that leave the menu set curButton, lock input and toggle the tweeners, and AnimaFinish
 * later switches on curButton to open the matching dialog, then clears it and unlocks input. The
 * player ID label is kept current through a static event that Start subscribes to and OnDestroy
 * removes.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainMenu : MonoBehaviour
{	

	public UITweener[] anima;
	public GameObject setGroupObj;
	public GameObject VoideSlashObj;
	public GameObject Start1GameObj;
	public GameObject[] GlassBroken;
	/// <summary>
	/// Name of the last accepted button. AnimaFinish switches on it, so it has to stay set until
	/// the tween calls back.
	/// </summary>
	string curButton;
	bool chackAnima = false;
	Animation uiAnima;
	public GameObject MoreGameButtonObj;
    public UILabel playerIdLabel;
    public GameObject loginBtn360;

    /// <summary>
    /// Assigned in Start and set to null in OnDestroy.
    /// </summary>
    public static MainMenu Instance;

    /// <summary>
    /// Set by GameCenter.LoginQHSuccess after a 360 login.
    /// </summary>
    public static bool is360Login = false;
	// Use this for initialization
	void Start () 
    {
        Instance = this;
        if (loginBtn360 != null)
        {
            loginBtn360.SetActive(false);
        }

        // The main menu theme loops.
        SoundManager.mInstance.PlayMusic(SoundManager.mInstance.mainMenuMusic, true);
		RenderSettings.ambientLight = new Color(0.64f,0.64f,0.64f,1.0f); 
		for(int i=0;i<anima.Length;i++)
			anima[i].enabled = true;		
		SetVoideSlash();
		// Input stays blocked from here until AnimaFinish sets this back to false. While it is
		// true, both ButtonMessage and MyUIButton ignore presses.
		UIManager.isClickButton = true;
		UIManager.UIFocus = "mainmenu";
        playerIdLabel.text = "ID:" + GamePlayer.Instance.UID;

        // Paired with the removal in OnDestroy. Without that removal, the static event would keep
        // a reference to this destroyed menu and keep calling it.
        GamePlayer.PlayerInfoChanged += OnPlayerInfoChanged;

        GameCenter.Instance.GetUid();

        DailyRewardManager.OpenDailyRewardDialog();
    }

    void OnPlayerInfoChanged()
    {
        playerIdLabel.text = "ID:" + GamePlayer.Instance.UID;
    }

    void OnDestroy()  
    {
        Instance = null;

        GamePlayer.PlayerInfoChanged -= OnPlayerInfoChanged;
    }
	// Update is called once per frame
	void Update () {
        // The back key goes through ButtonMessage, so it is ignored while isClickButton is true.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            ButtonMessage("ExitButton");
        }
	}
	
	void SetVoideSlash()
	{
		// The slash icon is shown when music is off and hidden when it is on.
		if(SoundManager.isMusicOn == true)
		{
			VoideSlashObj.SetActive(false);
		}
		else
		{
			VoideSlashObj.SetActive(true);
		}
	}

	public void ChangeAnima()
	{
		// The loop stops at Length-1, so the last tweener is left as it is. With one entry or
		// none, nothing toggles.
		for(int i=0;i<anima.Length-1;i++)
			anima[i].Toggle();
	}
	
	void AnimaFinish(string name)
	{
		// Returns before the reset below, so these names leave curButton and the input lock
		// unchanged.
		if(name == "SettingButton" || name == "ExitButton")
		{
			return;
		}
		switch (curButton)
		{
			case "StartButton":
			StartCoroutine(GoToSelectCharacter());
			break;
            case "Mode2StartButton":
                StartCoroutine(GoToSelectCharacter());
            break;
			case "AchieveButton":
                SVUIManager.Instance.OpenDialogByName("Achievement", string.Empty);
                SVUIManager.Instance.CloseDialog(gameObject, false);
			break;
			case "AboutButton":
                SVUIManager.Instance.OpenDialogByName("About", string.Empty);
                SVUIManager.Instance.CloseDialog(gameObject, false);
			break;
			case "HelpButton":
                SVUIManager.Instance.OpenDialogByName("Help", string.Empty);
                SVUIManager.Instance.CloseDialog(gameObject, false);
			break;
		}
		// Clearing both values here lets the menu accept the next press.
		curButton="";
		UIManager.isClickButton = false;
	}
	
	void ButtonMessage(string buttonName)
	{	
		// Every press is dropped while a transition holds the lock.
		if(UIManager.isClickButton)
			return;
		
		curButton = buttonName;
		
		if(curButton == "SettingButton")
		{
			// The more-games entry is visible only when PaymentUnityManager.HaveMoreGame returns
			// true. This is checked each time the settings group is opened or closed.
			MoreGameButtonObj.SetActive(PaymentUnityManager.HaveMoreGame());
			if(setGroupObj.activeSelf)
				setGroupObj.SetActive(false);
			else
				setGroupObj.SetActive(true);
		}			
		else if (curButton == "StartButton")
		{	
            // Navigating buttons follow one pattern: set the mode, lock input, then toggle the
            // tweeners. AnimaFinish completes the move once the tween calls it.
            UIManager.curGameMode = (int)UIManager.GameMode.GameMode1;
			UIManager.isClickButton = true;
			StartCoroutine(SetStartButton());
			for(int i=0;i<anima.Length;i++)
				anima[i].Toggle();
		}
        else if (curButton == "Mode2StartButton")
        {
            // When mode 2 is locked, only a message appears. curButton is still set, but input is
            // not locked and no tween runs.
            if (UIManager.isMode2Locked)
            {
                UIManager.SetMessage("无尽模式未解锁，通过关卡2解锁无尽模式");
            }
            else
            {
                UIManager.curGameMode = 2;
                UIManager.isClickButton = true;
                StartCoroutine(SetStartButton());
                for (int i = 0; i < anima.Length; i++)
                    anima[i].Toggle();
            }
        }
		else if(curButton == "AchieveButton")
		{
			UIManager.isClickButton = true;
			for(int i=0;i<anima.Length;i++)
				anima[i].Toggle();
		}
		else if(curButton == "AboutButton")
		{
			UIManager.isClickButton = true;
			setGroupObj.SetActive(false);
			for(int i=0;i<anima.Length;i++)
				anima[i].Toggle();
		}
		else if (curButton == "HelpButton")
		{            
			UIManager.isClickButton = true;
			setGroupObj.SetActive(false);
			for(int i=0;i<anima.Length;i++)
				anima[i].Toggle();
		}
		else if(curButton == "ExitButton")
		{	
			// Exit and the buttons below neither lock input nor toggle tweeners, so they take
			// effect immediately.
			UIManager.Instance.QuitGame();
		}				
		else if(curButton == "MoreButton")
		{	
			PaymentUnityManager.MoreGame();
		}
		else if(curButton == "SoundButton")
		{
			SetVoide();
		}
		else if (curButton == "ActivityButton")
		{
			// A false result means no activity page was shown, so a message is displayed instead.
			if(! GameCenter.Instance.ShowActivityPage())
			{
				UIManager.SetMessage("活动中心没有内容");
			}
		}
        else if (curButton == "CDKeyButton")
        {
            SVUIManager.Instance.OpenDialogByName("CDKeyDialog", string.Empty);
        }
        else if (curButton == "UserInfoButton")
        {
            SVUIManager.Instance.OpenDialogByName("UserInfo", string.Empty);
        }
        else if (curButton == "360Login")
        {
            _360SDK.Instance.LandScapeLogin(false);     
        }
	}
	
	IEnumerator SetStartButton()
	{
		// Start1GameObj is hidden half a second after the tweeners were toggled.
		yield return new WaitForSeconds(0.5f);
		Start1GameObj.SetActive(false);	
	}
	
	void SetVoide()
	{
		// Flips the music flag, stops or resumes the track and matches the slash icon to the new
		// state. The setting is then stored through UIManager.SaveData.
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
		UIManager.Instance.SaveData();
	}
	
	IEnumerator GoToSelectCharacter()
	{
		// The short wait moves the dialog swap to a later frame instead of doing it inside
		// AnimaFinish.
		yield return new WaitForSeconds(0.01f);
        SVUIManager.Instance.OpenDialogByName("SelectPlane", string.Empty);
        SVUIManager.Instance.CloseDialog(gameObject, false);
	}
	
	/// <summary>
	/// Five rounds 0.4 s apart: each spawns GlassBroken[0], then 0.2 s later GlassBroken[1], at a
	/// random position near the origin, parented to this menu. GlassBroken needs at least 2 entries.
	/// </summary>
	IEnumerator StartGlassBroken()
	{
		int i=0;
		while(i < 5)
		{
			yield return new WaitForSeconds(0.2f);
			GameObject tempEffects = (GameObject)Instantiate(GlassBroken[0], new Vector3(Random.Range( -0.4f, 0.4f), Random.Range( -0.9f, 0.9f), 0), Quaternion.identity);				
			// Assigning the parent keeps the world position picked above, so each shard stays
			// where it spawned and then moves with the menu.
			tempEffects.transform.parent = gameObject.transform;
			yield return new WaitForSeconds(0.2f);
			GameObject tempEffects2 = (GameObject)Instantiate(GlassBroken[1], new Vector3(Random.Range( -0.4f, 0.4f), Random.Range( -0.3f, 0.3f), 0), Quaternion.identity);				
			tempEffects2.transform.parent = gameObject.transform;	
			i++;
		}
	}	
}
