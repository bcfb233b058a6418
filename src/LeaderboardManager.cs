/*
 * Keeps a fixed ranked leaderboard and a pool of names, both loaded from XML, and places a
 * player's score against them. Entries are searched in list order, so the first entry at or below
 * the score wins; a list sorted by descending score makes that the right rank.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes; 
using LT.Zdk;

public class LeaderboardInfo{
	public int id;
	public string name;
	public int country;
	public string icon;
	public int score;
}

public class LeaderboardName{
	public string name;
	public int country;
}

public class LeaderboardManager : MonoBehaviour {

	public static List<LeaderboardInfo> leaderboard = new List<LeaderboardInfo>();
	public static List<LeaderboardName> leaderboardName = new List<LeaderboardName>();
	
	public static LeaderboardInfo highLeaderboard = new LeaderboardInfo();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static int getMyLeaderboardIndex(int score){
		foreach(LeaderboardInfo lb in leaderboard){
			if(score >= lb.score){
				return lb.id;
			}
		}
		// A score below every entry gets an estimated rank: 20 plus one place for every 256 points
		// under entry 19. For example, last score 5000 and score 4000 give 20 + 1000/256 = 23. The
		// list needs at least 20 entries.
		int lastScore = leaderboard[19].score;
		return 20 + (lastScore - score)/256;
	}
	
	public static LeaderboardInfo getOtherLeaderboard(int score){
		foreach(LeaderboardInfo lb in leaderboard){
			if(score >= lb.score){
				return lb;
			}
		}
		// Below every entry, a random name from the pool is returned with the score lowered by 256
		// and floored at 0; id and icon stay at defaults.
		LeaderboardName lbn = leaderboardName[Random.Range(0,leaderboardName.Count)];
		return new LeaderboardInfo{
			name = lbn.name,
			country = lbn.country,
			score = score - 256 < 0 ? 0 : score - 256
		};
	}
	
	/// <summary>
	/// Resets the shared highLeaderboard to the player's nickname, the current plane and zero
	/// values, then returns those fields serialized as a JSON string.
	/// </summary>
	public static string GetDefaultLeaderBoard(){
		highLeaderboard.id = 0;
		highLeaderboard.name = GamePlayer.Instance.NickName;
		highLeaderboard.icon = SelectPlane.curPlane.ToString();
		highLeaderboard.country = 0;
		highLeaderboard.score = 0;
		
		Dictionary<string,object> leaderboardData = new Dictionary<string, object>();
		leaderboardData.Add("id",highLeaderboard.id);
		leaderboardData.Add("name",highLeaderboard.name);
		leaderboardData.Add("icon",highLeaderboard.icon);
		leaderboardData.Add("country",highLeaderboard.country);
		leaderboardData.Add("score",highLeaderboard.score);
		
		return LT.Zdk.ZMiniJSON.Json.Serialize(leaderboardData);
	}
}
