/*
 * Flashes two pairs of lights in turn: every intervalTime seconds the pair on this object and
 * secondLight swaps with the left pair between intensity 1 and 0. When PlayerInfo.soundOnn is
 * false, all four lights are switched off instead.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour {

	private Light siren;
	public Light secondLight;
	public Light leftLight;
	public Light secondLeftLight;

	 public float intervalTime = 0.1f;
	private float intervalTimer;
	private bool isOn;

	// Use this for initialization
	void Start () {
		PlayerInfo.Init ();
		siren = this.gameObject.light;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (PlayerInfo.soundOnn == false) {
			// The lights are cleared only while this light or leftLight is still lit.
			if (light.intensity > 0 || leftLight.intensity > 0) {
				light.intensity = 0;
				secondLight.light.intensity = 0;
				leftLight.light.intensity = 0;
				secondLeftLight.light.intensity = 0;
			}
		}
		else {
			intervalTimer += Time.deltaTime;
			if (intervalTimer > intervalTime) {
					isOn = !isOn;
					if (isOn) {
						light.intensity = 1;
						secondLight.light.intensity = 1;
						leftLight.light.intensity = 0;
						secondLeftLight.light.intensity = 0;
					} else {
						light.intensity = 0;
						secondLight.light.intensity = 0;
						leftLight.light.intensity = 1;
						secondLeftLight.light.intensity = 1;
					}
					// The timer resets to 0 instead of subtracting the interval, so each flash
					// lasts at least intervalTime.
					intervalTimer = 0; 
				}
		}
	}
}
