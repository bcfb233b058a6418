/*
 * Runs a level-select screen. Start picks the furthest unlocked level as current, centres a
 * viewport camera on that level's grid cell, marks locked cells, and sets up the difficulty
 * selector and the confirm button. Every frame, Update redraws the panel for UIManager.curLevelID,
 * animates the side arrows and treats Escape as a Return press. Named button presses reach
 * ButtonMessage, which the shared UIManager.isClickButton flag gates and which hands off to
 * AnimaFinish to close dialogs. Level index 8 shows endless ranks, indices above 8 show a
 * coming-soon panel, and indices 0–7 show four missions each.
 */
using UnityEngine;
  
public class SelectLevels : MonoBehaviour
{
	
	private string[] LevelNames = new string[]{
		"本关任务",  "无尽排名"
	};
	
	/// <summary>
	/// Indexed [mission, level]: four rows of missions by eight columns for levels 0–7.
	/// ChangeLevelDes reads [i, levelId], so level 3 shows the fourth entry of each row.
	/// </summary>
	private string[,] LevelMissionString = new string[,]{
		//1task
		{"最高连击超过1000", "最高连击超过1000", 
		"最高连击超过1500", "最高连击超过1500",
		"最高连击超过1800", "最高连击超过1800", 
		"最高连击超过2000", "最高连击超过2000"},
		//2task
		{"分数超过8000", "无伤通关", 
		"分数超过10000", "无伤通关",
		"分数超过13000", "摧毁地面单位超过35", 
		"无伤通关", "无伤通关"},		
		//3task
		{"通关时分数小于2000", "该局摧毁至少80架敌机", 
		"摧毁所有地面单位", "摧毁所有大型敌机",
		"通关时没有摧毁炮台", "困难难度通关", 
		"摧毁所有船只", "困难难度通关"},
		//4task
		{"困难难度通关", "困难难度通关", 
		"困难难度通关", "困难难度通关",
		"困难难度通关", "困难难度通关分数超过10000", 
		"困难难度通关", "困难难度通关分数超过6000"},
	};
	public GameObject[] LevelObjs;
	public GameObject Grid;
	public UILabel LevelNameLabel;
	public UILabel[] LevelMissionLable;
	public UISprite[] facility;
	public GameObject MissionLabelObj;
	public GameObject ComingSoonObj;
	

	public GameObject ConfirmBtn;
	public UISprite ConfirmSprite;
	public BoxCollider ConfirmBox;
	
	
	public UISprite[] Points;
	public UISprite[] MissionDotsSprite;
	
	public GameObject GameFacilityObj;
	public GameObject DownSprite;
	public GameObject UpSprite;
	public GameObject ShuSprite;
	public GameObject DiXiaSprite;
	
	private string curButton;
	
	private GameObject selectPlane;
	private string[] facilityName = new string[]{
		"easy",
		"common",
		"hard"
	};
	
	private int preLevel;
	private int curLevel;
	public GameObject ViewUICamera;
	private float[] optionPos = new float[]{
		50,
		0,
		-50,
	};
	public Transform[] ArrowTFs;
	
	private float arrowTime;
	private float arrowOffset;
	private int Hour;
	private int Min;
	private int Sec;
	
	void Start() 
	{


		
		// Once levelUnlock[8] is set (the endless entry), achievement 1 is claimed each time this
		// screen opens; ChangeAchievement pays it out only the first time.
		if ((int)UIManager.levelUnlock[8] == 1) {
			UIManager.ChangeAchievement(1);
		}
		
		UIManager.isClickButton = true;
		
		ViewUICamera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("UIManager").transform.FindChild("UI Root (2D)").FindChild("Camera").camera;
		
		// Must run before the next lines, which look up the grid child named by curLevelID.
		SetCurLevelID();

		// Centres the viewport on the current cell and shows that cell at full scale; NextLevel
		// and PreLevel shrink the cell they leave to 0.8.
		ViewUICamera.transform.localPosition = Grid.transform.FindChild(UIManager.curLevelID.ToString()).transform.localPosition;
		Grid.transform.FindChild(UIManager.curLevelID.ToString()).transform.localScale = Vector3.one;

		RefrashPoint(UIManager.curLevelID);
		
		curButton = "init";
		levelChange();
		ChangeFacility();
		ChangeConfirm();
		AnimaFinish();
	}
	
