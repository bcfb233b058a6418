// Plain stand-ins for Unity's rendering, audio, animation, particle and physics types (no renderer, audio
// device, animation system or physics here): they hold their values and do nothing harmful.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class TextAsset : Object
	{
		readonly string m_Text;
		internal TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
	}

	public sealed class AudioClip : Object { }
	public sealed class AnimationClip : Object { }
	public class Texture : Object { public int width { get; set; } public int height { get; set; } }

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		/// <summary>
		/// The value is dropped in this stub; Unity stores it on the material.
		/// </summary>
		public void SetFloat(string propertyName, float value) { }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public Vector3[] normals { get; set; }
		public int[] triangles { get; set; }
	}

	public sealed class MeshFilter : Component { public Mesh mesh { get; set; } }

	public class Renderer : Component
	{
		public Material material;
		/// <summary>
		/// Both names give one shared object here, while Unity's material getter hands back a
		/// per-renderer copy.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public sealed class TrailRenderer : Renderer { public float startWidth, endWidth; }

	public class ParticleSystem : Component { public float startSize = 1f, startSpeed = 5f; }

	public struct Particle { public float energy { get; set; } public Vector3 position { get; set; } }

	public class ParticleEmitter : Component
	{
		public float maxEnergy = 1f;
		public Particle[] particles { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop here; in Unity it turns false when an unlooped clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Returns the point unchanged; Unity projects it through the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public sealed class AnimationState
	{
		public string name { get; set; }
		public float length { get { return 0f; } }
		public WrapMode wrapMode { get; set; }
	}

	// Play records the clip; nothing animates here, so no clip is ever reported as playing.
	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		string m_LastPlayed;
		public bool isPlaying { get { return false; } }
		public bool IsPlaying(string name) { return false; }
		/// <summary>
		/// True for any name here; Unity returns false when no clip has that name.
		/// </summary>
		public bool Play(string animation) { m_LastPlayed = animation; return true; }
		public void Stop() { }
		public void Stop(string name) { }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state)) m_States[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public IEnumerator GetEnumerator() { return m_States.Values.GetEnumerator(); }
	}

	public class Collider : Component { public bool enabled { get; set; } = true; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; }

	public struct RaycastHit
	{
		public Collider collider { get { return null; } }
		public Transform transform { get { return null; } }
	}

	// No physics here: rays hit nothing and no trigger events fire.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
	}
}
