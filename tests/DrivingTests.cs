/*
 * Drives the driving scene through handler taps and waits, then asserts on what its scripts leave
 * behind: which objects are active, the car's four inputs, sounds, dialog clips, Time.timeScale
 * and the loaded level. Each test first stores levelno in PlayerPrefs and loads scene 2, so the
 * scene's setup starts from that level. Objects are found by the names Scenes gives them, so
 * renaming one there breaks these tests. Timed behaviour is checked by waiting past a change and
 * then asserting.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : Play
{
	static void Drive (int levelno = 3)
	{
		PlayerPrefs.SetInt ("levelno", levelno);
		Load (2);
	}

	/// <summary>
	/// Looked up on each use, so after a reload it reads the new scene's car.
	/// </summary>
	static VehicleStandardInput Car { get { return Find ("Car").GetComponent<VehicleStandardInput> (); } }
	static (float, float) Inputs () { return (Car.forwardInput, Car.reverseInput); }

	/// <summary>
	/// A closing dialog plays DialogueAnim backward from its end: speed -1, with time equal to the
	/// clip's length.
	/// </summary>
	static void AssertClosingClip (string dialog)
	{
		var state = Clip (dialog);
		Assert.Equal (("DialogueAnim", -1f, state.length), (state.name, state.speed, state.time));
	}

	[Fact]
	public void LevelSetupShowsTheCashAndTakesTwoDifferentSpots ()
	{
		PlayerPrefs.SetInt ("cash", 250);
		Drive (7);
		Assert.Equal ("250", Find ("Cash").GetComponent<Text> ().text);
		Assert.True (Active ("ObjectiveDialoge"));
		// Level 7 takes two spots, leaving three of the five under ParkingPos. The taken spots are
		// unparented, and the last one stays hidden. Its Icon, child 1, shows red-dot, which needs
		// the png beside the build.
		Assert.Equal (2, LevelManager.passenger);
		Assert.Equal (3, Find ("ParkingPos").transform.childCount);
		var taken = Engine.objects.Where (o => o.name.StartsWith ("Parking") && o.name != "ParkingPos" && o.transform.parent == null).ToList ();
		Assert.Equal (2, taken.Count);
		var last = LevelManager.lastparking;
		Assert.Contains (last, taken);
		Assert.False (last.activeSelf);
		Assert.Equal ("red-dot", last.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite.name);
		Assert.True (taken.Single (o => o != last).activeSelf);
	}

	[Fact]
	public void LevelOutsideOneToThirtyTakesNoSpot ()
	{
		Drive (31);
		Assert.Equal (5, Find ("ParkingPos").transform.childCount);
		Assert.Null (LevelManager.lastparking);
		Assert.Equal (0, LevelManager.passenger);
	}

	[Fact]
	public void ObjectiveOkClosesTheObjectiveAndOffersTheControls ()
	{
		Drive ();
		Do ("objectiveok");
		Assert.True (Playing ("ClickSound"));
		Assert.False (Active ("ObjectiveDialoge"));
		Assert.True (Active ("ControlDialoge"));
	}

	[Fact]
	public void ControlChoiceStartsTimeAndSwapsTheControls ()
	{
		Drive ();
		// Time starts at 0 here to show that choosing the controls sets it back to 1.
		Time.timeScale = 0f;
		Do ("TiltControl");
		Assert.True (Constants.starttime && Constants.tiltcontrol);
		Assert.Equal (1f, Time.timeScale);
		AssertClosingClip ("ControlDialoge");
		AssertClosingClip ("PauseDialoge");
		Assert.Equal (new[] { false, true, false, true }, new[] { "SteerControls", "TiltBrakeButton", "BrakeButton", "GeneralControls" }.Select (Active));
		Do ("ButtonControl");
		Assert.False (Constants.tiltcontrol);
		Assert.Equal (new[] { true, false, true, true }, new[] { "SteerControls", "TiltBrakeButton", "BrakeButton", "GeneralControls" }.Select (Active));
	}

	[Fact]
	public void GearCyclesNeutralDriveNeutralReverseAndWraps ()
	{
		Drive ();
		// Select is lazy, so the five taps happen when ToArray runs, and enumerating gears twice
		// would press ten times. The gear cycles D, N, R, N and then wraps to D.
		var gears = Enumerable.Range (0, 5).Select (i => {
			Do ("GearPress");
			return new[] { "GearN", "GearD", "GearR" }.Single (Active);
		});
		Assert.Equal (new[] { "GearD", "GearN", "GearR", "GearN", "GearD" }, gears.ToArray ());
		Assert.True (Playing ("ClickSound"));
	}

	[Fact]
	public void RaceFollowsTheGearAndReleaseClears ()
	{
		Drive ();
		// Neutral gives no input. One press (D) gives forward, and two more (N, R) give reverse.
		// With isGear off, the race button always drives forward.
		Do ("RaceButtonPressed");
		Assert.Equal ((0f, 0f), Inputs ());
		Do ("GearPress", "RaceButtonPressed");
		Assert.Equal ((1f, 0f), Inputs ());
		Do ("RaceButtonReleased", "GearPress", "GearPress", "RaceButtonPressed");
		Assert.Equal ((0f, 1f), Inputs ());
		Do ("RaceButtonReleased");
		Assert.Equal ((0f, 0f), Inputs ());
		Find ("GameControl").GetComponent<GameControl> ().isGear = false;
		Do ("RaceButtonPressed");
		Assert.Equal ((1f, 0f), Inputs ());
		Do ("RaceButtonReleased");
		Assert.Equal ((0f, 0f), Inputs ());
	}

	[Fact]
	public void ReverseDrivesBackwardAndResetClears ()
	{
		Drive ();
		// Forward is preset so that the test shows a reverse press clears it.
		Car.forwardInput = 1f;
		Do ("ReverseButtonPressed");
		Assert.Equal ((0f, 1f), Inputs ());
		Do ("ReverseButtonReleased");
		Assert.Equal ((0f, 0f), Inputs ());
		Car.forwardInput = Car.reverseInput = 1f;
		Do ("InputValuesReset");
		Assert.Equal ((0f, 0f), Inputs ());
	}

	[Fact]
	public void BrakeHoldsTheHandbrakeWithBacklights ()
	{
		Drive ();
		Do ("BreakButtonPressed");
		Assert.Equal (1f, Car.handbrakeInput);
		Assert.True (Active ("backlights"));
		Do ("BreakButtonReleased");
		Assert.Equal (0f, Car.handbrakeInput);
		Assert.False (Active ("backlights"));
	}

	[Fact]
	public void SteeringButtonsSteerWhilePressed ()
	{
		Drive ();
		Do ("LeftButtonPressed");
		// The tapped Button shrinks to 0.8 while a steering button is held and returns to 1 on
		// release.
		Assert.Equal ((-1f, 0.8f), (Car.steerInput, Scale ("Button")));
		Do ("LeftButtonReleased");
		Assert.Equal ((0f, 1f), (Car.steerInput, Scale ("Button")));
		Do ("RightButtonPressed");
		Assert.Equal ((1f, 0.8f), (Car.steerInput, Scale ("Button")));
		Do ("RightButtonReleased");
		Assert.Equal ((0f, 1f), (Car.steerInput, Scale ("Button")));
	}

	[Fact]
	public void SignalBlinksItsLampUntilASecondTapTurnsAllOff ()
	{
		Drive ();
		Do ("leftSignal");
		Assert.Equal (new[] { true, true, false }, new[] { "LeftLamp", "LeftSignalActive", "RightLamp" }.Select (Active));
		Assert.True (Playing ("SignalBlinkSound"));
		// 0.3 s is 15 frames: the lamp and its indicator are off by then and back on by 0.8 s. A
		// tap on the other side turns everything off, and one more tap starts the right signal.
		Do ("wait 0.3");
		Assert.False (Active ("LeftLamp") || Active ("LeftSignalActive"));
		Do ("wait 0.5");
		Assert.True (Active ("LeftLamp") && Active ("LeftSignalActive"));
		Do ("rightSignal", "wait 1");
		Assert.DoesNotContain (true, new[] { "LeftLamp", "RightLamp", "LeftSignalActive", "RightSignalActive" }.Select (Active));
		Do ("rightSignal");
		Assert.True (Active ("RightLamp") && Active ("RightSignalActive"));
	}

	[Fact]
	public void ParkingSignalBlinksBothLampsThroughCarsignals ()
	{
		Drive ();
		Do ("ParkingSignal");
		// Both lamps blink through their shared parent carsignals, which is the object that goes
		// hidden.
		Assert.Equal (new[] { true, true, true, true }, new[] { "carsignals", "LeftLamp", "RightLamp", "ParkingSignalActive" }.Select (Active));
		Do ("wait 0.3");
		Assert.False (Active ("carsignals") || Active ("ParkingSignalActive"));
	}

	[Fact]
	public void HornSoundsWhileHeld ()
	{
		Drive ();
		Do ("HornBtnClick");
		Assert.True (Playing ("HornSound"));
		Assert.Equal (0.8f, Scale ("Button"));
		Do ("HornBtnOff");
		Assert.False (Playing ("HornSound"));
		Assert.Equal (1f, Scale ("Button"));
	}

	[Fact]
	public void PauseFreezesTimeAfterItsClipAndResumeUndoesIt ()
	{
		Drive ();
		// The controls are chosen first so the pause has a running game to stop. Time stays at 1
		// while the pause clip plays and is 0 by 0.3 s.
		Do ("ButtonControl", "PauseButtonClicked");
		Assert.True (Active ("PauseDialoge"));
		Assert.Equal (("DialogueAnim", 1f), (Clip ("PauseDialoge").name, Clip ("PauseDialoge").speed));
		Assert.False (Active ("GeneralControls"));
		Assert.Contains ("Ads: interstitial shown", output.ToString ());
		Assert.Equal (1f, Time.timeScale);
		Do ("wait 0.3");
		Assert.Equal (0f, Time.timeScale);
		Do ("ResumeButtonClicked");
		Assert.Equal (1f, Time.timeScale);
		AssertClosingClip ("PauseDialoge");
		Assert.True (Active ("GeneralControls"));
		// Resuming 0.1 s into the clip must cancel the pending freeze, so time is still 1 after
		// 0.5 s.
		Do ("PauseButtonClicked", "wait 0.1", "ResumeButtonClicked", "wait 0.5");
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void RestartAndNextReloadTheLevelAndMainMenuLeavesWithTimeRunning ()
	{
		foreach (var handler in new[] { "RestartButtonClicked", "NextLevelButtonClicked" }) {
			Drive ();
			var car = Find ("Car");
			Time.timeScale = 0f;
			Do (handler);
			Assert.Equal ((2, 1f), (Application.loadedLevel, Time.timeScale));
			// A different Car object shows the scene was rebuilt rather than left as it was.
			Assert.NotSame (car, Find ("Car"));
		}
		Time.timeScale = 0f;
		Do ("MainMenuClicked");
		Assert.Equal ((0, 1f), (Application.loadedLevel, Time.timeScale));
		Assert.Contains ("Ads: interstitial shown", output.ToString ());
	}

	[Fact]
	public void FullMapStopsTimeUntilCancelled ()
	{
		var map = new[] { "MiniMapCamera", "CancelButton", "MainCanvas", "MinimapCanvas", "ZoomButton" };
		Drive ();
		Do ("ClickOnMinimap");
		Assert.Equal (new[] { true, true, false, false, false }, map.Select (Active));
		Assert.Equal (0f, Time.timeScale);
		Do ("Cancel");
		Assert.Equal (new[] { false, false, true, true, true }, map.Select (Active));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void PassengerWalksToTheDropPointAndStays ()
	{
		Drive ();
		var passenger = Find ("Passenger").transform;
		// The drop point is child 2 of the last spot. After setup the passenger is 0.06 from the
		// origin and faces the drop point as a unit vector. It then reaches the point within 10 s
		// and stays there.
		var drop = LevelManager.lastparking.transform.GetChild (2).position;
		Assert.Equal (0.06f, passenger.position.magnitude, 4);
		Assert.Equal (0f, (passenger.forward - drop * (1f / drop.magnitude)).magnitude, 4);
		Assert.Equal ("Move_Walk225", Clip ("Passenger").name);
		Do ("wait 10");
		Assert.Equal (drop, passenger.position);
		Do ("wait 1");
		Assert.Equal (drop, passenger.position);
	}

	[Fact]
	public void ParkingMarkerHidesOneRingAtATimeEveryHalfSecond ()
	{
		Drive ();
		// After one more frame, exactly one marker is active in hierarchy: the one under the taken
		// spot that is still shown. Its hidden ring goes 0, 1, 2, 1, 0 in 0.5 s steps.
		Engine.Frame ();
		var marker = Engine.objects.Single (o => o.GetComponent<ParkingAnimScript> () != null && o.activeInHierarchy).transform;
		var hidden = Enumerable.Range (0, 5).Select (i => {
			if (i > 0)
				Do ("wait 0.5");
			return Enumerable.Range (0, 3).Single (r => !marker.GetChild (r).gameObject.activeSelf);
		});
		Assert.Equal (new[] { 0, 1, 2, 1, 0 }, hidden.ToArray ());
	}

	[Fact]
	public void CameraSwitchAndButtonReleasedOnlyPressAndRelease ()
	{
		Drive ();
		Do ("CameraSwitchPressed");
		Assert.Equal (0.8f, Scale ("Button"));
		Do ("CameraSwitchReleased");
		Assert.Equal (1f, Scale ("Button"));
		// ButtonReleased alone also returns the Button to scale 1.
		Do ("CameraSwitchPressed", "ButtonReleased");
		Assert.Equal (1f, Scale ("Button"));
	}
}
