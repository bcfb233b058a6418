// Stand-in for the billing SDK's Java class com.joymeng.PaymentSdkV2.PaymentJoy (billing is not rebuilt):
// every charge answers unpaid unless a test sets Result.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.joymeng.PaymentSdkV2
{
	public static class PaymentJoy
	{
		// The answer doCharge sends; "1" is paid. Only a test's own call may set it.
		public static string Result = "2";
		// Charge indexes asked for, for tests.
		public static readonly List<int> Charges = new List<int>();

		public static void onCreate(AndroidJavaObject activity) { }
		public static void initOperator(AndroidJavaObject activity) { }
		public static void pause(AndroidJavaObject activity) { }

		public static void doCharge(int index)
		{
			Charges.Add(index);
			UnityPlayer.UnitySendMessage("JavaInterface", "handleResult", Result);
		}

		public static bool isMusicon() { return true; }
		public static bool haveMoreGame() { return false; }
		public static void startMoreGame(AndroidJavaObject activity) { }
		public static void exitGame(AndroidJavaObject activity) { Application.Quit(); }
		public static string getaboutstr() { return "This build has no payment service: real-money purchases are not available."; }
	}
}
