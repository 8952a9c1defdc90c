// Stand-in for Unity's engine API (Input, Touch, TouchPhase, KeyCode), not Unity.
// The host side feeds input through the Set* members; one-frame states are cleared by EndFrame.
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
		Escape = 27
	}

	public struct Touch
	{
		private int m_FingerId;
		private Vector2 m_Position;
		private Vector2 m_PositionDelta;
		private TouchPhase m_Phase;

		/// <summary>Host side (stand-in only): a touch as the device would report it.</summary>
		public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			m_FingerId = fingerId;
			m_Position = position;
			m_PositionDelta = deltaPosition;
			m_Phase = phase;
		}

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public Vector2 deltaPosition { get { return m_PositionDelta; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public static class Input
	{
		private static Touch[] s_Touches = new Touch[0];
		private static Vector3 s_MousePosition;
		private static Vector3 s_Acceleration;
		private static readonly HashSet<int> s_MouseDown = new HashSet<int>();
		private static readonly HashSet<int> s_MouseUp = new HashSet<int>();
		private static readonly HashSet<KeyCode> s_KeyUp = new HashSet<KeyCode>();

		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static Vector3 acceleration { get { return s_Acceleration; } }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return s_MouseUp.Contains(button); }
		public static bool GetKeyUp(KeyCode key) { return s_KeyUp.Contains(key); }

		// Host side (stand-in only). Touches and button/key down/up last until the end of the next
		// frame; mouse position and acceleration stay until changed or ResetState.
		public static void SetTouches(params Touch[] touches) { s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }
		public static void SetMousePosition(Vector3 position) { s_MousePosition = position; }
		public static void SetMouseButtonDown(int button) { s_MouseDown.Add(button); }
		public static void SetMouseButtonUp(int button) { s_MouseUp.Add(button); }
		public static void SetKeyUp(KeyCode key) { s_KeyUp.Add(key); }
		public static void SetAcceleration(Vector3 acceleration) { s_Acceleration = acceleration; }

		/// <summary>Host side: clears the one-frame states (touches, mouse down/up, key up).</summary>
		internal static void EndFrame()
		{
			s_Touches = new Touch[0];
			s_MouseDown.Clear();
			s_MouseUp.Clear();
			s_KeyUp.Clear();
		}

		/// <summary>Host side: clears every input state.</summary>
		internal static void ResetState()
		{
			EndFrame();
			s_MousePosition = new Vector3();
			s_Acceleration = new Vector3();
		}
	}
}
