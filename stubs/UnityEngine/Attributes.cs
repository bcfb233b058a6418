// Stand-in for UnityEngine attributes (Unity engine is not rebuilt here).
using System;

namespace UnityEngine
{
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
}
