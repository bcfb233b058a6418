/*
 * Runs the victory screen after a level is cleared. Start pays out gold, diamonds, score, the
 * next-level unlock, stars, missions and the rank bonus into UIManager, saves, and then advances
 * UIManager.curLevelID. The local curLevelID field keeps the cleared level for the mission check.
 * When the intro tweens end, AnimaFinish sets IsFinish, and Update then counts the labels up on
 * real time. ButtonMessage handles Return, Next and BuyGift behind the shared
 * UIManager.isClickButton lock, which the tweens, the payment callback and OnDestroy also set or
 * clear.
 */
using System;
using LT.Zdk;
using UnityEngine;
using System.Collections;


public class GameWin : IgnoreTimeScale {
	
	
	
	/// <summary>
	/// Indexed by the cleared level id. Each entry needs at least four missions, which
	/// SetLevelMissionData reads.
	/// </summary>
	public LevelMission[] levelMission;
	
	public GameObject[] StarsObj;
	public UITweener[] tween;
	public UILabel curScoreLabel, curGoldLabel;
	public UILabel scoreLabel, goldLabel;
	
	public KV_Teach teach;
	
	public static GameWin Instance;
	
	string curButton;
	int curScore, curGold;
	int totleScore, totleGold;
	int curLevelID;
	int rank;
	public UILabel rankLabel;
	
	int reward;
	public UISprite rewardSprite;
	public UILabel rewardLabel;
	
	int curLevelStars;
	bool IsFinish;
	int[] curEnemyNum = new int[6];

	
	
	float curTime;
	/// <summary>
	/// Frame step taken from Time.realtimeSinceStartup, so the count-up keeps moving even while
	/// Time.timeScale is 0.
	/// </summary>
	float deltaTime, lastFrameTime;
	
	//礼包信息更新
	public GameObject[] giftRewardObj;
	public UISprite[] rewardIconSprite;
	public UILabel[] rewardNameLabel;
	public UILabel[] rewardAmountLabel;

	/// <summary>
	/// Index into GiftManager.gifts for the offer shown here. BuyGift also passes it to GiftManager
	/// and uses it to look up the chargeID.
	/// </summary>
	public int giftIndex=20;

	public UILabel rewardCostLabel;
	public UILabel buyButtonLabel;
	/// <summary>
	/// Shows one slot per reward of the chosen gift and hides the rest, so the icon, name and
	/// amount arrays need at least gift.reward.Count entries.
	/// </summary>
	private void SetUpGiftReward()
	{
        var gift = GiftManager.gifts[giftIndex];
		for(int i=0;i<giftRewardObj.Length;i++)
		{		
			giftRewardObj[i].SetActive(i<gift.reward.Count);
		}
		for(int i=0;i<gift.reward.Count;i++)
		{
            rewardIconSprite[i].spriteName = gift.reward[i].id;
            rewardNameLabel[i].text = gift.reward[i].name;
            rewardAmountLabel[i].text = "X" + gift.reward[i].num;
		}

        rewardCostLabel.text = "购买仅需" + gift.buyCost.value + "元，点击确定购买";
        buyButtonLabel.text = GameCenter.buyButton == 1 ? gift.buyButton1 : gift.buyButton2;
		
	}

