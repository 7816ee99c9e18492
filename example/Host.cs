// The start: plays Unity's part for the game's scripts. It opens MainMenu, runs frames, feeds touches,
// keys, tilt and contacts from typed commands, and reports what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Host
{
	readonly Dictionary<int, Vector2> held = new Dictionary<int, Vector2>();
	readonly HashSet<int> fresh = new HashSet<int>();
	int nextFinger, logShown, urlsShown;

	public const string Help = "commands: tap NAME | hold NAME | release NAME | touch X Y | key K | tilt X | frames N | move NAME X Y Z\n" +
		"  | drive NAME DX DY DZ N | rpm NAME R | enter A B | leave A B | hit A B | load SCENE | controller 1|2 | quit";

	public Host()
	{
		Engine.Reset();
		Screen.width = 800;
		Screen.height = 480;
		Scenes.Register();
		Engine.SceneBuilder = Scenes.Build;
		Load("MainMenu");
	}

	/// <summary>Loads a scene as Application.LoadLevel does, then runs the new scene's first frame.</summary>
	public void Load(string level)
	{
		Application.LoadLevel(level);
		Frame();
		Frame();
	}

	/// <summary>One frame, with the held touches and any one-frame touch and keys.</summary>
	public void Frame(Touch? extra = null, params KeyCode[] keys)
	{
		foreach (var h in held)
			Input.Touches.Add(new Touch { fingerId = h.Key, position = h.Value, phase = fresh.Remove(h.Key) ? TouchPhase.Began : TouchPhase.Stationary });
		if (extra.HasValue) Input.Touches.Add(extra.Value);
		foreach (var k in keys) Input.KeysDown.Add(k);
		Engine.Frame();
	}

	public void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

	/// <summary>Where a touch lands on the named element: a GUI element by object name or text, or an
	/// OnGUI control by its text (converted from GUI coordinates, y down).</summary>
	public Vector2 PointOf(string name)
	{
		var elements = Elements();
		var element = elements.FirstOrDefault(e => e.name == name) ?? elements.FirstOrDefault(e => e.enabled && e is GUIText && ((GUIText)e).text == name);
		if (element != null) return Centre(element.Box);
		var control = GUI.Drawn.Where(c => c.text == name).Select(c => (GUI.Control?)c).FirstOrDefault();
		if (control == null) throw new ArgumentException("nothing named " + name + " on screen");
		var centre = Centre(control.Value.rect);
		return new Vector2(centre.x, Screen.height - centre.y);
	}

	static List<GUIElement> Elements() { return Engine.Live().Select(g => (GUIElement)g.GetComponent(typeof(GUIElement))).Where(e => e).ToList(); }

	static Vector2 Centre(Rect r) { return new Vector2(r.x + r.width / 2, r.y + r.height / 2); }

	public void Touch(Vector2 at)
	{
		int finger = nextFinger++;
		Frame(new Touch { fingerId = finger, position = at, phase = TouchPhase.Began });
		Frame(new Touch { fingerId = finger, position = at, phase = TouchPhase.Ended });
	}

	public void Tap(string name) { Touch(PointOf(name)); }

	public void Hold(string name)
	{
		int finger = nextFinger++;
		held[finger] = PointOf(name);
		fresh.Add(finger);
		Frame();
	}

	public void Release(string name)
	{
		var at = PointOf(name);
		var finger = held.First(h => h.Value.x == at.x && h.Value.y == at.y).Key;
		held.Remove(finger);
		Frame(new Touch { fingerId = finger, position = at, phase = TouchPhase.Ended });
	}

	public static GameObject Find(string name)
	{
		var g = GameObject.Find(name);
		if (g is null) throw new ArgumentException("no object named " + name);
		return g;
	}

	/// <summary>Delivers a contact to both objects in the next frame's physics step, each told of the
	/// other's collider.</summary>
	public void Contact(string message, string a, string b)
	{
		GameObject first = Find(a), second = Find(b);
		Engine.Contacts = () => { Send(first, message, second); Send(second, message, first); };
		Frame();
	}

	static void Send(GameObject to, string message, GameObject other)
	{
		var collider = (Collider)other.GetComponentsInChildren(typeof(Collider)).FirstOrDefault();
		if (collider is null) throw new ArgumentException(other.name + " has no collider");
		Engine.SendToAll(to, message, message == "OnCollisionEnter" ? (object)new Collision { collider = collider } : collider);
	}

	/// <summary>Moves an object by a step each frame, as driving would.</summary>
	public void Drive(string name, Vector3 step, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			var t = Find(name).transform;
			t.position = t.position + step;
			Frame();
		}
	}

	public string Run(string line)
	{
		var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w[0])
			{
				case "tap": Tap(w[1]); break;
				case "hold": Hold(w[1]); break;
				case "release": Release(w[1]); break;
				case "touch": Touch(new Vector2(f(1), f(2))); break;
				case "key": Frame(null, (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
				case "tilt": Input.acceleration = new Vector3(f(1), 0, 0); Frame(); break;
				case "frames": Frames(int.Parse(w[1])); break;
				case "move": Find(w[1]).transform.position = new Vector3(f(2), f(3), f(4)); Frame(); break;
				case "drive": Drive(w[1], new Vector3(f(2), f(3), f(4)), int.Parse(w[5])); break;
				case "rpm": foreach (WheelCollider c in Find(w[1]).GetComponentsInChildren(typeof(WheelCollider))) c.rpm = f(2); Frame(); break;
				case "enter": Contact("OnTriggerEnter", w[1], w[2]); break;
				case "leave": Contact("OnTriggerExit", w[1], w[2]); break;
				case "hit": Contact("OnCollisionEnter", w[1], w[2]); break;
				case "load": Load(w[1]); break;
				case "controller": Scenes.Register(w[1] == "2"); break;
				default: return Help + "\n";
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidOperationException)
		{
			return "? " + e.Message + "\n";
		}
		if (Engine.LoadFrame == Engine.FrameCount) Frame();
		return Report();
	}

	/// <summary>The scene, each enabled GUIText as name: text, the enabled buttons, the particle effects
	/// emitting, what OnGUI drew, then what the game opened, logged or asked for since the last report.</summary>
	public string Report()
	{
		var s = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		var elements = Elements().Where(e => e.enabled).ToList();
		foreach (var t in elements.OfType<GUIText>().Where(t => t.text != ""))
			s.Append("  " + t.name + ": " + t.text.Replace("\n", " | ") + "\n");
		s.Append("  buttons: " + string.Join(" ", elements.OfType<GUITexture>().Select(b => b.name)) + "\n");
		var effects = Engine.Live().Select(g => g.GetComponent<ParticleSystem>()).Where(p => p && p.enableEmission).ToList();
		if (effects.Count > 0) s.Append("  effects: " + string.Join(" ", effects.Select(p => p.transform.root.name + (p.transform.parent is null ? "" : "/" + p.name))) + "\n");
		foreach (var c in GUI.Drawn)
		{
			var at = Centre(c.rect);
			s.Append(string.Format(CultureInfo.InvariantCulture, "  gui {0}: {1} at {2:0},{3:0}{4}\n", c.kind, c.text ?? c.value.ToString("0.00", CultureInfo.InvariantCulture),
				at.x, Screen.height - at.y, c.alpha < 1 ? string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", c.alpha) : ""));
		}
		foreach (var url in Engine.OpenedUrls.Skip(urlsShown)) s.Append("  opened URL: " + url + "\n");
		urlsShown = Engine.OpenedUrls.Count;
		foreach (var group in Engine.Log.Skip(logShown).GroupBy(l => l)) s.Append("  log: " + group.Key + (group.Count() > 1 ? " (x" + group.Count() + ")" : "") + "\n");
		logShown = Engine.Log.Count;
		if (Engine.QuitRequested) s.Append("  quit requested\n");
		return s.ToString();
	}
}
