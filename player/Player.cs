// The start: loads scene 0, then takes taps as typed lines on standard input (see README).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using EVP;

public static class Player
{
	/// <summary>
	/// Scenes are registered first because Load calls the builder at the given index. The first
	/// Frame runs the menu's Start before any line is read. The loop ends at end of input, or once
	/// Application.Quit sets Engine.quit.
	/// </summary>
	public static void Main ()
	{
		Scenes.Register ();
		Engine.Load (0);
		Engine.Frame ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Do (line);
	}

	/// <summary>Plays one typed line: a handler with its argument, wait, back or show.</summary>
	public static void Do (string line)
	{
		// A blank line yields no words and is ignored.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words [1] : null;
		double seconds;
		// A wait without a number falls through to Tap, as a handler named wait.
		if (words [0] == "wait" && double.TryParse (arg, out seconds)) {
			// One frame is run per 0.02 s, so wait 0.3 runs 15 frames; timeScale changes how far
			// each frame moves the game clock, not how many frames run.
			for (int i = (int)Math.Round (seconds / 0.02); i > 0 && !Engine.quit; i--)
				Engine.Frame ();
		} else if (words [0] == "back") {
			// Escape is held for exactly one frame, so GetKeyDown sees it once.
			Input.pressed = KeyCode.Escape;
			Engine.Frame ();
			Input.pressed = null;
		} else if (words [0] == "show") {
			var shown = arg == null ? Engine.objects.Where (o => o.transform.parent == null).ToList () : new[] { Find (arg) }.Where (o => o != null).ToList ();
			if (shown.Count == 0) {
				Console.WriteLine ("No object named " + arg);
				return;
			}
			shown.ForEach (o => Show (o, ""));
			Console.WriteLine ("Loaded level " + Application.loadedLevel + ", Time.timeScale " + Time.timeScale);
		} else
			Tap (words [0], arg);
	}

	/// <summary>Calls the public method of a script of the scene as a button wired to it would, then runs one frame.</summary>
	static void Tap (string handler, string arg)
	{
		// Scripts are searched in object order. DeclaredOnly keeps inherited members such as
		// StartCoroutine from matching, so the first script whose own type declares the public
		// method wins.
		var target = Engine.objects.SelectMany (o => o.components.OfType<MonoBehaviour> ())
			.Select (s => new { script = s, method = s.GetType ().GetMethod (handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) })
			.FirstOrDefault (t => t.method != null);
		if (target == null) {
			Console.WriteLine ("No handler, object or command named " + handler);
			return;
		}
		var parameters = target.method.GetParameters ();
		var args = new object [parameters.Length];
		int number;
		// Each parameter gets the same argument. An int parameter takes it when it parses, as in
		// LevelSelect 3; otherwise it gets the object of that name, or the Button object each
		// scene makes when nothing was typed.
		for (int i = 0; i < args.Length; i++) {
			if (parameters [i].ParameterType == typeof (int) && int.TryParse (arg, out number))
				args [i] = number;
			else
				args [i] = Find (arg ?? "Button");
			if (args [i] == null) {
				Console.WriteLine (handler + " takes " + (parameters [i].ParameterType == typeof (int) ? "a whole number" : "an object of the scene") + ", not " + (arg ?? "nothing"));
				return;
			}
		}
		try {
			target.method.Invoke (target.script, args);
		} catch (TargetInvocationException e) {
			Engine.Report (e.InnerException);
		}
		// This frame applies any LoadLevel the handler asked for, since LoadLevel only marks the
		// level pending; the new scene's Start waits for the next frame.
		Engine.Frame ();
	}

	static GameObject Find (string name)
	{
		return Engine.objects.FirstOrDefault (o => o.name == name);
	}

	static void Show (GameObject o, string indent)
	{
		Console.WriteLine (indent + o.name + (o.activeSelf ? "" : " (hidden)") + string.Concat (o.components.Select (Describe)));
		for (int i = 0; i < o.transform.childCount; i++)
			Show (o.transform.GetChild (i).gameObject, indent + "  ");
	}

	static string Describe (Component c)
	{
		switch (c) {
		case Transform t:
			// Only what differs from the defaults is shown: a nonzero position, an x scale other
			// than 1, or facing other than straight along z.
			return (t.position.magnitude > 0f ? " at " + t.position : "") + (t.localScale.x != 1f ? " scale " + t.localScale.x : "") + (t.forward.z != 1f ? " facing " + t.forward : "");
		case Text text:
			return " text \"" + text.text + "\"";
		case Image image:
			return " fill " + image.fillAmount.ToString ("0.##");
		case SpriteRenderer renderer:
			return " sprite " + (renderer.sprite != null ? renderer.sprite.name : "none");
		case Animation anim when anim.playing != null:
			return " playing " + anim.playing.name + " at speed " + anim.playing.speed + " from " + anim.playing.time;
		case AudioSource audio when audio.isPlaying:
			return " playing";
		case VehicleStandardInput input:
			return " forward " + input.forwardInput + " reverse " + input.reverseInput + " handbrake " + input.handbrakeInput + " steer " + input.steerInput;
		case MonoBehaviour script:
			return " [" + script.GetType ().Name + "]";
		}
		return "";
	}
}
