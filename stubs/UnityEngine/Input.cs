// Stand-in for the Unity engine (UnityEngine): Input (mouse, touches and keys driven by the host) and Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public partial struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static partial class Screen
	{
		/// <summary>
		/// The host can set these, and they start at 1024 by 768; in Unity, Screen.width and height
		/// are read-only.
		/// </summary>
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}

	/// <summary>A tap (EngineHost.Tap) goes down in the next frame and up in the one after; a drag (EngineHost.Drag) moves between the two;
	/// a key press (EngineHost.PressKey) likewise.</summary>
	public static partial class Input
	{
		static readonly Queue<Vector2[]> taps = new Queue<Vector2[]>();
		static readonly Queue<KeyCode> keys = new Queue<KeyCode>();
		static int tapStage, keyStage;
		static KeyCode key;
		static Vector2 pointer, drag;

		public static Vector3 mousePosition { get { return pointer; } }
		/// <summary>
		/// A tap from the host counts both as mouse button 0 and as one touch, while Unity on a
		/// desktop reports no touches for mouse clicks.
		/// </summary>
		public static int touchCount { get { return tapStage == 0 ? 0 : 1; } }

		public static Touch[] touches
		{
			get
			{
				if (tapStage == 0)
					return new Touch[0];
				return new[] { new Touch { position = pointer, deltaPosition = tapStage == 3 ? drag : Vector2.zero,
					phase = tapStage == 1 ? TouchPhase.Began : tapStage == 3 ? TouchPhase.Moved : TouchPhase.Ended } };
			}
		}

		/// <summary>
		/// Mouse buttons other than 0 are never down in this stub.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && tapStage == 1; }
		public static bool GetMouseButton(int button) { return button == 0 && (tapStage == 1 || tapStage == 3); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && tapStage == 2; }
		public static bool GetKey(KeyCode k) { return keyStage == 1 && key == k; }

		internal static void Tap(Vector2 position)
		{
			taps.Enqueue(new[] { position, Vector2.zero });
		}

		internal static void Drag(Vector2 position, Vector2 delta)
		{
			taps.Enqueue(new[] { position, delta });
		}

		internal static void PressKey(KeyCode k)
		{
			keys.Enqueue(k);
		}

		internal static void BeginFrame()
		{
			if (tapStage == 1 && drag != Vector2.zero)
			{
				pointer += drag;
				tapStage = 3;
			}
			else if (tapStage == 1 || tapStage == 3)
				tapStage = 2;
			else if (taps.Count > 0)
			{
				Vector2[] tap = taps.Dequeue();
				pointer = tap[0];
				drag = tap[1];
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
			keys.Clear();
			tapStage = keyStage = 0;
			key = KeyCode.None;
			pointer = drag = Vector2.zero;
		}
	}
}
