/*
 * Plays the main menu (scene 0) and level selection (scene 1) through taps, the back key and
 * waits. It asserts on object activity, the Button's scale, click sounds, saved prefs, the loaded
 * level and printed output.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
	[Fact]
	public void SplashShowsOnlyOnTheFirstMenuLoadAndAdsStartOnEveryLoad ()
	{
		// splashCheck is static, so it outlives scene reloads; resetting it makes the splash show
		// even if the menu was loaded earlier in the same process.
		typeof (MainMenuScipt).GetField ("splashCheck", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		Load (0);
		// The splash is still up at 2.4 s and gone by 2.6 s. The second load shows none, but ads
		// start on both loads.
		Do ("wait 2.4");
		Assert.True (Active ("Splash"));
		Do ("wait 0.2");
		Assert.False (Active ("Splash"));
		Load (0);
		Assert.False (Active ("Splash"));
		Assert.Equal (2, Regex.Matches (output.ToString (), "Ads: started").Count);
	}

	[Fact]
	public void PlayClickedPressesTheButtonAndLoadsLevelSelection ()
	{
		Load (0);
		var button = Find ("Button");
		var click = Find ("ClickSound").GetComponent<AudioSource> ();
		Do ("PlayClicked");
		// One tap both presses the button and loads scene 1, since the tap's frame ends by
		// applying LoadLevel.
		Assert.Equal (0.8f, button.transform.localScale.x);
		Assert.True (click.isPlaying);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void MoreAppsAndFeedbackOpenTheStoreAndTheButtonComesBack ()
	{
		Load (0);
		Do ("MoreApps");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer", output.ToString ());
		Do ("feedBack");
		Assert.Contains ("OpenURL market://details?id=", output.ToString ());
		Assert.True (Playing ("ClickSound"));
		Assert.Equal (0.8f, Scale ("Button"));
		Do ("buttonUnPress");
		Assert.Equal (1f, Scale ("Button"));
	}

	[Fact]
	public void BackKeyShowsTheExitDialogWhichClosesOrQuits ()
	{
		Load (0);
		Do ("back");
		Assert.True (Active ("ExitDialoge"));
		Assert.Contains ("Ads: interstitial shown", output.ToString ());
		Do ("ExitNo");
		Assert.False (Active ("ExitDialoge"));
		Assert.False (Engine.quit);
		Do ("ExitYes");
		Assert.True (Engine.quit);
	}
}

public class LevelSelectionTests : Play
{
	static int[] LocksShown ()
	{
		return Enumerable.Range (1, 30).Where (n => Active ("Lock" + n)).ToArray ();
	}

	[Fact]
	public void LocksShowPastTheUnlockedLevel ()
	{
		Load (1);
		// With level 1 unlocked, locks 2 to 30 show; storing 3 and reloading shows locks 4 to 30.
		Assert.Equal (1, PlayerPrefs.GetInt ("unlocklevelno"));
		Assert.Equal (Enumerable.Range (2, 29), LocksShown ());
		Assert.Contains ("Ads: Chartboost ad shown", output.ToString ());
		PlayerPrefs.SetInt ("unlocklevelno", 3);
		Load (1);
		Assert.Equal (Enumerable.Range (4, 27), LocksShown ());
	}

	[Fact]
	public void LevelSelectFillsTheBarAndLoadsTheDrivingSceneOnlyOnceFull ()
	{
		Load (1);
		// LevelSelect 3 passes the whole number 3. At 1.9 s the bar is between 0.9 and 0.99 and
		// scene 1 is still loaded; by 2.1 s scene 2 is.
		Do ("LevelSelect 3");
		Assert.True (Playing ("ClickSound"));
		Assert.Equal (3, PlayerPrefs.GetInt ("levelno"));
		Assert.True (Active ("Loading"));
		Do ("wait 1.9");
		Assert.InRange (Find ("LoadingBar").GetComponent<UnityEngine.UI.Image> ().fillAmount, 0.9f, 0.99f);
		Assert.Equal (1, Application.loadedLevel);
		Do ("wait 0.2");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void LockedLevelShowsTheLockDialogUntilOk ()
	{
		Load (1);
		Do ("LockClicked");
		Assert.True (Active ("LockDialog"));
		Assert.True (Playing ("ClickSound"));
		Do ("LockDialogeOkBtn");
		Assert.False (Active ("LockDialog"));
		Assert.Equal (0.8f, Scale ("Button"));
	}

	[Fact]
	public void ArrowsSlideThePagesForwardAndBackFromTheEnd ()
	{
		Load (1);
		Do ("RightPress");
		foreach (var page in new[] { "Levels", "LevelsLock" }) {
			var state = Clip (page);
			Assert.Equal (("LevelsAnim", 1f), (state.name, state.speed));
		}
		Assert.True (Active ("LeftButton"));
		Assert.False (Active ("RightButton"));
		Do ("LeftPress");
		foreach (var page in new[] { "Levels", "LevelsLock" }) {
			var state = Clip (page);
			Assert.Equal (("LevelsAnim", -1f, state.length), (state.name, state.speed, state.time));
		}
		Assert.False (Active ("LeftButton"));
		Assert.True (Active ("RightButton"));
	}

	[Fact]
	public void BackClickedReturnsToTheMenuWithoutTheSplash ()
	{
		Load (0);
		Load (1);
		Do ("BackClicked");
		// The extra frame runs the menu's Start, which the tap's frame skips because the load
		// comes at its end. Loading the menu first has already used up the splash.
		Engine.Frame ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.False (Active ("Splash"));
	}

	[Fact]
	public void ButtonsPressDownWithAClickAndComeBack ()
	{
		Load (1);
		// Start is typed as a handler here, so Tap calls the first script that declares a public
		// Start. The asserts show it presses the Button with a click.
		Do ("Start");
		Assert.True (Playing ("ClickSound"));
		Assert.Equal (0.8f, Scale ("Button"));
		Do ("ButtonReleased");
		Assert.Equal (1f, Scale ("Button"));
	}
}
