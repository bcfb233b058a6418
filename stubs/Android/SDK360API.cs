// Stand-in for the login SDK's Java class com.dorteza.sdk360.api.SDK360API (sign-in is not rebuilt).
using UnityEngine;

namespace com.dorteza.sdk360.api
{
	public static class SDK360API
	{
		public static void init(AndroidJavaObject activity) { }
		public static void isLandScapeLogin(bool isLandScape) { }
	}
}
