// Stand-in for UnityEngine.GameObject (the Unity engine is not rebuilt here): name, tag, layer, active
// state, components and the Unity 4 lookups. Objects built by Resources are assets: not in the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly bool m_IsAsset;
		internal bool m_Active = true;
		internal bool m_Keep;
		Transform m_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, false, true) { }

		internal GameObject(string name, bool asset, bool active)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Active = active;
			m_Transform = (Transform)Attach(new Transform());
			if (!asset) Engine.s_Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return !m_IsAsset && !m_Destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			Engine.ActiveChanged(this, was);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		internal Component Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (!m_IsAsset && c is MonoBehaviour) Engine.s_Behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			if (activeInHierarchy && c is MonoBehaviour) Engine.Wake((MonoBehaviour)c);
			return c;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T && !c.m_Destroyed) list.Add((T)c);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			CollectInChildren(list);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list) where T : Component
		{
			if (!activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in transform) child.gameObject.CollectInChildren(list);
		}

		/// <summary>
		/// Compares the whole string with object names; Unity also reads a '/' in the name as a
		/// path through the hierarchy, which this stub does not.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.s_Objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.s_Objects.ToArray())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }

		public void SendMessageUpwards(string methodName)
		{
			bool found = false;
			for (Transform t = transform; t != null; t = t.parent)
				found |= Engine.Send(t.gameObject, methodName, null, false, SendMessageOptions.DontRequireReceiver);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
