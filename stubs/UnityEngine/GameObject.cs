// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state, tags, find, messages).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isAsset;
		internal bool persistent;
		internal bool dying;
		readonly Transform tr;

		/// <summary>
		/// The tag is a plain field that takes any string; in Unity, setting a tag that is not
		/// defined in the project throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			objectName = name;
			isAsset = Engine.assetDepth > 0;
			tr = (Transform)Engine.CreateComponent(this, typeof(Transform));
			if (!isAsset)
				Engine.scene.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy
		{
			get { return activeSelfField && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			activeSelfField = value;
			Engine.RefreshTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetActiveDown(this, state);
			Engine.RefreshTree(this);
		}

		static void SetActiveDown(GameObject go, bool state)
		{
			go.activeSelfField = state;
			foreach (Transform child in go.tr.children)
				SetActiveDown(child.gameObject, state);
		}

		/// <summary>
		/// A tag that is not defined just gives false here, while Unity's CompareTag also logs an
		/// error.
		/// </summary>
		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = Engine.CreateComponent(this, componentType);
			Engine.Refresh(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					list.Add(c);
			return list.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component c = GetComponent(type);
			if (c != null)
				return c;
			foreach (Transform child in tr.children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return list.ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			list.AddRange(GetComponents(type));
			foreach (Transform child in tr.children)
				child.gameObject.CollectInChildren(type, includeInactive, list);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; t != null; t = t.parentT)
			{
				Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.scene.ToArray())
			{
				if (go.destroyed || go.objectName != first || !go.activeInHierarchy || (name.StartsWith("/") && go.tr.parentT != null))
					continue;
				if (slash < 0)
					return go;
				Transform t = go.tr.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, while Unity throws a
		/// UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.scene)
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (BroadcastDown(methodName, parameter) == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		int BroadcastDown(string methodName, object parameter)
		{
			if (destroyed || !activeInHierarchy)
				return 0;
			int n = Deliver(methodName, parameter);
			foreach (Transform child in tr.children.ToArray())
				n += child.gameObject.BroadcastDown(methodName, parameter);
			return n;
		}

		/// <summary>Calls the method of that name (with the value as its one parameter, or none) on every script of this object.</summary>
		int Deliver(string methodName, object value)
		{
			int n = 0;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour))
					continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, 1);
				if (m == null || value == null)
					m = Engine.FindMethod(c.GetType(), methodName, 0) ?? m;
				if (m == null)
					continue;
				n++;
				Engine.Call(c, m, value);
			}
			return n;
		}
	}
}
