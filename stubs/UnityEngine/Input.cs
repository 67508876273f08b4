// A plain stand-in for the Unity engine: time, screen, input and the immediate-mode GUI.
// Nothing is drawn: each GUI call of the frame is recorded with its rect, texture or text, and turn.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time { public static float deltaTime, smoothDeltaTime, timeScale = 1; }
	public static class Screen { public static int width = 800, height = 480; }
	public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, Q, A, W, Space, LeftShift }
	public struct Touch { public Vector2 position, deltaPosition; }

	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Touch[] touches = new Touch[0];
		internal static HashSet<KeyCode> Held = new HashSet<KeyCode>(), Before = new HashSet<KeyCode>();

		// The host presses these keys anew and holds them until its next call.
		public static void Press(params KeyCode[] keys)
		{
			Held = new HashSet<KeyCode>(keys);
			Before.Clear();
		}

		public static bool GetKey(KeyCode key) => Held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Held.Contains(key) && !Before.Contains(key);
		public static float GetAxis(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
	}

	public enum TextAnchor { MiddleCenter }
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle { public TextAnchor alignment; public int fontSize; public GUIStyleState normal = new GUIStyleState(); }

	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static List<string> Drawn = new List<string>();
		public static void DrawTexture(Rect position, Texture image) => Drawn.Add(position + " " + image?.name + " turned " + matrix.turn);
		public static void Label(Rect position, string text, GUIStyle style) => Drawn.Add(position + " \"" + text + "\" turned " + matrix.turn);
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) => Button(position, image, style);

		// True when a touch of this frame lies in the rect; a touch's y is measured from the bottom.
		public static bool Button(Rect position, Texture image, GUIStyle style = null)
		{
			DrawTexture(position, image);
			foreach (Touch t in Input.touches)
				if (t.position.x >= position.x && t.position.x <= position.x + position.width
					&& Screen.height - t.position.y >= position.y && Screen.height - t.position.y <= position.y + position.height) return true;
			return false;
		}
	}

	public static class GUIUtility { public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix.turn += angle; }
}
