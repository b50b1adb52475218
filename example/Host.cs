/*
 * Runs the game one text command at a time: the constructor resets Engine, sets Build as its
 * SceneBuilder and runs a frame so scene 0 is built, and Do turns each command into a script call,
 * a message or input frames, then returns Report. Build and Report share the shown snapshot, so a
 * report lists only what changed since the last one, and Frame reads the loaded flag that Build
 * sets. Scenes are built through Script, which fills each script's empty public fields through
 * Fill and Placeholder before the object is switched on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Destructible2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the engine's host does for this game, with the engine stand-in in stubs/: it builds the scenes by build
/// index (0 the title, 1 the level screen and 2 the bucket screen, both empty here, 3 the game), hands on the
/// player's commands as input, runs the frames and reports what changed. Each public field that a script reads
/// holds a blank placeholder named after the field, or the object of that name that the scene already has.
/// </summary>
public class Host
{
	public const string Commands = "click NAME [VALUE] | key Escape | tap OBJECT | drag X1 Y1 X2 Y2 | send OBJECT MESSAGE OTHER | wait SECONDS | level N";
	/// <summary>
	/// Placeholder GameObjects with these names start switched on; every other placeholder
	/// GameObject starts off, with anything under it.
	/// </summary>
	static readonly string[] ShownAtStart = { "Bg", "PauseButton", "PowerPanel", "ScorllListparent" };
	/// <summary>
	/// Fill leaves fields of these names as they are; MyD2dDragToThrow sets PauseObj itself on each
	/// throw.
	/// </summary>
	static readonly string[] LeftEmpty = { "PauseObj" };
	/// <summary>
	/// The last text reported for each (object, property) pair: Report lists what differs from it
	/// and then replaces it, and Build seeds it so that a new scene's state is not listed as
	/// changes.
	/// </summary>
	Dictionary<(UnityEngine.Object, string), string> shown = new Dictionary<(UnityEngine.Object, string), string>();
	bool loaded;

	public Host()
	{
		// Reset comes first so nothing from an earlier Host remains; LoadLevel only queues scene
		// 0, and the Frame below builds it and runs its Starts.
		Engine.Reset();
		Engine.SceneBuilder = Build;
		Application.LoadLevel(0);
		Frame();
	}

	public string Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Func<int, float> number = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w[0])
			{
				case "click":
					Click(w[1], w.Length > 2 ? w[2] : null);
					Frame();
					break;
				case "key":
					// Only Escape parses; another name makes Enum.Parse throw an
					// ArgumentException, whose message is printed.
					Frame(Enum.Parse<KeyCode>(w[1]));
					break;
				case "tap":
					Engine.Send(Find(w[1]), "OnMouseDown", null);
					Frame(null, true);
					break;
				case "drag":
					// A press frame at the first point, then a release frame at the second;
					// MyD2dDragToThrow throws only if the press lies in its throw rect, and drag 0
					// 0 100 50 gives the striker (5, 2.5).
					Frame(null, true, false, new Vector3(number(1), number(2)));
					Frame(null, false, true, new Vector3(number(3), number(4)));
					break;
				case "send":
					Engine.Send(Find(w[1]), w[2], Find(w[3]));
					Frame();
					break;
				case "wait":
					// Seconds become frames of Engine.Step, whatever Time.timeScale is: wait 1
					// runs 50 frames.
					for (int i = 0; i < Math.Round(number(1) / Engine.Step); i++)
						Frame();
					break;
				case "level":
					GameHandler.CurrentLevel = int.Parse(w[1]);
					Application.LoadLevel(3);
					Frame();
					break;
				default:
					throw new ArgumentException("commands: " + Commands);
			}
		}
		catch (Exception e)
		{
			// ArgumentException messages (no object, no handler, no slider, an unknown key or
			// command) are printed as they are; any other failure, such as a missing word or a bad
			// number, prints the usage.
			Engine.Print(e is ArgumentException ? e.Message : "commands: " + Commands);
		}
		return Report();
	}

	/// <summary>The lines printed since the last report, then each object switched on or off and each value
	/// shown that changed.</summary>
	public string Report()
	{
		StringBuilder text = new StringBuilder(Engine.Output.ToString());
		Engine.Output.Clear();
		Dictionary<(UnityEngine.Object, string), string> now = State().ToDictionary(s => (s.Item1, s.Item2), s => s.Item3);
		foreach (var item in now)
			if (shown.TryGetValue(item.Key, out string old) ? old != item.Value : item.Key.Item2 == "")
				text.AppendLine((item.Key.Item1.name + " " + item.Key.Item2).Trim() + ": " + item.Value);
		shown = now;
		return text.ToString();
	}

	/// <summary>The object of that name, an active one first.</summary>
	public static GameObject Find(string name)
	{
		// Active objects sort first; objects alike in that keep their creation order, as OrderBy
		// is stable.
		return Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault() ?? throw new ArgumentException("no object " + name);
	}

	void Frame(KeyCode? key = null, bool down = false, bool up = false, Vector3 at = default(Vector3))
	{
		// Cleared first, so only a scene built at the end of this very frame brings on the extra
		// frames.
		loaded = false;
		Engine.Frame(key, down, up, at);
		// A new scene's Starts, then those of the objects that they switch on.
		for (int i = 0; loaded && i < 2; i++)
			Engine.Frame();
	}

	/// <summary>A UI button's or slider's handler, on whichever script of the scene has it.</summary>
	static void Click(string handler, string value)
	{
		// Every script on every object, on or off, in creation order; the first with a public
		// instance method of that name takes the click.
		foreach (MonoBehaviour script in Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()))
		{
			MethodInfo method = script.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance);
			if (method == null)
				continue;
			// Without a value, a number parameter gets null, which Convert cannot turn into a
			// number, so the click prints the usage.
			object[] args = method.GetParameters().Select(p => Convert.ChangeType(value, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			if (value != null)
				(Engine.Objects.Select(g => g.GetComponent<Slider>()).FirstOrDefault(s => s != null && s.gameObject.activeInHierarchy) ?? throw new ArgumentException("no slider is shown")).value = float.Parse(value, CultureInfo.InvariantCulture);
			Engine.Call(script, handler, args);
			return;
		}
		throw new ArgumentException("no handler " + handler);
	}

	static IEnumerable<(UnityEngine.Object, string, string)> State()
	{
		foreach (GameObject g in Engine.Objects)
		{
			yield return (g, "", g.activeSelf ? "on" : "off");
			yield return (g, "position", g.transform.position.ToString());
			yield return (g, "scale", g.transform.localScale.ToString());
			foreach (Component c in g.GetComponents<Component>())
			{
				if (c is Behaviour b)
					yield return (c, c.GetType().Name, b.enabled ? "enabled" : "disabled");
				if (c is Text t)
					yield return (c, "text", "\"" + t.text + "\"");
				if (c is Image i)
				{
					yield return (c, "sprite", i.sprite == null ? "none" : i.sprite.name);
					yield return (c, "color", i.color.ToString());
				}
				if (c is Button button)
					yield return (c, "interactable", button.interactable.ToString());
				if (c is Slider slider)
					yield return (c, "value", slider.value.ToString(CultureInfo.InvariantCulture));
				if (c is AudioSource a)
					yield return (c, "sound", (a.isPlaying ? "playing, " : "") + a.Played.Count + " played" + (a.Played.Count > 0 ? ", last " + a.Played.Last().name : ""));
				if (c is ParticleSystem p)
					yield return (c, "particles", p.State);
				if (c is LineRenderer l)
					yield return (c, "line", l.Positions.Length + " points to " + l.Positions.LastOrDefault());
				if (c is Rigidbody2D r)
					yield return (c, "velocity", r.velocity + (r.isKinematic ? " kinematic" : ""));
				if (c is Renderer renderer && renderer.material.mainTexture != null)
					yield return (c, "texture", renderer.material.mainTexture.name);
			}
		}
	}

	/// <summary>
	/// Engine calls this at the end of a frame, after unloading the old scene; scenes 1 and 2 stay
	/// empty.
	/// </summary>
	void Build(int scene)
	{
		loaded = true;
		Engine.Print("scene " + scene);
		if (scene == 0)
			Title();
		else if (scene == 3)
			Game();
		foreach (var s in State())
			shown[(s.Item1, s.Item2)] = s.Item3;
	}

	void Title()
	{
		Script("SoundManager", null, true, typeof(SoundManager));
		Script("ShopManager", null, true, typeof(ShopManager));
		Script("TitleManager", null, true, typeof(TitleManager));
		FaceBookManager fb = Script("FaceBookManager", null, true, typeof(FaceBookManager)).GetComponent<FaceBookManager>();
		fb.ScorllListparent.transform.parent = fb.ScorllViewMain.transform;
		fb.ScoreElements.ForEach(row => row.transform.parent = fb.ScorllListparent.transform);
	}

	void Game()
	{
		Script("Main Camera", null, true, typeof(Camera));
		Script("SoundManager", null, true, typeof(SoundManager));
		Script("ShopManager", null, true, typeof(ShopManager));
		// No physics runs, so these matter only as the other object of a send: newstriker ends a
		// throw on a collision with the Border tag and scores on a trigger with the name
		// PointArea.
		new GameObject("Border") { tag = "Border" }.AddComponent<Collider2D>();
		new GameObject("PointArea").AddComponent<Collider2D>();
		GameObject start = Script("StartPos", null, false, typeof(LineRenderer), typeof(Trajactory));
		start.transform.position = new Vector3(-4, -1);
		Script("Striker", null, false, typeof(Rigidbody2D), typeof(newstriker));
		// Placeholder reuses an object of the field's name, so the Thrower's Striker field gets
		// the Striker made above; had the Thrower been made first, the field would get a new blank
		// object instead.
		Script("Thrower", null, true, typeof(MyD2dDragToThrow)).transform.position = new Vector3(-4, -1);
		GameHandler gh = Script("GameHandler", null, true, typeof(GameHandler)).GetComponent<GameHandler>();
		// Set after GameHandler's Awake, which ran as its object was switched on, but before its
		// Start on the next frame.
		gh.ThrowRectObj.position = new Vector3(-4, -1);
		gh.ThrowRectObj.localScale = new Vector3(6, 6, 1);
		// One unit a second is 0.02 a frame, but each bucket's MoveBucket is disabled below, so
		// the buckets stay put.
		gh.MoveSpeed = 1;
		gh.MoveSpeedSlider.gameObject.SetActive(false);
		gh.Bg.AddComponent<Renderer>();
		foreach (GameObject bucket in gh.Bukets)
		{
			bucket.transform.position = new Vector3(2, -2);
			bucket.AddComponent<MoveBucket>().enabled = false;
		}
		foreach (GameObject door in gh.BucketDoor)
			door.AddComponent<UserDoor>().OpenPos = 1.5f;
		FrogToungAniamtion frog = Script("Frog", gh.Level5Items.transform, true, typeof(FrogToungAniamtion)).GetComponent<FrogToungAniamtion>();
		frog.Point1.position = new Vector3(3, 0);
		frog.Point2.position = new Vector3(-3, 0);
		Script("Drop", gh.Level6Items.transform, true, typeof(Rigidbody2D), typeof(Droper));
		Script("Dragon", gh.Level11Items.transform, true, typeof(DragonParticles));
		Script("Gun", gh.Level14Items.transform, true, typeof(Level14BulletGun));
	}

	/// <summary>An object with the components given, their fields filled before they wake, as a scene is loaded.</summary>
	static GameObject Script(string name, Transform parent, bool active, params Type[] components)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.SetActive(false);
		foreach (Type type in components)
			Fill(g.AddComponent(type), "");
		g.SetActive(active);
		return g;
	}

	static void Fill(object target, string prefix)
	{
		// A field that holds something is kept, so initial values and filled lists stay; only a
		// null field or an empty list or array gets a placeholder.
		foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = field.GetValue(target);
			// Fields declared by engine classes are skipped: a placeholder Button's Image keeps a
			// null sprite and reports none.
			if ((value == null || value is IList list && list.Count == 0) && Serialized(field.FieldType) && !LeftEmpty.Contains(field.Name) && !(field.DeclaringType.Namespace ?? "").StartsWith("UnityEngine"))
				field.SetValue(target, Placeholder(field.FieldType, prefix + field.Name));
		}
	}

	/// <summary>What the engine keeps in a scene: its objects, strings and serializable classes, and lists of them.</summary>
	static bool Serialized(Type t)
	{
		if (t.IsArray || t.IsGenericType)
			return Serialized(t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]);
		return typeof(UnityEngine.Object).IsAssignableFrom(t) || t == typeof(string) || t.IsSerializable && !t.IsValueType && t != typeof(object) && !typeof(Delegate).IsAssignableFrom(t);
	}

	static object Placeholder(Type type, string name)
	{
		// A list or array gets Count(name) items named by index, such as Bukets0 to Bukets2.
		Type item = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
		if (item != null)
		{
			IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
			for (int i = 0; i < Count(name); i++)
				list.Add(Placeholder(item, name + i));
			if (!type.IsArray)
				return list;
			Array array = Array.CreateInstance(item, list.Count);
			list.CopyTo(array, 0);
			return array;
		}
		GameObject existing = Engine.Objects.FirstOrDefault(g => g.name == name);
		if (type == typeof(string))
			return name;
		if (type == typeof(GameObject))
			return existing ?? Script(name, null, ShownAtStart.Contains(name));
		if (type == typeof(Transform))
			return (existing ?? Script(name, null, true)).transform;
		if (type == typeof(ScoreElement))
			return Row(name);
		if (typeof(Component).IsAssignableFrom(type))
		{
			// A new object for a script starts off and one for an engine component starts on; a
			// Button also gets the Image that its image property reads.
			GameObject g = existing ?? Script(name, null, !typeof(MonoBehaviour).IsAssignableFrom(type), type == typeof(Button) ? new[] { type, typeof(Image) } : new[] { type });
			return g.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? g.AddComponent(type);
		}
		if (type == typeof(Texture2D))
			return new Texture2D(1, 1, TextureFormat.RGB24, false) { name = name };
		object blank = Activator.CreateInstance(type);
		if (blank is UnityEngine.Object o)
			o.name = name;
		else
			Fill(blank, name + ".");
		return blank;
	}

	/// <summary>
	/// Matched on the full name, so a field nested as Data.Strikers gets 3 items, not 6.
	/// </summary>
	static int Count(string field)
	{
		if (field == "HintQuates" || field == "levelcolliders")
			return 15;
		if (field == "Strikers" || field == "TurnImages")
			return 6;
		if (field == "ScoreElements")
			return 10;
		return field.StartsWith("Power") ? 4 : 3;
	}

	/// <summary>A leaderboard row, with the children that ScoreElement looks up.</summary>
	static ScoreElement Row(string name)
	{
		GameObject row = new GameObject(name);
		new GameObject("FirendName").AddComponent<Text>().transform.parent = row.transform;
		new GameObject("FirendScore").AddComponent<Text>().transform.parent = row.transform;
		new GameObject("FirendPic").AddComponent<Image>().transform.parent = row.transform;
		return row.AddComponent<ScoreElement>();
	}
}
