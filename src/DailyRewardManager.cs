/*
 * Tracks a seven-day login reward. The day counter and the last-claim time live in static fields,
 * and GetDayOfDailyReward turns them into a claimable day or 0. GetDailyReward grants that day's
 * Items through UIManager and PCManager, opens the result dialog, then moves the counter on and
 * saves. OpenDailyRewardDialog shows the calendar only when a day is claimable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DailyReward
{
	public int id;
	public string icon;
	public string des;
	public string des2;
	public string message;
	public List<Items> reward = new List<Items>();
}

public class DailyRewardManager : MonoBehaviour
{
	/// <summary>
	/// Last claim time as written by DateTime.ToString. An empty or unparsable value makes TryParse
	/// give DateTime.MinValue, so the gap counts as many days and a reward can be claimed.
	/// </summary>
	public static string dailyRewardPreDayString;
	/// <summary>
	/// 1-based day of the next reward; a value above 7 turns claiming off.
	/// </summary>
	public static int dailyRewardDayNum;
	public static List<DailyReward> dailyReward = new List<DailyReward>();
	
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public static void OpenDailyRewardDialog()
	{
        if (GetDayOfDailyReward() != 0)
        {
            GameObject gameObj = SVUIManager.Instance.OpenDialogByName("DailyRewardDialog", string.Empty);
            gameObj.GetComponent<DailyRewardDialog>().SetUp(GetDayOfDailyReward());
        }
	}

	public static int GetDayOfDailyReward()
	{
		DateTime a_lastDate;
		DateTime.TryParse(dailyRewardPreDayString, out a_lastDate);

		DateTime a_curDate = DateTime.Now;

		// Less than a full day since the last claim, so nothing to claim.
		if (DateDiff(a_lastDate, a_curDate) == 0)
		{
			return 0;
		}
        else if (DateDiff(a_lastDate, a_curDate) >= 1 && dailyRewardDayNum <= 7)
        {
            return dailyRewardDayNum;
        }
		else if (dailyRewardDayNum > 7)
		{
			return 0;
		}
		
		return 0;
	}

    /// <summary>
    /// Whole days between the two times in either order, because Duration drops the sign. A 23-hour
    /// gap gives 0 and a 47-hour gap gives 1.
    /// </summary>
    public static int DateDiff(DateTime DateTime1, DateTime DateTime2)    {
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        TimeSpan ts = ts1.Subtract(ts2).Duration();

        return ts.Days;
    }
	
	public static void GetDailyReward()
	{
		int a_curDayIndex = GetDayOfDailyReward();
		
		// Each reward id is matched by name. Ids that begin with "plane" carry the plane index
		// after the prefix, so "plane2" targets index 2.
		for(int i = 0; i < dailyReward[a_curDayIndex - 1].reward.Count; i++)
		{
			Items dayItems = dailyReward[a_curDayIndex - 1].reward[i];
			if(dayItems.id.Equals("gold"))
			{
				UIManager.AddGold(dayItems.num);
			}else if(dayItems.id.Equals("diamond")){
				UIManager.AddDiamond(dayItems.num);
			}else if(dayItems.id.Equals("bomb")){
				UIManager.skillNum[(int)ItemManager.SkillID.Bomb] += dayItems.num;
			}else if(dayItems.id.Equals("shield")){
				UIManager.skillNum[(int)ItemManager.SkillID.Shield] += dayItems.num;
			}else if(dayItems.id.StartsWith("plane")){
				int a_planeId = Convert.ToInt32(dayItems.id.Replace("plane",string.Empty));
				// num 1 grants the plane for good. A plane held only on trial first has its trial
				// stats reset to level 1.
				if(dayItems.num == 1)
				{
					if(UIManager.planeTry[a_planeId] == 1)
					{
						UIManager.planeTry[a_planeId] = 0;
						UIManager.planeUnlock[a_planeId] = 0;
						PCManager.Instance.pcList[a_planeId].pcLevel = 1;
						PCManager.Instance.pcList[a_planeId].fireLevel = 1;
						PCManager.Instance.pcList[a_planeId].fireAtt = 1;
						PCManager.Instance.pcList[a_planeId].dodgeAtt = 1;
					}
					
					UIManager.planeUnlock[a_planeId] = 1;
				}
				// num 2 grants a trial of the plane at level 5 and fire level 4, with +4 to both
				// attributes.
				if(dayItems.num == 2)
				{
					UIManager.planeTry[a_planeId] = 1;
					UIManager.planeUnlock[a_planeId] = 1;
					PCManager.Instance.pcList[a_planeId].pcLevel = 5;
					PCManager.Instance.pcList[a_planeId].fireLevel = 4;
					PCManager.Instance.pcList[a_planeId].fireAtt += 4;
					PCManager.Instance.pcList[a_planeId].dodgeAtt += 4;
				}
			}
		}
		
		// Saved once after the items are granted and again after the counter and timestamp move
		// on.
		UIManager.Instance.SaveData();
		GameObject gameObj = SVUIManager.Instance.OpenDialogByName("DailyRewardGetDialog", string.Empty);
		// Read before the counter is incremented, so the result dialog shows the day just claimed.
		gameObj.GetComponent<DailyRewardGetDialog>().SetUp(DailyRewardDialog.Instance, GetDayOfDailyReward());
		dailyRewardDayNum++;
		dailyRewardPreDayString = DateTime.Now.ToString();
		UIManager.Instance.SaveData();
	}
}
