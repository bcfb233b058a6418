// Stand-in for the game-center SDK's Java class com.aldenia.gamecenter.sdk.offline.api.LogAPI (the
// analytics server is not rebuilt): each log is printed as one line on standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace com.aldenia.gamecenter.sdk.offline.api
{
	public static class LogAPI
	{
		// The printed lines, for tests.
		public static readonly List<string> Sent = new List<string>();
		static string s_Fields = string.Empty;

		public static void initLogT(int type) { s_Fields = string.Empty; }

		public static void sendLogT(int type, object extra)
		{
			string line = "LogAPI type=" + type + s_Fields;
			Sent.Add(line);
			Console.Error.WriteLine(line);
		}

		static void Set(object v, [CallerMemberName] string name = null) { s_Fields += " " + name.Substring(3) + "=" + Convert.ToString(v, CultureInfo.InvariantCulture); }

		public static void setDeathScore(object v) { Set(v); }
		public static void setDeathDistance(object v) { Set(v); }
		public static void setDeathRoadName(object v) { Set(v); }
		public static void setDeathRevieveCount(object v) { Set(v); }
		public static void setDeathItemCosts(object v) { Set(v); }
		public static void setDeathDiamondNum(object v) { Set(v); }
		public static void setDeathResult(object v) { Set(v); }
		public static void setDeathItems(object v) { Set(v); }
		public static void setDeathGameStar(object v) { Set(v); }
		public static void setDeathCoinCollection(object v) { Set(v); }
		public static void setDeathGameTime(object v) { Set(v); }
		public static void setDeathPath(object v) { Set(v); }
		public static void setDeathHeroId(object v) { Set(v); }
		public static void setConsumeItemId(object v) { Set(v); }
		public static void setConsumeDistance(object v) { Set(v); }
		public static void setConsumeCardNum(object v) { Set(v); }
		public static void setConsumeDiamondNum(object v) { Set(v); }
		public static void setConsumeHeroId(object v) { Set(v); }
		public static void setConsumePath(object v) { Set(v); }
		public static void setChargeMoney(object v) { Set(v); }
		public static void setChargeId(object v) { Set(v); }
		public static void setChargeLevel(object v) { Set(v); }
		public static void setChargeHeroId(object v) { Set(v); }
		public static void setChargePath(object v) { Set(v); }
		public static void setPageType(object v) { Set(v); }
		public static void setPageFrom(object v) { Set(v); }
		public static void setPageTo(object v) { Set(v); }
		public static void setPageRemark(object v) { Set(v); }
	}
}
