/*
 * Builds the leaderboard screen. Setup restores the player's stored best entry from the highScore
 * JSON and ranks the better of that and the new score. It fills the player's header and one
 * LeaderboardCard per board row, with the player placed among them. On a new best it rewrites and
 * saves highScore and opens the LeaderboardChange dialog.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System;
using LT.Zdk;
using UnityEngine;



public class Leaderboard : MonoBehaviour {
	
	/// <summary>
	/// JSON holding the player's best entry under the keys id, name, icon, country and score.
	/// </summary>
	public static string highScore;
	
	public GameObject table, leaderboardCard;
	
	int myLeaderboardIndex;
	public UISprite leaderboardSprite;
	public UILabel leaderboardLabel;
	public UISprite countrySprite;
	public UILabel nameLabel;
	public UILabel scoreLabel;
    public UISprite[] iconSprite;

    GameObject changeDialog;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Escape is ignored while a LeaderboardChange dialog reference is held.
        if (Input.GetKeyUp(KeyCode.Escape) && changeDialog == null)
		{			
			ButtonMessage("Return");
		}
	}
	
	public void Setup(int score)
	{
		Dictionary<string,object> highLeaderboardDic = (Dictionary<string, object>)LT.Zdk.ZMiniJSON.Json.Deserialize(highScore);
		// Missing keys fall back to id 0, the player's nickname, the current plane index, country
		// 0 and score 0.
		LeaderboardManager.highLeaderboard.id = highLeaderboardDic.GetOrDefault("id", 0);
		LeaderboardManager.highLeaderboard.name = highLeaderboardDic.GetOrDefault("name", GamePlayer.Instance.NickName);
		LeaderboardManager.highLeaderboard.icon = highLeaderboardDic.GetOrDefault("icon", SelectPlane.curPlane.ToString());
		LeaderboardManager.highLeaderboard.country = highLeaderboardDic.GetOrDefault("country", 0);
		LeaderboardManager.highLeaderboard.score = highLeaderboardDic.GetOrDefault("score", 0);

		LeaderboardInfo currentLeaderboard = new LeaderboardInfo();
		// A score below the stored best is replaced by the best, so the player is ranked and shown
		// with the best entry's score, icon and country.
		if (score < LeaderboardManager.highLeaderboard.score)
		{
			score = LeaderboardManager.highLeaderboard.score;
			currentLeaderboard.id = 0;
			currentLeaderboard.name = GamePlayer.Instance.NickName;
			currentLeaderboard.icon = LeaderboardManager.highLeaderboard.icon;
			currentLeaderboard.country = LeaderboardManager.highLeaderboard.country;
			currentLeaderboard.score = score;
		}
		else
		{
			currentLeaderboard.id = 0;
			currentLeaderboard.name = GamePlayer.Instance.NickName;
			currentLeaderboard.icon = SelectPlane.curPlane.ToString();
			currentLeaderboard.country = 0;
			currentLeaderboard.score = score;
		}

		myLeaderboardIndex = LeaderboardManager.getMyLeaderboardIndex(score);

		// Ranks 1 to 3 show a medal sprite (icon_n1 to icon_n3); lower ranks show a text label
		// instead.
		leaderboardSprite.gameObject.SetActive(myLeaderboardIndex <= 3);
		leaderboardLabel.gameObject.SetActive(myLeaderboardIndex > 3);
		leaderboardSprite.spriteName = "icon_n" + myLeaderboardIndex;
		leaderboardLabel.text = "第\n" + myLeaderboardIndex.ToString() + "\n名";
        countrySprite.spriteName = "country" + currentLeaderboard.country;
        nameLabel.text = currentLeaderboard.name;
        scoreLabel.text = currentLeaderboard.score.ToString();
        for (int i = 0; i < iconSprite.Length; i++)
        {
            iconSprite[i].gameObject.SetActive(i.ToString().Equals(currentLeaderboard.icon));
        }
		
		// The table keeps LeaderboardManager.leaderboard.Count rows. The player's card goes at row
		// myLeaderboardIndex and later entries shift down by one, so the last entry drops off. For
		// example, with index 3, rows 1 and 2 show entries 0 and 1, row 3 shows the player, and
		// row 4 shows entry 2.
		for (int i = 0; i < LeaderboardManager.leaderboard.Count; i++)
		{

            
			if (i + 1 == myLeaderboardIndex)
			{
				GameObject obj = NGUITools.AddChild(table, leaderboardCard);
				obj.GetComponent<LeaderboardCard>().Setup(i + 1, currentLeaderboard);
			}
			else
			{
				int j = i < myLeaderboardIndex ? i : i - 1;
				LeaderboardInfo leaderboard = LeaderboardManager.leaderboard[j];
				GameObject obj = NGUITools.AddChild(table, leaderboardCard);
				obj.GetComponent<LeaderboardCard>().Setup(i + 1, leaderboard);
			}
		}
		
		// Strictly greater only: matching the stored best saves nothing and opens no dialog.
		if (score > LeaderboardManager.highLeaderboard.score)
		{
			LeaderboardManager.highLeaderboard.id = 0;
			LeaderboardManager.highLeaderboard.name = GamePlayer.Instance.NickName;
			LeaderboardManager.highLeaderboard.icon = SelectPlane.curPlane.ToString();
			LeaderboardManager.highLeaderboard.country = 0;
			LeaderboardManager.highLeaderboard.score = score;
			
			Dictionary<string, object> d = new Dictionary<string, object>();
			d.Add("id", LeaderboardManager.highLeaderboard.id);
			d.Add("name", LeaderboardManager.highLeaderboard.name);
			d.Add("icon", LeaderboardManager.highLeaderboard.icon);
			d.Add("country", LeaderboardManager.highLeaderboard.country);
			d.Add("score", LeaderboardManager.highLeaderboard.score);
			highScore = LT.Zdk.ZMiniJSON.Json.Serialize(d);
            UIManager.Instance.SaveData();

            changeDialog = SVUIManager.Instance.OpenDialogByName("LeaderboardChange");
            changeDialog.GetComponent<LeaderboardChange>().Setup(myLeaderboardIndex, currentLeaderboard);
		}

	}
	
	public void ButtonMessage(string buttonName)
	{
		switch (buttonName)
		{
		case "Return":
			SVUIManager.Instance.OpenDialogByName("SelectPlane");
			SVUIManager.Instance.CloseDialog(gameObject);
			break;
		}
	}
}
