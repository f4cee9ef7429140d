/*
 * Sets up a level scene from saved progress. It shows the player's cash, and for level numbers 1
 * to 30 it opens the objective dialog, sets two passengers and picks two random parking spots. The
 * chosen spots are detached from their shared parent. The last one picked gets a red-dot sprite,
 * is hidden, and is published through the static lastparking, which PassengerDropMovement reads
 * every frame as its walk target. Statics are reset in Start because static fields keep their
 * values when a scene reloads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	public static int LevelTotalCoin;
	public GameObject objectivedialoge;
	public GameObject Civilians;

	/// <summary>
	/// Index of the most recent random pick, overwritten on each loop pass.
	/// </summary>
	int rand;
	public GameObject parkingpos;
	/// <summary>
	/// Passenger count for the level. Start sets it to 2 for levels 1 to 30; otherwise it stays 0.
	/// </summary>
	public static int passenger;
	public Text cashtext;
	public Sprite redpoint;
	/// <summary>
	/// Static, so other scripts can reach the current destination without a reference. It is null
	/// until SetParking runs.
	/// </summary>
	public  static GameObject lastparking;
	/// <summary>
	/// Waits 2 s and does nothing else; it does not close the objective dialog.
	/// </summary>
	IEnumerator objectivedisappear()
	{
		yield return new WaitForSeconds(2f);
	}

	/// <summary>
	/// Needs num to be at least 1, and at least num children under parkingpos.
	/// </summary>
	public void SetParking(int num)
	{
		for (int a = 0; a < num; a++) {
			
			// Random.Range with int arguments excludes the upper bound, so rand is always a valid
			// child index.
			rand = Random.Range (0,parkingpos.transform.childCount);

			parkingpos.transform.GetChild (rand).gameObject.SetActive (true);
			lastparking=parkingpos.transform.GetChild (rand).gameObject;
			// Detaching removes the spot from parkingpos, so childCount drops and the spot cannot
			// be drawn again. Example: with 5 spots and num 2, the first draw is from 0 to 4 and
			// the second from the remaining four, 0 to 3.
			parkingpos.transform.GetChild (rand).parent =null;

		}
		// Only the final pick gets the red-dot sprite, loaded from a Resources folder, on its
		// child 1. Earlier picks stay active with their default look.
		lastparking.transform.GetChild (1).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("red-dot");

		// The marked destination starts hidden, so it does not show at level start.
		lastparking.SetActive (false);
	}

	void Start () {
		lastparking=null;
		passenger=0;
		// GetInt returns 0 when no cash has been saved.
		cashtext.text = PlayerPrefs.GetInt ("cash").ToString();

		// Every branch from 1 to 30 does the same setup. Any other levelno, including 0 when none
		// was saved, leaves passenger at 0 and lastparking null.
		if(PlayerPrefs.GetInt("levelno") == 1)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 2)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 3)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 4)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 5)
		{	
			objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 6)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 7)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 8)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 9)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 10)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 11)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 12)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 13)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 14)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 15)
		{	
			objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 16)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 17)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 18)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 19)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 20)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 21)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 22)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 23)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 24)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 25)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 26)
		{	
			objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 27)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 28)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 29)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
		else if(PlayerPrefs.GetInt("levelno") == 30)
		{	objectivedialoge.SetActive (true);
			StartCoroutine(objectivedisappear());
			passenger=2;
			SetParking(2);
		}
	}
	void Update () {


	}
}
