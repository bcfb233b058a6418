// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (the Unity engine is not rebuilt here):
// component lookups, messages, enabled state, coroutines and Invoke, run by the Engine frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public bool CompareTag(string tag) { return m_GameObject.tag == tag; }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { Engine.Send(m_GameObject, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(m_GameObject, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(m_GameObject, methodName, value, true, options); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour) Engine.EnabledChanged((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_Live, m_Started;
		[NonSerialized] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Invoke(this, methodName, null, false), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine, methodName);
			m_Coroutines.Add(c);
			Engine.s_Coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in m_Coroutines) if (c.m_Method == methodName) c.m_Done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_Coroutines) c.m_Done = true;
			m_Coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.s_Invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.s_Invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	// A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly string m_Method;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		float m_ResumeAt;
		int m_LastFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			m_Owner = owner;
			m_Method = method;
			m_Stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (m_Done || m_LastFrame == Time.frameCount) return false;
				if (m_Wait is WaitForSeconds) return Time.time >= m_ResumeAt;
				if (m_Wait is AsyncOperation) return ((AsyncOperation)m_Wait).isDone;
				if (m_Wait is Coroutine) return ((Coroutine)m_Wait).m_Done;
				return true;
			}
		}

		internal void Step()
		{
			m_LastFrame = Time.frameCount;
			m_Wait = null;
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Engine.LogException(e); m_Done = true; break; }
				if (!moved)
				{
					m_Stack.Pop();
					m_Done = m_Stack.Count == 0;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) { m_Stack.Push((IEnumerator)current); continue; }
				m_Wait = current;
				if (current is WaitForSeconds) m_ResumeAt = Time.time + ((WaitForSeconds)current).m_Seconds;
				return;
			}
			m_Owner.m_Coroutines.Remove(this);
		}
	}
}
