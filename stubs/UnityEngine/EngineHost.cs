// Stand-in for the Unity engine (UnityEngine): the host side of the engine, which tests and the example use to run frames, load scenes and tap the screen.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Seconds of stand-in time per frame.</summary>
		public static float FrameStep = 0.05f;

		/// <summary>Builds the root objects of a scene; called by Application.LoadLevel after the old scene is gone.</summary>
		public static Action<string> SceneBuilder;

		/// <summary>Every URL given to Application.OpenURL.</summary>
		public static List<string> OpenedUrls = new List<string>();

		/// <summary>Set by Application.Quit (after OnApplicationQuit ran).</summary>
		public static bool QuitRequested;

		/// <summary>A fresh world: no objects (persistent ones too), no cached prefabs, time 0, no scene, the given data folder.</summary>
		public static void Reset(string persistentDataPath)
		{
			Engine.Reset();
			Resources.Clear();
			Time.Reset();
			Input.Reset();
			SceneBuilder = null;
			OpenedUrls.Clear();
			QuitRequested = false;
			Application.SetDataPath(persistentDataPath);
			PlayerPrefs.Reload();
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				Step();
		}

		public static void RunSeconds(float s)
		{
			RunFrames((int)Math.Ceiling(s / FrameStep - 1e-4));
		}

		/// <summary>Runs frames until the condition holds or maxSeconds of stand-in time (unscaled) passed; true if it holds.</summary>
		public static bool RunUntil(Func<bool> cond, float maxSeconds)
		{
			double end = Time.realtime + maxSeconds;
			while (!cond())
			{
				if (Time.realtime + 1e-6 >= end)
					return false;
				Step();
			}
			return true;
		}

		/// <summary>A request on this machine answers within a frame: the frame waits (up to 10 s) for the pending ones.</summary>
		static void Step()
		{
			for (int waited = 0; WWW.AnyPending && waited < 10000; waited += 2)
				Thread.Sleep(2);
			Engine.Frame();
		}

		/// <summary>The mouse/touch goes down at that point in the next frame and up in the one after.</summary>
		public static void Tap(Vector2 screenPos)
		{
			Input.Tap(screenPos);
		}

		/// <summary>The touch goes down at that point in the next frame, moves by delta in the one after and goes up in the third.</summary>
		public static void Drag(Vector2 screenPos, Vector2 delta)
		{
			Input.Drag(screenPos, delta);
		}

		/// <summary>The key is down (GetKey) in the next frame and up in the one after.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.PressKey(key);
		}

		/// <summary>Sends OnApplicationPause(paused) to the scripts, as when the app goes to or comes back from the background.</summary>
		public static void Pause(bool paused)
		{
			Engine.SendToAll(m => m.OnApplicationPause, paused);
		}
	}
}
