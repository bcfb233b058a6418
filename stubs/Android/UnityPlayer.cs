// Stand-in for Unity's Java class com.unity3d.player.UnityPlayer (no Android here): the activity handle
// and UnitySendMessage, which the other SDK stand-ins answer through.
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static readonly AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		// As on Android: the message reaches the named object on a later frame.
		public static void UnitySendMessage(string gameObject, string method, string message)
		{
			Engine.Post(() =>
			{
				GameObject go = GameObject.Find(gameObject);
				if (go == null) Debug.LogError("UnitySendMessage: object " + gameObject + " not found!");
				else go.SendMessage(method, (object)message);
			});
		}
	}
}
