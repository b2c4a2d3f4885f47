// Stand-in for the engine's immediate-mode GUI: each Box, Label and Button is written to the frame's
// screen as a text line (a Texture shows its name); layout calls only hold values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class GUISkin : Object { }
	public class GUIStyle { }

	static class Gui
	{
		static readonly List<(string text, string control)> lines = new List<(string, string)>();
		static bool drawing;
		internal static string nextName, focused = "";

		internal static void Reset() { lines.Clear(); drawing = false; nextName = null; focused = ""; }
		internal static void BeginFrame() { lines.Clear(); drawing = true; }

		// The focused named control is marked with "> ".
		internal static string EndFrame()
		{
			drawing = false;
			return string.Join("\n", lines.Select(l => (l.control != null && l.control == focused ? "> " : "") + l.text));
		}

		internal static bool Draw(string text, bool button)
		{
			var name = nextName;
			nextName = null;
			if (!drawing) return false;
			if (text != "") lines.Add((text, name));
			return button && Engine.clicked == text;
		}

		internal static string Text(Texture image) => image ? image.name : "";
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;

		public static void Label(Rect position, string text) => Gui.Draw(text, false);
		public static void Label(Rect position, Texture image) => Gui.Draw(Gui.Text(image), false);
		public static void Box(Rect position, string text) => Gui.Draw(text, false);
		public static void Box(Rect position, Texture image, GUIStyle style) => Gui.Draw(Gui.Text(image), false);
		public static bool Button(Rect position, string text) => Gui.Draw(text, true);
		public static void SetNextControlName(string name) => Gui.nextName = name;
		public static void FocusControl(string name) => Gui.focused = name;
		public static string GetNameOfFocusedControl() => Gui.focused;
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Label(string text) => Gui.Draw(text, false);
		public static bool Button(string text) => Gui.Draw(text, true);
		public static bool Button(Texture image) => Gui.Draw(Gui.Text(image), true);
	}
}