    // Use this for initialization
    void Start()
    {
        Instance = this;
        SetUpGiftReward();

        if(PCManager.Instance != null) PCManager.Instance.CloseCurPcFire();

        GameRun.GameState = GameRun.GAMESTATE.GameWin;
        SoundManager.mInstance.PlayMusic(SoundManager.mInstance.gameWinMusic, false);

        // Captured before the increment at the end of Start, so the mission results are stored
        // under the cleared level.
        curLevelID = UIManager.curLevelID;

        //购买飞机升级设施01, 02解锁
        if (UIManager.curLevelID >= 7)
        {
            // From level id 7 on, a clear with difficulty value 1 moves FacilityValue from 1 to 2,
            // and a clear with value 2 moves it from 2 to 3. Any other pairing leaves it
            // unchanged.
            if (UIManager.gameFacilityValue == 1 && UIManager.FacilityValue == 1)
            {
                UIManager.FacilityValue = 2;
            }
            else if (UIManager.gameFacilityValue == 2 && UIManager.FacilityValue == 2)
            {
                UIManager.FacilityValue = 3;
            }
        }


        curGoldLabel.text = "0";
        curScoreLabel.text = "0";
        scoreLabel.text = UIManager.score.ToString();
        goldLabel.text = UIManager.golds.ToString();
        // "init" makes the first AnimaFinish call release the click lock and start the music.
        // Until then ButtonMessage ignores presses.
        curButton = "init";
        UIManager.isClickButton = true;
        for (int i = 0; i < tween.Length; i++)
        {
            tween[i].Toggle();
        }

        UIManager.levelUnlock[UIManager.curLevelID + 1] = 1;
        UIManager.AddDiamond(UIManager.diamondsTemp);
        UIManager.AddGold(UIManager.Instance.goldAmount);

        // ChangeAchievement(6) is called on every win where the running total is at or above
        // 200000.
        UIManager.score += UIManager.Instance.scoreAmount;
        if (UIManager.score >= 200000)
        {
            UIManager.ChangeAchievement(6);
        }

        // StartCoroutine runs SetStars up to its first yield right here, so the star record is
        // written under the cleared level before curLevelID is incremented below.
        StartCoroutine(SetStars());
        SetLevelMissionData();

        UIManager.Instance.SaveData();

        // rank must be set before Reward is read, because Reward depends only on it. Reward builds
        // a new Currency on each access, but all three reads agree since rank does not change.
        rank = Getrank();
        rankLabel.text = rank.ToString() + "%";
        rewardSprite.spriteName = Reward.type;
        rewardLabel.text = Reward.value.ToString();
        switch (Reward.type)
        {
            case "gold":
                UIManager.AddGold((int)Reward.value);
                break;
            case "diamond":
                UIManager.AddDiamond((int)Reward.value);
                break;
        }

        // Clearing level id 2 unlocks mode 2 once and saves. It also starts teach step 5 if the
        // mode-2 tutorial has not run yet.
        if (UIManager.isMode2Locked && UIManager.curLevelID == 2)
        {
            UIManager.isMode2Locked = false;
            UIManager.Instance.SaveData();
            UIManager.ChangeAchievement(1);
            if (UIManager.Mode2Teach == 0)
            {
                SetTeach();
            }
        }

        // From here UIManager.curLevelID names the next level, and Return and Next compare it
        // against 8.
        UIManager.curLevelID++;
        //试用玩家直接解锁
        for (int i = 0; i < UIManager.planeTry.Length; i++)
        {
            // A plane flown on trial is converted on a win: its trial flag and planeUnlock entry
            // are zeroed, and its level and upgrade values are reset to 1.
            if (UIManager.planeTry[i] == 1 && SelectPlane.curPlane == i)
            {
                UIManager.planeTry[i] = 0;
                UIManager.planeUnlock[i] = 0;

                PCManager.Instance.pcList[i].pcLevel = 1;
                PCManager.Instance.pcList[i].fireLevel = 1;
                PCManager.Instance.pcList[i].fireAtt = 1;
                PCManager.Instance.pcList[i].dodgeAtt = 1;
            }
        }

    }

    void Update() {

        curTime = Time.realtimeSinceStartup;
        deltaTime = curTime - lastFrameTime;
        lastFrameTime = curTime;

        // AnimaFinish sets IsFinish. AddScore and AddGold clear it once both running totals match
        // UIManager.score and UIManager.golds.
        if(IsFinish)
        {
            AddScore();
            AddGold();
        }

        if (Input.GetKeyUp(KeyCode.Escape) && !UIManager.IsTeach)
        {
            ButtonMessage("Return");
        }

    }

