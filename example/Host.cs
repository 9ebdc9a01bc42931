// The start: does the engine's part for the game's scripts. It builds each scene (Scenes.cs), runs
// the RuntimeInitializeOnLoadMethod methods, loads StartScene, then reads commands from standard
// input (tap NAME, click NAME, type NAME TEXT), runs frames after each and prints the screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Set to the scene's name by the builder wrapper in Scenes.Add just before that scene is
	/// built, so it changes only when a load actually runs at the end of a frame. Screen prints it
	/// as the header.
	/// </summary>
	public static string scene;
	/// <summary>
	/// Top-level objects added by Scenes.Obj, in creation order. Find and Screen walk only these,
	/// so an object made another way is never printed or found. Examples are AdObject and a clone
	/// that is not parented under a root.
	/// </summary>
	public static readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Makes Boot run once; a second call returns at once without re-registering scenes or
	/// re-running the initialize methods.
	/// </summary>
	private static bool booted;

	public static void Main()
	{
		Boot();
		Console.Write(Screen());
		// Reads until end of input, where ReadLine gives null. Each line is echoed, carried out,
		// then followed by a full printout.
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			Console.WriteLine("> " + line);
			Run(line);
			Console.Write(Screen());
		}
	}

	public static void Boot()
	{
		if (booted) return;
		booted = true;
		Scenes.Register();
		// Scans every type in the assembly that holds dbAccess. It calls only static methods
		// marked BeforeSceneLoad, with no arguments, in reflection order; AfterSceneLoad methods
		// are never called here.
		foreach (Type t in typeof(dbAccess).Assembly.GetTypes())
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is RuntimeInitializeOnLoadMethodAttribute a
					&& a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad)
					m.Invoke(null, null);
		// LoadScene only records the request; the scene is built at the end of the first frame
		// that Settle runs.
		Load("StartScene");
	}

	public static void Load(string name)
	{
		SceneManager.LoadScene(name);
		Settle();
	}

	/// <summary>Runs frames until nothing is pending, at most a minute of game time.</summary>
	public static void Settle()
	{
		// With Time.deltaTime at 0.02 s, 3000 frames is 60 s of game time. The loop stops earlier
		// as soon as Engine.Frame reports nothing pending.
		for (int i = 0; i < 3000 && Engine.Frame(); i++) { }
	}

	/// <summary>Carries out one command, then runs frames until nothing is pending.</summary>
	public static void Run(string line)
	{
		// The split keeps at most three parts, so "type NameInput My Club" gives the text "My
		// Club" with its space intact. Only leading spaces are trimmed.
		string[] words = line.TrimStart().Split(' ', 3);
		// A one-word line has no target and prints "No command here". An unknown verb with a found
		// target does nothing but still settles.
		GameObject target = words.Length > 1 ? Find(words[1], words[0] == "click") : null;
		if (target == null)
		{
			Console.WriteLine("No " + (words.Length > 1 ? words[1] : "command") + " here");
			return;
		}
		try
		{
			if (words[0] == "tap") Tap(target);
			else if (words[0] == "click") target.GetComponent<Button>().Press();
			else if (words[0] == "type") target.GetComponentInChildren<Text>().text = words.Length > 2 ? words[2] : "";
		}
		catch (Exception e)
		{
			// Tap and Press go through reflection, which wraps a script's exception in
			// TargetInvocationException. This unwraps it so the script's own exception type and
			// message are printed.
			Console.WriteLine("Exception: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
		}
		Settle();
	}

	private static void Tap(GameObject target)
	{
		Collider collider = target.GetComponent<Collider>();
		// A disabled collider swallows the tap, as it would a real click. An object with no
		// collider at all still receives OnMouseDown.
		if (collider != null && !collider.enabled) return;
		// Calls OnMouseDown, public or not, on every MonoBehaviour of the object that declares
		// one. It is invoked with no arguments.
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
			mb.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(mb, null);
	}

	/// <summary>The active object of that name; for a button also the label it shows.</summary>
	public static GameObject Find(string name, bool button = false)
	{
		foreach (GameObject root in roots)
		{
			GameObject found = Find(root, name, button);
			if (found) return found;
		}
		return null;
	}

	private static GameObject Find(GameObject go, string name, bool button)
	{
		// An inactive object hides its whole subtree. Because each level checks activeSelf from a
		// root down, this amounts to activeInHierarchy.
		if (!go || !go.activeSelf) return null;
		Button b = go.GetComponent<Button>();
		// && binds tighter than ||. Without the button flag, any object matches by name; with it,
		// only objects holding a Button match, by name or by the label they show.
		if (!button && go.name == name || button && b && (go.name == name || Label(go) == name)) return go;
		foreach (Transform child in go.transform)
		{
			GameObject found = Find(child.gameObject, name, button);
			if (found) return found;
		}
		return null;
	}

	private static string Label(GameObject go)
	{
		// GetComponentInChildren checks the object itself first, then its children depth first. So
		// the first Text found is the label; a button with no Text is labelled by its name.
		Text text = go.GetComponentInChildren<Text>();
		return text ? text.text : go.name;
	}

	/// <summary>The scene's name, each active Text, the sprite each active SpriteRenderer shows, and the buttons.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder("== " + scene + " ==\n");
		foreach (GameObject root in roots) Print(root, "", sb);
		return sb.ToString();
	}

	private static void Print(GameObject go, string path, StringBuilder sb)
	{
		if (!go || !go.activeSelf) return;
		path += go.name;
		List<string> parts = new List<string>();
		string own = Show(go);
		if (own != null) parts.Add(own);
		// A non-button whose children have no children of their own is printed on one line,
		// children included. For example, BestCard/Info prints as "Image: sprite Image | … | Name:
		// " with empty labels still shown.
		bool leaves = go.GetComponent<Button>() == null;
		foreach (Transform child in go.transform) leaves &= child.childCount == 0;
		if (leaves)
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf && Show(child.gameObject) != null) parts.Add(child.name + ": " + Show(child.gameObject));
		if (parts.Count > 0) sb.Append(path).Append(": ").Append(string.Join(" | ", parts)).Append('\n');
		// A button's children are never printed on their own, because Show already includes their
		// Text.
		if (!leaves && go.GetComponent<Button>() == null)
			foreach (Transform child in go.transform) Print(child.gameObject, path + "/", sb);
	}

	private static string Show(GameObject go)
	{
		if (go.GetComponent<Button>() != null)
		{
			List<string> texts = new List<string>();
			foreach (Transform child in go.transform)
				if (child.GetComponent<Text>()) texts.Add(child.GetComponent<Text>().text);
			// Gives "[Ok]" for a button without text, or "[PackButton: T]" when a child Text shows
			// T. Several texts are joined with spaces.
			return "[" + go.name + (texts.Count > 0 ? ": " + string.Join(" ", texts) : "") + "]";
		}
		Text text = go.GetComponent<Text>();
		// A Text with empty text returns "", not null, so it is still listed.
		if (text) return text.text;
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		Animator animator = go.GetComponent<Animator>();
		// A renderer that is disabled or fully transparent is left out. An enabled Animator
		// appends its last accepted trigger.
		if (sr && sr.enabled && sr.color.a > 0f) return "sprite " + (sr.sprite ? sr.sprite.name : "none") + (animator && animator.enabled ? " playing " + animator.trigger : "");
		return null;
	}
}
