// Jobs that need a level scene (J25-J39), from their own entries with the boot objects in place. The
// level scenes are engine scenes that are not written, so Level() puts in what a level holds for them.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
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
		UIManager.IntTeach = UIManager.LevelUpTeach = 1;
		UIManager.CurLevelScoreCount = 10000;
		SVUIManager.Instance.CloseDialog(MainMenu.Instance.gameObject);
		Open<GameRun>("GameRun");
		Do("wait 0.5");
	}

	string Errors { get { return string.Join("\n", Log.ToString().Split('\n').Where(line => line.StartsWith("Error"))); } }

	[Fact]
	public void AGoldPropPickedUpAddsToTheRunsGoldAndADiamondPropToItsDiamonds()
	{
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
		UIManager.scoreTemp = 95000;
		Open<GameFail>("GameFail");
		Do("wait 1", "click Restart", "wait 1");
		Assert.Contains("Camera/LeaderboardChange/", Screen);
		string[] ranks = UICamera.Screen().Where(line => line.Contains("LeaderboardCard(Clone)/Rank"))
			.Select(line => line.Substring(line.IndexOf(": ") + 2)).ToArray();
		Assert.Equal(new[] { "[icon_n1]", "[icon_n2]", "[icon_n3]" }, ranks.Take(3));
		Assert.Equal(Enumerable.Range(4, 17).Select(i => "第" + i + "名"), ranks.Skip(3));
		Assert.Contains("Camera/Leaderboard/Me/Score: 95000", Screen);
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
		GameRun.Instance.ShowTalk(0);
		Do("wait 5");
		Assert.Equal(GameRun.GAMESTATE.GameRun, GameRun.GameState);
		Do("click Pause", "wait 0.5");
		Assert.Equal(GameRun.GAMESTATE.GamePause, GameRun.GameState);
		Assert.Equal(0f, Time.timeScale);
		Do("click Continue", "wait 0.5");
		Assert.Equal(GameRun.GAMESTATE.GameRun, GameRun.GameState);
		Assert.Equal(1f, Time.timeScale);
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
		Talk first = TalkManager.talk[int.Parse(TalkManager.talkLevel[0].content[0])];
		Assert.Contains(": " + first.content, Screen);
		Do("wait 6");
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
		Do("wait 5", "click Skill05", "wait 0.5");
		Assert.Contains("Camera/GiftDialogNormal/Name: [gift20]", Screen);
		Assert.Equal(GameRun.GAMESTATE.GamePause, GameRun.GameState);
		Do("click CloseButton");
		Assert.Equal(GameRun.GAMESTATE.GameRun, GameRun.GameState);
	}

	[Fact]
	public void ATrialPlaneFromTheDailyRewardIsLockedAgainAfterAWin()
	{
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
		UIManager.Instance.InsGift(0);
		Do("click GetCoins");
		Assert.Equal(100, (int)UIManager.golds);
		Assert.Equal(70, UIManager.giftTime);
	}
}
