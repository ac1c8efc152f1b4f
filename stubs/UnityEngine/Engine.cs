// Stand-in for the Unity engine (UnityEngine): the scene, the script lifecycle (Awake/OnEnable/Start/Update/OnDisable/OnDestroy), destroy, scene loads and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static partial class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static int assetDepth;
		internal static int suspend;
		internal static bool inFrame;
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> timedDestroy = new List<KeyValuePair<Object, double>>();
		static string pendingLevel;
		static bool loading;
		static int loads;
		static readonly List<string> levels = new List<string>();

		internal sealed class Magic
		{
			public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy,
				OnLevelWasLoaded, OnApplicationPause, OnApplicationQuit;
		}

		static readonly Dictionary<Type, Magic> magic = new Dictionary<Type, Magic>();

		internal static Magic MagicOf(MonoBehaviour b)
		{
			Type t = b.GetType();
			Magic m;
			if (!magic.TryGetValue(t, out m))
			{
				m = new Magic
				{
					Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), Start = FindMethod(t, "Start", 0),
					Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0),
					FixedUpdate = FindMethod(t, "FixedUpdate", 0), OnDisable = FindMethod(t, "OnDisable", 0),
					OnDestroy = FindMethod(t, "OnDestroy", 0),
					OnLevelWasLoaded = FindMethod(t, "OnLevelWasLoaded", 1) ?? FindMethod(t, "OnLevelWasLoaded", 0),
					OnApplicationPause = FindMethod(t, "OnApplicationPause", 1), OnApplicationQuit = FindMethod(t, "OnApplicationQuit", 0)
				};
				magic[t] = m;
			}
			return m;
		}

		/// <summary>The most derived instance method of that name and parameter count, of any access, below MonoBehaviour.</summary>
		internal static MethodInfo FindMethod(Type t, string name, int parameters)
		{
			for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && m.GetParameters().Length == parameters)
						return m;
			return null;
		}

		/// <summary>Calls a script method as the engine does: an exception is logged and the frame goes on.</summary>
		internal static object Call(object target, MethodInfo m, params object[] args)
		{
			if (m == null)
				return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] pass = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				pass[i] = i < args.Length && args[i] != null ? args[i]
					: ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
			try
			{
				return m.Invoke(target, pass);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			Serialization.FillDefaults(c);
			return c;
		}

		internal static void RefreshTree(GameObject go)
		{
			if (go.isAsset || go.destroyed || suspend > 0)
				return;
			foreach (Component c in go.components.ToArray())
				Refresh(c);
			foreach (Transform child in go.transform.children.ToArray())
				RefreshTree(child.gameObject);
		}

		/// <summary>Brings a script to its state: Awake the first time its object is active, OnEnable/OnDisable when that changes.</summary>
		internal static void Refresh(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed || b.go.isAsset || suspend > 0)
				return;
			if (!b.go.activeInHierarchy)
				Scheduler.StopAll(b);
			if (!b.awake)
			{
				if (!b.go.activeInHierarchy)
					return;
				b.awake = true;
				Call(b, MagicOf(b).Awake);
			}
			bool live = !b.destroyed && b.enabledField && b.go.activeInHierarchy;
			if (live == b.live)
				return;
			b.live = live;
			Call(b, live ? MagicOf(b).OnEnable : MagicOf(b).OnDisable);
		}

		internal static IEnumerable<Component> LiveComponents(Type type)
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed && type.IsInstanceOfType(c))
							yield return c;
		}

		static List<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in LiveComponents(typeof(MonoBehaviour)))
				if (((MonoBehaviour)c).live)
					list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Broadcast(Func<Magic, MethodInfo> pick, params object[] args)
		{
			foreach (MonoBehaviour b in LiveScripts())
				if (b.live && b.started)
					Call(b, pick(MagicOf(b)), args);
		}

		internal static void SendToAll(Func<Magic, MethodInfo> pick, params object[] args)
		{
			foreach (MonoBehaviour b in LiveScripts())
				if (b.live)
					Call(b, pick(MagicOf(b)), args);
		}

		internal static void QueueDestroy(Object obj)
		{
			if (Object.IsNull(obj) || pendingDestroy.Exists(o => ReferenceEquals(o, obj)))
				return;
			pendingDestroy.Add(obj);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (delay <= 0f)
				QueueDestroy(obj);
			else if (!Object.IsNull(obj))
				timedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeExact + delay));
		}

		internal static void FlushDestroys()
		{
			for (int i = timedDestroy.Count - 1; i >= 0; i--)
				if (Time.timeExact + 1e-5 >= timedDestroy[i].Value)
				{
					QueueDestroy(timedDestroy[i].Key);
					timedDestroy.RemoveAt(i);
				}
			while (pendingDestroy.Count > 0)
			{
				Object[] now = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in now)
					DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.dying)
					return;
				DestroyTree(go);
				Transform parent = go.transform.parentT;
				if (parent != null)
					RemoveSame(parent.children, go.transform);
				return;
			}
			Component c = obj as Component;
			if (c is Transform)
			{
				Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
				return;
			}
			if (c != null)
			{
				DestroyComponent(c);
				RemoveSame(c.go.components, c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			go.dying = true;
			foreach (Component c in go.components.ToArray())
				DestroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			go.destroyed = true;
			RemoveSame(scene, go);
		}

		/// <summary>List.Remove would compare by Object.Equals, under which all destroyed objects are equal.</summary>
		internal static void RemoveSame<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0)
				list.RemoveAt(i);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Scheduler.StopAll(b);
				if (b.live)
				{
					b.live = false;
					Call(b, MagicOf(b).OnDisable);
				}
				if (b.awake)
					Call(b, MagicOf(b).OnDestroy);
				Scheduler.StopAll(b);
			}
			c.destroyed = true;
		}

		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
			if (!inFrame && !loading)
				ProcessLoads();
		}

		/// <summary>
		/// A level's index is the order in which its name was first loaded, from 0, whereas Unity's
		/// loadedLevel is the scene's index in the build settings; loading "Menu" and then "Game"
		/// gives 0 and 1 whatever the build order.
		/// </summary>
		internal static int LevelIndex(string name)
		{
			int i = levels.IndexOf(name);
			if (i < 0)
			{
				levels.Add(name);
				i = levels.Count - 1;
			}
			return i;
		}

		static void ProcessLoads()
		{
			loading = true;
			try
			{
				while (pendingLevel != null)
				{
					string name = pendingLevel;
					pendingLevel = null;
					FlushDestroys();
					List<MonoBehaviour> kept = new List<MonoBehaviour>();
					foreach (GameObject go in scene.ToArray())
					{
						if (go.destroyed || go.transform.parentT != null)
							continue;
						if (go.persistent)
							foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
								kept.Add(b);
						else
							DestroyNow(go);
					}
					FlushDestroys();
					Application.loadedLevelName = name;
					Application.loadedLevel = LevelIndex(name);
					if (EngineHost.SceneBuilder != null)
						EngineHost.SceneBuilder(name);
					loads++;
					if (loads > 1)
						foreach (MonoBehaviour b in kept)
							if (b.live)
								Call(b, MagicOf(b).OnLevelWasLoaded, Application.loadedLevel);
					FlushDestroys();
				}
			}
			finally
			{
				loading = false;
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in LiveScripts())
				{
					if (!b.live || b.started)
						continue;
					b.started = true;
					any = true;
					IEnumerator routine = Call(b, MagicOf(b).Start) as IEnumerator;
					if (routine != null)
						b.StartCoroutine(routine);
				}
				if (!any)
					return;
			}
		}

		internal static void Frame()
		{
			inFrame = true;
			try
			{
				FlushDestroys();
				Time.Advance(EngineHost.FrameStep);
				Input.BeginFrame();
				RunStarts();
				// FixedUpdate and the physics step run exactly once per frame, over that frame's
				// deltaTime, whereas Unity runs them zero or more times per frame at the fixed
				// timestep Time.fixedDeltaTime.
				Broadcast(m => m.FixedUpdate);
				Physics.Simulate(Time.deltaTime);
				Broadcast(m => m.Update);
				Scheduler.Tick();
				Broadcast(m => m.LateUpdate);
				FlushDestroys();
			}
			finally
			{
				inFrame = false;
			}
			if (pendingLevel != null && !loading)
				ProcessLoads();
		}

		internal static void Reset()
		{
			pendingDestroy.Clear();
			timedDestroy.Clear();
			pendingLevel = null;
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parentT == null)
					DestroyNow(go);
			scene.Clear();
			pendingDestroy.Clear();
			Scheduler.Clear();
			loads = 0;
			levels.Clear();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
		}
	}
}
