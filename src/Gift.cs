/*
 * Timed gold gift. UIManager.giftTime holds the seconds left; Init shows the wait view while it is
 * positive and the claim view at zero or below. GetCoins pays out the gift and starts the next
 * wait.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LT.Zdk;
using UnityEngine;



public class Gift : MonoBehaviour {
	
	public GameObject wait, get;
	public UILabel timeLabel;
	
	int m,s;
	string ml, sl;
	int coins, nextCoins;
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	private void Init()
	{
		if(UIManager.giftTime <= 0)
		{
			NGUITools.SetActive(wait,false);
			NGUITools.SetActive(get,true);
		}
		else
		{
			NGUITools.SetActive(wait,true);
			NGUITools.SetActive(get,false);
		}
	}
	void Update(){
		if(UIManager.giftTime == 0)
		{
			Init();
		}
		
		// Minutes wrap at 60, so the display tops out at 59:59. For example, 125 s shows as 02:05.
		m = (UIManager.giftTime / 60)%60;
		s = UIManager.giftTime % 60;
		if(m < 10)
			ml = "0" + m;
		else 
			ml = m.ToString();
		if(s < 10)
			sl = "0" + s;
		else
			sl = s.ToString();
		
		timeLabel.text = ml + ":" + sl;
	}
	
	/// <summary>
	/// The first three claims pay getGiftCoins[0], [1] and [2] in turn, each with its own
	/// getGiftTime wait. After that, each claim pays the sum of the three coin entries and waits
	/// the sum of the three times, then shifts both arrays left and stores the sums last. For
	/// example, coins 100, 200 and 300 pay 600 and become 200, 300 and 600, so the next claim shows
	/// 1100.
	/// </summary>
	void GetCoins()
	{
		if(UIManager.getGiftIndex < 3)
		{
			UIManager.giftTime = UIManager.getGiftTime[UIManager.getGiftIndex];
			coins = UIManager.getGiftCoins[UIManager.getGiftIndex];
			UIManager.AddGold(coins);
			UIManager.getGiftIndex ++;
			
			if(UIManager.getGiftIndex == 3)
			{
				nextCoins = UIManager.getGiftCoins[0] + UIManager.getGiftCoins[1] + UIManager.getGiftCoins[2];
				UIManager.SetMessage ("恭喜获得" +coins+ "金币,下次可以获得"+ nextCoins+ "金币");
			}
			else
			{
				nextCoins = UIManager.getGiftCoins[UIManager.getGiftIndex];
				UIManager.SetMessage ("恭喜获得" +coins+ "金币,下次可以获得"+ nextCoins+ "金币");
			}
		}
		else
		{
			// When the three wait times add up to more than 3599 s, the claim pays 20000 gold
			// instead and the wait stays at 3599 s.
			if(UIManager.getGiftTime[0]+UIManager.getGiftTime[1]+UIManager.getGiftTime[2] > 3599)
			{
				UIManager.giftTime = 3599;
				UIManager.AddGold(20000);
				UIManager.SetMessage ("恭喜获得20000金币,下次可以获得20000金币");
				Init();
				return;
			}
			UIManager.giftTime = UIManager.getGiftTime[0]+UIManager.getGiftTime[1]+UIManager.getGiftTime[2];
			
			UIManager.getGiftTime[0] = UIManager.getGiftTime[1];
			UIManager.getGiftTime[1] = UIManager.getGiftTime[2];
			UIManager.getGiftTime[2] = UIManager.giftTime;
			
			coins = UIManager.getGiftCoins[0]+UIManager.getGiftCoins[1]+UIManager.getGiftCoins[2];
			UIManager.AddGold(coins);
			UIManager.getGiftCoins[0] = UIManager.getGiftCoins[1];
			UIManager.getGiftCoins[1] = UIManager.getGiftCoins[2];
			UIManager.getGiftCoins[2] = coins;
			
			nextCoins = UIManager.getGiftCoins[0] + UIManager.getGiftCoins[1] + UIManager.getGiftCoins[2];
			UIManager.SetMessage ("恭喜获得" +coins+ "金币,下次可以获得"+ nextCoins+ "金币");
		}
		Init();
	}

}
