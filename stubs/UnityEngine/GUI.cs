// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; each call is recorded in
// EngineHost.guiCalls, and no button is ever pressed.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public Texture image;

		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public class GUIStyle
	{
		/// <summary>The size of a text at 8 by 20 pixels a character, or of an image.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			if (content.image != null)
				return new Vector2(content.image.width, content.image.height);
			return new Vector2((content.text ?? string.Empty).Length * 8, 20);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("DrawTexture", (image == null ? "" : image.name) + " " + position.width);
		}

		public static void Label(Rect position, string text)
		{
			Record("Label", text);
		}

		internal static void Record(string call, string text)
		{
			EngineHost.guiCalls.Add(call + "(" + text + ")");
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { GUI.Record("Button", text); return false; }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("Label", text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("Label", text); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("Box", text); }
		/// <summary>
		/// The text comes back unchanged and maxLength is ignored. Unity returns what the user
		/// typed, cut to maxLength.
		/// </summary>
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { GUI.Record("TextField", text); return text; }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		/// <summary>
		/// The position passed in comes back unchanged. Unity returns the position after any
		/// scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