	void Update() 
	{
		ChangeLevelDes();
		ChangeConfirm();
		
		if (Input.GetKeyUp(KeyCode.Escape)) {
			ButtonMessage("Return");
		}
	}
	/// <summary>
	/// Picks the unlocked level just before the first locked one. For example, levelUnlock
	/// {1,1,1,0,...} finds the first 0 at index 3 and gives 2. If no entry is 0, it gives the last
	/// index.
	/// </summary>
	private void SetCurLevelID()
	{
		int len = UIManager.levelUnlock.Length;
		int pos = len;
		for(int i = 0;i < len;i++)
		{
			if((int)UIManager.levelUnlock[i] == 0)
			{
				pos = i;
				break;
			}
		}
		pos = pos - 1;
		UIManager.curLevelID = pos;
	}
	
	/// <summary>
	/// Indices above 7 force difficulty 1 and hide the selector. Otherwise sprite i is lit when i
	/// equals gameFacilityValue - 1, so a value of 2 lights facility[1].
	/// </summary>
	private void ChangeFacility() {
		if(UIManager.curLevelID > 7)
		{
			UIManager.gameFacilityValue = 1;
			GameFacilityObj.SetActive(false);
			return;
		}
		
		for(int i = 0;i < facility.Length;i++)
		{
			if(i == UIManager.gameFacilityValue - 1)
				facility[i].spriteName = "Light";
			else
				facility[i].spriteName = "Dark";
		}
		GameFacilityObj.SetActive(true);
	}
	
	
	/// <summary>
	/// Update calls this every frame, so the button follows curLevelID and shows only for unlocked
	/// levels.
	/// </summary>
	private void ChangeConfirm() {
		if ((int)UIManager.levelUnlock[UIManager.curLevelID] == 0) {
			ConfirmBtn.SetActive(false);
		} else {
			ConfirmBtn.SetActive(true);
		}
	}
	
	/// <summary>
	/// Stops at index 9. Tweens the camera for 0.5 s to the new cell, which is found by its index
	/// name under Grid, and swaps the 0.8 and full scales between the old and new cells.
	/// </summary>
	private void NextLevel() 	{
		if(UIManager.curLevelID < 9)
		{
			UIManager.curLevelID = UIManager.curLevelID + 1;
			ChangeFacility();
			RefrashPoint(UIManager.curLevelID);
			TweenPosition tp = TweenPosition.Begin(ViewUICamera,0.5f,
			                            Grid.transform.FindChild(UIManager.curLevelID.ToString()).transform.localPosition);
			tp.method = UITweener.Method.EaseInOut;
			TweenScale ts = TweenScale.Begin(Grid.transform.FindChild((UIManager.curLevelID - 1).ToString()).gameObject,0.5f,new Vector3(0.8f,0.8f,0.8f));
			ts.method = UITweener.Method.EaseInOut;
			TweenScale ts1 = TweenScale.Begin(Grid.transform.FindChild(UIManager.curLevelID.ToString()).gameObject,0.5f,Vector3.one);
			ts1.method = UITweener.Method.EaseInOut;
		}
	}
	
	/// <summary>
	/// Mirror of NextLevel, moving down to index 0 at the lowest.
	/// </summary>
	private void PreLevel() {
		if(UIManager.curLevelID > 0)
		{
			UIManager.curLevelID = UIManager.curLevelID - 1;
			ChangeFacility();
			RefrashPoint(UIManager.curLevelID);
			TweenPosition tp = TweenPosition.Begin(ViewUICamera,0.5f,
			                            Grid.transform.FindChild(UIManager.curLevelID.ToString()).transform.localPosition);
			tp.method = UITweener.Method.EaseInOut;
			TweenScale ts = TweenScale.Begin(Grid.transform.FindChild((UIManager.curLevelID + 1).ToString()).gameObject,0.5f,new Vector3(0.8f,0.8f,0.8f));
			ts.method = UITweener.Method.EaseInOut;
			TweenScale ts1 = TweenScale.Begin(Grid.transform.FindChild(UIManager.curLevelID.ToString()).gameObject,0.5f,Vector3.one);
			ts1.method = UITweener.Method.EaseInOut;

		}
	}
	
	/// <summary>
	/// Lights exactly one dot; Points needs an entry for every reachable curLevelID.
	/// </summary>
	private void RefrashPoint(int curLevelID) {
		for(int i = 0;i < Points.Length;i++) {
			Points[i].spriteName = "blackPoint";
		}
		Points[curLevelID].spriteName = "lightPoint";
	}
	
	private void PlayAnim01() {
		// Reset before enabling makes each tween replay from its start instead of staying at its
		// end.
		DownSprite.GetComponent<TweenScale>().Reset();
		UpSprite.GetComponent<TweenColor>().Reset();
		DownSprite.GetComponent<TweenScale>().enabled = true;
		UpSprite.GetComponent<TweenColor>().enabled = true;
	}
	
