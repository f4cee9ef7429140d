using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the game's sounds, each from its own AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource buttonClick;
	public AudioSource horn;
	public AudioSource signalBlink;

	public void ButtonClickSound()
	{
		buttonClick.Play ();
	}
	public void HornSound()
	{
		horn.Play ();
	}
	public void HornSoundoff()
	{
		horn.Stop ();
	}
	public void signalBlinkSounds()
	{
		signalBlink.Play ();
	}
}
