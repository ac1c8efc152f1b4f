// Stand-in for the Unity engine (UnityEngine): Instantiate (cloning a GameObject tree) and the serialized-field rules it copies by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static partial class Engine
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : original as GameObject;
			if (source == null)
			{
				Material m = original as Material;
				return m != null ? new Material(m) { name = m.name + "(Clone)" } : original.CloneAsset();
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			int savedAssets = assetDepth;
			assetDepth = 0;
			suspend++;
			try
			{
				root = CloneTree(source, null, map);
				root.objectName = source.objectName + "(Clone)";
				Transform t = root.transform;
				t.lp = position ?? source.transform.position;
				t.lr = rotation ?? source.transform.rotation;
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						Serialization.Copy((Component)pair.Key, (Component)pair.Value, map);
			}
			finally
			{
				suspend--;
				assetDepth = savedAssets;
			}
			RefreshTree(root);
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.objectName);
			go.activeSelfField = source.activeSelfField;
			go.tag = source.tag;
			go.layer = source.layer;
			Transform st = source.transform, t = go.transform;
			map[source] = go;
			map[st] = t;
			t.lp = st.lp;
			t.lr = st.lr;
			t.ls = st.ls;
			if (parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
					map[c] = CreateComponent(go, c.GetType());
			foreach (Transform child in st.children)
				CloneTree(child.gameObject, t, map);
			return go;
		}
	}

	/// <summary>What Unity serializes: public or [SerializeField] instance fields of serializable types.</summary>
	internal static class Serialization
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsEngineType(Type t)
		{
			return t.Namespace == "UnityEngine" && t.Assembly == typeof(Object).Assembly;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
				&& IsSerializable(f.FieldType);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			// Nested collections such as int[][] or List<List<int>> pass this check through the
			// recursion, whereas Unity does not serialize collections of collections.
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsValueType)
				return IsEngineType(t) || (t.IsSerializable && !t.IsGenericType && t.Assembly != typeof(object).Assembly);
			return IsCustomClass(t);
		}

		static bool IsCustomClass(Type t)
		{
			return t.IsClass && t.IsSerializable && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
				&& t.Assembly != typeof(object).Assembly && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static IEnumerable<FieldInfo> Fields(Type t, Type stop)
		{
			for (Type k = t; k != null && k != stop && k != typeof(object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(Declared))
					yield return f;
		}

		/// <summary>Serialized strings, arrays, lists and [Serializable] classes are never null, as after Unity's deserialization.</summary>
		internal static void FillDefaults(object target)
		{
			FillDefaults(target, 0);
		}

		static void FillDefaults(object target, int depth)
		{
			Type t = target.GetType();
			if (target is Component && IsEngineType(t))
				return;
			foreach (FieldInfo f in Fields(t, typeof(Component)))
			{
				if (!IsSerialized(f) || f.GetValue(target) != null)
					continue;
				object value = EmptyValue(f.FieldType, depth);
				if (value != null)
					f.SetValue(target, value);
			}
		}

		static object EmptyValue(Type t, int depth)
		{
			if (t == typeof(string))
				return "";
			if (t.IsArray)
				return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(t);
			if (IsCustomClass(t) && depth < 7 && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(t);
				FillDefaults(o, depth + 1);
				return o;
			}
			return null;
		}

		/// <summary>Copies a component's state into its clone; references into the cloned tree are mapped to the clone's objects.</summary>
		internal static void Copy(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType(), typeof(Component)))
			{
				if (IsEngineType(f.DeclaringType))
				{
					if (f.DeclaringType != typeof(MonoBehaviour) && !f.IsNotSerialized)
						f.SetValue(to, f.GetValue(from) is ICollection && !f.FieldType.IsArray ? Activator.CreateInstance(f.FieldType, f.GetValue(from)) : f.GetValue(from));
				}
				else if (IsSerialized(f))
					f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
			}
		}

		static object CloneValue(object value, Dictionary<object, object> map, int depth)
		{
			// A null string, array, list or class in the original stays null in the clone, whereas
			// Unity's Instantiate gives such fields empty values, as FillDefaults does on
			// creation.
			if (value == null)
				return null;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsValueType || value is string)
				return value;
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CloneValue(source.GetValue(i), map, depth), i);
				return copy;
			}
			if (value is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					copy.Add(CloneValue(item, map, depth));
				return copy;
			}
			if (depth >= 7)
				return null;
			// The clone takes the value's runtime type, so a derived class survives the copy,
			// whereas Unity's default serialization rebuilds a plain serializable class field as
			// its declared type.
			object clone = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in Fields(t, typeof(object)))
				if (IsSerialized(f))
					f.SetValue(clone, CloneValue(f.GetValue(value), map, depth + 1));
			return clone;
		}
	}
}
