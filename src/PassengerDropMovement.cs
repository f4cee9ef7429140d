using UnityEngine;


/// <summary>
/// Walks the passenger toward child 2 of the current drop spot.
/// </summary>
public class PassengerDropMovement : MonoBehaviour {


	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

		gameObject.transform.LookAt (LevelManager.lastparking.transform.GetChild (2).transform.position);


		
		GetComponent<Animation>().Play ("Move_Walk225");

		// A step of 0.06 units per frame, not scaled by time, so walking speed depends on frame
		// rate. LevelManager.lastparking must be set, or this throws every frame.
		transform.position =  Vector3.MoveTowards(transform.position, LevelManager.lastparking.transform.GetChild(2).transform.position ,0.06f);
	}

}
