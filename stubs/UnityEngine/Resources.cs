// Stand-in for the Unity engine (UnityEngine): Resources.Load from the Resources folder beside the game (prefab files, text assets, placeholders for missing art).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".xml", ".txt", ".json" };

		internal static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// `path.prefab` gives the one template GameObject of that path (or its component of a Component type);
		/// `path.xml/.txt/.json` a TextAsset; another Object type a blank placeholder named after the path.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			bool any = type == typeof(Object);
			if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject template = LoadPrefab(path);
				if (template != null || !any)
					return template == null || type == typeof(GameObject) || any ? template : template.GetComponent(type);
			}
			if (any || type == typeof(TextAsset))
			{
				Object text = Cached(path, ".text", () =>
				{
					foreach (string ext in textExtensions)
						if (File.Exists(Path.Combine(Folder, path + ext)))
							return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(Path.Combine(Folder, path + ext)));
					return null;
				});
				if (text != null || !any)
					return text;
			}
			if (any)
				return null;
			// Where Unity returns null for an asset that is not there, this stub makes and caches
			// a placeholder of the requested type, such as an 8x8 texture or a blank material.
			return Cached(path, ":" + type.FullName, () => Placeholder(path, type));
		}

		static Object Cached(string path, string kind, Func<Object> make)
		{
			Object o;
			if (!assets.TryGetValue(path + kind, out o))
			{
				o = make();
				if (o != null)
					assets[path + kind] = o;
			}
			return o;
		}

		internal static GameObject LoadPrefab(string path)
		{
			return (GameObject)Cached(path, ".prefab", () =>
			{
				string file = Path.Combine(Folder, path + ".prefab");
				if (!File.Exists(file))
					return null;
				Engine.assetDepth++;
				try
				{
					GameObject go = PrefabLoader.Build(file, 0);
					go.objectName = Path.GetFileName(path);
					return go;
				}
				finally
				{
					Engine.assetDepth--;
				}
			});
		}

		static Object Placeholder(string path, Type type)
		{
			Object o;
			if (typeof(Texture).IsAssignableFrom(type))
			{
				Texture2D t = new Texture2D(8, 8);
				foreach (string ext in new[] { ".png", ".jpg" })
					if (File.Exists(Path.Combine(Folder, path + ext)))
						t.LoadImage(File.ReadAllBytes(Path.Combine(Folder, path + ext)));
				o = t;
			}
			else if (type == typeof(Material))
				o = new Material(Shader.Find("Diffuse"));
			else
				o = (Object)Activator.CreateInstance(type, true);
			o.objectName = Path.GetFileName(path);
			return o;
		}

		/// <summary>
		/// Nothing is unloaded and the cache keeps every asset until Clear, where Unity frees
		/// assets that are no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		internal static void Clear()
		{
			foreach (Object o in assets.Values)
			{
				GameObject go = o as GameObject;
				if (go != null)
					Engine.DestroyNow(go);
			}
			assets.Clear();
		}
	}
}
