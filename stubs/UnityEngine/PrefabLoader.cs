// Stand-in for the Unity engine (UnityEngine): builds a GameObject tree from a prefab file (the text format of design.md "Prefab files").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Lines: `name: Type, Type < Other/Path` makes an object (two more spaces of indent make a child);
	/// `.member = value` sets a field or property of the first component that has it (else of the GameObject).
	/// Values: numbers, true/false, "strings", null, enum names (A | B for flags), (x, y[, z[, w]]) vectors/colours/rects,
	/// [a, b, ...] arrays or lists, {field = value, ...} a [Serializable] class, @Other/Path a prefab asset (or art placeholder),
	/// &amp;name an object of the same tree.
	/// </summary>
	internal static class PrefabLoader
	{
		/// <summary>
		/// Unity builds prefabs from assets it serializes in the editor and has no text format like
		/// this; here a file is read into a GameObject tree, and its member lines are applied only
		/// after the whole tree exists.
		/// </summary>
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static Dictionary<string, List<Type>> componentTypes;
		static readonly HashSet<string> building = new HashSet<string>();

		sealed class Assignment
		{
			public GameObject target;
			public string member, value;
			public int line;
		}

		internal static GameObject Build(string file, int depth)
		{
			if (!building.Add(file))
				throw new InvalidDataException(file + ": the prefab includes itself");
			try
			{
				return BuildFile(file);
			}
			finally
			{
				building.Remove(file);
			}
		}

		static Exception Error(string file, int line, string message)
		{
			return new InvalidDataException(file + ":" + line + ": " + message);
		}

		static GameObject BuildFile(string file)
		{
			string[] lines = File.ReadAllLines(file, Encoding.UTF8);
			List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
			List<Assignment> assignments = new List<Assignment>();
			GameObject root = null;
			for (int i = 0; i < lines.Length; i++)
			{
				string raw = lines[i].TrimEnd();
				string text = raw.TrimStart(' ');
				int indent = raw.Length - text.Length, line = i + 1;
				if (text.Length == 0 || text.StartsWith("#"))
					continue;
				if (text.StartsWith("\t"))
					throw Error(file, line, "indent with spaces, not tabs");
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent)
					stack.RemoveAt(stack.Count - 1);
				if (text.StartsWith("."))
				{
					if (stack.Count == 0)
						throw Error(file, line, "a member line needs an object above it");
					int eq = text.IndexOf('=');
					if (eq < 0)
						throw Error(file, line, "expected `.member = value`");
					string value = text.Substring(eq + 1).Trim();
					while (Depth(value) > 0 && i + 1 < lines.Length)
						value += " " + lines[++i].Trim();
					assignments.Add(new Assignment { target = stack[stack.Count - 1].Value, member = text.Substring(1, eq - 1).Trim(), value = value, line = line });
					continue;
				}
				if (stack.Count == 0 && root != null)
					throw Error(file, line, "a prefab has one root object");
				GameObject go = MakeObject(file, line, text);
				if (stack.Count > 0)
					go.transform.SetParent(stack[stack.Count - 1].Value.transform, false);
				else
					root = go;
				stack.Add(new KeyValuePair<int, GameObject>(indent, go));
			}
			if (root == null)
				throw Error(file, 1, "no object in the prefab");
			foreach (Assignment a in assignments)
				Assign(file, root, a);
			AutoFill(root);
			return root;
		}

		static GameObject MakeObject(string file, int line, string text)
		{
			string include = null;
			int lt = text.LastIndexOf('<');
			if (lt >= 0 && text.IndexOf('"', lt) < 0)
			{
				include = text.Substring(lt + 1).Trim();
				text = text.Substring(0, lt).Trim();
			}
			string name = text, types = "";
			if (text.StartsWith("\""))
			{
				int close = text.IndexOf('"', 1);
				if (close < 0)
					throw Error(file, line, "unclosed quote in the object name");
				name = text.Substring(1, close - 1);
				types = text.Substring(close + 1).Trim();
				if (types.StartsWith(":"))
					types = types.Substring(1);
			}
			else
			{
				int colon = text.IndexOf(':');
				if (colon >= 0)
				{
					name = text.Substring(0, colon).Trim();
					types = text.Substring(colon + 1);
				}
			}
			GameObject go;
			if (include != null)
			{
				string other = Path.Combine(Resources.Folder, include + ".prefab");
				if (!File.Exists(other))
					throw Error(file, line, "no prefab file " + include);
				go = Build(other, 0);
				go.objectName = name;
			}
			else
				go = new GameObject(name);
			foreach (string typeName in types.Split(','))
			{
				if (typeName.Trim().Length == 0)
					continue;
				Type t = FindType(typeName.Trim());
				if (t == null)
					throw Error(file, line, "unknown component type " + typeName.Trim());
				if (!go.components.Exists(c => c.GetType() == t))
					go.AddComponent(t);
			}
			return go;
		}

		internal static Type FindType(string name)
		{
			for (int attempt = 0; attempt < 2; attempt++)
			{
				if (componentTypes == null || attempt == 1)
					componentTypes = ScanTypes();
				List<Type> found;
				if (componentTypes.TryGetValue(name, out found))
				{
					if (found.Count == 1)
						return found[0];
					Type global = found.Find(t => t.Namespace == null);
					if (global != null)
						return global;
				}
			}
			return null;
		}

		static Dictionary<string, List<Type>> ScanTypes()
		{
			try
			{
				Assembly.Load("Game");
			}
			catch (Exception)
			{
			}
			Dictionary<string, List<Type>> map = new Dictionary<string, List<Type>>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t == null || t.IsAbstract || !typeof(Component).IsAssignableFrom(t))
						continue;
					foreach (string key in new[] { t.Name, t.FullName })
					{
						List<Type> list;
						if (!map.TryGetValue(key, out list))
							map[key] = list = new List<Type>();
						if (!list.Contains(t))
							list.Add(t);
					}
				}
			}
			return map;
		}

		static void Assign(string file, GameObject root, Assignment a)
		{
			object owner = null;
			MemberInfo member = null;
			foreach (Component c in a.target.components)
				if ((member = FindMember(c.GetType(), a.member)) != null)
				{
					owner = c;
					break;
				}
			if (member == null && (member = FindMember(typeof(GameObject), a.member)) != null)
				owner = a.target;
			if (member == null)
				throw Error(file, a.line, "no component of " + a.target.objectName + " has a member " + a.member);
			FieldInfo f = member as FieldInfo;
			PropertyInfo p = member as PropertyInfo;
			object value;
			try
			{
				value = Parse(a.value, f != null ? f.FieldType : p.PropertyType, root);
			}
			catch (FormatException e)
			{
				throw Error(file, a.line, e.Message);
			}
			if (f != null)
				f.SetValue(owner, value);
			else
				p.SetValue(owner, value);
		}

		/// <summary>
		/// Any field, public or private, and any writable property can be set here, while Unity's
		/// serialization fills only public or [SerializeField] fields and never properties.
		/// </summary>
		static MemberInfo FindMember(Type t, string name)
		{
			for (Type k = t; k != null; k = k.BaseType)
			{
				FieldInfo f = k.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsInitOnly)
					return f;
				PropertyInfo p = k.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
					return p;
			}
			return null;
		}

		static int Depth(string s)
		{
			int depth = 0;
			bool quoted = false;
			for (int i = 0; i < s.Length; i++)
			{
				char ch = s[i];
				if (ch == '\\' && quoted)
					i++;
				else if (ch == '"')
					quoted = !quoted;
				else if (!quoted && (ch == '[' || ch == '(' || ch == '{'))
					depth++;
				else if (!quoted && (ch == ']' || ch == ')' || ch == '}'))
					depth--;
			}
			return depth;
		}

		static List<string> SplitTopLevel(string s)
		{
			List<string> parts = new List<string>();
			int start = 0;
			for (int i = 0; i <= s.Length; i++)
			{
				if (i == s.Length || (s[i] == ',' && Depth(s.Substring(start, i - start)) == 0))
				{
					string part = s.Substring(start, i - start).Trim();
					if (part.Length > 0 || i < s.Length)
						parts.Add(part);
					start = i + 1;
				}
			}
			return parts;
		}

		static object Parse(string s, Type type, GameObject root)
		{
			s = s.Trim();
			if (s == "null")
				return null;
			Type under = Nullable.GetUnderlyingType(type) ?? type;
			if (s.StartsWith("\""))
			{
				if (under != typeof(string) && under != typeof(object))
					throw new FormatException("a string does not fit " + type.Name);
				return Unquote(s);
			}
			if (s.StartsWith("@"))
			{
				string path = s.Substring(1).Trim();
				if (path.StartsWith("\""))
					path = Unquote(path);
				bool prefab = under == typeof(GameObject) || typeof(Component).IsAssignableFrom(under);
				Object asset = prefab ? Resources.LoadPrefab(path) : Resources.Load(path, under);
				if (asset == null)
					throw new FormatException("no asset " + path + " for " + type.Name);
				return Fit(asset as GameObject ?? ((Component)asset).gameObject, under, path);
			}
			if (s.StartsWith("&"))
			{
				string name = s.Substring(1).Trim();
				if (name.StartsWith("\""))
					name = Unquote(name);
				GameObject go = FindInTree(root, name, true);
				if (go == null)
					throw new FormatException("no object " + name + " in this prefab");
				return Fit(go, under, name);
			}
			if (s.StartsWith("["))
			{
				if (!s.EndsWith("]"))
					throw new FormatException("unclosed [");
				Type element = under.IsArray ? under.GetElementType()
					: under.IsGenericType && under.GetGenericTypeDefinition() == typeof(List<>) ? under.GetGenericArguments()[0] : null;
				if (element == null)
					throw new FormatException("a list does not fit " + type.Name);
				List<string> items = SplitTopLevel(s.Substring(1, s.Length - 2));
				IList list = under.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(under);
				for (int i = 0; i < items.Count; i++)
				{
					object item = Parse(items[i], element, root);
					if (under.IsArray)
						list[i] = item;
					else
						list.Add(item);
				}
				return list;
			}
			if (s.StartsWith("{"))
			{
				if (!s.EndsWith("}"))
					throw new FormatException("unclosed {");
				object obj = Activator.CreateInstance(under);
				foreach (string part in SplitTopLevel(s.Substring(1, s.Length - 2)))
				{
					int eq = part.IndexOf('=');
					FieldInfo f = eq < 0 ? null : under.GetField(part.Substring(0, eq).Trim(), Members);
					if (f == null)
						throw new FormatException(under.Name + " has no field " + part);
					f.SetValue(obj, Parse(part.Substring(eq + 1), f.FieldType, root));
				}
				return obj;
			}
			if (s.StartsWith("("))
			{
				if (!s.EndsWith(")"))
					throw new FormatException("unclosed (");
				List<string> parts = SplitTopLevel(s.Substring(1, s.Length - 2));
				float[] n = parts.ConvertAll(x => (float)Number(x, typeof(float))).ToArray();
				float Get(int i) { return i < n.Length ? n[i] : 0f; }
				if (under == typeof(Vector3) && (n.Length == 2 || n.Length == 3))
					return new Vector3(Get(0), Get(1), Get(2));
				if (under == typeof(Vector2) && n.Length == 2)
					return new Vector2(n[0], n[1]);
				if (under == typeof(Color) && (n.Length == 3 || n.Length == 4))
					return new Color(n[0], n[1], n[2], n.Length == 4 ? n[3] : 1f);
				if (under == typeof(Rect) && n.Length == 4)
					return new Rect(n[0], n[1], n[2], n[3]);
				if (under == typeof(Quaternion) && n.Length == 3)
					return Quaternion.Euler(n[0], n[1], n[2]);
				throw new FormatException("(" + n.Length + " numbers) does not fit " + type.Name);
			}
			if (under == typeof(bool))
			{
				if (s == "true" || s == "false")
					return s == "true";
				throw new FormatException("expected true or false, not " + s);
			}
			if (under.IsEnum)
			{
				long bits = 0;
				foreach (string part in s.Split('|'))
				{
					string v = part.Trim();
					if (!Enum.IsDefined(under, v))
						throw new FormatException(under.Name + " has no value " + v);
					bits |= Convert.ToInt64(Enum.Parse(under, v));
				}
				return Enum.ToObject(under, bits);
			}
			if (under.IsPrimitive || under == typeof(decimal))
				return Number(s, under);
			throw new FormatException("cannot read " + s + " as " + type.Name);
		}

		static object Number(string s, Type type)
		{
			string n = s.EndsWith("f") || s.EndsWith("F") ? s.Substring(0, s.Length - 1) : s;
			double d;
			if (!double.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				throw new FormatException("not a number: " + s);
			if ((type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)) && d != Math.Floor(d))
				throw new FormatException("not a whole number: " + s);
			return Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
		}

		static string Unquote(string s)
		{
			StringBuilder b = new StringBuilder();
			int i = 1;
			for (; i < s.Length && s[i] != '"'; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char e = s[++i];
					b.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
				}
				else
					b.Append(s[i]);
			}
			if (i != s.Length - 1)
				throw new FormatException("bad string " + s);
			return b.ToString();
		}

		static object Fit(GameObject go, Type type, string what)
		{
			if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object))
				return go;
			Component c = go.GetComponent(type);
			if (c == null)
				throw new FormatException(what + " has no " + type.Name);
			return c;
		}

		static GameObject FindInTree(GameObject go, string name, bool self)
		{
			if (self && go.objectName == name)
				return go;
			foreach (Transform child in go.transform.children)
			{
				GameObject found = FindInTree(child.gameObject, name, true);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>Public Component/GameObject fields (or arrays/lists of them) still empty take the descendants named `field` or `field[i]`.</summary>
		static void AutoFill(GameObject go)
		{
			// Unity never fills references from objects named after a field; there an unassigned
			// reference stays null.
			foreach (Component c in go.components)
			{
				if (c is Transform || c.GetType().Namespace == "UnityEngine")
					continue;
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					Type t = f.FieldType;
					Type element = t.IsArray ? t.GetElementType()
						: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
					if (f.IsInitOnly || !Fillable(element ?? t))
						continue;
					object current = f.GetValue(c);
					if (element == null)
					{
						if (current != null && !current.Equals(null))
							continue;
						GameObject named = FindInTree(go, f.Name, false);
						object value = named == null ? null : named.GetComponent(t) ?? (t == typeof(GameObject) ? (object)named : null);
						if (value != null)
							f.SetValue(c, value);
						continue;
					}
					if (current != null && ((IList)current).Count > 0)
						continue;
					List<object> found = new List<object>();
					for (int i = 0; ; i++)
					{
						GameObject named = FindInTree(go, f.Name + "[" + i + "]", false);
						if (named == null)
							break;
						found.Add(element == typeof(GameObject) ? named : (object)named.GetComponent(element));
					}
					if (found.Count == 0)
						continue;
					IList list = t.IsArray ? (IList)Array.CreateInstance(element, found.Count) : (IList)Activator.CreateInstance(t);
					for (int i = 0; i < found.Count; i++)
						if (t.IsArray)
							list[i] = found[i];
						else
							list.Add(found[i]);
					f.SetValue(c, list);
				}
			}
			foreach (Transform child in go.transform.children)
				AutoFill(child.gameObject);
		}

		static bool Fillable(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}
	}
}
