// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (coroutines).
using System.Collections;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }

		internal override string GetName()
		{
			return go != null ? go.objectName : objectName;
		}

		internal override void SetName(string value)
		{
			if (go != null)
				go.objectName = value;
			else
				objectName = value;
		}

		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public partial class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value)
					return;
				enabledField = value;
				Engine.Refresh(this);
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool awake, live, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scheduler.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1)
				?? Engine.FindMethod(GetType(), methodName, 1) ?? Engine.FindMethod(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Scheduler.Start(this, (IEnumerator)Engine.Call(this, m, value), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Scheduler.Stop(this, c => c.methodName == methodName);
		}

		public void StopAllCoroutines()
		{
			Scheduler.StopAll(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
