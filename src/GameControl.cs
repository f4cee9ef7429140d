/*
 * Turns on-screen touch buttons into input values for the player's car and runs the in-race HUD:
 * the gear display, brake lights, turn and hazard signals, pause, control-mode dialogs and scene
 * changes. setDefaultControls must run before any handler, because it fills vehiclecontrols,
 * backlights and carsignals, which most handlers read. Throttle, reverse, steer and handbrake are
 * set to 0 or 1 on press and cleared on release, so each Pressed handler relies on its Released
 * partner. Dialogs open by playing DialogueAnim forward and close by playing it backward from its
 * end. Time.timeScale is 0 while paused and is set back to 1 whenever play resumes or a scene
 * loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EVP;
using DG.Tweening;

public class GameControl : MonoBehaviour
{
	private VehicleStandardInput vehiclecontrols;
	public Animation anim;
	public GameObject brakeButton;
	public GameObject gearNeutral;
	public GameObject gearDrive;
	public GameObject gearReverse;
	public Slider healthSlider;
	public GameObject controldialoge;
	public GameObject steercontrols;
	/// <summary>
	/// Gear index that cycles 0, 1, 2, 3 and back to 0. RaceButtonPressed never reads it; it checks
	/// which gear image is active instead.
	/// </summary>
	private int  gearNo=0;
	public SoundManager sound;
	public GameObject backlights;
	public GameObject carsignals;
	public GameObject generalcontrols;
	/// <summary>
	/// When true, the race button follows the displayed gear. When false, it always drives forward.
	/// </summary>
	public bool isGear;

	public GameObject leftSignalActiveBtn;
	public GameObject rightSignalActiveBtn;
	public GameObject parkingSignalActiveBtn;

	/// <summary>
	/// One on/off state shared by all three signal buttons, flipped by every ResetSignalLights
	/// call.
	/// </summary>
	bool isactive;
	public GameObject tiltBreakbtn;

	public GameObject pauseDialoge;
	public GameObject ObjectiveDialoge;
	/// <summary>
	/// Holds the pending freeze coroutine so that Resume can stop it.
	/// </summary>
	IEnumerator pauseWait;

	void Start ()
	{
		// The level starts with the objective dialog open. objectiveok closes it and opens the
		// control-choice dialog.
		ObjectiveDialoge.SetActive(true);
		AdsManager.instance.HideBanner();


	}
	/// <summary>
	/// Binds the handlers to a spawned car: its input component and its child objects named
	/// backlights and carsignals. Call this before any button handler runs.
	/// </summary>
	public void setDefaultControls(GameObject obj)
	{
		vehiclecontrols=obj.GetComponent<VehicleStandardInput>();
		backlights=obj.transform.FindChild("backlights").gameObject;
		carsignals=obj.transform.FindChild ("carsignals").gameObject;
	}
	void Update ()
	{


		// This is sent every frame, so the banner stays hidden for as long as this component is
		// running.
		AdsManager.instance.HideBanner();

	

	}
	public void GearPress()
	{

		sound.ButtonClickSound ();
		// Steps the gear, with 3 wrapping to 0. For example, pressing at 1 gives 2, which shows
		// the neutral image just as 0 does; the next press gives 3, which is reverse.
		if(gearNo==3)
		{
			gearNo=0;
		}
		else
		{
			gearNo++;
		}
		if(gearNo==0)
		{
			gearNeutral.SetActive(true);
			gearDrive.SetActive(false);
			gearReverse.SetActive(false);
		}
		if(gearNo==1)
		{
			Debug.Log ("1");
			gearNeutral.SetActive(false);
			gearDrive.SetActive(true);
			gearReverse.SetActive(false);
		}
		if(gearNo==2)
		{
			gearNeutral.SetActive(true);
			gearDrive.SetActive(false);
			gearReverse.SetActive(false);
		}
		if(gearNo==3)
		{
			gearNeutral.SetActive(false);
			gearDrive.SetActive(false);
			gearReverse.SetActive(true);
		}
	}

	/// <summary>
	/// Clears throttle and reverse only; steering and handbrake keep their values.
	/// </summary>
	public void InputValuesReset()
	{
		vehiclecontrols.forwardInput = 0;
		vehiclecontrols.reverseInput = 0;
	}
	public void ButtonReleased(GameObject obj)
	{
		obj.transform.localScale=new Vector3(1f,1f,1f);	
	}

	public void RaceButtonPressed()
	{
		Debug.Log ("race button clicked");
		// In gear mode the active gear image decides the input. Drive sets forward to 1. Reverse
		// clears forward and sets reverse to 1. Neutral clears both.
		if(isGear)
		{
			if(gearDrive.activeSelf==true)
			{
				Debug.Log ("race button clicked");
				vehiclecontrols.forwardInput = 1f;
			}
			else if(gearReverse.activeSelf==true)
			{
				vehiclecontrols.forwardInput = 0;
				vehiclecontrols.reverseInput = 1f;
			}
			else
			{
				Debug.Log ("race button clicked 000000");
				vehiclecontrols.forwardInput = 0;
				vehiclecontrols.reverseInput = 0;

			}

		}
		else
			vehiclecontrols.forwardInput=1f;
	}
	public void RaceButtonReleased()
	{
		// Both axes are cleared in gear mode, because the press may have set either one.
		if(isGear)
		{
			vehiclecontrols.forwardInput = 0;
			vehiclecontrols.reverseInput = 0;
		}
		else
			vehiclecontrols.forwardInput = 0;

	}
	public void ReverseButtonPressed()
	{
		Debug.Log ("reverse button clicked");
		// Forward is cleared, so only reverse is held while this button is down.
		vehiclecontrols.forwardInput = 0;
		vehiclecontrols.reverseInput= 1f;
	}
	public void ReverseButtonReleased()
	{
		Debug.Log ("reverse button clicked");
		vehiclecontrols.reverseInput= 0;

	}
	public void BreakButtonPressed()
	{
		// The handbrake and the brake lights go on together here and go off together in
		// BreakButtonReleased.
		vehiclecontrols.handbrakeInput = 1;
		backlights.SetActive (true);
	}
	public void BreakButtonReleased()
	{
		vehiclecontrols.handbrakeInput = 0;
		backlights.SetActive (false);
	}
	public void NosButtonPressed()
	{

	}
	public void NosButtonReleased()
	{

	}

	public void LeftButtonPressed(GameObject obj)
	{
		// Shrinks the button to 0.8 as press feedback; the matching Released handler restores
		// scale 1.
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);

		// -1 is full left and 1 is full right; release writes 0.
		vehiclecontrols.steerInput = -1;
	}
	public void LeftButtonReleased(GameObject obj)
	{
		obj.transform.localScale=new Vector3(1f,1f,1f);

		vehiclecontrols.steerInput = 0;
	}
	public void RightButtonPressed(GameObject obj)
	{obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		vehiclecontrols.steerInput = 1;
	}
	public void RightButtonReleased(GameObject obj)
	{obj.transform.localScale=new Vector3(1f,1f,1f);
		vehiclecontrols.steerInput = 0;
	}
	public void CameraSwitchPressed(GameObject obj)
	{obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
	}
	public void CameraSwitchReleased(GameObject obj)
	{
		obj.transform.localScale=new Vector3(1f,1f,1f);

	}
	public void PauseButtonClicked(GameObject obj)
	{
	
		// Forward playback at speed 1 opens the dialog. Resume plays the same clip backward.
		pauseDialoge.GetComponent<Animation> () ["DialogueAnim"].speed = 1f;
		pauseDialoge.GetComponent<Animation>().Play ();
		// Time freezes only 0.3 s later, so the opening animation plays first. WaitForSeconds
		// counts scaled time, which is still 1 at this point.
		pauseWait = waitforTimeScaleZero (0.3f);
		StartCoroutine (pauseWait);
		sound.ButtonClickSound ();
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		pauseDialoge.SetActive (true);
		generalcontrols.SetActive (false);
		AdsManager.instance.ShowInterstitial ();
	}
	/// <summary>
	/// Waits t seconds of scaled time, then stops game time.
	/// </summary>
	IEnumerator waitforTimeScaleZero(float t)
	{
		yield return new WaitForSeconds (t);
		Time.timeScale = 0f;

	}
	public void ResumeButtonClicked(GameObject obj)
	{
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		sound.ButtonClickSound ();
		// A Resume within 0.3 s of the pause ends the pending freeze.
		if (pauseWait != null)
			StopCoroutine (pauseWait);
		Time.timeScale = 1f;
		// Plays DialogueAnim backward from its last frame to close the dialog. pauseDialoge itself
		// is left active.
		pauseDialoge.GetComponent<Animation> () ["DialogueAnim"].speed = -1f;
		pauseDialoge.GetComponent<Animation> () ["DialogueAnim"].time = pauseDialoge.GetComponent<Animation>()["DialogueAnim"].length; 
		pauseDialoge.GetComponent<Animation>().Play ();
		generalcontrols.SetActive (true);
	}
	public void RestartButtonClicked(GameObject obj)
	{
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		sound.ButtonClickSound ();
		// Time.timeScale is global and carries over to the next scene, so it is reset before
		// loading.
		Time.timeScale = 1f;
		// Reloads the scene that is currently open.
		Application.LoadLevel (Application.loadedLevel);
	}
	public void MainMenuClicked(GameObject obj)
	{
		AdsManager.instance.ShowInterstitial ();
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		sound.ButtonClickSound ();
		Time.timeScale = 1f;

		Application.LoadLevel (0);

	}
	public void NextLevelButtonClicked(GameObject obj)
	{
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		sound.ButtonClickSound ();
		Time.timeScale = 1f;
		// Reloads the current scene, the same as RestartButtonClicked.
		Application.LoadLevel (Application.loadedLevel);
	}


	public void objectiveok()
	{
		sound.ButtonClickSound ();

		ObjectiveDialoge.SetActive(false);
		ObjectiveDialoge.GetComponent<Animation> () ["DialogueAnim"].speed = -1f;
		ObjectiveDialoge.GetComponent<Animation> () ["DialogueAnim"].time = ObjectiveDialoge.GetComponent<Animation>()["DialogueAnim"].length; 
		ObjectiveDialoge.GetComponent<Animation>().Play ();
		// Opens the dialog where the player picks TiltControl or ButtonControl.
		controldialoge.SetActive(true);

	}
	/// <summary>
	/// Tilt steering: sets the shared Constants flags, hides the on-screen steering, closes the
	/// pause and control dialogs by reverse playback, and swaps the standard brake button for the
	/// tilt brake button.
	/// </summary>
	public void TiltControl()
	{
		sound.ButtonClickSound ();
		Constants.starttime = true;
		Constants.tiltcontrol = true;

		steercontrols.SetActive (false);
		generalcontrols.SetActive (true);

		Time.timeScale = 1f;	
		pauseDialoge.GetComponent<Animation> () ["DialogueAnim"].speed = -1f;
		pauseDialoge.GetComponent<Animation> () ["DialogueAnim"].time = pauseDialoge.GetComponent<Animation>()["DialogueAnim"].length; 
		pauseDialoge.GetComponent<Animation>().Play ();

		controldialoge.GetComponent<Animation> () ["DialogueAnim"].speed = -1f;
		controldialoge.GetComponent<Animation> () ["DialogueAnim"].time = controldialoge.GetComponent<Animation>()["DialogueAnim"].length; 
		controldialoge.GetComponent<Animation>().Play ();


		tiltBreakbtn.SetActive (true);
		brakeButton.SetActive (false);
	
	}
	/// <summary>
	/// The mirror of TiltControl with tiltcontrol set to false: the steering buttons and the
	/// standard brake button are shown, and the tilt brake button is hidden.
	/// </summary>
	public void ButtonControl()
	{
		sound.ButtonClickSound ();
		Time.timeScale = 1f;	

		pauseDialoge.GetComponent<Animation> () ["DialogueAnim"].speed = -1f;
		pauseDialoge.GetComponent<Animation> () ["DialogueAnim"].time = pauseDialoge.GetComponent<Animation>()["DialogueAnim"].length; 
		pauseDialoge.GetComponent<Animation>().Play ();

		controldialoge.GetComponent<Animation> () ["DialogueAnim"].speed = -1f;
		controldialoge.GetComponent<Animation> () ["DialogueAnim"].time = controldialoge.GetComponent<Animation>()["DialogueAnim"].length; 
		controldialoge.GetComponent<Animation>().Play ();

		Constants.starttime = true;
		Constants.tiltcontrol = false;
		steercontrols.SetActive (true);
		generalcontrols.SetActive (true);
		brakeButton.SetActive (true);
		tiltBreakbtn.SetActive (false);
	}
	public void HornBtnClick(GameObject obj)
	{

		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		sound.HornSound ();


	}
	public void HornBtnOff(GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		sound.HornSoundoff ();

	}

	/// <summary>
	/// Works as a toggle, because ResetSignalLights flips the shared isactive on every call.
	/// Pressing left and then right turns left on, and the right press only clears everything.
	/// </summary>
	public void leftSignal(GameObject btn)
	{
		ResetSignalLights ();
		if (isactive) {
			carsignals.SetActive (true);
			// Child 1 of carsignals blinks for left; child 0 blinks for right.
			StartCoroutine (Signalactivated (carsignals.transform.GetChild (1).gameObject, leftSignalActiveBtn));	
		} else {
			
		}

	}
	public void rightSignal(GameObject btn)
	{
		ResetSignalLights ();

		if (isactive) {
			carsignals.SetActive (true);
			StartCoroutine (Signalactivated(carsignals .transform.GetChild (0).gameObject,rightSignalActiveBtn));

		} else {

		}
	}
	public void ParkingSignal(GameObject btn)
	{
		ResetSignalLights ();

		if (isactive) {
			
			// Both lamps stay on and the whole carsignals object blinks instead, so the two flash
			// together.
			carsignals.transform.GetChild (0).gameObject.SetActive (true);
			carsignals.transform.GetChild (1).gameObject.SetActive (true);
			carsignals.SetActive (false);
			StartCoroutine (Signalactivated(carsignals ,parkingSignalActiveBtn));

		} else {

		}
	}
	void ResetSignalLights()
	{
		// StopAllCoroutines ends every coroutine on this component, including a running blink loop
		// and a pending pause freeze.
		StopAllCoroutines ();
		isactive = !isactive; 
		carsignals.transform.GetChild (0).gameObject.SetActive (false);
		carsignals.transform.GetChild (1).gameObject.SetActive (false);

		leftSignalActiveBtn.SetActive (false);
		rightSignalActiveBtn.SetActive (false);
		parkingSignalActiveBtn.SetActive (false);

	}
	/// <summary>
	/// Blink loop: 0.3 s on with a sound, then 0.5 s off, then it restarts itself. This gives a 0.8
	/// s period that runs until StopAllCoroutines.
	/// </summary>
	IEnumerator Signalactivated(GameObject temp,GameObject signalbtn)			
	{
		temp.SetActive (true);
		signalbtn.SetActive (true);
		sound.signalBlinkSounds ();
		yield return new WaitForSeconds (0.3f);
		temp.SetActive (false);
		signalbtn.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (Signalactivated(temp,signalbtn));
	}
}
