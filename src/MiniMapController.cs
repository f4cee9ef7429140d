/*
 * Switches between the driving HUD and a full-screen minimap view. Opening the map hides both
 * canvases, enables the map camera and sets Time.timeScale to 0. Cancel restores each object and
 * sets the time scale back to 1.
 */
using UnityEngine;

public class MiniMapController : MonoBehaviour {
	public GameObject mainCanvas;
	public GameObject minimapCanvas;
	public GameObject cancelButton;
	public GameObject MiniMapCamera;
	public GameObject zoomButton;

	// Use this for initialization
	void Start () {
		zoomButton.SetActive (true);
		cancelButton.SetActive (false);
		MiniMapCamera.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void ClickOnMinimap(){
		zoomButton.SetActive (false);
		cancelButton.SetActive (true);
		minimapCanvas.SetActive (false);
		mainCanvas.SetActive (false);
		MiniMapCamera.SetActive (true);
		Time.timeScale = 0;

	}


	public void Cancel(){
		zoomButton.SetActive (true);
		MiniMapCamera.SetActive (false);
		cancelButton.SetActive (false);
		minimapCanvas.SetActive (true);
		mainCanvas.SetActive (true);
		Time.timeScale = 1;

	}

}
