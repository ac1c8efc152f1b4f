// Stand-in for the Unity engine (UnityEngine): Input (mouse, touches and keys driven by the host) and Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public partial struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public int tapCount;
		public TouchPhase phase;
	}

	public static partial class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}

	/// <summary>A tap (EngineHost.Tap) goes down in the next frame and up in the one after; a key press (EngineHost.PressKey) likewise.</summary>
	public static partial class Input
	{
		static readonly Queue<Vector2> taps = new Queue<Vector2>();
		static readonly Queue<KeyCode> keys = new Queue<KeyCode>();
		static readonly Queue<Vector2> drags = new Queue<Vector2>();
		static int tapStage, keyStage;
		static KeyCode key;
		static Vector2 pointer;

		public static Vector3 mousePosition { get { return pointer; } }
		public static int touchCount { get { return tapStage == 0 ? 0 : 1; } }

		public static Touch[] touches
		{
			get
			{
				if (tapStage == 0)
					return new Touch[0];
				return new[] { new Touch { position = pointer, tapCount = 1, phase = tapStage == 1 ? TouchPhase.Began : TouchPhase.Ended } };
			}
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && tapStage == 1; }
		public static bool GetMouseButton(int button) { return button == 0 && tapStage == 1; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && tapStage == 2; }
		public static bool GetKeyDown(KeyCode k) { return keyStage == 1 && key == k; }
		public static bool GetKey(KeyCode k) { return keyStage == 1 && key == k; }
		public static bool GetKeyUp(KeyCode k) { return keyStage == 2 && key == k; }

		internal static void Tap(Vector2 position)
		{
			taps.Enqueue(position);
		}

		internal static void Drag(Vector2 from, Vector2 to, int frames)
		{
			for (int i = 0; i <= frames; i++)
				drags.Enqueue(from + (to - from) * ((float)i / frames));
		}

		internal static void PressKey(KeyCode k)
		{
			keys.Enqueue(k);
		}

		internal static void BeginFrame()
		{
			if (drags.Count > 0)
			{
				pointer = drags.Dequeue();
				tapStage = drags.Count > 0 ? 1 : 2;
			}
			else if (tapStage == 1)
				tapStage = 2;
			else if (taps.Count > 0)
			{
				pointer = taps.Dequeue();
				tapStage = 1;
			}
			else
				tapStage = 0;
			if (keyStage == 1)
				keyStage = 2;
			else if (keys.Count > 0)
			{
				key = keys.Dequeue();
				keyStage = 1;
			}
			else
				keyStage = 0;
		}

		internal static void Reset()
		{
			taps.Clear();
			drags.Clear();
			keys.Clear();
			tapStage = keyStage = 0;
			key = KeyCode.None;
			pointer = Vector2.zero;
		}
	}
}
