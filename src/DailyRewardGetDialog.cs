/*
 * Shows the result of one claim. Only the reward object for dayIndex is active, and the texts come
 * from that day's DailyReward entry. Pressing OK closes the calendar passed in and then this
 * dialog.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class DailyRewardGetDialog : MonoBehaviour
{
    public GameObject[] rewardObj;
	public GameObject nextRewardTip;
	public UILabel rewardLabel;
	public UISprite messageSprite;
	public UILabel messageLabel;
	public UILabel okLabel;
	
	DailyRewardDialog dailyRewardDialog;
	// Use this for initialization
	void Start ()
	{

	}

	public void SetUp(DailyRewardDialog rewardDialog, int dayIndex)
	{
		dailyRewardDialog = rewardDialog;
		for (int i = 0; i < rewardObj.Length; i++)
		{
			// dayIndex is 1-based, so day 1 activates rewardObj[0].
			rewardObj[i].SetActive((i == dayIndex - 1));
		}

		rewardLabel.text = DailyRewardManager.dailyReward[dayIndex - 1].des2;
		messageSprite.spriteName = DailyRewardManager.dailyReward[dayIndex - 1].message;
		messageLabel.text = DailyRewardManager.dailyReward[dayIndex - 1].message;
		// Days 1 and 6 get a different button caption from the other days.
		okLabel.text = (dayIndex == 1 || dayIndex == 6) ? "好的，一定来" : "领取";
		// The next-reward tip shows only when that day's message is not empty.
		nextRewardTip.SetActive(!DailyRewardManager.dailyReward[dayIndex - 1].message.Equals(string.Empty));
	}

	public void ButtonMessage(string buttonName)
	{
		switch(buttonName)
		{
		case "OkButton":
			dailyRewardDialog.ButtonMessage("CloseButton");
			SVUIManager.Instance.CloseDialog(gameObject, false);
			break;
		}
	}
}
