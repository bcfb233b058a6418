/*
 * A per-scene singleton that drives one level's HUD and flow. Each frame it copies static values
 * from UIManager and PCManager into labels and fill bars, counts down skill cooldowns and hint
 * flashes, and checks for the Escape key. Dialogue runs through ShowTalk and NextTalk, using timed
 * Invoke calls and Time.timeScale. The tutorial overlays freeze time and switch off mask colliders
 * until an Over method switches them back on. Skill buttons either spend counts in
 * UIManager.skillNum or, when a count is empty, open gift dialogs. Game state is a static field;
 * only the GameState setter or RaiseGameStateChanged fires the event, and direct writes to the
 * field do not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 一局游戏需要的主要数据类
/// </summary>
public class GameRun : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake and set to null in OnDestroy, so it holds the live scene object only while
	/// one exists.
	/// </summary>
	public static GameRun Instance;
	
	public Transform TeachPanelTF;
	public UILabel lifeLabel,diamondLabel,goldLabel,scoreLabel;
	public TweenScale skill01Scale;
	public TweenColor skill01Color;
	public TweenScale skill02Scale;
	public TweenColor skill02Color;
	public UISprite[] SkillSprite;
	public UILabel[] skillLabel;
	public UISprite  bloodSprite,bloodSpriteBg;
	public GameObject ShieldWaveObj;
	public BoxCollider[] TeachMaskBoxs;

	public GameObject Teach2Obj;
	public GameObject Teach3Obj;
	
	/// <summary>
	/// Holds the truncated PCManager.life, so the label text is only rewritten when that whole
	/// number changes.
	/// </summary>
	private int curLife;
	private float curBlood;
	/// <summary>
	/// Starts at 0 and is compared each frame with the truncated UIManager.scoreTemp.
	/// </summary>
	private int curScore;
	//道具按钮，与之相关的碰撞体
	public BoxCollider[] propBox;
	//道具按钮的遮罩，用于表示等待时间
	public UISprite[] propWaitSprite;
	//把子弹转为钱的objbuff
	public GameObject GoldObj;
	//ObjectBufferTrans
	private Transform ObjectBufferTrans;
	//this.transform
	private Transform thisTransform;

	//boss即将出现的ui提示
	public GameObject BossWarningObj;
	//boss的血量图标的root物体
	public GameObject BossBloodObj;
	public UISprite BossSprite;
	//boss的血量图标
	public UISlider BossBloodProgress;
	public UISprite BossBloodSprite;

	//关卡开始时显示的关卡ID物体
	public GameObject curLevelObj;
	//关卡开始时显示的关卡ID所在的title
	public UISprite curLevelSprite;
	//显示当前关卡ID
	public UILabel curLevelLabel;

	//当前游戏状态
	static GAMESTATE gameState;
	public enum GAMESTATE {
		Null,
		GameSplash,
		GameRun,
		GamePause,
		GameFail,
		GameWin,
	}
	[HideInInspector]
	public bool isInTalk;
	/// <summary>
	/// Its content holds numeric strings that index TalkManager.talk, one per line of dialogue.
	/// </summary>
	private TalkLevel talkLevel;
	/// <summary>
	/// Reset to false as each line is shown and set only by TalkAnimationFinish; clicking to skip a
	/// line works only while it is true.
	/// </summary>
	private bool isTalkAnimationFinish;
	private int curTalkIndex;

	public GameObject talkCollider;
	public GameObject talkLeftObj;
	public GameObject talkRightObj;
	public UISprite talkLeftSprite1;
	public UISprite talkLeftSprite2;
	public UISprite talkLeftSprite3;
	public UISprite talkLeftSprite4;
	public UISprite talkRightSprite;
	public UISprite talkRightSprite2;

	public UILabel talkLeftLabel;
	public UILabel talkRightLabel;
	//是否开始游戏。
	[HideInInspector]
	public bool start;

	//回车滑动提示需要的数据
	public GameObject[] fingerObj;
	public UILabel label;
	/// <summary>
	/// Counts down each frame while no bomb hint is showing, and is set to 10 when a hint starts.
	/// </summary>
	private float skillTime01A;
	public GameObject teach4Obj;
	public GameObject teach4Anchor;
	public GameObject[] blackSprite;

	/// <summary>
	/// Static, so subscribers stay attached across scenes until they unsubscribe, as OnDestroy
	/// does.
	/// </summary>
	public static event GameStateHandler GameStateChanged;
	public delegate void GameStateHandler(GAMESTATE gamestate);

	public UILabel buyButtonLabel;

	private bool IsBloodAnim;
	private float skillUV;
	/// <summary>
	/// Seconds since the shield was used; ChangeShield turns this into the drain of
	/// propWaitSprite[1].
	/// </summary>
	private float ShieldTime;
	/// <summary>
	/// Set by the Skill02 button; while true, Update calls ChangeShield, which clears it once the
	/// wait sprite is empty.
	/// </summary>
	public bool IsShield;

	//开始游戏前强制显示对话的关卡
	public void ShowTalk(int index, bool needPauseGame = false)
	{
		SVUIManager.RaiseDialogOpened("ShowTalk");

		// The index picks a level entry; ShowBossWarning passes curLevelID + 9 for the pre-boss
		// talk.
		talkLevel = TalkManager.talkLevel[index];

		// An empty first entry marks a level with no dialogue, which ends at once as a finished talk
		// does, so the talk flag set at the level's start or the boss warning is cleared.
		if (talkLevel.content[0].Equals(String.Empty))
		{
			// Setting the index to the length makes NextTalk take its finishing branch straight
			// away.
			curTalkIndex = talkLevel.content.Length;
			NextTalk();
			return;
		}
		
		isInTalk = true;

		// Invoke and WaitForSeconds run on scaled time, so while the scale is 0 the 2 s
		// auto-advance waits and lines move on only through the TakeCollider click. The finishing
		// branch restores the scale to 1.
		if (needPauseGame)
		{
			Time.timeScale = 0;
		}
		
		curTalkIndex = 0;
		
		NextTalk();
	}
	
	//NextTalk()调用2s之后开始下一句话
	private void NextTalk()
	{
		// Equivalent to curTalkIndex >= Length. With 3 lines, showing index 2 raises the index to
		// 3, and the next call finishes because 4 > 3.
		if (curTalkIndex + 1 > talkLevel.content.Length)
		{
			isInTalk = false;
			// A direct write, so GameStateChanged is not raised here.
			gameState = GAMESTATE.GameRun;
			Time.timeScale = 1;
			talkCollider.SetActive(false);
			talkLeftObj.SetActive(false);
			talkRightObj.SetActive(false);
			// When IntTeach is 0, the tutorial panel is spawned once the talk finishes.
			if (UIManager.IntTeach == 0)
			{
				StartCoroutine(SetTeach());
			}
			UIManager.stopMove = false;
		}
		else
		{
			// Cleared so ButtonMessage accepts the next TakeCollider click.
			UIManager.isClickButton = false;
			isTalkAnimationFinish = false;
			talkCollider.SetActive(true);
			// Both tweens are reset before a side is chosen, so the panel that gets shown replays
			// its slide from the start.
			talkLeftObj.GetComponent<TweenPosition>().Reset();
			talkRightObj.GetComponent<TweenPosition>().Reset();
			// Convert.ToInt32 throws FormatException if an entry is not numeric.
			Talk talk = TalkManager.talk[Convert.ToInt32(talkLevel.content[curTalkIndex])];
			// Lines spoken by "mom" or "son" use the left panel; any other speaker uses the right.
			if (talk.name.Equals("mom")
			    || talk.name.Equals("son"))
			{
				talkLeftObj.SetActive(true);
				talkRightObj.SetActive(false);
				talkLeftObj.GetComponent<TweenPosition>().Toggle();
				talkRightObj.GetComponent<TweenPosition>().Reset();

				talkLeftSprite1.spriteName = talk.icon;
				talkLeftSprite2.spriteName = talk.icon + "label";
				// The left panel has two sprite pairs with the same icons: pair 1/2 is shown for
				// son and pair 3/4 for mom.
				talkLeftSprite1.gameObject.SetActive(talk.name.Equals("son"));
				talkLeftSprite2.gameObject.SetActive(talk.name.Equals("son"));
				talkLeftSprite3.spriteName = talk.icon;
				talkLeftSprite4.spriteName = talk.icon + "label";
				talkLeftSprite3.gameObject.SetActive(talk.name.Equals("mom"));
				talkLeftSprite4.gameObject.SetActive(talk.name.Equals("mom"));

				talkLeftLabel.text = talk.content;
			}
			else
			{
				talkLeftObj.SetActive(false);
				talkRightObj.SetActive(true);
				talkLeftObj.GetComponent<TweenPosition>().Reset();
				talkRightObj.GetComponent<TweenPosition>().Toggle();
				talkRightSprite.spriteName = talk.icon;
				talkRightLabel.text = talk.content;
			}

			curTalkIndex++;

			// Schedules the auto-advance; ButtonMessage cancels it when the player skips a line by
			// clicking.
			Invoke("NextTalk", 2f);
		}
	}

	public void TalkAnimationFinish()
	{
		isTalkAnimationFinish = true;
	}

	/// <summary>
	/// Instance is set here, before any Start runs, so other objects can reach it in their Start;
	/// the boss UI stays hidden until ShowBossWarning.
	/// </summary>
	void Awake(){
		Instance = this;
		thisTransform = transform;
		BossWarningObj.SetActive(false);
		BossBloodObj.SetActive(false);
	}

	void Start () {
		//切换为了剧情模式，初始化talk相关数据
		if (UIManager.curGameMode == (int)UIManager.GameMode.GameMode1)
		{
			// Story mode counts as being in a talk from the start, which blocks pausing until a
			// talk ends and clears the flag.
			isInTalk = true; 
		}
		start = true;
		talkLeftObj.SetActive(false);
		talkRightObj.SetActive(false);
		// Removed in OnDestroy.
		UIManager.ResourceChanged += OnResourceChanged;

		//初始化游戏状态
		if (UIManager.curGameMode == (int)UIManager.GameMode.GameMode1)
		{
			// GameMode1 opens in GameSplash and mode 2 in GameRun. In any other mode the static
			// value is left as it was (Null after a previous OnDestroy). No event is raised here.
			gameState = GAMESTATE.GameSplash;
		}
		else if (UIManager.curGameMode == 2)
		{
			gameState = GAMESTATE.GameRun;
		}

		//设置本次gamerun的开始时间
		UIManager.GameRunStartTime = Time.time;
		//设置objectbuff引用
		ObjectBufferTrans = GameObject.Find("ObjectBuffer").transform;
		//关卡背景音乐初始化
		SoundManager.mInstance.PlayMusic(SoundManager.mInstance.gameRunMusic[UnityEngine.Random.Range(0,SoundManager.mInstance.gameRunMusic.Length)],true);
		//初始化ui
		UIManager.Instance.Init();
		UIManager.isClickButton = false;
		curBlood = PCManager.blood;
		diamondLabel.text = UIManager.diamondsTemp.ToString();
		goldLabel.text = UIManager.goldsTemp.ToString();
		scoreLabel.text = curScore.ToString();
		curLife = (int)PCManager.life;
		lifeLabel.text = curLife.ToString();

		//遥控车道具数量初始化
		ChangeSkillNum();
		
		//当前关卡id显示的设置
		int curLevelId = UIManager.curGameMode == 2 ? 9 : UIManager.curLevelID + 1; 
		curLevelSprite.spriteName = curLevelId == 9 ? "Levelmode2" : "level";
		curLevelSprite.MakePixelPerfect();
		curLevelLabel.text = curLevelId.ToString();
		
		curLevelLabel.gameObject.SetActive(!(curLevelId == 9));

		// Hides the level banner after 3 s of scaled time.
		Invoke("HideLevelObj",3f);
		fingerObj[0].SetActive(false);	
		fingerObj[1].SetActive(false);
		teach4Obj.SetActive(false);
		
		GameStateChanged += OnGameStateChanged;	
	}
	
	private void HideLevelObj(){
		curLevelObj.SetActive(false);
	}
	
	//天翼账户，气球积分等属性改变时触发
	private void OnResourceChanged()
	{
		diamondLabel.text = UIManager.diamondsTemp.ToString();
		goldLabel.text = UIManager.goldsTemp.ToString();
	}
	
	//GameRun场景销毁时触发 
	private void OnDestroy()
	{
		//当遥控车进场回退引起场景销毁时，UIManager实例肯定已经销毁了，没必要再调用一次OnDestroy
		if(UIManager.Instance!=null)
		{
			// UIManager.Instance is checked first because it may already be destroyed when this
			// scene tears down.
			UIManager.Instance.uiCamera.gameObject.GetComponent<UICamera>().allowMultiTouch = false;
		}

		UIManager.ResourceChanged -= OnResourceChanged;
		//重置游戏状态
		Instance = null;
		// The static state outlives the scene, so it is reset for the next GameRun; the event is
		// not raised.
		gameState = GAMESTATE.Null;

		// Unsubscribing stops the static event from calling into this destroyed component.
		GameStateChanged -= OnGameStateChanged;
	}
	
	//当游戏处于gamerun时，允许同时使用两个触摸点（摇杆+按钮）（pc模拟器上有多点触摸的bug）
	private void OnGameStateChanged(GAMESTATE gamestate)
	{
		// Multi-touch is on only in the GameRun state, and only changes that raise the event reach
		// this handler.
		UIManager.Instance.uiCamera.gameObject.GetComponent<UICamera>().allowMultiTouch = (gamestate==GAMESTATE.GameRun);
	}

	private IEnumerator SetTeach(){
		// Waits 0.1 s of scaled time, then spawns the tutorial panel as a sibling of this object.
		yield return new WaitForSeconds(0.1f);
		Transform tempTF = Instantiate(TeachPanelTF) as Transform;
		tempTF.parent = thisTransform.transform.parent;
		// Setting parent keeps the world scale, so the local scale is reset to one to match the
		// new parent.
		tempTF.localScale = Vector3.one;
		UIManager.IsTeach = true;
	}
	
	//更新技能cd状态
	private void ChangePropState(){
		// propWaitSprite[i] and propBox[i] are paired by index. A fill of 1 drains at 0.3 per
		// second, so the button stays disabled for about 3.3 s; during a tutorial it stays
		// disabled after the fill empties.
		for(int i=0;i<propWaitSprite.Length;i++){
			if(propWaitSprite[i].fillAmount>0){
				propBox[i].enabled = false;
				propWaitSprite[i].fillAmount -= Time.deltaTime*0.3f;
			}
			else{
				if(!UIManager.IsTeach)
				propBox[i].enabled = true;
			}
		}
	}

	private bool skillTip01,skillTip02,skillTip03;
	private int skillTipType;
	private int skillIndex;
	private float skillTime01,skillTime02;
	
	//检测爆炸技能的风险（周围敌人数量，boss）是否高，并按几率显示技能提示。
	private void GetEnemyAtt(){
		// While a hint is showing, the check is skipped; SkillTip clears the flag after 2 s, and
		// the hint can then fire again.
		if(skillTip01) return;
		skillTime01A -= Time.deltaTime;
		
		// A hint needs either 5 or more NPCs with 8 or more bullets, or 15 or more bullets. For
		// example, 4 NPCs with 14 bullets gives no hint, but 4 NPCs with 15 bullets does.
		if((UIManager.ScreenNpcNum>=5)&&(UIManager.ScreenBulletNum>=8)
			||(UIManager.ScreenBulletNum>=15)){
			skillTipType = 0;
			skill01Scale.Reset();
			skill01Scale.enabled = true;
			skill01Color.Reset();
			skill01Color.enabled = true;
			skillTip01 = true;
			skillTime01 = 0;
			skillTime01A = 10;
			fingerObj[0].SetActive(true);
		}
	}

	//爆炸技能的新手教学
	private void SetTeach2(){
		// Freezes time and leaves only the mask collider named Skill01 active, so the bomb button
		// is the only target; one free bomb is granted.
		UIManager.IsTeach = true;
		UIManager.BombTeach = 1;
		Time.timeScale = 0;
		for(int i=0;i<TeachMaskBoxs.Length;i++){
			if(!TeachMaskBoxs[i].gameObject.name.Equals("Skill01")){
				TeachMaskBoxs[i].enabled = false;
			}
		}
		UIManager.skillNum[(int)ItemManager.SkillID.Bomb]++;
		Teach2Obj.SetActive(true);
	}
	
	/// <summary>
	/// Switches every mask collider back on and resumes time.
	/// </summary>
	private void OverTeach2(){
		UIManager.IsTeach = false;
		for(int i=0;i<TeachMaskBoxs.Length;i++){
			TeachMaskBoxs[i].enabled = true;
		}
		Time.timeScale = 1f;
		Teach2Obj.SetActive(false);
	}
	
	//遥控车道具的新手教学
	public void OnBulletNear(){
		// The first near miss with no other tutorial running starts the shield tutorial; after
		// that, the shield hint flashes unless one is already showing.
		if(UIManager.ShieldTeach == 0 && !UIManager.IsTeach){
			SetTeach3();
		}		
		if(skillTip02) return;
		skill02Scale.Reset();
		skill02Scale.enabled = true;
		skill02Color.Reset();
		skill02Color.enabled = true;
		skillTime02 = 0;
		skillTip02 = true;
		// skillTip03 is set together with skillTip02 because SkillTip times the shield hint only
		// while both are true.
		skillTip03 = true;
		fingerObj[1].SetActive(true);
	}
	
	public void SetTeach3(){
		UIManager.IsTeach = true;
		// ShieldTeach 1 lets a Skill02 press end this tutorial through OverTeach3.
		UIManager.ShieldTeach = 1;
		Time.timeScale = 0f;
		for(int i=0;i<TeachMaskBoxs.Length;i++){
			if(!TeachMaskBoxs[i].gameObject.name.Equals("Skill02")){
				TeachMaskBoxs[i].enabled = false;
			}
		}
		UIManager.skillNum[(int)ItemManager.SkillID.Shield]++;
		Teach3Obj.SetActive(true);
	}
	
	private void OverTeach3(){
		UIManager.IsTeach = false;
		for(int i=0;i<TeachMaskBoxs.Length;i++){
			TeachMaskBoxs[i].enabled = true;
		}
		Time.timeScale = 1f;
		Teach3Obj.SetActive(false);
	}
	
	//售卖包的示教
	public void SetTeach4(Vector3 position){
		GameCenter.Instance.SendPageTypeLog(1,"游戏中","超级大礼包",string.Empty);
		teach4Obj.SetActive(true);
		// The world position is turned into local space through the anchor. The four black sprites
		// are then placed 450 units above and below it and 290 units left and right. For an anchor
		// at (100,-50) they land at (100,400), (100,-500), (-190,0) and (390,0).
		teach4Anchor.transform.position = position;
		Vector3 anchorPos = teach4Anchor.transform.localPosition;
		blackSprite[0].transform.localPosition = new Vector3(anchorPos.x,anchorPos.y+400+50,0);
		blackSprite[1].transform.localPosition = new Vector3(anchorPos.x,anchorPos.y-400-50,0);
		blackSprite[2].transform.localPosition = new Vector3(anchorPos.x-240-50,0,0);
		blackSprite[3].transform.localPosition = new Vector3(anchorPos.x+240+50,0,0);

		UIManager.IsTeach = true;
		Time.timeScale = 0f;
		for(int i=0;i<TeachMaskBoxs.Length;i++){
			TeachMaskBoxs[i].enabled = false;
		}
		// The button text depends on the GameCenter.buyButton flag.
		buyButtonLabel.text = GameCenter.buyButton==1? "12元购买" :"购买";
	}
	
	/// <summary>
	/// Reached from a successful purchase and from the close button.
	/// </summary>
	public void OverTeach4(){
		UIManager.IsTeach = false;
		Time.timeScale = 1f;
		for(int i=0;i<TeachMaskBoxs.Length;i++){
			TeachMaskBoxs[i].enabled = true;
		}
		teach4Obj.SetActive(false);		
	}
	
	public void BuyGiftButton(){
		// The payment call is given this GameObject and the callback's name; the result comes back
		// as a string to payCallback_LevelUpFull.
		PaymentUnityManager.Buy(18, this.gameObject, "payCallback_LevelUpFull", 5);
	}
	
	//支付成功回调
	void payCallback_LevelUpFull(string result){
		// Only "Positive" applies the upgrade and closes the panel; any other result leaves the
		// panel open.
		if (result == "Positive"){
			UIManager.ChangeAchievement(4);

			PCManager.Instance.pcList[SelectPlane.curPlane].pcLevel = 5;
			PCManager.Instance.pcList[SelectPlane.curPlane].fireLevel = 4;
			PCManager.Instance.pcList[SelectPlane.curPlane].fireAtt += 4;
			PCManager.Instance.pcList[SelectPlane.curPlane].dodgeAtt += 4;
			SoundManager.mInstance.PlaySound(SoundManager.mInstance.upgrandAudio, 1f, false);
			UIManager.ChangeAchievement(7);
			UIManager.Instance.SaveData();

			// The loop start is read once, so FireUp runs 4 - fireLevel times: 3 times from level
			// 1, and not at all from level 4 or higher.
			for(int i=PCManager.Instance.fireLevel;i<4;i++){
				PCManager.Instance.FireUp();
			}
			
			OverTeach4();
		}
	}
	//关闭按钮
	public void CloseButton(){
		OverTeach4();
	}
	/// <summary>
	/// Starts at 10 so the first low-health frame resets the shield hint right away.
	/// </summary>
	private float boodTime = 10;
	private void PlayBloodAnimation(){
		// While blood is at or below armorAtt, skillTip02 is cleared every 10 s, which lets the
		// shield hint flash again.
		if(PCManager.blood<=PCManager.Instance.armorAtt){
			boodTime += Time.deltaTime;
			if(boodTime>=10){
				skillTip02=false;
				boodTime = 0;
			}
			if(skillTip02) return;
			skill02Scale.Reset();
			skill02Scale.enabled = true;
			skill02Color.Reset();
			skill02Color.enabled = true;
			skillTime02 = 0;
			skillTip02 = true;
			skillTip03 = true;
		}
	}
	
	//技能提示状态的维护，用来每隔一段时间提示使用技能
	private void SkillTip(){
		// Each hint ends after its timer passes 2 s; the scale and colour tweens are then switched
		// off and the finger hint is hidden.
		if(skillTip01){
			skillTime01+=Time.deltaTime;
			if(skillTime01>2){
				skill01Color.Reset();
				skill01Scale.Reset();
				skill01Scale.enabled = false;
				skill01Color.enabled = false;
				fingerObj[0].SetActive(false);	
				skillTip01 = false;
			}
		}
		if(skillTip02&&skillTip03){
			skillTime02+=Time.deltaTime;
			if(skillTime02>2){
				skill02Scale.enabled = false;
				skill02Color.enabled = false;
				skillTime02 = 0;
				skillTip02 = false;
				skillTip03 = false;	
				fingerObj[1].SetActive(false);	
			}
		}
	}
	
	//更新道具按钮上的数量
	public void ChangeSkillNum(){
		// Label i shows skillNum[i], so skillNum needs at least as many entries as skillLabel.
		for(int i=0;i<skillLabel.Length;i++){
			skillLabel[i].text = UIManager.skillNum[i].ToString();
		}
	}
	
	void Update()
	{
		GetEnemyAtt();
		SkillTip();
		ChangeSkillNum();
		ChangePropState();
		UpdateBloodProgress();
		UpdateBossBloodProgress();
		ChangeLife();

		if(curLife!=(int)(PCManager.life))
		{
			curLife = (int)(PCManager.life);
			lifeLabel.text = curLife.ToString();
		}
		if(curScore!=(int)(UIManager.scoreTemp))
		{
			curScore = (int)(UIManager.scoreTemp);
			scoreLabel.text = curScore.ToString();
		}
		if(IsShield){
			ChangeShield();
		}
		//按下escape;
		if (gameState == GAMESTATE.GameRun && Input.GetKeyUp(KeyCode.Escape) && !UIManager.IsTeach && !isInTalk)
		{
			ButtonMessage("Pause");
		}
	}
	
	//刷新血量进度条
	private void UpdateBloodProgress()
	{
		curBlood = PCManager.blood;
		// Assumes a maximum of 10: blood 7 fills 0.7. The background shows armorAtt on the same
		// scale.
		bloodSprite.fillAmount = curBlood / 10f;
		bloodSpriteBg.fillAmount = PCManager.Instance.armorAtt/10f;
	}
	
	//刷新生命数量文本
	public void ChangeLife(){
		if(curLife!=(int)PCManager.life)
		{
			curLife = (int)PCManager.life;
			lifeLabel.text = curLife.ToString();
		}
	}
	
	//道具相关dialog点击确定的回调
	private void SkillMessage(string result){
		// Resumes play whatever the result. skillTipType picks the reward: 4 gives +10 bombs, +10
		// shields and 5 lives; 2 gives 5 lives; any other type adds 5 to that skill and presses
		// its button, so type 0 fires "Skill01".
		gameState = GAMESTATE.GameRun;
		Time.timeScale = 1;
		if (result == "Positive"){
			UIManager.ChangeAchievement(4);
			if(skillTipType == 4){
				UIManager.skillNum[(int)ItemManager.SkillID.Bomb] += 10;
				UIManager.skillNum[(int)ItemManager.SkillID.Shield] += 10;
				PCManager.Instance.addLifeProp(5);
				ChangeSkillNum();
			}
			else if(skillTipType==2){
				PCManager.Instance.addLifeProp(5);
			}else{
				UIManager.skillNum[skillTipType] += 5;
				ChangeSkillNum();
				ButtonMessage("Skill0"+(skillTipType+1));
			}
			UIManager.Instance.SaveData();
		}
	}
	
	/// <summary>
	/// 按钮响应入口。
	/// </summary>
	private void ButtonMessage(string name)
	{
		// Set while a Pause or Skill05 dialog is open, so other clicks are dropped until NextTalk
		// clears it.
		if (UIManager.isClickButton)
		{
			return;
		}
		
		switch (name)
		{
		    //用户点击对话框，触发下一句
			case "TakeCollider":
				// Cancelling the pending Invoke stops the next line from being advanced twice.
				if (isTalkAnimationFinish)
				{
					CancelInvoke("NextTalk");
					NextTalk();
				}
				break;
			
			case "Pause" : //按下暂停按钮;
				// Pausing is ignored after game over or a win, and during a tutorial or talk.
				if(UIManager.over || UIManager.IsGameWin || UIManager.IsTeach || isInTalk)
				{
					return;
				}

				UIManager.isClickButton = true;
				SVUIManager.Instance.OpenDialogByName("Pause");

				break;
				
			case "Skill01":
				
				if (UIManager.over)
				{
					return;
				}
				
				if (UIManager.skillNum [(int)ItemManager.SkillID.Bomb] > 0) {
					SoundManager.mInstance.PlaySound (SoundManager.mInstance.useBombAudio, 1f, false);
					UIManager.skillNum [(int)ItemManager.SkillID.Bomb]--;//爆炸的道具数量
					UIManager.BombUseNumber++;//爆炸使用的次数
					PCManager.Instance.Skill ();
					PCManager.Instance.DestroyBullet();
					ChangeSkillNum ();
					skill01Scale.enabled = false;
					skill01Color.enabled = false;
					SkillSprite [0].color = Color.white;
					skillTip01 = false;
					skillTime01 = 0;
					// Starts the cooldown that ChangePropState drains.
					propWaitSprite [0].fillAmount = 1;
					UIManager.Instance.SaveData();
				}
				else
				{
					// With no bombs, time freezes and a gift dialog opens. Time resumes on a
					// successful first callback or when the second callback runs.
					gameState = GAMESTATE.GamePause;
					Time.timeScale = 0;
					skillTipType = 0;
					GiftManager.Instance.OpenSmallGiftDialog(21, 5, 
						delegate(bool success){
							if (success)
							{
								gameState = GAMESTATE.GameRun;
								Time.timeScale = 1;
							}
						}, delegate(){
						gameState = GAMESTATE.GameRun;
						Time.timeScale = 1;
					});
				}
				
				break;

			case "Skill02":
				
				if (UIManager.over)
				{
					return;
				}
				
				// Pressing the shield button during the shield tutorial ends the tutorial before
				// the shield is used.
				if(UIManager.IsTeach)
				if(UIManager.ShieldTeach==1){
					OverTeach3();
				}
				
				if (UIManager.skillNum [(int)ItemManager.SkillID.Shield] > 0) {
					// A shield is spent only if InsShield returns true; otherwise the count is
					// left unchanged.
					if (PCManager.Instance.InsShield ()) {
						SoundManager.mInstance.PlaySound (SoundManager.mInstance.useShieldAudio, 1f, false);
						IsShield = true;
						UIManager.skillNum [(int)ItemManager.SkillID.Shield]--;
						UIManager.ShieldUseNumber++;
						ChangeSkillNum ();
						UIManager.Instance.SaveData();
					}
				}
				else
				{
					gameState = GAMESTATE.GamePause;
					Time.timeScale = 0;
					skillTipType = 1;
					GiftManager.Instance.OpenSmallGiftDialog(22, 5, 
						delegate(bool success){
							if (success)
							{
								gameState = GAMESTATE.GameRun;
								Time.timeScale = 1;
							}
						}, delegate(){
						gameState = GAMESTATE.GameRun;
						Time.timeScale = 1;
					});
				}
				
				break;
				
			case "Skill05":

				// Unlike the other dialogs, this one does not set timeScale to 0 here; its
				// callbacks set it back to 1.
				if (UIManager.over || isInTalk || UIManager.IsTeach)
				{
					return;
				}

				UIManager.isClickButton = true;
				gameState = GAMESTATE.GamePause;
				skillTipType = 4;
				GiftManager.Instance.OpenGiftDialogNormal(20, 5, 
					delegate(bool success){
						if (success)
						{
							gameState = GAMESTATE.GameRun;
							Time.timeScale = 1;
						}
					}, delegate(){
					gameState = GAMESTATE.GameRun;
					Time.timeScale = 1;
				});
				
				break;
		}
	}
	
	//护盾道具的处理
	public void ChangeShield()
	{
		// The fill follows 1 - 2·ShieldTime, so it empties after 0.5 s (0.6 at 0.2 s).
		// ChangePropState also subtracts from the same sprite each frame. Once the fill reaches 0,
		// the shield flag and timer reset.
		ShieldTime += Time.deltaTime;
		if(propWaitSprite[1].fillAmount > 0)
		{
			propWaitSprite[1].fillAmount = 1 - ShieldTime*2f;
		}
		else
		{
			IsShield = false;
			ShieldTime = 0;
		}
	}
	
	//障碍全部成为金币的处理
	public void BulletBecomeGold(){
		SoundManager.mInstance.PlaySound(SoundManager.mInstance.changeGoldAudio,1f,false);
		Instantiate(ShieldWaveObj,PCManager.shieldTrans.position,Quaternion.identity);
		// Walks the pool children tagged NPC_Bullet and replaces each active bullet with a pooled
		// gold object at its position.
		for(i=0;i<ObjectBufferTrans.childCount;i++)
		{
			bulletGroup = ObjectBufferTrans.GetChild(i);
			if(bulletGroup.CompareTag("NPC_Bullet"))
			{
				for(j=0;j<bulletGroup.childCount;j++)
				{
					pooledBullet = bulletGroup.GetChild(j);
					if(pooledBullet.gameObject.activeSelf)
					{
						ObjectBuffer.InstantiateObject(GoldObj,pooledBullet.position,Quaternion.identity);
						ObjectBuffer.DestroyBufferObject(pooledBullet.gameObject);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Scratch fields used only as loop state by BulletBecomeGold.
	/// </summary>
	private Transform bulletGroup;
	private Transform pooledBullet;
	private int i;
	private int j;
	
	//ui晃动
	public void SetCameraOffset(){
		// The static flag stops shakes from overlapping. A call during a shake resets the step
		// count, which makes the shake last longer. The rest position is captured only when a
		// shake starts.
		if(!UIManager.isGameRunUIShack){
			shakeRestPos = transform.localPosition;
			StartCoroutine(CameraOffseting());
			UIManager.isGameRunUIShack = true;
		}
		else{
			iUIShackTime = 0;
		}
	}
	
	private Vector3 shakeRestPos;
	private int iUIShackTime;
	public IEnumerator CameraOffseting()
	{
		iUIShackTime = 0;
		// Ten jitters of 0.02 s each; integer Random.Range(-5,5) gives offsets from -5 to 4.
		while(iUIShackTime<10){
			TweenPosition.Begin(gameObject,0.02f,new Vector3(shakeRestPos.x+UnityEngine.Random.Range(-5,5),shakeRestPos.y+UnityEngine.Random.Range(-5,5),shakeRestPos.z));
			yield return new WaitForSeconds(0.02f);
			iUIShackTime++;
		}
		StartCoroutine(SetCameraRecover(0f));
	}
	
	public IEnumerator SetCameraRecover(float time){
		// Waits 0.1 s, tweens back to the rest position over 0.1 s, then clears the flag so the
		// next shake can capture the rest position again.
		yield return new WaitForSeconds(0.1f);
		TweenPosition.Begin(gameObject,0.1f,shakeRestPos);
		yield return new WaitForSeconds(0.1f);
		UIManager.isGameRunUIShack = false;
	}
	
	//boss出现的动画
	public IEnumerator ShowBossWarning(){
		if (UIManager.curGameMode == (int)UIManager.GameMode.GameMode1)
		{
			isInTalk = true;
		}
		// Timeline: the warning appears at 1 s and the talk starts at 3 s with time frozen. The
		// following scaled 2 s wait only counts once the talk restores time, and then the boss bar
		// appears.
		yield return new WaitForSeconds(1f);

		if (BossWarningObj != null)
		{
			BossWarningObj.SetActive(true);
		}

		SoundManager.mInstance.PlaySound(SoundManager.mInstance.bossWarningAudio,1f,false);
		//boss出场前显示对话
		yield return new WaitForSeconds(2);

		if (UIManager.curGameMode == (int)UIManager.GameMode.GameMode1)
		{
			ShowTalk(UIManager.curLevelID + 9, true);   
		}

		if (BossWarningObj != null)
		{
			BossWarningObj.SetActive(false);
		}
		//暂停对话效果
		yield return new WaitForSeconds(2);
		
		BossBloodObj.SetActive(true);
	}
	//隐藏boss血条
	public void HideBossBloodProgress(){
		BossBloodObj.SetActive(false);
	}
	//刷新boss血条百分比
	public void UpdateBossBloodProgress(){
		// Searched every frame; the bar updates only while it is active.
		GameObject bossObj = GameObject.FindGameObjectWithTag("Boss");
		if (bossObj != null && BossBloodObj.activeInHierarchy)
		{
			float blood = 0;
			float maxBlood = 0;
			// Health is summed over every Boss and BoxCollision part. For example, parts at 30/100
			// and 20/50 give 50/150, so the slider is set to about 0.33.
			Boss[] bossParts = bossObj.GetComponentsInChildren<Boss>();
			foreach (var b in bossParts)
			{
				blood += b.curBlood;
				maxBlood += b.maxBlood;
			}
			BoxCollision[] boxParts = bossObj.GetComponentsInChildren<BoxCollision>();
			foreach (var b in boxParts)
			{
				blood += b.curBlood;
				maxBlood += b.maxBlood;
			}
			// A total maximum of 0 leaves the slider unchanged.
			if (maxBlood != 0)
			{
				BossBloodProgress.sliderValue = blood / maxBlood;

			}
			//切换血条ui颜色
			BossSprite.spriteName = bossObj.GetComponent<Boss>().bossName;
		}
	}
	
	/// <summary>
	/// 游戏状态相关的属性设置
	/// </summary>
	public static GAMESTATE GameState
	{
		get { return gameState; }
		set
		{
			// The event fires on every set, even when the value does not change.
			gameState = value;
			RaiseGameStateChanged(gameState);
		}
	}
	
	public static void RaiseGameStateChanged(GAMESTATE gamestate)
	{
		// Skips the call when the event has no subscribers.
		if (GameStateChanged != null)
		{
			GameStateChanged(gamestate);
		}
	}
}

/// <summary>
/// 两天年度任务的数据结构.
/// </summary>
[Serializable]

public class MissionList
{
	/// <summary>
	/// Paired with missionType; each level holds four of these in LevelMission.
	/// </summary>
	public int MissionNumber;
	public MissionType missionType;
}


/// <summary>.
/// 两天年度任务的数据结构
/// </summary>
[Serializable]

public class LevelMission
{
	//每一关拥有4个任务
	public MissionList[] missionList = new MissionList[4];
}
