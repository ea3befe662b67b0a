// Stand-in for the Unity engine's immediate-mode GUI: draws nothing, tells the engine what was drawn.
namespace UnityEngine
{
	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle window = new GUIStyle();
	}

	/// <summary>
	/// A button is true in the frame the example presses its label.
	/// </summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin { get; } = new GUISkin();

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Engine.draw("window \"" + text + "\"");
			func(id);
			return clientRect;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Engine.draw("label \"" + text + "\""); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.draw("button [" + text + "]");
			return Engine.press(text);
		}
	}
}
