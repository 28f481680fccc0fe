// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI without drawing. Each call is
// recorded with its rect on the 960x640 screen; a click from the host goes to the first button
// whose rect holds it. Rotations are left out of rects and hit tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIRecord
	{
		public string kind;
		public string name;
		public Rect rect;

		public override string ToString()
		{
			return kind + " " + name + " " + rect;
		}
	}

	public class GUISkin : Object
	{
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();

		public static implicit operator GUIStyle(string name)
		{
			GUIStyle style = new GUIStyle();
			style.name = name;
			return style;
		}

		internal string Label()
		{
			if (name == "" && normal.background != null)
			{
				return normal.background.name;
			}
			return name;
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public sealed class GUILayoutOption
	{
		internal float width = -1f;
		internal float height = -1f;
	}

	public static class GUI
	{
		internal static List<GUIRecord> records = new List<GUIRecord>();
		internal static bool clickPending;
		internal static Vector2 click;
		internal static float scaleX = 1f;
		internal static float scaleY = 1f;
		internal static float moveX;
		internal static float moveY;

		public static GUISkin skin;

		internal static void ResetMatrix()
		{
			scaleX = 1f;
			scaleY = 1f;
			moveX = 0f;
			moveY = 0f;
			GUILayout.groups.Clear();
		}

		internal static Rect ToScreen(Rect r)
		{
			if (GUILayout.groups.Count > 0)
			{
				GUILayout.Group g = GUILayout.groups[GUILayout.groups.Count - 1];
				r.x += g.x;
				r.y += g.y - g.scroll;
			}
			return new Rect(r.x * scaleX + moveX, r.y * scaleY + moveY, r.width * scaleX, r.height * scaleY);
		}

		internal static Rect Record(string kind, string name, Rect position)
		{
			GUIRecord rec = new GUIRecord();
			rec.kind = kind;
			rec.name = name;
			rec.rect = ToScreen(position);
			records.Add(rec);
			return rec.rect;
		}

		internal static bool Hit(Rect screenRect)
		{
			if (clickPending && screenRect.Contains(click))
			{
				clickPending = false;
				return true;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", image == null ? "(none)" : image.name, position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Hit(Record("button", style.Label() + text, position));
		}

		public static bool Button(Rect position, string text)
		{
			return Hit(Record("button", text, position));
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("box", style.Label() + text, position);
		}
	}

	public static class GUILayout
	{
		internal class Group
		{
			public float x;
			public float y;
			public float width;
			public float cursor;
			public float scroll;
		}

		internal static List<Group> groups = new List<Group>();
		const float DefaultHeight = 20f;

		public static GUILayoutOption Width(float width)
		{
			GUILayoutOption o = new GUILayoutOption();
			o.width = width;
			return o;
		}

		public static GUILayoutOption Height(float height)
		{
			GUILayoutOption o = new GUILayoutOption();
			o.height = height;
			return o;
		}

		static Rect Next(GUILayoutOption[] options)
		{
			Group g = groups[groups.Count - 1];
			float w = g.width;
			float h = DefaultHeight;
			for (int i = 0; i < options.Length; i++)
			{
				if (options[i].width >= 0)
				{
					w = options[i].width;
				}
				if (options[i].height >= 0)
				{
					h = options[i].height;
				}
			}
			Rect r = new Rect(0, g.cursor, w, h);
			g.cursor += h;
			return r;
		}

		public static void BeginArea(Rect area)
		{
			Group g = new Group();
			g.x = area.x;
			g.y = area.y;
			if (groups.Count > 0)
			{
				Group parent = groups[groups.Count - 1];
				g.x += parent.x;
				g.y += parent.y - parent.scroll;
			}
			g.width = area.width;
			groups.Add(g);
		}

		public static void EndArea()
		{
			groups.RemoveAt(groups.Count - 1);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("label", text, Next(options));
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Hit(GUI.Record("button", style.Label() + " " + text, Next(options)));
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Rect view = Next(options);
			Group parent = groups[groups.Count - 1];
			Group g = new Group();
			g.x = parent.x;
			g.y = parent.y - parent.scroll + view.y;
			g.width = view.width;
			g.scroll = scrollPosition.y;
			groups.Add(g);
			// The scroll position is returned unchanged, while Unity returns it as changed by the
			// user's scrolling.
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			groups.RemoveAt(groups.Count - 1);
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			GUI.scaleX *= scale.x;
			GUI.scaleY *= scale.y;
			GUI.moveX = pivot.x + scale.x * (GUI.moveX - pivot.x);
			GUI.moveY = pivot.y + scale.y * (GUI.moveY - pivot.y);
		}

		/// <summary>
		/// The body is empty, so GUI rotation is ignored here. Unity rotates the GUI matrix around
		/// the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
		}
	}
}
