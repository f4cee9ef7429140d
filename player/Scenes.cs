// The scenes of the build, by build index, each built from the game's scripts as Unity would load it:
// an object for each one that a script's public field points to, with the components that the
// scripts look up. "Button" stands for the button that was tapped.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The list position is the build index: 0 is the main menu, 1 level selection, 2 driving, as
	/// Engine.Load and Application.LoadLevel use it.
	/// </summary>
	public static void Register ()
	{
		Engine.scenes = new System.Collections.Generic.List<System.Action> { MainMenu, LevelSelection, Driving };
	}

	/// <summary>
	/// Each new GameObject adds itself to Engine.objects, so scene builders run only inside Load,
	/// after the list is reset. An inactive object also makes its children inactive in hierarchy,
	/// so their scripts get no Start or Update.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive (active);
		return o;
	}

	static GameObject Animated (string name, string clip, GameObject parent = null, bool active = true)
	{
		var o = Make (name, parent, active);
		// The single clip has length 1 and, being the first, is the one Play() with no name picks.
		o.AddComponent<Animation> ().AddClip (clip, 1f);
		return o;
	}

	/// <summary>
	/// Every scene calls this, so each has the sound objects and a root object named Button, which
	/// Tap passes to object-taking handlers when no argument is typed.
	/// </summary>
	static SoundManager Sounds ()
	{
		var sound = Make ("SoundManager").AddComponent<SoundManager> ();
		sound.buttonClick = Make ("ClickSound", sound.gameObject).AddComponent<AudioSource> ();
		sound.horn = Make ("HornSound", sound.gameObject).AddComponent<AudioSource> ();
		sound.signalBlink = Make ("SignalBlinkSound", sound.gameObject).AddComponent<AudioSource> ();
		Make ("Button");
		return sound;
	}

	static void MainMenu ()
	{
		var menu = Make ("MainMenu").AddComponent<MainMenuScipt> ();
		menu.sound = Sounds ();
		menu.splash = Make ("Splash", null, false);
		menu.exitDialoge = Make ("ExitDialoge", null, false);
	}

	static void LevelSelection ()
	{
		var selection = Make ("LevelSelection").AddComponent<LevelSelectionScript> ();
		selection.sound = Sounds ();
		selection.leftButton = Make ("LeftButton", null, false);
		selection.rightButton = Make ("RightButton");
		selection.levels = Animated ("Levels", "LevelsAnim");
		selection.levelsLock = Animated ("LevelsLock", "LevelsAnim");
		// Lock1 to Lock30 start hidden under LevelsLock, and the tests find them by name.
		for (int i = 1; i <= 30; i++)
			Make ("Lock" + i, selection.levelsLock, false);
		selection.lockDialog = Make ("LockDialog", null, false);
		selection.loading = Make ("Loading", null, false);
		selection.loadingbar = Make ("LoadingBar", selection.loading).AddComponent<Image> ();
	}

	static void Driving ()
	{
		// The objects are created in this order, so the first Frame runs Start on GameControl,
		// then LevelManager, then MiniMapController.
		var control = Make ("GameControl").AddComponent<GameControl> ();
		var level = Make ("LevelManager").AddComponent<LevelManager> ();
		var map = Make ("MiniMap").AddComponent<MiniMapController> ();
		control.sound = Sounds ();
		control.isGear = true;
		map.mainCanvas = Make ("MainCanvas");
		level.cashtext = Make ("Cash", map.mainCanvas).AddComponent<Text> ();
		control.healthSlider = Make ("HealthSlider", map.mainCanvas).AddComponent<Slider> ();
		// GeneralControls starts hidden, so every control under it is inactive in hierarchy until
		// it is shown.
		control.generalcontrols = Make ("GeneralControls", map.mainCanvas, false);
		control.steercontrols = Make ("SteerControls", control.generalcontrols);
		control.brakeButton = Make ("BrakeButton", control.generalcontrols);
		control.tiltBreakbtn = Make ("TiltBrakeButton", control.generalcontrols, false);
		control.gearNeutral = Make ("GearN", control.generalcontrols);
		control.gearDrive = Make ("GearD", control.generalcontrols, false);
		control.gearReverse = Make ("GearR", control.generalcontrols, false);
		control.leftSignalActiveBtn = Make ("LeftSignalActive", control.generalcontrols, false);
		control.rightSignalActiveBtn = Make ("RightSignalActive", control.generalcontrols, false);
		control.parkingSignalActiveBtn = Make ("ParkingSignalActive", control.generalcontrols, false);
		// One object serves as both the control's and the level's objective dialog.
		control.ObjectiveDialoge = level.objectivedialoge = Animated ("ObjectiveDialoge", "DialogueAnim", map.mainCanvas, false);
		control.controldialoge = Animated ("ControlDialoge", "DialogueAnim", map.mainCanvas, false);
		control.pauseDialoge = Animated ("PauseDialoge", "DialogueAnim", map.mainCanvas, false);
		map.minimapCanvas = Make ("MinimapCanvas");
		map.zoomButton = Make ("ZoomButton", map.minimapCanvas);
		map.cancelButton = Make ("CancelButton");
		map.MiniMapCamera = Make ("MiniMapCamera");

		level.parkingpos = Make ("ParkingPos");
		// Five hidden spots sit at x = 4, 8, ... 20 and z = 10. Each has children in the order
		// Marker, Icon, DropPoint, which the tests reach by GetChild index. Spot 3's drop point is
		// at (13, 0, 10).
		for (int i = 1; i <= 5; i++) {
			var spot = Make ("Parking" + i, level.parkingpos, false);
			spot.transform.position = new Vector3 (4f * i, 0f, 10f);
			var marker = Make ("Marker" + i, spot);
			marker.AddComponent<ParkingAnimScript> ();
			for (int j = 0; j < 3; j++)
				Make ("Ring" + j, marker);
			Make ("Icon" + i, spot).AddComponent<SpriteRenderer> ();
			Make ("DropPoint" + i, spot).transform.position = new Vector3 (4f * i + 1f, 0f, 10f);
		}
		// This is null unless red-dot.png is in the Resources folder beside the program.
		level.redpoint = Resources.Load<Sprite> ("red-dot");
		level.Civilians = Make ("Civilians");
		var passenger = Make ("Passenger", level.Civilians);
		passenger.AddComponent<PassengerDropMovement> ();
		passenger.AddComponent<Animation> ().AddClip ("Move_Walk225", 1f);

		var car = Make ("Car");
		car.AddComponent<EVP.VehicleStandardInput> ();
		// Backlights and carsignals start hidden, and the lamps are hidden too, so showing
		// carsignals alone lights neither lamp.
		Make ("backlights", car, false);
		var signals = Make ("carsignals", car, false);
		Make ("RightLamp", signals, false);
		Make ("LeftLamp", signals, false);
		// The car's setup hands the car to the controls before any tap.
		control.setDefaultControls (car);
	}
}
