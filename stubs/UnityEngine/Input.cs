// Stand-in for Unity's Input: the keys the scripts read, pressed and released by the host.
// Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Values here count from zero, unlike Unity's KeyCode, where Return and the letters carry
	/// other numbers.
	/// </summary>
	public enum KeyCode { None, Return, Escape, UpArrow, DownArrow, K, R, S, T, W }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void Press(KeyCode key)
		{
			if (held.Add(key))
				down.Add(key);
		}

		internal static void Release(KeyCode key)
		{
			if (held.Remove(key))
				up.Add(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
		}
	}
}