	private void PlayAnim02() {
		ShuSprite.GetComponent<TweenPosition>().Reset();
		DiXiaSprite.GetComponent<TweenPosition>().Reset();
		ShuSprite.GetComponent<TweenPosition>().enabled = true;
		DiXiaSprite.GetComponent<TweenPosition>().enabled = true;
	}
	
	/// <summary>
	/// Each LevelObjs[i] is expected to have a "lock" child and a child named by its own index; the
	/// unlock flag chooses which one is active.
	/// </summary>
	private void levelChange()
	{
		for(int i = 0;i < LevelObjs.Length;i++)
		{
			
			if((int)UIManager.levelUnlock[i] == 0)
			{
				LevelObjs[i].transform.FindChild("lock").gameObject.SetActive(true);
				LevelObjs[i].transform.FindChild(i.ToString()).gameObject.SetActive(false);
				
			}					
			else
			{
				LevelObjs[i].transform.FindChild("lock").gameObject.SetActive(false);
				LevelObjs[i].transform.FindChild(i.ToString()).gameObject.SetActive(true);
			}
		}
	}
	
	private void ChangeLevelDes() 
	{
		// arrowTime grows by 40 units per second and arrowOffset bounces between 0 and 25, so the
		// arrows slide back and forth about once every 1.25 s.
		arrowTime += Time.deltaTime * 40;
		arrowOffset = Mathf.PingPong(arrowTime, 25);
		
		// Index 8 is the endless ranking, indices above 8 show a coming-soon panel, and all lower
		// indices show missions.
		int levelId = UIManager.curLevelID;
		if(levelId == 8)
		{	
			LevelNameLabel.text = "无尽排名";
			MissionLabelObj.SetActive(true);
			ComingSoonObj.SetActive(false);
			for(int i = 0;i < 4;i++)
			{
				// EndlessRank holds seconds. For example, 3725 shows as 01:02:05. Values of 216000
				// (60 hours) or more are capped and show 59:59:59.
				if(UIManager.EndlessRank[i] < 216000)
				{
					Hour = UIManager.EndlessRank[i] / 3600;
					Min = UIManager.EndlessRank[i] / 60 % 60;
					Sec = UIManager.EndlessRank[i] % 60;
				}
				else
				{
					Hour = 59;
					Min = 59;
					Sec = 59;
				}
				MissionDotsSprite[i].gameObject.SetActive(false);
				if(i == 0)
				{
					// Assigning the rank prefix first resets the label each frame before the time
					// is appended with +=.
					LevelMissionLable[i].text = "第一名   ";
				}
				else if(i == 1)
				{
					LevelMissionLable[i].text = "第二名   ";
				}
				else if(i == 2)
				{
					LevelMissionLable[i].text = "第三名   ";
				}
				else if(i == 3)
				{
					LevelMissionLable[i].text = "第四名   ";
				}
				LevelMissionLable[i].text += string.Format("{0:D2}",Hour) + ":" + string.Format("{0:D2}",Min) + ":" + string.Format("{0:D2}",Sec);
				
			}
		}
		else if(levelId > 8)
		{
			for(int i = 0;i < 4;i++)
			{
				MissionDotsSprite[i].gameObject.SetActive(false);
			}
			MissionLabelObj.SetActive(false);
			ComingSoonObj.SetActive(true);
		}
		else
		{
			LevelNameLabel.text = "本关任务";
			MissionLabelObj.SetActive(true);
			ComingSoonObj.SetActive(false);
			for(int i = 0;i < 4;i++)
			{
				LevelMissionLable[i].text = LevelMissionString[i,levelId];
				MissionDotsSprite[i].gameObject.SetActive(true);
				// LevelMissionList is indexed [level, mission], the reverse of LevelMissionString.
				// Any nonzero value lights the dot.
				if(UIManager.LevelMissionList[levelId,i] == 0) {
					MissionDotsSprite[i].spriteName = "blackPoint";
				}
				else
					MissionDotsSprite[i].spriteName = "lightPoint";
			}
		}
		
		// The first level hides the left arrow and the last (9) hides the right one. Otherwise
		// both are shown and pushed outward in opposite directions by arrowOffset.
		if(levelId == 0)
		{
			ArrowTFs[0].gameObject.SetActive(false);
			ArrowTFs[0].localPosition = new Vector3(0,0,0);
			ArrowTFs[1].localPosition = new Vector3(arrowOffset,0,0);
		}
		else if(levelId == 9)
		{
			ArrowTFs[1].gameObject.SetActive(false);
			ArrowTFs[1].localPosition = new Vector3(0,0,0);
			ArrowTFs[0].localPosition = new Vector3(-arrowOffset,0,0);
		}
		else{
			ArrowTFs[0].gameObject.SetActive(true);
			ArrowTFs[0].localPosition = new Vector3(-arrowOffset,0,0);
			ArrowTFs[1].gameObject.SetActive(true);
			ArrowTFs[1].localPosition = new Vector3(arrowOffset,0,0);
		}
	}
	
