// The game-center and billing SDK jobs (J8, J9, J-pay, J42) through the SDK stand-ins.
using System.Linq;
using com.aldenia.gamecenter.sdk.offline.api;
using com.joymeng.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class AccountTests : Play
{
	/// <summary>
	/// Opens the redeem dialog, types the code into its Input field and confirms it, all through
	/// the Play base's scripted actions.
	/// </summary>
	void RedeemCode(string code)
	{
		Do("click CDKeyButton", "type Input " + code, "click OKButton");
	}

	[Fact]
	public void ListedCdKeysGrantGoldAndDiamondsShownOnSelectPlaneAndSaved()
	{
		RedeemCode("GOLD1000");
		Assert.Contains("Camera/MessagePanel/Label: 兑换成功", Screen);
		Assert.DoesNotContain("CDKeyDialog", Screen);
		// The second code is redeemed after a three-second wait, and both grants must then show
		// together on SelectPlane.
		Do("wait 3");
		RedeemCode("DIAMOND100");
		Do("click StartButton", "wait 2");
		Assert.Contains("Camera/SelectPlane/Coin: 1000", Screen);
		Assert.Contains("Camera/SelectPlane/Diamond: 100", Screen);
		// The saved values are read only after leaving through ExitButton.
		Do("click Return", "wait 2", "click ExitButton");
		Assert.Equal("1000", Saved("golds"));
		Assert.Equal("100", Saved("diamonds"));
	}

	[Fact]
	public void TheSdksLegacyRewardCallbackGrantsItsItems()
	{
		// The reward string goes straight to the SDKLinkUI object; the asserts expect the entry
		// starting 11 to add 500 golds and the one starting 12 to add 20 diamonds.
		GameObject.Find("SDKLinkUI").SendMessage("giveUserReward", "{\"data\":\"11_500_0,12_20_0\"}");
		Assert.Equal(500, (int)UIManager.golds);
		Assert.Equal(20, (int)UIManager.diamonds);
	}

	[Fact]
	public void AnUnlistedCdKeyIsRefusedAndAnEmptyOneIsNotSent()
	{
		RedeemCode("NOSUCHCODE");
		Assert.Contains("Camera/MessagePanel/Label: 兑换码无效", Screen);
		Assert.Equal(0, (int)UIManager.golds);
		// Confirming with the field left empty must keep the dialog open with a prompt instead of
		// sending anything.
		Do("wait 3", "click CDKeyButton", "click OKButton", "wait 1");
		Assert.Contains("Camera/MessagePanel/Label: 请输入兑换码！", Screen);
		Assert.Contains("Camera/CDKeyDialog/", Screen);
		Do("click CloseButton");
		Assert.DoesNotContain("CDKeyDialog", Screen);
	}

	[Fact]
	public void ARenameIsConfirmedKeptAndReadAgainAtTheNextStart()
	{
		Do("click UserInfoButton", "click OKButton");
		Assert.Contains("Camera/MessagePanel/Label: 请输入昵称!", Screen);
		Do("wait 3", "type Input Tom", "click OKButton");
		Assert.Contains("Camera/MessagePanel/Label: 修改昵称成功", Screen);
		Assert.Equal("Tom", GamePlayer.Instance.NickName);
		// Boot restarts the game, so the nickname has to come back from what was saved.
		Boot();
		Assert.Equal("Tom", GamePlayer.Instance.NickName);
	}

	[Fact]
	public void ANicknameTheServerRefusesIsNotTaken()
	{
		GameCenter.Instance.UpdateNickName("Bad");
		// A status of 0 is the refusal; the nickname must stay the default Player.
		GameObject.Find("SDKLinkUI").SendMessage("UpdateNickNameCallBack", "{\"status\":0}");
		Assert.Contains("Camera/MessagePanel/Label: 昵称不符合规范", Screen);
		Assert.Equal("Player", GamePlayer.Instance.NickName);
	}

	[Fact]
	public void ARealMoneyPackEndsUnpaidWithNothingGrantedAndTheNextPurchaseCanStart()
	{
		Do("click StartButton", "wait 2", "click AddGolds");
		Assert.Contains("Camera/GiftDialogSmall/Name: [gift12]", Screen);
		// With PaymentJoy.Result left at its default, each click starts a charge with id 14 and
		// none is paid, so the second click shows that the first no longer blocks.
		Do("click BuyGiftButton", "click BuyGiftButton");
		Assert.Equal(new[] { 14, 14 }, PaymentJoy.Charges);
		Assert.Equal(0, (int)UIManager.golds);
		Assert.Equal(0, PlayerPrefs.GetInt("LtRecharge", 0));
		Assert.Contains("Camera/GiftDialogSmall/", Screen);
		Assert.DoesNotContain(LogAPI.Sent, line => line.Contains("type=3"));
	}

	[Fact]
	public void OnlyAPaidAnswerGrantsThePackAndRecordsTheCharge()
	{
		PaymentJoy.Result = "1";
		Do("click StartButton", "wait 2", "click AddGolds", "click BuyGiftButton");
		Assert.Equal(3000, (int)UIManager.golds);
		// A Result of "1" answers as paid: 3000 golds are granted, LtRecharge becomes 2 and a
		// type=3 log line names ChargeId 14.
		Assert.Equal(2, PlayerPrefs.GetInt("LtRecharge", 0));
		Assert.Contains("Camera/MessagePanel/Label: 购买成功", Screen);
		Assert.DoesNotContain("GiftDialogSmall", Screen);
		Assert.Contains(LogAPI.Sent, line => line.Contains("type=3") && line.Contains("ChargeId=14"));
	}

	[Fact]
	public void ASecondChargeWhileOneIsPendingIsDropped()
	{
		// Both charges start back to back with no answer between them, so only the first reaches
		// PaymentJoy.
		PaymentUnityManager.Buy(14, GiftManager.Instance.gameObject, "BuyPositive");
		PaymentUnityManager.Buy(19, GiftManager.Instance.gameObject, "BuyPositive");
		Assert.Equal(new[] { 14 }, PaymentJoy.Charges);
	}
}
