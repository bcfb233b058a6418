// Stand-in for the game-center SDK's Java class com.aldenia.gamecenter.sdk.offline.api.SdkAPI (the game's
// server and sign-in are not rebuilt): the player is kept in GameCenterPlayer.txt beside the PlayerPrefs
// file, CD keys come from stubs/Android/cdkeys.txt, and answers go to "SDKLinkUI" on a later frame.
using System;
using System.IO;
using com.unity3d.player;
using UnityEngine;

namespace com.aldenia.gamecenter.sdk.offline.api
{
	public static class SdkAPI
	{
		static string PlayerFile { get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)), "GameCenterPlayer.txt"); } }

		// Lines: uid, nickname, channel; made on the first run.
		static string[] Player()
		{
			if (!File.Exists(PlayerFile)) File.WriteAllLines(PlayerFile, new[] { System.Random.Shared.Next(10000000, 100000000).ToString(), "Player", "0" });
			return File.ReadAllLines(PlayerFile);
		}

		static void Answer(string method, string message) { UnityPlayer.UnitySendMessage("SDKLinkUI", method, message); }

		public static void initAPIT(AndroidJavaObject activity, int appId, string callback) { Answer(callback, "{\"status\":1}"); }
		public static string getUid() { return Player()[0]; }
		public static string getNickNameT() { return Player()[1]; }
		public static string getChannelId() { return Player()[2]; }

		public static void updateNickNameT(string name, string callback)
		{
			string[] p = Player();
			p[1] = name;
			File.WriteAllLines(PlayerFile, p);
			Answer(callback, "{\"status\":1}");
		}

		public static void getPacksListT(string callback) { Answer(callback, "{\"status\":1,\"param\":{\"ShowBtUI\":1}}"); }

		// Table lines: "CODE itemId_num_time,itemId_num_time".
		public static void getCDKeyT(string code, string callback)
		{
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "stubs", "Android", "cdkeys.txt")))
			{
				string[] f = line.Split(' ');
				if (f[0] == code)
				{
					Answer(callback, "{\"status\":1,\"data\":[\"" + f[1].Replace(",", "\",\"") + "\"]}");
					return;
				}
			}
			Answer(callback, "{\"status\":0}");
		}

		public static bool getActivityPage() { return false; }
		public static void setPlayerLevel(object v) { }
		public static void setPlayerDayCharge(object v) { }
		public static void setPlayerTotalPrice(object v) { }
		public static void setPlayerScore(object v) { }
		public static void setPlayerDropCount(object v) { }
	}
}
