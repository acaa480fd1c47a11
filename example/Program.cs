// The example host: does the engine's host part. It builds a scene (Scenes.cs), then reads
// commands from standard input, one a line, running frames in between; at the end of input it
// quits the game (OnApplicationQuit, PlayerPrefs written).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Pointer position handed to Input on every frame. It persists between commands, so a key or
	/// wait after a tap still reports the last tapped point.
	/// </summary>
	static Vector3 mouse;

	static void Main(string[] args)
	{
		// Registered before the first build so that scenes the game loads later through the engine
		// are built by the same switch.
		Engine.SceneLoader = Scenes.Build;
		// The first argument names the starting scene; without one the title scene is built. An
		// unknown name throws before any input is read.
		Scenes.Build(args.Length > 0 ? args[0] : "Title");
		// One frame runs before the first command, so the scene's Awake, Start and first Update
		// have run when commands arrive.
		Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so repeated spaces are harmless; blank lines and lines
			// starting with # are skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				// Reflection calls wrap a script's exception in another, so the inner message is
				// printed when there is one; the loop goes on with the next line.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
		Engine.Quit();
	}

	static void Frame(bool held = false, string key = null)
	{
		// Input is fed before the tick, so scripts see this frame's button state, pointer and
		// optional key during their Update.
		Input.Feed(held, mouse, key);
		Engine.Tick();
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "wait":
				// Runs round(seconds / deltaTime) frames: at 1/60 s, "wait 0.5" runs 30 frames,
				// and anything under half a frame (0.008 s gives 0.48) runs none.
				for (int i = (int)Math.Round(Number(w[1]) / Time.deltaTime); i > 0; i--)
					Frame();
				break;
			case "call":
				// The object must be active; one frame then runs so the call's effects show.
				Call(Find(w[1]), w[2], w.Skip(3).ToArray());
				Frame();
				break;
			case "set":
				// Unlike call, the object is looked up among all scene objects, inactive ones too,
				// so "set X active true" can show a hidden one. The rest of the line, spaces kept,
				// is the value; First throws if no object has the name.
				Set(Engine.Objects.First(o => o.name == w[1]), w[2], string.Join(" ", w.Skip(3)));
				Frame();
				break;
			case "key":
				// One frame with the key and the button not held.
				Frame(false, w[1]);
				break;
			case "tap":
				// The button is held for one frame at the new point, then a frame runs with it up.
				mouse = new Vector3(Number(w[1]), Number(w[2]), 0);
				Frame(true);
				Frame();
				break;
			case "swipe":
				Vector3 from = new Vector3(Number(w[1]), Number(w[2]), 0), to = new Vector3(Number(w[3]), Number(w[4]), 0);
				// Duration defaults to 0.1 s, which at 1/60 s is 0.1 × 60 = 6 frames; at least one
				// frame is used even for a zero duration.
				int frames = Math.Max(1, (int)Math.Round((w.Length > 5 ? Number(w[5]) : 0.1f) / Time.deltaTime));
				// frames + 1 held frames step from start to end inclusive: with 6 frames the
				// pointer moves a sixth of the way each frame, then one more frame runs with the
				// button up.
				for (int i = 0; i <= frames; i++)
				{
					mouse = from + (to - from) * ((float)i / frames);
					Frame(true);
				}
				Frame();
				break;
			case "enter":
				// Delivers a trigger contact by hand. Both objects must be active; if the second
				// has no Collider, null is passed and SendMessage then looks for an OnTriggerEnter
				// taking no argument.
				Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>());
				Frame();
				break;
			case "net":
				// Any word other than on makes the network unreachable; no frame runs.
				Application.internetReachability = w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				break;
			case "show":
				// With a name, prints the tree of every scene object so named; without one, every
				// root object.
				foreach (GameObject o in Engine.Objects.Where(o => w.Length > 1 ? o.name == w[1] : o.transform.parent == null).ToList())
					Show(o.transform, "");
				break;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
		}
	}

	static float Number(string text)
	{
		// Invariant culture, so a decimal point parses the same on any locale; bad text throws and
		// becomes an error line.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		// GameObject.Find skips inactive objects, so a hidden one must be shown with "set NAME
		// active true" first.
		GameObject o = GameObject.Find(name);
		if (o == null)
			throw new ArgumentException("no active object " + name);
		return o;
	}

	static object Convert(string text, Type type)
	{
		// Enums parse by name, anything else through ChangeType in the invariant culture, so a
		// float parameter takes "0.5" and a bool takes "true".
		return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>What a button does: a public method of a behaviour on the object.</summary>
	static void Call(GameObject o, string name, string[] args)
	{
		// Behaviours are tried in component order; the first with a public method of that name and
		// argument count wins, and overloads with the same count are not told apart.
		foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m == null)
				continue;
			// Each word is converted to its parameter's type; a static method is invoked with no
			// target.
			object result = m.Invoke(m.IsStatic ? null : b, m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
			// A returned IEnumerator is started as a coroutine on that behaviour; any other
			// non-void result is printed.
			if (result is IEnumerator routine)
				b.StartCoroutine(routine);
			else if (m.ReturnType != typeof(void))
				Console.WriteLine(result);
			return;
		}
		Console.WriteLine("no method " + name + " on " + o.name);
	}

	/// <summary>Typing into an InputField, moving a Slider, an inspector value; "active" shows or hides the object.</summary>
	static void Set(GameObject o, string member, string value)
	{
		// Handled before the component search, so a component member named active can never be set
		// this way.
		if (member == "active")
		{
			o.SetActive(bool.Parse(value));
			return;
		}
		foreach (Component c in o.GetComponents<Component>())
		{
			// A public field wins over a property of the same name; the first component in order
			// with a field or writable property takes the value and the search stops.
			FieldInfo f = c.GetType().GetField(member);
			PropertyInfo p = c.GetType().GetProperty(member);
			if (f != null)
				f.SetValue(c, Convert(value, f.FieldType));
			else if (p != null && p.CanWrite)
				p.SetValue(c, Convert(value, p.PropertyType));
			else
				continue;
			return;
		}
		Console.WriteLine("no member " + member + " on " + o.name);
	}

	/// <summary>The only screen: a line an object, with what its components show.</summary>
	static void Show(Transform t, string indent)
	{
		// "[off]" marks only an object that is itself inactive, not one hidden by a parent; the
		// position is the world position. Children follow, indented two more spaces.
		string line = indent + t.name + (t.gameObject.activeSelf ? "" : " [off]") + " " + t.position;
		foreach (Component c in t.gameObject.GetComponents<Component>())
			line += Describe(c);
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ");
	}

	static string Describe(Component c)
	{
		// At most two decimals in the invariant culture: 0.5 prints 0.5 and 1/3 prints 0.33.
		string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
		switch (c)
		{
			// Newlines are escaped so each object stays on one output line.
			case Text text: return " text=\"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
			case UILabel label: return " label=\"" + label.text + "\"";
			case InputField input: return " input=\"" + input.text + "\"";
			case Image image: return " image alpha=" + F(image.color.a) + (image.enabled ? "" : " disabled");
			case RawImage raw: return " rawimage alpha=" + F(raw.color.a) + (raw.enabled ? "" : " disabled");
			case Slider slider: return " slider=" + F(slider.value);
			case AudioSource audio: return " audio=" + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? " playing" : "") + (audio.mute ? " muted" : "");
			case MediaPlayerCtrl movie: return movie.playing ? " movie playing" : " movie stopped";
			case Animator a:
				// Lists the state, then each integer parameter as name=value, then any trigger.
				return " animator" + (a.enabled ? "" : " disabled") + (a.state == null ? "" : " state=" + a.state)
					+ string.Concat(a.integers.Select(p => " " + p.Key + "=" + p.Value)) + (a.trigger == null ? "" : " trigger=" + a.trigger);
			default: return "";
		}
	}
}
