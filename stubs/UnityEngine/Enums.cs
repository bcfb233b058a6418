// Stand-in for UnityEngine enums (Unity engine is not rebuilt here).
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }
	public enum Space { World = 0, Self = 1 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { WindowsPlayer = 2, Android = 11 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
}
