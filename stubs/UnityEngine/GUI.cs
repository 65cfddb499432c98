// Stand-in for the Unity engine's immediate-mode GUI (Unity is not available here). Nothing is
// rendered: each frame's draw calls are kept so the host can print them, a button returns true in
// the frame when the host's click lies inside it (the first such button in draw order), and a text
// field returns its text plus what the host typed.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum ScaleMode { StretchToFill }

	public sealed class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public sealed class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}

	public sealed class GUISkin
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
	}

	/// <summary>One thing drawn in a frame, with its rectangle on the screen (origin top left).</summary>
	public sealed class DrawCall
	{
		public string kind;
		public Rect rect;
		public string text;
		public float alpha;
		public override string ToString() => kind + " " + rect + (text == null ? "" : " \"" + text + "\"") + (alpha < 1f ? " alpha " + alpha.ToString("0.##") : "");
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;

		struct Area { public Vector2 origin; public Rect clip; }
		static readonly Stack<Area> areas = new Stack<Area>();
		static Vector2? click;
		static string typed;
		/// <summary>What the last frame drew, in order.</summary>
		public static readonly List<DrawCall> drawn = new List<DrawCall>();

		internal static void BeginFrame(FrameInput input)
		{
			drawn.Clear();
			click = input.guiClick;
			typed = input.typed;
		}

		internal static void BeginCall()
		{
			areas.Clear();
			areas.Push(new Area { origin = Vector2.zero, clip = new Rect(0, 0, Screen.width, Screen.height) });
			color = Color.white;
		}

		static Area Top => areas.Count > 0 ? areas.Peek() : new Area { clip = new Rect(0, 0, Screen.width, Screen.height) };

		static Rect Intersect(Rect a, Rect b)
		{
			float x = Math.Max(a.x, b.x), y = Math.Max(a.y, b.y);
			float w = Math.Min(a.x + a.width, b.x + b.width) - x, h = Math.Min(a.y + a.height, b.y + b.height) - y;
			return new Rect(x, y, Math.Max(0, w), Math.Max(0, h));
		}

		/// <summary>Records a draw and returns the part of it that shows.</summary>
		static Rect Record(string kind, Rect r, string text)
		{
			Area a = Top;
			var abs = new Rect(r.x + a.origin.x, r.y + a.origin.y, r.width, r.height);
			Rect visible = Intersect(abs, a.clip);
			if (visible.width > 0 && visible.height > 0)
				drawn.Add(new DrawCall { kind = kind, rect = abs, text = text, alpha = color.a });
			return visible;
		}

		public static void DrawTexture(Rect position, Texture image) => Record("texture", position, image == null ? "null" : image.name);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
		public static void Label(Rect position, string text) => Record("label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Record("label", position, text);
		public static void Box(Rect position, string text) => Record("box", position, text);

		public static bool Button(Rect position, string text)
		{
			Rect visible = Record("button", position, text);
			if (click.HasValue && visible.Contains(click.Value))
			{
				click = null;
				return true;
			}
			return false;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed != null) { text += typed; typed = null; }
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			Record("textfield", position, text);
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			Area a = Top;
			var abs = new Rect(position.x + a.origin.x, position.y + a.origin.y, position.width, position.height);
			areas.Push(new Area { origin = new Vector2(abs.x, abs.y), clip = Intersect(abs, a.clip) });
		}

		public static void EndGroup() { if (areas.Count > 1) areas.Pop(); }

		/// <summary>Contents are offset by the scroll position and clipped to the viewport.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Area a = Top;
			var abs = new Rect(position.x + a.origin.x, position.y + a.origin.y, position.width, position.height);
			areas.Push(new Area { origin = new Vector2(abs.x - scrollPosition.x, abs.y - scrollPosition.y), clip = Intersect(abs, a.clip) });
			return scrollPosition;
		}

		public static void EndScrollView() => EndGroup();
	}
}