    void OnEnable()
    {
    }


    /// <summary>
    /// Opens the tutorial overlay at step 5 and sets UIManager.IsTeach, which blocks Escape and
    /// lets Return advance the step. Nothing happens if no teach object is assigned.
    /// </summary>
    public void SetTeach()
    {
        if (teach != null)
        {
            teach.gameObject.SetActive(true);
            teach.SetTeachIndex(5);
            UIManager.IsTeach = true;
        }
    }


    /// <summary>
    /// Checks the cleared level's four missions against this run and marks each one met as 1 in
    /// UIManager.LevelMissionList. Marks are never cleared. Comparisons are strict, so a ScoreMore
    /// target of 1000 needs 1001 points. A gameFacilityValue of 2 is what the Hard missions
    /// require.
    /// </summary>
    public void SetLevelMissionData()
    {
        for (int i = 0; i < 4; i++)
        {
            MissionType tempMissionType = levelMission[curLevelID].missionList[i].missionType;
            int tempMissionNumber = levelMission[curLevelID].missionList[i].MissionNumber;

            if (tempMissionType == MissionType.MaxCombo)
            {
                if (UIManager.MaxComboPoint > tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.HardScoreMore)
            {
                if (UIManager.gameFacilityValue == 2 && UIManager.Instance.scoreAmount > tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.ScoreMore)
            {
                if (UIManager.Instance.scoreAmount > tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.ScoreLess)
            {
                if (UIManager.Instance.scoreAmount < tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.HurtLess)
            {
                if (UIManager.HurtNumber < tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.DestroyLandUnitsMore)
            {
                // Going by the mission types, enemyNum slots 0 and 1 are aircraft (1 being large
                // aircraft), 2 and 3 are land units (3 being batteries), and 4 is boats.
                if (UIManager.enemyNum[2] + UIManager.enemyNum[3] > tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.DestroyPlaneMore)
            {
                if (UIManager.enemyNum[0] + UIManager.enemyNum[1] > tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.DestroyLargeAircraftMore)
            {
                if (UIManager.enemyNum[1] > tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.DestroyBatteryMore)
            {
                if (UIManager.enemyNum[3] > tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.DestroyBatteryLess)
            {
                if (UIManager.enemyNum[3] < tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.DestroyBoatMore)
            {
                if (UIManager.enemyNum[4] > tempMissionNumber)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
            else if (tempMissionType == MissionType.HardPass)
            {
                if (UIManager.gameFacilityValue == 2)
                {
                    UIManager.LevelMissionList[curLevelID, i] = 1;
                }
            }
        }
    }

    int scoreStep, totleScoreStep, goldStep, totleGoldStep;
    /// <summary>
    /// Counts curScore toward this run's scoreAmount and totleScore toward the saved total. Each
    /// timer gathers deltaTime times the target (the total uses the remaining gap) and takes one
    /// step once it passes 1. For example, with scoreAmount 500, one 0.016 s frame adds 8, so a
    /// step of 50 is taken; ten steps reach 500. Every step is clamped to its target.
    /// </summary>
    void AddScore()
    {
        if (curScore != UIManager.Instance.scoreAmount)
        {
           curScoreTime += deltaTime * UIManager.Instance.scoreAmount;
            if (curScoreTime > 1)
            {
               
                scoreStep = UIManager.Instance.scoreAmount / 10;
                if (scoreStep < 1) scoreStep = 1;
                curScore += scoreStep;
                if (curScore > UIManager.Instance.scoreAmount) curScore = UIManager.Instance.scoreAmount;

                curScoreTime = 0;

                //计算分数增幅值
                int scoreAddPercent = PCManager.Instance.curPc.scoreAdds[PCManager.Instance.curPc.pcLevel - 1];
                // Recovers the bonus part of the score. For example, with scoreAmount 1200 and a
                // 20% bonus, 1200*100/120 gives a base of 1000, so the bonus shown is 200. pcLevel
                // must be at least 1.
                int scoreBonus = UIManager.Instance.scoreAmount - UIManager.Instance.scoreAmount * 100 / (100 + scoreAddPercent);
                curScoreLabel.text = String.Format("{0}[00ff00](分数加成:{1})[-]", curScore.ToString(), scoreBonus);
            }
        }
        if (totleScore != UIManager.score)
        {
            totleScoreTime += deltaTime * (UIManager.score - totleScore);
            if (totleScoreTime > 1)
            {
                totleScoreStep = (UIManager.score-totleScore) / 10;
                // The total moves by a tenth of the remaining gap, but never less than 2. A gap of
                // 35 gives a step of 3.
                if (totleScoreStep < 2) totleScoreStep = 2;
                totleScore += totleScoreStep;
               
                if (totleScore > UIManager.score) totleScore =UIManager.score;

                totleScoreTime = 0;
                scoreLabel.text = totleScore.ToString();
            }
        }
        else if (totleGold == UIManager.golds)
        {
            // Reached only when the score total already matches, so the count-up stops once the
            // gold total matches too.
            IsFinish = false;
           
        }
       
    }

	/// <summary>
	/// Mirrors AddScore for gold, using the current plane's goldAdds entry for its bonus. It also
	/// clears IsFinish once both totals match.
	/// </summary>
	void AddGold()
	{
		if(curGold != UIManager.Instance.goldAmount)
		{
		   curGoldTime += deltaTime * UIManager.Instance.goldAmount;
			if(curGoldTime > 1)
			{
                goldStep = UIManager.Instance.goldAmount / 10;
				if(goldStep < 1) goldStep = 1;
				curGold += goldStep;
				if(curGold > UIManager.Instance.goldAmount) curGold = UIManager.Instance.goldAmount;	
				
				curGoldTime = 0;

                //计算金币增幅值
                int goldAddPercent = PCManager.Instance.curPc.goldAdds[PCManager.Instance.curPc.pcLevel - 1];
                int goldBonus = UIManager.Instance.goldAmount - UIManager.Instance.goldAmount * 100 / (100 + goldAddPercent);
                curGoldLabel.text = String.Format("{0}[00ff00](金币加成:{1})[-]", curGold.ToString(), goldBonus);
			}
		}
		if(totleGold != UIManager.golds)
		{
			totleGoldTime += deltaTime * (UIManager.golds - totleGold);
			if(totleGoldTime > 1)
			{
                totleGoldStep = (UIManager.golds - totleGold) / 10;
				if(totleGoldStep < 2) totleGoldStep = 2;
				totleGold += totleGoldStep;
				if(totleGold > UIManager.golds) totleGold =UIManager.golds;
				
				totleGoldTime = 0;
				goldLabel.text = totleGold.ToString();
			}
		}
		else if(totleScore == UIManager.score)
		{
			IsFinish = false;
		}
		
		
	}



	float curScoreTime, totleScoreTime;
	float curGoldTime, totleGoldTime;
	/// <summary>
	/// Rates the run against UIManager.CurLevelScoreCount. With the default thresholds and a count
	/// of 5000, 3000 points give two stars, 4500 give three, and less gives one. The stored star
	/// count only rises, and a rise is saved at once. Stars then appear at 0.5 s intervals on
	/// scaled time.
	/// </summary>
	IEnumerator SetStars()
	{
        
        // Falls back to the 60% and 90% thresholds when the array is missing or has fewer than two
        // entries.
        if (UIManager.Instance.starPercent == null || UIManager.Instance.starPercent.Length < 2)
            UIManager.Instance.starPercent = new float[]{0.6f, 0.9f};

		curLevelStars = 1;
        if (UIManager.Instance.scoreAmount >= (int)(UIManager.CurLevelScoreCount * UIManager.Instance.starPercent[0]))
			curLevelStars = 2;
        if (UIManager.Instance.scoreAmount >= (int)(UIManager.CurLevelScoreCount * UIManager.Instance.starPercent[1]))
            curLevelStars = 3;
		if(UIManager.LevelStars[UIManager.curLevelID] < curLevelStars)
		{
			UIManager.LevelStars[UIManager.curLevelID] = curLevelStars;
			UIManager.Instance.SaveData();
		}
		yield return new WaitForSeconds(0.5f);
		StarsObj[0].SetActive(true);
        yield return new WaitForSeconds(0.5f);
		if(curLevelStars >= 2)
		{
			StarsObj[1].SetActive(true);
		}
        yield return new WaitForSeconds(0.5f);
		if(curLevelStars == 3)
		{
			StarsObj[2].SetActive(true);
		}
		
	}
	
	float t;
	void ChangeEnemy()
	{
		if (!UIManager.isClickButton)
		{
			t += UpdateRealTimeDelta() * 8;
			if(t>0.05f) {
				t = 0;
				for (int i = 0; i < 6; i++)
				{
					if (curEnemyNum[i] < UIManager.enemyNum[i])
					{
						curEnemyNum[i]++;
					}
				}
			}
			for (int i = 0; i < 6; i++)
			{
				if (curEnemyNum[i] < UIManager.enemyNum[i])
				{
					return;
				}
			}
			this.audio.Stop();

		}
	}

	/// <summary>
	/// Completion handler for the tweens, chosen by curButton. After the opening animation it
	/// starts the win music if music is on and releases the click lock. Every call sets IsFinish,
	/// which starts the count-up.
	/// </summary>
	void AnimaFinish()
	{
		switch(curButton)
		{
		case "init":
			if(SoundManager.isMusicOn)
			{
				audio.Play();
			}
			UIManager.isClickButton = false;
			break;
		case "Return":
			break;
		case "Next":
			break;
		}
		IsFinish = true;
		curButton = string.Empty;
	}
	
	/// <summary>
	/// Restores the shared state this screen changed: clears Instance, resets timeScale to 1 and
	/// releases the click lock.
	/// </summary>
	void OnDestroy()
	{
		
		Instance = null;
        Time.timeScale = 1f;
		UIManager.isClickButton = false;
	}

	AsyncOperation async;
	IEnumerator Load()
	{
		async = Application.LoadLevelAsync("Null");
		yield return async;

		if (GameRun.Instance != null)
			SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject);
		SVUIManager.Instance.CloseDialog(gameObject);
		SVUIManager.Instance.OpenDialogByName("SelectCharacter");
		
	}
	/// <summary>
	/// Waits for the "Null" scene to load, then closes the game and win dialogs and opens
	/// SelectPlane. A curLevelID of 8, the same value at which Next opens PassAllLevel, is what
	/// ResetLevelId receives as true.
	/// </summary>
	IEnumerator Return()
	{
		
		async = Application.LoadLevelAsync("Null");
		yield return async;

        UIManager.IsGameWin = false;
        
		if (GameRun.Instance != null)
			SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject);
		SVUIManager.Instance.CloseDialog(gameObject);
		SVUIManager.Instance.OpenDialogByName("SelectPlane");
		
		
		UIManager.Instance.ResetLevelId(UIManager.curLevelID == 8);
	}
	
	/// <summary>
	/// Ignores every press while isClickButton is set; otherwise it takes the lock itself. Return
	/// and Next stop the audio and reset the counters before leaving. Next closes the dialogs
	/// directly.
	/// </summary>
	void ButtonMessage(string name)
	{
		if (UIManager.isClickButton) return;
		curButton = name;
		UIManager.isClickButton = true;
		switch (name)
		{
		case "Return":
            audio.Stop();
			curGold = 0;
			curScore = 0;
            if (UIManager.IsTeach && teach.TeachI == 5) teach.NextTeach();
			StartCoroutine(Return());
			break;
		case "Next":
            GameCenter.Instance.SendDeathTypeLog(curScore, 1, curLevelStars);
			if (UIManager.IsTeach)
			{
                UIManager.IsGameWin = false;
			}
			audio.Stop();
			curGold = 0;
			curScore = 0;
			if (GameRun.Instance != null)
				SVUIManager.Instance.CloseDialog(GameRun.Instance.gameObject);
			SVUIManager.Instance.CloseDialog(gameObject);

			if (UIManager.curLevelID < 8)
			{
				SVUIManager.Instance.OpenDialogByName("SelectPlane");
			}
			else
			{
				SVUIManager.Instance.OpenDialogByName("PassAllLevel");
			}
            Time.timeScale = 1f;
			break;
		case "BuyGift":
            GiftManager.Instance.giftIndex = giftIndex;
			// On success the lock is released first, so the nested ButtonMessage("Next") call is
			// not ignored. A failed purchase leaves the screen open.
			GiftManager.Instance.payCallback = (success)=>{
				
				if(success)
				{
					UIManager.isClickButton = false;
					ButtonMessage("Next");
					
				}
			};
			PaymentUnityManager.Buy(GiftManager.gifts[giftIndex].chargeID,GiftManager.Instance.gameObject,"BuyPositive",7);
			// Released right after the purchase starts, so the buttons stay active while payment
			// is pending.
			UIManager.isClickButton = false;
			break;
		}
	}
	
	/// <summary>
	/// Maps the share of the level's score count to a random percentile band. Above 90% draws
	/// 80–98, above 80% draws 60–78, above 70% draws 40–58, above 50% draws 20–38, and anything
	/// else draws 1–19, because integer Random.Range excludes its maximum. For example, 4600 of
	/// 5000 is 92, which draws from 80–98.
	/// </summary>
	private int Getrank()
	{
		
		int percent = UIManager.Instance.scoreAmount * 100 / UIManager.CurLevelScoreCount;
		if (percent > 90)
		{
			percent = UnityEngine.Random.Range(80, 99);
		}
		else if (percent > 80)
		{
			percent = UnityEngine.Random.Range(60, 79);
		}
		else if (percent > 70)
		{
			percent = UnityEngine.Random.Range(40, 59);
		}
		else if (percent > 50)
		{
			percent = UnityEngine.Random.Range(20, 39);
		}
		else
		{
			percent = UnityEngine.Random.Range(1, 20);
		}
		Debug.Log ("rank:"+percent);
		return percent;
	}
	
	/// <summary>
	/// Ranks under 60 earn gold and ranks from 60 up earn diamonds, growing with each point above
	/// the band's floor. For example, rank 30 gives (30-24)*40 = 240 gold and rank 95 gives
	/// (95-89)*3 = 18 diamonds. Ranks below 5 give 0 gold.
	/// </summary>
	private Currency Reward
	{
		get
		{
			Currency currency = new Currency(new string[]{"0","0"});
			
			if (rank < 5)
			{
				
				currency.type = "gold";
				currency.value = 0;
			}
			else if (rank >= 5 && rank < 10)
			{
				currency.type = "gold";
				currency.value = (rank - 4) * 10;
			}
			else if (rank >= 10 && rank < 25)
			{
				currency.type = "gold";
				currency.value = (rank - 9) * 20;
			}
			else if (rank >= 25 && rank < 40)
			{
				currency.type = "gold";
				currency.value = (rank - 24) * 40;
			}
			else if (rank >= 40 && rank < 60)
			{
				currency.type = "gold";
				currency.value = (rank - 39) * 80;
			}
			else if (rank >= 60 && rank < 80)
			{
				currency.type = "diamond";
				currency.value = (rank - 59) * 1;
			}
			else if (rank >= 80 && rank < 90)
			{
				currency.type = "diamond";
				currency.value = (rank - 79) * 2;
			}
			else if (rank >= 90 && rank <= 99)
			{
				currency.type = "diamond";
				currency.value = (rank - 89) * 3;
			}
			return currency;
			
		}
	}
	
}
