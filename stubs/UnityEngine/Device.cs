// Stand-in for UnityEngine Screen, SystemInfo, Handheld, RenderSettings (Unity engine is not rebuilt here).
namespace UnityEngine
{
	// A portrait phone screen.
	public static class Screen
	{
		public static int width => 480;
		public static int height => 800;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize => 1024;
		public static string deviceUniqueIdentifier => "0123456789abcdef";
		public static string operatingSystem => "Android OS";
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
	}
}