	/// <summary>
	/// Finishes the action stored in curButton. "init" caches the tagged select plane for later
	/// Return and Confirm, hides it, and releases the click lock that Start set. "Return" also
	/// destroys the Control and Levels tagged objects before closing this dialog.
	/// </summary>
	private void AnimaFinish() 	{
		switch (curButton) {
		case "init":
			selectPlane=GameObject.FindGameObjectWithTag("SelectPlaneTag");
			selectPlane.SetActive(false);
			UIManager.isClickButton = false;
			break;
		case "Return":
			Destroy(GameObject.FindGameObjectWithTag("Control"));
			Destroy(GameObject.FindGameObjectWithTag("Levels"));
			SVUIManager.Instance.CloseDialog(this.gameObject, false);
			UIManager.isClickButton = false;
			break;
		case "Confirm":
			SVUIManager.Instance.CloseDialog(this.gameObject, false);
			UIManager.isClickButton = false;
			break;
		}
		// Cleared so that a later call without a new button does nothing.
		curButton = string.Empty;
	}
	
	/// <summary>
	/// Presses are ignored while isClickButton is true. Start keeps the flag set until the "init"
	/// case of AnimaFinish clears it, and Return and Confirm set it again before closing.
	/// </summary>
	private void ButtonMessage(string name) 	{
		if(UIManager.isClickButton) {
			return;
		}
		curButton = name;
		
		switch(curButton) 		{
		case "Return":
			// Return restores ambient light and shows the cached select plane again before this
			// dialog closes.
			RenderSettings.ambientLight = new Color(0.64f,0.64f, 0.64f, 1.0f);
			UIManager.isClickButton = true;
			selectPlane.SetActive(true);
			AnimaFinish();
			break;
		case "Confirm":
			// Confirm closes the select plane, resets run counters, closes any open gift dialog,
			// and opens the Loading dialog.
			SVUIManager.Instance.CloseDialog (selectPlane, false);
			SetData();
			if(UIManager.Instance.curGiftObj)SVUIManager.Instance.CloseDialog(UIManager.Instance.curGiftObj.gameObject,false);
			UIManager.isClickButton = true;
			SVUIManager.Instance.OpenDialogByName("Loading", string.Empty);
			AnimaFinish();
			break;
		case "Easy":
			UIManager.gameFacilityValue = 1;
			ChangeFacility();
			break;
		case "Normal":
			// Normal needs FacilityValue of at least 2 and Hard at least 3; otherwise only a
			// message is shown and the difficulty stays the same.
			if(UIManager.FacilityValue >= 2)
			{
				UIManager.gameFacilityValue = 2;
				ChangeFacility();
			}
			else
			{
				UIManager.SetMessage("第八关简单难度通\n关后开启");
			}
			break;
		case "Hard":
			if(UIManager.FacilityValue >= 3)
			{
				UIManager.gameFacilityValue = 3;
				ChangeFacility();
			}
			else
			{
				UIManager.SetMessage("第八关普通难度通\n关后开启");
			}
			break;
		default:
			preLevel = UIManager.curLevelID;
			if(preLevel != UIManager.curLevelID)
				ChangeConfirm();
			break;
			
		}
	}
	
	/// <summary>
	/// Static so it can be called without this screen. It zeroes the per-run score, combo, currency
	/// and usage counters, reinitialises the player, and sets life from LifeCount before a run
	/// starts.
	/// </summary>
	public static void SetData()
	{
		UIManager.IsGameWin = false;
		PCManager.Instance.InitPcProperty();
		UIManager.comboPoint = 0;
		UIManager.MaxComboPoint = 0;
		
		UIManager.diamondsTemp = 0;
		UIManager.goldsTemp = 0;
		UIManager.scoreTemp = 0;
		
		UIManager.Fire1Number = 0;
		UIManager.GiftNumber = 0;
		UIManager.RebirthNumber = 0;
		UIManager.BombUseNumber = 0;
		UIManager.ShieldUseNumber = 0;
		UIManager.HurtNumber = 0;
		
		PCManager.life = PCManager.Instance.LifeCount;
		
		UIManager.CurLevelScoreCount = 0;
	}
}
