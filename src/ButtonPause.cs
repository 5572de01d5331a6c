/*
 * Pauses and resumes the game from two UI buttons. Pause sets Time.timeScale to 0 and Play sets it
 * back to 1, each swapping which button is shown. Start matches the buttons to the current scale.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour {

    public GameObject pause;
    public GameObject play;
	private bool paused;

	void Start () {
		if (Time.timeScale == 0) {
						pause.SetActive(false);
						paused = true;
				} else {
						play.SetActive (false);
						paused = false;
				}
	}
	
	public void Pause()
	{
		if (paused == false) {

			pause.SetActive(false);
			play.SetActive (true);
			paused = true;
			Time.timeScale = 0;
		
				}
	}

	public void Play()
	{
		if (paused) {
				pause.SetActive(true);
				play.SetActive (false);
				paused = false;
				Time.timeScale = 1;
				}
	}
}
