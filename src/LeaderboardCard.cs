/*
 * One leaderboard row. Setup shows a medal sprite for ranks 1 to 3 and a text rank label below
 * that, plus the entry's country flag, name and score.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using LT.Zdk;
using UnityEngine;



public class LeaderboardCard : MonoBehaviour {
	
	int leaderboardIndex;
	public UISprite leaderboardSprite;
	public UILabel leaderboardLabel;
	public UISprite countrySprite;
	public UILabel nameLabel;
	public UILabel scoreLabel;
    public UISprite[] iconSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Setup(int index, LeaderboardInfo leaderboard)
	{
		leaderboardIndex = index;
		leaderboardSprite.gameObject.SetActive(leaderboardIndex <= 3);
		leaderboardLabel.gameObject.SetActive(leaderboardIndex > 3);
        leaderboardSprite.spriteName = "icon_n" + leaderboardIndex;
        leaderboardLabel.text = "第" + leaderboardIndex.ToString() + "名";
        countrySprite.spriteName = "country" + leaderboard.country;
		nameLabel.text = leaderboard.name;
		scoreLabel.text = leaderboard.score.ToString();
        // Shows only the plane icon whose index, as a string, equals leaderboard.icon. An icon
        // value that matches no index hides them all.
        for (int i = 0; i < iconSprite.Length; i++)
        {
            iconSprite[i].gameObject.SetActive(i.ToString().Equals(leaderboard.icon));
        }
	}
	

}
