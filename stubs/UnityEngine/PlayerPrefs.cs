// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Each key holds an int, a float or a string; a getter of another kind gives its default. Every change is written at once.</summary>
	public static partial class PlayerPrefs
	{
		/// <summary>
		/// Unity keeps changes in memory and writes them only on Save or at quit; here the JSON
		/// file is read on first use and rewritten whole on every set.
		/// </summary>
		static Dictionary<string, string[]> values;

		static string File_
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string[]> Values
		{
			get
			{
				if (values == null)
					Reload();
				return values;
			}
		}

		internal static void Reload()
		{
			values = File.Exists(File_)
				? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(File_))
				: new Dictionary<string, string[]>();
		}

		static string Get(string key, string kind)
		{
			string[] v;
			return Values.TryGetValue(key, out v) && v[0] == kind ? v[1] : null;
		}

		static void Set(string key, string kind, string value)
		{
			Values[key] = new[] { kind, value };
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, "string") ?? defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void Save()
		{
			File.WriteAllText(File_, JsonSerializer.Serialize(Values));
		}
	}
}
