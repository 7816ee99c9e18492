// Stand-in for Unity's rendering, sound and GUI parts (no renderer or sound device here): they keep
// what the game sets, record what is played, and GUI elements answer HitTest over their boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Copy()
		{
			var copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }

		/// <summary>Plays on a new object at the point, which removes itself after a second (clips
		/// have no length here).</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
		{
			var g = new GameObject("One shot audio");
			g.transform.position = position;
			var source = g.AddComponent<AudioSource>();
			source.volume = volume;
			source.PlayOneShot(clip);
			Engine.Activate(g);
			Object.Destroy(g, 1);
		}

		internal override Component Copy()
		{
			var copy = (AudioSource)base.Copy();
			copy.played = new List<AudioClip>();
			return copy;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				var g = GameObject.FindGameObjectWithTag("MainCamera");
				return g is null ? null : g.GetComponent<Camera>();
			}
		}
	}

	public abstract class GUIElement : Behaviour
	{
		/// <summary>The element's box in screen pixels, y up.</summary>
		public abstract Rect Box { get; }
		public bool HitTest(Vector3 screenPosition) { return Box.Contains(screenPosition); }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
		public Color color = Color.white;

		/// <summary>Centred on pixelOffset, as wide as the longest line and as tall as the lines
		/// (Unity's default font is 16 px when fontSize is 0).</summary>
		public override Rect Box
		{
			get
			{
				float size = fontSize > 0 ? fontSize : 16;
				var lines = (text ?? "").Split('\n');
				int longest = 1;
				foreach (var l in lines) longest = Math.Max(longest, l.Length);
				float w = longest * size * 0.6f, h = lines.Length * size * 1.2f;
				return new Rect(pixelOffset.x - w / 2, pixelOffset.y - h / 2, w, h);
			}
		}
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Color color = Color.grey;
		public override Rect Box { get { return pixelInset; } }
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
	}

	/// <summary>Immediate-mode GUI: what a pass draws is kept for the host to print; a control is
	/// clicked on the frame a touch begins inside it (GUI coordinates: y down from the top).</summary>
	public static class GUI
	{
		public struct Control
		{
			public string kind, text;
			public Rect rect;
			public float value, alpha;
		}

		public static readonly List<Control> Drawn = new List<Control>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		public static Color color = Color.white;
		public static GUISkin skin;

		internal static void Clear() { Drawn.Clear(); groups.Clear(); }

		static Rect Place(Rect r)
		{
			var o = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		static bool Clicked(Rect r, out Vector2 at)
		{
			foreach (var t in Input.touches)
			{
				at = new Vector2(t.position.x, Screen.height - t.position.y);
				if (t.phase == TouchPhase.Began && r.Contains(at)) return true;
			}
			at = new Vector2(0, 0);
			return false;
		}

		static Rect Draw(string kind, Rect position, string text, float value = 0)
		{
			var r = Place(position);
			Drawn.Add(new Control { kind = kind, text = text, rect = r, value = value, alpha = color.a });
			return r;
		}

		public static void BeginGroup(Rect position) { groups.Push(Place(position).Position()); }
		public static void EndGroup() { groups.Pop(); }
		public static void Box(Rect position, string text) { Draw("Box", position, text); }
		public static void Label(Rect position, string text) { Draw("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text); }

		public static bool Button(Rect position, string text)
		{
			Vector2 at;
			return Clicked(Draw("Button", position, text), out at);
		}

		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
		{
			return Scrollbar("HorizontalScrollbar", position, value, size, leftValue, rightValue);
		}

		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
		{
			return Scrollbar("VerticalScrollbar", position, value, size, topValue, bottomValue);
		}

		/// <summary>Returns the value, moved to the clicked point when clicked inside; the thumb keeps
		/// it between the ends less the thumb size.</summary>
		static float Scrollbar(string kind, Rect position, float value, float size, float start, float end)
		{
			Vector2 at;
			var r = Place(position);
			if (Clicked(r, out at))
				value = start + (kind[0] == 'H' ? (at.x - r.x) / r.width : (at.y - r.y) / r.height) * (end - start);
			value = Mathf.Clamp(value, Math.Min(start, end), Math.Max(start, end) - size);
			Draw(kind, position, null, value);
			return value;
		}

		static Vector2 Position(this Rect r) { return new Vector2(r.x, r.y); }
	}
}
