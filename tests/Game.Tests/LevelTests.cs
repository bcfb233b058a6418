// Jobs that need a level scene (J25-J39), from their own entries with the boot objects in place. The
// level scenes are engine scenes that are not written, so Level() puts in what a level holds for them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Builds in place of a level scene the tagged camera and holders a level looks up, gives each
	/// plane an empty skill object and stops PCManager, then sets mode and level, closes the main
	/// menu and opens GameRun for half a second.
	/// </summary>
	void Level(int mode, int levelId)
	{
		var camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		new GameObject("Control").tag = "Control";
		new GameObject("Planes").tag = "PlaneTag";
		new GameObject("Tanks").tag = "TankTag";
		new GameObject("ObjectBuffer");
		foreach (PC pc in PCManager.Instance.pcList) pc.skillPrefab = new GameObject("Skill");
		PCManager.Instance.enabled = false;
		UIManager.curGameMode = mode;
		UIManager.curLevelID = levelId;
		// A value of 1 skips both tutorials; the tutorial test sets IntTeach back to 0 after
		// calling Level.
		UIManager.IntTeach = UIManager.LevelUpTeach = 1;
		UIManager.CurLevelScoreCount = 10000;
		SVUIManager.Instance.CloseDialog(MainMenu.Instance.gameObject);
		Open<GameRun>("GameRun");
		Do("wait 0.5");
	}

	/// <summary>
	/// Lines of the game log that start with Error; the tests expect none.
	/// </summary>
	string Errors { get { return string.Join("\n", Log.ToString().Split('\n').Where(line => line.StartsWith("Error"))); } }

	[Fact]
	public void AGoldPropPickedUpAddsToTheRunsGoldAndADiamondPropToItsDiamonds()
	{
		// Type 6 must add 10 to the run's golds and type 10 one diamond, and both props are
		// switched off once collected.
		PCManager.Instance.enabled = false;
		PCManager.Instance.pcObj = new GameObject("Player").transform;
		GameRun.GameState = GameRun.GAMESTATE.GameRun;
		Props gold = Prop(6), diamond = Prop(10);
		Do("wait 0.1");
		Assert.Equal(10f, UIManager.goldsTemp);
		Assert.Equal(1, (int)UIManager.diamondsTemp);
		Assert.False(gold.gameObject.activeSelf);
		Assert.False(diamond.gameObject.activeSelf);
	}

	// A prop of the pool with its magnet child, already touched by the player.
	Props Prop(int type)
	{
		var prop = new GameObject("Prop");
		Props props = prop.AddComponent<Props>();
		props.type = type;
		props.props = new[] { prop.transform };
		var magnet = new GameObject("Magnet");
		magnet.transform.parent = prop.transform;
		var player = new GameObject("PlayerCollider");
		player.tag = "PCTag";
		magnet.AddComponent<RandomPropsTrans>().OnTriggerEnter(player.AddComponent<BoxCollider>());
		return props;
	}

	[Fact]
	public void AStoryBossDeathOpensTheWinScreenWhichUnlocksTheNextLevelAndSaves()
	{
		// GameOver(true) in story mode must not show the win screen by 7 seconds but must by 8.5,
		// after saving level 1 as unlocked and moving curLevelID from 0 to 1.
		Level(1, 0);
		UIManager.Instance.GameOver(true);
		Do("wait 7");
		Assert.Null(GameWin.Instance);
		Do("wait 1.5");
		Assert.NotNull(GameWin.Instance);
		Assert.Equal("1", Saved("levelUnlock1"));
		Assert.Equal(1, UIManager.curLevelID);
		Assert.Contains("Camera/GameWin/", Screen);
		Assert.Equal("", Errors);
	}

	[Fact]
	public void AnEndlessBossDeathWinsNothing()
	{
		// The same win in endless mode leaves no win screen after 9 seconds and IsGameWin false.
		Level(2, 8);
		UIManager.Instance.GameOver(true);
		Do("wait 9");
		Assert.Null(GameWin.Instance);
		Assert.False(UIManager.IsGameWin);
	}

	[Fact]
	public void AReviveAfterTheBossDiedReachesTheWinScreen()
	{
		Level(1, 0);
		// A loss followed by the boss win: the fail screen comes first, a free revive puts the run
		// back in GameRun, and the win screen must still follow within 3.5 seconds.
		UIManager.Instance.GameOver(false);
		UIManager.Instance.GameOver(true);
		Do("wait 4.5");
		Assert.Contains("Camera/GameFail/", Screen);
		GameFail.IsResurgenceFree = true;
		Do("wait 1", "click Resurgence");
		Assert.DoesNotContain("Camera/GameFail/", Screen);
		Assert.Equal(GameRun.GAMESTATE.GameRun, GameRun.GameState);
		Do("wait 3.5");
		Assert.NotNull(GameWin.Instance);
		Assert.Equal("", Errors);
	}

	[Fact]
	public void AnEndlessRunsNewBestOpensTheLeaderboardRankedInOrderAndIsKept()
	{
		Level(2, 8);
		// 95000 is the run's score; Restart on the fail screen must open the leaderboard change as
		// a new best.
		UIManager.scoreTemp = 95000;
		Open<GameFail>("GameFail");
		Do("wait 1", "click Restart", "wait 1");
		Assert.Contains("Camera/LeaderboardChange/", Screen);
		string[] ranks = UICamera.Screen().Where(line => line.Contains("LeaderboardCard(Clone)/Rank"))
			.Select(line => line.Substring(line.IndexOf(": ") + 2)).ToArray();
		// The first three ranks are icons and the rest text; Enumerable.Range(4, 17) gives ranks 4
		// to 20, so 20 cards in all.
		Assert.Equal(new[] { "[icon_n1]", "[icon_n2]", "[icon_n3]" }, ranks.Take(3));
		Assert.Equal(Enumerable.Range(4, 17).Select(i => "第" + i + "名"), ranks.Skip(3));
		Assert.Contains("Camera/Leaderboard/Me/Score: 95000", Screen);
		// After Boot the leaderboard must still hold the score, and opening it alone must not show
		// the change screen.
		Boot();
		Open<Leaderboard>("Leaderboard").Setup(100);
		Do("wait 0.1");
		Assert.Contains("Camera/Leaderboard/Me/Score: 95000", Screen);
		Assert.DoesNotContain("LeaderboardChange", Screen);
	}

	[Fact]
	public void PauseStopsTheGameContinueResumesItAndReturnGoesToTheHangarAfterConfirming()
	{
		Level(1, 0);
		// Five seconds lets the talk end, and the run must be in GameRun before it is paused.
		GameRun.Instance.ShowTalk(0);
		Do("wait 5");
		Assert.Equal(GameRun.GAMESTATE.GameRun, GameRun.GameState);
		Do("click Pause", "wait 0.5");
		Assert.Equal(GameRun.GAMESTATE.GamePause, GameRun.GameState);
		Assert.Equal(0f, Time.timeScale);
		Do("click Continue", "wait 0.5");
		Assert.Equal(GameRun.GAMESTATE.GameRun, GameRun.GameState);
		Assert.Equal(1f, Time.timeScale);
		TalkManager.talkLevel[9] = new TalkLevel { content = new[] { "" } };
		GameRun.Instance.StartCoroutine(GameRun.Instance.ShowBossWarning());
		Do("wait 4");
		// Escape, Return and the confirm button must end in the hangar with GameRun destroyed and
		// no errors logged.
		Do("key Escape", "wait 0.5", "click Return", "wait 0.5", "click ConfimButton", "wait 1");
		Assert.Contains("Camera/SelectPlane/", Screen);
		Assert.Null(GameRun.Instance);
		Assert.Equal("", Errors);
	}

	[Fact]
	public void TheStoryTalkShowsEachLineAndTheBombSkillIsSpentOrOffered()
	{
		Level(1, 0);
		GameRun.Instance.ShowTalk(0);
		Do("wait 0.5");
		// The first line shown is the talk entry whose index is the first content string of
		// talkLevel[0].
		Talk first = TalkManager.talk[int.Parse(TalkManager.talkLevel[0].content[0])];
		Assert.Contains(": " + first.content, Screen);
		Do("wait 6");
		// With one bomb the click spends it and saves 0; with none left, the next click offers
		// gift 21 and stops time until the offer closes.
		UIManager.skillNum[0] = 1;
		Do("click Skill01");
		Assert.Equal("0", Saved("skillNum0"));
		Do("wait 3", "click Skill01");
		Assert.Contains("Camera/GiftDialogSmall/Name: [gift21]", Screen);
		Assert.Equal(0f, Time.timeScale);
		Do("click CloseButton");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheDialogsOpenedOnlyInALevelOpenFromTheirOwnEntry()
	{
		// The win screen's Next on level 7 leads to PassAllLevel; the other level-only dialogs are
		// then opened on top and must log no errors.
		Level(1, 7);
		Open<GameWin>("GameWin");
		Do("wait 3", "click Next", "wait 1");
		Assert.Contains("Camera/PassAllLevel/", Screen);
		Open<SVDialog>("Setting");
		Open<SelectCharacter>("SelectCharacter");
		Open<LeaderboardChange>("LeaderboardChange").Setup(2, LeaderboardManager.leaderboard[0]);
		Do("wait 1");
		Assert.Contains("Camera/LeaderboardChange/", Screen);
		Assert.Equal("", Errors);
	}

	[Fact]
	public void TheFirstLevelsTalkEndsInTheIntroTutorialWhoseLastStepIsSaved()
	{
		Level(1, 0);
		// IntTeach 0 makes the intro tutorial appear when the talk ends; it stops time, and after
		// its three steps IntTeach is saved as 1 and time runs again.
		UIManager.IntTeach = 0;
		GameRun.Instance.ShowTalk(0);
		Do("wait 5");
		Assert.Contains("/TeachPanel(Clone)/Step0: ", Screen);
		Assert.Equal(0f, Time.timeScale);
		Do("click Step0", "click Step1", "click Step2");
		Assert.Equal("1", Saved("IntTeach"));
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("TeachPanel", Screen);
	}

	[Fact]
	public void TheSuperPackInALevelPausesTheGameUntilItsOfferCloses()
	{
		Level(1, 0);
		GameRun.Instance.ShowTalk(0);
		// Skill05 opens gift 20 and pauses the run until the offer is closed.
		Do("wait 5", "click Skill05", "wait 0.5");
		Assert.Contains("Camera/GiftDialogNormal/Name: [gift20]", Screen);
		Assert.Equal(GameRun.GAMESTATE.GamePause, GameRun.GameState);
		Do("click CloseButton");
		Assert.Equal(GameRun.GAMESTATE.GameRun, GameRun.GameState);
	}

	[Fact]
	public void ATrialPlaneFromTheDailyRewardIsLockedAgainAfterAWin()
	{
		// Day 7 of the daily reward, last claimed two days earlier; the two clicks must give plane
		// 3 as a trial at level 5, and a win with it selected must lock it again at level 1.
		DailyRewardManager.dailyRewardDayNum = 7;
		DailyRewardManager.dailyRewardPreDayString = System.DateTime.Now.AddDays(-2).ToString();
		DailyRewardManager.OpenDailyRewardDialog();
		Do("click OkButton", "click OkButton");
		Assert.Equal(1, (int)UIManager.planeTry[3]);
		Assert.Equal(5, PCManager.Instance.pcList[3].pcLevel);
		SelectPlane.curPlane = 3;
		Level(1, 0);
		Open<GameWin>("GameWin");
		Do("wait 0.5");
		Assert.Equal(0, (int)UIManager.planeUnlock[3]);
		Assert.Equal(1, PCManager.Instance.pcList[3].pcLevel);
	}

	[Fact]
	public void TheTimedCoinsWidgetPaysItsFirstClaim()
	{
		// The first claim gives 100 golds and sets giftTime to 70; after forcing the timer to 0
		// and the claim index to 3, the next claim adds 20000, from 100 to 20100, and sets
		// giftTime to 3599.
		UIManager.Instance.InsGift(0);
		Do("click GetCoins");
		Assert.Equal(100, (int)UIManager.golds);
		Assert.Equal(70, UIManager.giftTime);
		UIManager.giftTime = 0;
		UIManager.getGiftIndex = 3;
		UIManager.getGiftTime[0] = UIManager.getGiftTime[1] = UIManager.getGiftTime[2] = 1200;
		Do("wait 0.1", "click GetCoins");
		Assert.Equal(20100, (int)UIManager.golds);
		Assert.Equal(3599, UIManager.giftTime);
	}

	// The level's ObjectBuffer as the scene holds it, with one pool per bullet prefab given; the
	// active objects of a pool are the shots fired from it.
	Transform[] Pools(params GameObject[] shots)
	{
		// The pools are built under an inactive parent, every List<Buffer> field is given an empty
		// list by reflection, and the parent is activated only once the buffers are set, so
		// ObjectBuffer first runs with them in place.
		GameObject scene = Inactive("Scene");
		var holder = new GameObject("Pools");
		holder.transform.parent = scene.transform;
		ObjectBuffer pools = holder.AddComponent<ObjectBuffer>();
		foreach (var field in typeof(ObjectBuffer).GetFields())
			if (field.FieldType == typeof(List<Buffer>)) field.SetValue(pools, new List<Buffer>());
		foreach (GameObject shot in shots) pools.buffer.Add(new Buffer { prefab = shot, bufferSize = 20 });
		scene.SetActive(true);
		Do("wait 0.5");
		return pools.buffer.Select(b => b.objParent.transform).ToArray();
	}

	static int Shots(Transform pool) { return pool.Cast<Transform>().Count(shot => shot.gameObject.activeSelf); }

	static GameObject Inactive(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// An emitter on screen on the inactive object carrier, firing shot from its own position.
	static T Gun<T>(GameObject carrier, GameObject shot) where T : FlowerAttribute
	{
		var gun = new GameObject(typeof(T).Name);
		gun.transform.parent = carrier.transform;
		gun.transform.position = new Vector3(100, 300, 0);
		T flower = gun.AddComponent<T>();
		flower.bullet = shot;
		flower.bulletPos = new[] { gun.transform };
		return flower;
	}

	[Fact]
	public void EnemyEmittersWaitTheirOwnDelayAndFireAgainAfterTheirObjectWasHidden()
	{
		Level(1, 0);
		GameRun.GameState = GameRun.GAMESTATE.GameRun;
		GameObject delayed = Inactive("Shot"), hidden = Inactive("Shot");
		Transform[] pools = Pools(delayed, hidden);
		GameObject enemy = Inactive("Enemy");
		Flower03 first = Gun<Flower03>(enemy, delayed), second = Gun<Flower03>(enemy, delayed);
		// Both Flower03 guns share one pool; with an interval of 100 each fires once here, so the
		// pool counts 0 shots before 1 second, 1 after the first gun's delay and 2 after the
		// second's at 2 seconds.
		first.type = second.type = 0;
		first.Delay = 1;
		second.Delay = 2;
		first.intervalTime = second.intervalTime = 100;
		Flower09 other = Gun<Flower09>(enemy, hidden);
		other.intervalTime = 1;
		enemy.SetActive(true);
		Do("wait 0.5");
		Assert.Equal(0, Shots(pools[0]));
		Assert.Equal(1, Shots(pools[1]));
		// Hiding and showing the Flower09 object again must let it fire a second shot within 0.8
		// seconds.
		other.gameObject.SetActive(false);
		other.gameObject.SetActive(true);
		Do("wait 0.8");
		Assert.Equal(1, Shots(pools[0]));
		Assert.Equal(2, Shots(pools[1]));
		Do("wait 1");
		Assert.Equal(2, Shots(pools[0]));
	}

	[Fact]
	public void ThePlayersGunsFireAtTheirLevelsRateAndNoFasterAfterBeingSwitchedOffAndOn()
	{
		Level(1, 0);
		GameRun.GameState = GameRun.GAMESTATE.GameRun;
		PC pc = PCManager.Instance.curPc;
		// Only fireRates[2] is 0.5, so level 3 picks that entry; at that rate each gun fires 4
		// shots in 1.9 seconds.
		pc.pcLevel = 3;
		pc.fireRates = new[] { 9f, 9f, 0.5f, 9f, 9f };
		GameObject[] shots = { Inactive("Shot1"), Inactive("Shot3"), Inactive("Shot8"), Inactive("Shot9") };
		Transform[] pools = Pools(shots);
		GameObject plane = Inactive("Plane");
		FlowerAttribute[] guns = { Gun<PCFlower01>(plane, shots[0]), Gun<PCFlower03>(plane, shots[1]),
			Gun<PCFlower08>(plane, shots[2]), Gun<PCFlower09>(plane, shots[3]) };
		foreach (FlowerAttribute gun in guns) gun.intervalTime = 0.5f;
		((PCFlower08)guns[2]).bulletPos1 = new Transform[0];
		plane.SetActive(true);
		Do("wait 1.9");
		Assert.Equal(new[] { 4, 4, 4, 4 }, pools.Select(Shots));
		// Switching the guns off and on must not make them fire faster: 1.9 more seconds gives 4
		// more each, 8 in all.
		foreach (FlowerAttribute gun in guns) gun.enabled = false;
		foreach (FlowerAttribute gun in guns) gun.enabled = true;
		Do("wait 1.9");
		Assert.Equal(new[] { 8, 8, 8, 8 }, pools.Select(Shots));
	}

	[Fact]
	public void AChangeOfFireTypeSwitchesTheOldTypesGunsOff()
	{
		Level(1, 0);
		var plane = new GameObject("Plane");
		PlaneCtrl ctrl = plane.AddComponent<PlaneCtrl>();
		// Each fire type has every level list empty except fire01, which holds one inactive gun.
		ctrl.fireType = new FireType[3];
		for (int type = 0; type < 3; type++)
		{
			ctrl.fireType[type] = new FireType();
			foreach (var level in typeof(FireType).GetFields()) level.SetValue(ctrl.fireType[type], new GameObject[0]);
			ctrl.fireType[type].fire01 = new[] { Inactive("Gun" + type) };
		}
		PCManager.Instance.pcCtrl = ctrl;
		PCManager.Instance.fireLevel = 0;
		// initShoot with PCManager enabled switches on fire level 0 of the current type;
		// SetType(1) must then turn type 0's gun off and type 1's on.
		PCManager.Instance.pcState = PCManager.PCSTATE.initShoot;
		PCManager.Instance.enabled = true;
		Do("wait 0.1");
		Assert.True(ctrl.fireType[0].fire01[0].activeSelf);
		PCManager.Instance.SetType(1);
		Do("wait 0.1");
		Assert.False(ctrl.fireType[0].fire01[0].activeSelf);
		Assert.True(ctrl.fireType[1].fire01[0].activeSelf);
	}

	[Fact]
	public void EnemyBulletsOfEveryKindGoBackToThePoolWhenTheirTimeRunsOut()
	{
		PCManager.Instance.enabled = false;
		GameRun.GameState = GameRun.GAMESTATE.GameRun;
		// The bullets are made outside any pool; ScreenBulletNum counts all three at once, and
		// after their destroyTime of 1 second they are switched off and the count is back to 0.
		BulletAttribute[] bullets = { new GameObject("Shot").AddComponent<Bullet_ChangeSpeed>(),
			new GameObject("Shot").AddComponent<Bullet_Curve>(), new GameObject("Shot").AddComponent<Bullet_Rotate>() };
		foreach (BulletAttribute bullet in bullets) bullet.destroyTime = 1;
		Assert.Equal(3, UIManager.ScreenBulletNum);
		Do("wait 1.5");
		Assert.All(bullets, bullet => Assert.False(bullet.gameObject.activeSelf));
		Assert.Equal(0, UIManager.ScreenBulletNum);
	}

	[Fact]
	public void ADeadBossKeepsItsEmittersOff()
	{
		Level(1, 0);
		var obj = new GameObject("BOSS11");
		obj.AddComponent<Animation>();
		Boss11 boss = obj.AddComponent<Boss11>();
		// The boss gets fresh or empty values for its materials, renderers, rewards and explosion
		// points, five emitters and a BOSS11_06 part that is disabled with 100 maxBlood.
		boss.mat = new[] { new Material(), new Material(), new Material() };
		boss.myRender = new MeshRenderer[0];
		boss.lightObj = new GameObject("Light");
		boss.reward = new GameObject[0];
		boss.rewardNum = new int[0];
		boss.explosionPos = new Transform[0];
		boss.flower = Enumerable.Range(0, 5).Select(i => new GameObject("Flower" + i).AddComponent<FlowerAttribute>()).ToArray();
		boss.boss = new GameObject("BOSS11_06").AddComponent<BoxCollision>();
		boss.boss.enabled = false;
		boss.boss.maxBlood = 100;
		Do("wait 0.1");
		// The death of part BOSS11_06 is sent before the run is set to GameRun; emitters 1 to 4
		// must then stay disabled.
		obj.SendMessage("MyDead", "BOSS11_06");
		GameRun.GameState = GameRun.GAMESTATE.GameRun;
		Do("wait 0.5");
		Assert.All(boss.flower.Skip(1), flower => Assert.False(flower.enabled));
	}
}
