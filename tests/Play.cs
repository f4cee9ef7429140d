using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static (the loaded scene, Time.timeScale, PlayerPrefs): one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh PlayerPrefs file, with the scenes as the player registers them.</summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter ();

	protected Play ()
	{
		File.Delete (PlayerPrefs.file);
		Time.timeScale = 1f;
		Engine.quit = false;
		System.Console.SetOut (output);
		Scenes.Register ();
	}

	protected static void Load (int level)
	{
		Engine.Load (level);
		Engine.Frame ();
	}

	protected static void Do (params string[] lines)
	{
		foreach (var line in lines)
			Player.Do (line);
	}

	protected static GameObject Find (string name) { return Engine.objects.First (o => o.name == name); }
	protected static float Scale (string name) { return Find (name).transform.localScale.x; }
	protected static bool Active (string name) { return Find (name).activeSelf; }
	protected static AnimationState Clip (string name) { return Find (name).GetComponent<Animation> ().playing; }
	protected static bool Playing (string sound) { return Find (sound).GetComponent<AudioSource> ().isPlaying; }
}
