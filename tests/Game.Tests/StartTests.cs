// The start and the main menu (jobs J1-J7, J10-J14, J41) through the host's typed lines.
using System.IO;
using com.aldenia.gamecenter.sdk.offline.api;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	/// <summary>
	/// The fixture's normal start is all that runs here, so the counts check what the data load
	/// filled in before any command is typed.
	/// </summary>
	[Fact]
	public void TheStartLoadsTheDataAndShowsTheMainMenuWithThePlayersId()
	{
		Assert.Equal(4, PCManager.Instance.pcList.Count);
		Assert.Equal(23, GiftManager.gifts.Count);
		Assert.Equal(7, DailyRewardManager.dailyReward.Count);
		Assert.Equal(20, LeaderboardManager.leaderboard.Count);
		Assert.Equal(18, TalkManager.talkLevel.Count);
		Assert.Equal("0", UIManager.SDKAffirm.Trim());
		Assert.Contains("Camera/MainMenu/PlayerId: ID:" + SdkAPI.getUid(), Screen);
		Assert.Equal(1, GameCenter.buyButton);
		Assert.DoesNotContain("Error", Log.ToString());
	}

	[Fact]
	public void AchievementOpensAfterTheMenusTweensAndReturnGoesBack()
	{
		// The two-second wait lets the menu's tweens finish, because a screen checked earlier
		// could still show the old dialog.
		Do("click AchieveButton", "wait 2");
		Assert.Contains("Camera/Achievement/Page0/4/Coin: +1000", Screen);
		Assert.DoesNotContain("Camera/MainMenu/", Screen);
		Do("click Next", "wait 2");
		Assert.Contains("Camera/Achievement/Page1/2", Screen);
		Assert.DoesNotContain("Camera/Achievement/Page0/", Screen);
		Do("click Return", "wait 2");
		Assert.Contains("Camera/MainMenu/AchieveButton", Screen);
		Assert.DoesNotContain("Achievement", Screen);
	}

	[Fact]
	public void AboutShowsTheSdksTextAndHelpReturnsByEscape()
	{
		Do("click SettingButton", "click AboutButton", "wait 2");
		Assert.Contains("Camera/About/", Screen);
		Assert.Contains(com.joymeng.PaymentSdkV2.PaymentJoy.getaboutstr(), Screen);
		Do("click Return", "wait 2", "click SettingButton", "click HelpButton", "wait 2");
		Assert.Contains("Camera/Help/", Screen);
		Do("key Escape", "wait 2");
		Assert.Contains("Camera/MainMenu/", Screen);
		Assert.DoesNotContain("Camera/Help/", Screen);
	}

	[Fact]
	public void AButtonPressedWhileTheIntroPlaysIsIgnored()
	{
		// Closing and reopening MainMenu starts its intro again, and the click at 0.1 seconds
		// falls inside that intro.
		SVUIManager.Instance.CloseDialog(MainMenu.Instance.gameObject);
		SVUIManager.Instance.OpenDialogByName("MainMenu");
		Do("wait 0.1", "click AchieveButton", "wait 2");
		Assert.DoesNotContain("Camera/Achievement/", Screen);
		Assert.Contains("Camera/MainMenu/", Screen);
	}

	[Fact]
	public void MusicOffIsSavedAndShownAfterARestart()
	{
		// Turning music off must change the flag in memory and the saved value, so the Boot below
		// can only show the slash if the saved value was read back.
		Do("click SettingButton", "click SoundButton");
		Assert.False(SoundManager.isMusicOn);
		Assert.Equal("False", Saved("isMusicOn"));
		Boot();
		Do("click SettingButton");
		Assert.Contains("Camera/MainMenu/SetGroup/SoundButton/Slash", Screen);
		Assert.DoesNotContain("Camera/MainMenu/SetGroup/MoreButton", Screen);
	}

	[Fact]
	public void ExitAndTheBackKeySaveAndEndTheProgram()
	{
		// Setting golds directly gives a known number, so the saved "123" shows that Exit wrote
		// the current amount before quitting.
		UIManager.golds = 123;
		Do("click ExitButton");
		Assert.True(Engine.HasQuit);
		Assert.Equal("123", Saved("golds"));
		// Boot gives a fresh running program, so the back key's quit is tested on its own and not
		// as a leftover from Exit.
		Boot();
		Do("key Escape");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void TheLockedEndlessModeAndTheEmptyActivityCentreShowAToastThatGoesAway()
	{
		Do("click Mode2StartButton");
		Assert.Contains("Camera/MessagePanel/Label: 无尽模式未解锁", Screen);
		// The three-second wait lets the first toast vanish before the second opens, so each
		// Contains sees one message only.
		Do("wait 3", "click ActivityButton");
		Assert.Contains("Camera/MessagePanel/Label: 活动中心没有内容", Screen);
		Do("wait 3");
		Assert.DoesNotContain("MessagePanel", Screen);
		Assert.Contains("Camera/MainMenu/Mode2StartButton", Screen);
		Assert.DoesNotContain("360Login", Screen);
	}

	[Fact]
	public void ACommandNamingNoActiveObjectSaysSoAndChangesNothing()
	{
		// A snapshot taken before the commands lets the final Equal prove that unknown names
		// changed nothing on screen.
		string before = Screen;
		Do("click Confirm", "type Input abc");
		// Carriage returns are removed, so the expected text matches whatever line endings Output
		// uses.
		Assert.Equal("no active object named Confirm\nno active object named Input\n", Output.ToString().Replace("\r", ""));
		Assert.Equal(before, Screen);
	}
}

public class DailyRewardTests : Play
{
	/// <summary>
	/// Passing dailyRewardDue makes the start open the reward dialog at once.
	/// </summary>
	public DailyRewardTests() : base(dailyRewardDue: true) { }

	[Fact]
	public void TheDueRewardShowsTheSevenDaysAndDayOneGrantsItsGoldOnce()
	{
		Assert.Contains("Camera/DailyRewardDialog/Day7/Day: 第7天", Screen);
		Assert.Contains("Camera/DailyRewardDialog/Day1: [new72]", Screen);
		Do("click OkButton");
		Assert.Equal(1000, (int)UIManager.golds);
		Assert.Contains("Camera/DailyRewardGetDialog/", Screen);
		Do("click OkButton");
		Assert.DoesNotContain("DailyReward", Screen);
		Assert.Equal("1000", Saved("golds"));
		// The saved day number moves from one to two, which is why the Boot below shows no dialog,
		// so the gold is granted only once.
		Assert.Equal("2", Saved("dailyRewardDayNum"));
		Boot();
		Assert.DoesNotContain("DailyReward", Screen);
	}
}
