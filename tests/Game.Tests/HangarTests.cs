// The hangar (SelectPlane and its upgrade panel) and the shop jobs (J15-J21, J24).
using com.joymeng.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class HangarTests : Play
{
	/// <summary>
	/// Start leads to the hangar, then one second of game time passes.
	/// </summary>
	void ToHangar()
	{
		Do("click StartButton", "wait 1");
	}

	[Fact]
	public void TheHangarShowsTheFourPlanesWithNamesLevelsAndCosts()
	{
		ToHangar();
		// Plane 0 shows first; the right arrow, a 150-unit drag to the left and Tab3 each move the
		// selection, through the gold-priced and the diamond-priced planes to PC04, priced 6元,
		// where only Tab3 is lit and the right arrow is gone.
		Assert.Contains("Camera/SelectPlane/Select/Name: [PC01Name]", Screen);
		Assert.Contains("Camera/SelectPlane/Select/Level: [lv_1]", Screen);
		Assert.Contains("Camera/SelectPlane/Select/Levelup/Count: 4", Screen);
		Do("click HintArrowsR");
		Assert.Contains("Camera/SelectPlane/Select/Name: [PC02Name]", Screen);
		Assert.Contains("Camera/SelectPlane/Select/BuyPanel/Amount: 2000", Screen);
		Assert.Contains("Camera/SelectPlane/Select/BuyPanel/Gold: [gold]", Screen);
		Do("drag DragPlane -150 0");
		Assert.Contains("Camera/SelectPlane/Select/BuyPanel/Amount: 30", Screen);
		Assert.Contains("Camera/SelectPlane/Select/BuyPanel/Diamond: [diamond]", Screen);
		Do("click Tab3");
		Assert.Contains("Camera/SelectPlane/Select/Name: [PC04Name]", Screen);
		Assert.Contains("Camera/SelectPlane/Select/BuyPanel/Amount: 6元", Screen);
		Assert.Contains("Camera/SelectPlane/Select/Tab3/On", Screen);
		Assert.DoesNotContain("Camera/SelectPlane/Select/Tab0/On", Screen);
		Assert.DoesNotContain("HintArrowsR", Screen);
	}

	[Fact]
	public void AGoldPlaneIsBoughtWithExactlyEnoughGoldAndTheFirstPurchasePaysItsAchievementOnce()
	{
		// These are exactly the prices of planes 1 and 2. Golds go 2000 - 2000 = 0 and back up by
		// 1000 for the first purchase; the diamond purchase then takes 30 to 0 and leaves the
		// 1000, so that reward is paid once.
		UIManager.golds = 2000;
		UIManager.diamonds = 30;
		ToHangar();
		Do("click HintArrowsR", "click Buy");
		Assert.Equal("1", Saved("planeUnlock1"));
		Assert.Equal(1000, (int)UIManager.golds);
		Assert.Contains("Camera/SelectPlane/Select/Levelup", Screen);
		Do("wait 3", "click HintArrowsR", "click Buy");
		Assert.Equal("1", Saved("planeUnlock2"));
		Assert.Equal(0, (int)UIManager.diamonds);
		Assert.Equal(1000, (int)UIManager.golds);
	}

	[Fact]
	public void APaidPlaneIsTheOneUnlockedThoughAnotherIsShownWhenThePaymentAnswers()
	{
		// A Result of "1" makes the payment answer as paid. Buy is pressed on plane 3 and the view
		// moves to plane 2 before the half-second wait; the unlock must still go to plane 3.
		PaymentJoy.Result = "1";
		ToHangar();
		Do("click Tab3");
		SelectPlane.Instance.ButtonMessage("Buy");
		SelectPlane.Instance.ButtonMessage("HintArrowsL");
		Do("wait 0.5");
		Assert.Equal(1, (int)UIManager.planeUnlock[3]);
		Assert.Equal(0, (int)UIManager.planeUnlock[2]);
	}

	[Fact]
	public void PreviewBulletsAreRemovedByTheirTimer()
	{
		ToHangar();
		// Both bullet kinds are made while the hangar is open and must be destroyed within 1.5
		// seconds.
		Component[] bullets = { new GameObject("Shot").AddComponent<PCBullet_ChangeSpeed>(), new GameObject("Shot").AddComponent<PCBullet_Rotate>() };
		Do("wait 1.5");
		Assert.All(bullets, bullet => Assert.True(bullet == null));
	}

	[Fact]
	public void AShortfallShowsTheToastAndTheTopUpOfferAndKeepsThePlaneLocked()
	{
		// One gold short of the 2000 price: nothing is spent or unlocked, and closing the offer
		// shows plane 0 again.
		UIManager.golds = 1999;
		ToHangar();
		Do("click HintArrowsR", "click Buy");
		Assert.Contains("Camera/MessagePanel/Label: 金币不足请充值", Screen);
		Assert.Contains("Camera/GiftDialogSmall/Name: [gift5]", Screen);
		Assert.Equal(1999, (int)UIManager.golds);
		Assert.Equal(0, (int)UIManager.planeUnlock[1]);
		Do("click CloseButton");
		Assert.Contains("Camera/SelectPlane/Select/Name: [PC01Name]", Screen);
	}

	[Fact]
	public void WithThePacksSwitchOffTheFirstBuyOffersThePlanesGiftOnce()
	{
		// With buyButton at 0 the first Buy opens the plane's gift offer instead of buying; the
		// second Buy, after closing it, unlocks plane 1 from 5000 golds.
		GameCenter.buyButton = 0;
		UIManager.golds = 5000;
		ToHangar();
		Do("click HintArrowsR", "click Buy");
		Assert.Contains("Camera/GiftDialog/", Screen);
		Assert.Contains("plane1", GiftManager.gifts[GiftManager.Instance.giftIndex].reward[0].id);
		Do("click CloseButton", "click HintArrowsR", "click Buy");
		Assert.Equal(1, (int)UIManager.planeUnlock[1]);
	}

	[Fact]
	public void AnUpgradeIsPaidSavedAndShownAgainAfterARestart()
	{
		// From 600 golds the upgrade costs 500, which would leave 100, yet 1100 is saved, so 1000
		// more is granted along the way; after Boot the level and the coins must both be read
		// back.
		UIManager.golds = 600;
		ToHangar();
		Do("click Levelup", "wait 1");
		Assert.Contains("Camera/SelectPlane/AttPanel/Up/Cost: 500", Screen);
		Assert.Contains(com.aldenia.gamecenter.sdk.offline.api.LogAPI.Sent, line => line.Contains("PageTo=飞机升级界面"));
		Do("click Levelup");
		Assert.Contains("Camera/SelectPlane/AttPanel/Up/CurLevel: [lv_2]", Screen);
		Assert.Equal("2", Saved("pcLevel0"));
		Assert.Equal("1100", Saved("golds"));
		Boot();
		ToHangar();
		Assert.Contains("Camera/SelectPlane/Select/Level: [lv_2]", Screen);
		Assert.Contains("Camera/SelectPlane/Coin: 1100", Screen);
		// Two Returns lead from the upgrade panel through the hangar back to the main menu.
		Do("click Levelup", "wait 1", "click Return", "wait 1", "click Return", "wait 1");
		Assert.Contains("Camera/MainMenu/", Screen);
	}

	[Fact]
	public void OnceTheUpgradePanelHasBeenOpenTheNextPlanesUpgradeRaisesThatPlane()
	{
		// Plane 0 is raised to level 2 first; after leaving the panel, Tab1 and the hangar's own
		// Levelup button must make the panel show plane 1 at level 1 and raise that plane, not
		// plane 0 again.
		UIManager.golds = 2000;
		UIManager.planeUnlock[1] = 1;
		ToHangar();
		Do("click Levelup", "wait 1", "click Levelup", "click Return", "wait 1", "click Tab1", "click Select/Levelup", "wait 1");
		Assert.Contains("Camera/SelectPlane/AttPanel/Up/CurLevel: [lv_1]", Screen);
		Do("click Levelup");
		Assert.Equal("2", Saved("pcLevel1"));
		Assert.Equal("2", Saved("pcLevel0"));
		Assert.Equal("1500", Saved("golds"));
	}

	[Fact]
	public void AGiftPaidInDiamondsGrantsItsRewards()
	{
		// Golds pay nothing here: 25 diamonds drop to 5, five skill 0 uses are given and no
		// real-money charge starts.
		UIManager.diamonds = 25;
		GiftManager.Instance.OpenSmallGiftDialog(21, 5);
		Do("wait 0.1");
		Assert.Contains("Camera/GiftDialogSmall/PriceNote/Coin", Screen);
		Do("click BuyGiftButton");
		Assert.Equal(5, (int)UIManager.diamonds);
		Assert.Equal(5, (int)UIManager.skillNum[0]);
		Assert.Contains("Camera/MessagePanel/Label: 购买成功", Screen);
		Assert.Empty(PaymentJoy.Charges);
	}

	[Fact]
	public void TheShopOpensFromTheHangarAndReturnGoesBack()
	{
		ToHangar();
		Do("click Shop", "wait 0.5");
		Assert.NotNull(Shop.Instance);
		// Return must destroy the shop and show the hangar's Confirm button again.
		Do("click Return", "wait 1");
		Assert.Null(Shop.Instance);
		Assert.Contains("Camera/SelectPlane/Select/Confirm", Screen);
	}

	[Fact]
	public void UnlockedEndlessModeStartsFromTheMenuAndLoadsTheEndlessScene()
	{
		// Endless mode is unlocked directly; its hangar shows the mode name and no lock on
		// StartGame2, which loads GameScene09 with mode 2.
		UIManager.isMode2Locked = false;
		Do("click Mode2StartButton", "wait 1");
		Assert.Contains("Camera/SelectPlane/Select/Mode: 无尽模式", Screen);
		Assert.DoesNotContain("StartGame2/Lock", Screen);
		Do("click StartGame2", "wait 1.5");
		Assert.Equal(2, UIManager.curGameMode);
		Assert.Equal("GameScene09", Application.loadedLevelName);
	}

	[Fact]
	public void WithTheLevelChoiceOnConfirmOpensSelectLevelsWhereHardStaysLocked()
	{
		// Level choice is switched on. Hard stays refused while FacilityValue is low, leaving
		// gameFacilityValue at 1; with FacilityValue at 3 it is taken and marked lit.
		UIManager.canSelectLevel = 1;
		ToHangar();
		Do("click Confirm", "wait 1");
		Assert.Contains("Camera/SelectLevels/", Screen);
		Assert.DoesNotContain("Camera/SelectPlane/", Screen);
		Do("click Hard");
		Assert.Contains("Camera/MessagePanel/Label: 第八关普通难度通 / 关后开启", Screen);
		Assert.Equal(1, UIManager.gameFacilityValue);
		UIManager.FacilityValue = 3;
		Do("click Hard");
		Assert.Contains("Camera/SelectLevels/Facility/Hard/Mark: [Light]", Screen);
		Assert.Contains("Camera/SelectLevels/Facility/Easy/Mark: [Dark]", Screen);
		Do("click Confirm", "wait 0.5");
		Assert.Contains("Camera/Loading/", Screen);
		Assert.DoesNotContain("SelectLevels", Screen);
	}

	[Fact]
	public void ConfirmOpensLoadingWhichLoadsTheLevelAfterASecondOfGameTime()
	{
		ToHangar();
		Do("click Confirm");
		Assert.Contains("Camera/Loading/", Screen);
		Assert.DoesNotContain("SelectPlane", Screen);
		Assert.Equal(0, PCManager.Instance.currentPC);
		// Half a second after Confirm no scene is loaded yet; by 1.5 seconds GameScene01 is, with
		// time stopped and the UIManager object kept across the load.
		Do("wait 0.5");
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Do("wait 1");
		Assert.Equal("GameScene01", Application.loadedLevelName);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("UIManager"));
	}
}
