/*
 * Runs the main menu. It shows a splash once per app run, starts the ad services, and handles
 * play, store links and an exit dialog that the Android back key opens.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScipt : MonoBehaviour {
	public SoundManager sound;
	public GameObject exitDialoge;

	public GameObject splash;
	/// <summary>
	/// Static, so it survives scene loads; returning to the menu later skips the splash.
	/// </summary>
	private static bool splashCheck=false;


	void Start () {


		if (!splashCheck) {

			splashCheck = true;
			StartCoroutine(splashOff());

		}

		AdsManager.instance.InitAllAds(); 


	}
	IEnumerator splashOff()
	{
		splash.SetActive(true);
		yield return new WaitForSeconds (2.5f);
		splash.SetActive(false);
	}
	 void Update()
	{
		// On Android the back button is reported as KeyCode.Escape. It shows an interstitial and
		// opens the exit dialog rather than quitting.
		if (Application.platform == RuntimePlatform.Android  && Input.GetKeyDown(KeyCode.Escape))
		{
				AdsManager.instance.ShowInterstitial ();
			exitDialoge.SetActive (true);
		
		}


	}

	public void buttonUnPress(GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
	public void PlayClicked(GameObject obj)
	{
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		sound.ButtonClickSound ();
		// Loads scene index 1 in build order.
		Application.LoadLevel (1);
	}
	public void MoreApps(GameObject obj)
	{
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		sound.ButtonClickSound ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Publisher");

	}
	public void feedBack(GameObject obj)
	{
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		sound.ButtonClickSound ();
		Application.OpenURL ("market://details?id=com.example.cabgame");

	}
	public void ExitYes()
	{
		sound.ButtonClickSound ();
		Application.Quit ();

	}
	public void ExitNo()
	{
		sound.ButtonClickSound ();
		exitDialoge.SetActive (false);
	}


}
