/*
 * Popup shown on a new personal best. Setup fills in the player's rank, name, country and score.
 * Beside it goes the entry that LeaderboardManager.getOtherLeaderboard returns for that score,
 * labelled one rank lower. Return, from the button or Escape, closes only this popup and leaves
 * the leaderboard underneath.
 */
using UnityEngine;



public class LeaderboardChange : MonoBehaviour {
	
	public UILabel myLeaderboardLabel;
	public UILabel myNameLabel;
	public UILabel myScoreLabel;
    public UISprite myCountrySprite;
	public UILabel otherLeaderboardLabel;
	public UILabel otherNameLabel;
	public UILabel otherScoreLabel;
	public UISprite otherCountrySprite;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{			
			ButtonMessage("Return");
		}
	}
	
	public void Setup(int leaderIndex, LeaderboardInfo leaderboard)
	{
        myLeaderboardLabel.text = "第" + leaderIndex + "名";
		myNameLabel.text = leaderboard.name;
        myCountrySprite.spriteName = "country" + leaderboard.country;
        myScoreLabel.text = leaderboard.score.ToString();
		
		LeaderboardInfo otherLeaderboard = LeaderboardManager.getOtherLeaderboard(leaderboard.score);
        otherLeaderboardLabel.text = "第" + (leaderIndex + 1) + "名";
		otherNameLabel.text = otherLeaderboard.name;
        otherCountrySprite.spriteName = "country" + otherLeaderboard.country;
        otherScoreLabel.text = otherLeaderboard.score.ToString();
	}
	
	
	public void ButtonMessage(string buttonName)
	{
		switch (buttonName)
		{
		case "Return":
			SVUIManager.Instance.CloseDialog(gameObject);
			break;
		}
	}

}
