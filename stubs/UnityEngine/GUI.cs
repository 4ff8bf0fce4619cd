// Stand-in for the Unity engine's immediate GUI, touch input and screen (the engine is not rebuilt),
// with only the members that the game's scripts call. Nothing is rendered: each frame keeps what it
// drew, in order, in Engine.drawn, and one finger stands for the player's.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64;
		public int height = 64;
	}

	public class GUIStyle
	{
		public string name;
		public TextAnchor alignment;
	}

	public enum TextAnchor { UpperLeft, UpperRight }

	public enum EventType { Repaint }

	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	// Screen pixels, y up from the bottom.
	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.touches; } }

		public static int touchCount { get { return Engine.touches.Length; } }

		public static Touch GetTouch(int index) { return Engine.touches[index]; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class GUI
	{
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.drawn.Add("texture " + image.name + " " + position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add("label " + text);
		}

		// True in the frame of a tap on it, for the first button under the tap.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add("button " + style.name);
			if (Engine.tap == null || !under(position, Engine.tap.Value)) return false;
			Engine.tap = null;
			return true;
		}

		// True while the finger is down on it.
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add("button " + style.name);
			return Engine.touches.Length > 0 && Engine.touches[0].phase != TouchPhase.Ended && under(position, Engine.touches[0].position);
		}

		// Returns what was typed in this frame, else the text it was given.
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			if (Engine.typed != null) text = Engine.typed;
			Engine.typed = null;
			Engine.drawn.Add("field " + text);
			return text;
		}

		static bool under(Rect position, Vector2 finger)
		{
			return position.Contains(matrix.unmap(new Vector2(finger.x, Screen.height - finger.y)));
		}
	}
}
