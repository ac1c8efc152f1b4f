// Stand-in for the Unity engine (UnityEngine): Application (scene loads, platform, folders, URLs), Time, Debug, SystemInfo, Social and the Android bridge types.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public static partial class Application
	{
		static string dataPath;

		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>The folder given to EngineHost.Reset; before that GAME_DATA_DIR, else a folder under the temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					SetDataPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "game-data"));
				return dataPath;
			}
		}

		internal static void SetDataPath(string path)
		{
			Directory.CreateDirectory(path);
			dataPath = path;
		}

		/// <summary>Loads at the end of the current frame, or at once when called outside a frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			if (EngineHost.QuitRequested)
				return;
			EngineHost.QuitRequested = true;
			Engine.SendToAll(m => m.OnApplicationQuit);
		}
	}

	public static partial class Time
	{
		internal static double timeExact;
		internal static double realtime;

		public static float time { get { return (float)timeExact; } }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			timeExact += deltaTime;
			realtime += step;
		}

		internal static void Reset()
		{
			timeExact = 0;
			realtime = 0;
			deltaTime = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public static partial class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}

	public static partial class SystemInfo
	{
		/// <summary>An id made once per persistent folder and kept there.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device-id");
				if (!File.Exists(file))
					File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}
	}

	public static partial class Social
	{
		static readonly LocalUser user = new LocalUser();

		public static LocalUser localUser { get { return user; } }

		public static void ShowAchievementsUI()
		{
		}

		public sealed class LocalUser
		{
			public bool authenticated { get { return false; } }

			/// <summary>No game service is signed in to here: the callback hears failure.</summary>
			public void Authenticate(Action<bool> callback)
			{
				if (callback != null)
					callback(false);
			}
		}
	}

	public enum TouchScreenKeyboardType
	{
	}

	public partial class AsyncOperation : YieldInstruction
	{
	}

	/// <summary>The Android Java bridge; the stand-in never runs as Android, so no Java class exists.</summary>
	public partial class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw new NotSupportedException("No Java runtime: " + className);
		}

		public void Call(string methodName, params object[] args)
		{
			throw new NotSupportedException("No Java runtime");
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			throw new NotSupportedException("No Java runtime");
		}

		public ReturnType GetStatic<ReturnType>(string fieldName)
		{
			throw new NotSupportedException("No Java runtime");
		}

		public void Dispose()
		{
		}
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
