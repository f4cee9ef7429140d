/*
 * Runs the level selection screen. It shows locks on levels past the saved unlock count, stores
 * the chosen level in PlayerPrefs, and fills a timed loading bar before moving to the next scene
 * in build order. Two pages of levels are switched by playing LevelsAnim forward or backward on
 * the level group and the lock group together.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {


	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject levels;
	public GameObject levelsLock;
	public SoundManager sound;
	public GameObject lockDialog;
	public GameObject loading;
	public Image loadingbar;
	void Start()
	{
		SetLock ();
		AdsManager.instance.ShowChartBoost();
	}
	void SetLock()
	{
		// On a first run, only level 1 is unlocked.
		if (!PlayerPrefs.HasKey ("unlocklevelno")) {
			PlayerPrefs.SetInt ("unlocklevelno", 1);
		}
			// Shows lock overlays from index unlocklevelno to the end. Example: unlocklevelno 3
			// with 10 lock children activates children 3 to 9, leaving the first three levels
			// open.
			for (int a = PlayerPrefs.GetInt ("unlocklevelno"); a < levelsLock.transform.childCount; a++) {
			levelsLock.transform.GetChild (a).gameObject.SetActive (true);
			}
	} 
	public void LevelSelect(int levelnum)
	{
		sound.ButtonClickSound ();
		PlayerPrefs.SetInt("levelno",levelnum);
		loading.SetActive (true);
		StartCoroutine (loadlevel ());
	}
	public void LockClicked()
	{
		sound.ButtonClickSound ();
		lockDialog.SetActive (true);
	}
	public void LockDialogeOkBtn(GameObject obj)
	{
		sound.ButtonClickSound();
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		lockDialog.SetActive (false);
	}
	public void Start(GameObject obj)
	{

		sound.ButtonClickSound ();
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);

	}
	/// <summary>
	/// Adds 0.01 to the bar every 0.02 s by restarting itself. Image clamps fillAmount to the 0 to
	/// 1 range, so an empty bar reaches 1 after about 100 steps; the scene after this one in build
	/// order then loads.
	/// </summary>
	IEnumerator loadlevel()
	{

		yield return new WaitForSeconds(0.02f);
		if(loadingbar.fillAmount!=1) {
			loadingbar.fillAmount +=0.01f;
			StartCoroutine(loadlevel());	
		}
		else
		{
			StopAllCoroutines ();
			Application .LoadLevel (Application.loadedLevel+1);
		}
	}

	public void BackClicked(GameObject obj)
	{
		sound.ButtonClickSound ();
		obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		Application .LoadLevel (Application.loadedLevel-1);
	}

	public void ButtonReleased(GameObject obj)
	{
		obj.transform.localScale=new Vector3(1f,1f,1f);
	}
	public void RightPress()
	{
		levels.GetComponent<Animation> () ["LevelsAnim"].speed = 1f;
		levels.GetComponent<Animation>().Play ();
		levelsLock.GetComponent<Animation> () ["LevelsAnim"].speed = 1f;
		levelsLock.GetComponent<Animation>().Play ();
		leftButton.SetActive (true);
		rightButton.SetActive (false);
	}
	public void LeftPress()
	{
		// Backward playback has to start from the clip's end, so time is set to its length before
		// speed becomes -1.
		levels.GetComponent<Animation>() ["LevelsAnim"].time = levels.GetComponent<Animation>()["LevelsAnim"].length; 
		levels.GetComponent<Animation> () ["LevelsAnim"].speed = -1f;
		levels.GetComponent<Animation>().Play ();
		levelsLock.GetComponent<Animation>() ["LevelsAnim"].time = levelsLock.GetComponent<Animation>()["LevelsAnim"].length; 
		levelsLock.GetComponent<Animation> () ["LevelsAnim"].speed = -1f;
		levelsLock.GetComponent<Animation>().Play ();
		leftButton.SetActive (false);
		rightButton.SetActive (true);
	}
}
