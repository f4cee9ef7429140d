/*
 * Cycles the object's first three children as an endless four-step animation, with 0.5 s per step.
 */
using UnityEngine;
using System.Collections;

public class ParkingAnimScript : MonoBehaviour {
	

	void Start () {
	
		StartCoroutine (animate ());
	}

	void Update () {
	
	}
	/// <summary>
	/// Each step hides one child and shows the other two. The hidden child goes 0, 1, 2, 1, then
	/// the coroutine restarts itself, giving a 2 s loop. The object needs at least three children.
	/// </summary>
	IEnumerator animate()
	{
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (1).gameObject.SetActive (true);
		transform.GetChild (2).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);

		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);

		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (true);
		transform.GetChild (2).gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);

		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (animate ());
	}
}
