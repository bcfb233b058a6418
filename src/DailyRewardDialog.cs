/*
 * Fills the daily-reward calendar from DailyRewardManager.dailyReward and handles its buttons:
 * close hides the calendar, and OK claims today's reward. Instance is set in Start and cleared on
 * destroy, so the claim flow can reach the open calendar.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DailyRewardDialog : MonoBehaviour
{
	public static DailyRewardDialog Instance;
	public UISprite[] bgSprite;
	public UISprite[] getSprite;
	public UILabel[] desLabel;
	public UISprite[] iconSprite;
	public UILabel[] dayLabel;
	
	// Use this for initialization
	void Start ()
	{
		Instance = this;
	}
	
	void OnDestroy()
	{
		Instance = null;
	}

	public void SetUp(int dayIndex)
	{
		// Each UI array needs at least as many slots as there are rewards. For dayIndex 3, slots 0
		// and 1 show the got mark, and slot 2 gets a red label and the highlighted background.
		for (int i = 0; i < DailyRewardManager.dailyReward.Count; i++)
		{
			DailyReward a_info = DailyRewardManager.dailyReward[i];
			if (desLabel[i] != null)
			{
				desLabel[i].text = a_info.des;
			}
			if (iconSprite[i] != null)
			{
				iconSprite[i].spriteName = a_info.icon;
			}
			if (dayLabel[i] != null)
			{
				dayLabel[i].text = "第" + a_info.id + "天";
				if(i + 1 == dayIndex)
				{
					dayLabel[i].color = Color.red;
				}
			}
			// The seventh slot (index 6) always keeps its own background.
			if (bgSprite[i] != null && i != 6)
			{
				bgSprite[i].spriteName = (i + 1 == dayIndex) ? "new72" : "new71";
			}
			if (getSprite[i] != null)
			{
				getSprite[i].gameObject.SetActive((i + 1 < dayIndex));
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	public void ButtonMessage(string buttonName)
	{
		switch(buttonName)
		{
			case "CloseButton":
				SVUIManager.Instance.CloseDialog(gameObject, false);
			break;
			case "OkButton":
                DailyRewardManager.GetDailyReward();
			break;
		}
	}
}
