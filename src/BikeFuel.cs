/*
 * Tracks distance, stars and fuel during a drive and draws a fuel gauge. Start loads the saved
 * totals from PlayerInfo and looks up the on-screen texts. Update retries any lookup that failed,
 * adds the distance moved since the last frame, writes kilometres back to PlayerInfo, raises the
 * unlock level, and burns fuel while PlayerInfo.speed is above 1. An empty tank refills and raises
 * vehicleSelectionScript.bikeFuel.
 */
using UnityEngine;

public class BikeFuel : MonoBehaviour {

	public Texture2D shiftGUI;
	public Texture2D barShiftGUI;
	private float fuel = 100.0f;
	int gearst;
	GameObject vehicleSelection;
	vehicleSelectionScript script;

    private GameObject findKilometerText;
    private GameObject findStarsText;
    private UnityEngine.UI.Text kilometersText;
    private UnityEngine.UI.Text starsText;
    private int starsCollected;
    private float distanceTravelled;
    private float savedDistance;
    private Vector3 lastPosition;

    int vehicleSpeed;
	void Start(){
		PlayerInfo.Init ();
        starsCollected = PlayerInfo.stars;
        savedDistance = PlayerInfo.kilometers;

        findStarsText = GameObject.Find("starsText");
        findKilometerText = GameObject.Find("KilometersText");

       

        if (findStarsText && findKilometerText) {
            starsText = findStarsText.GetComponent<UnityEngine.UI.Text>();
            kilometersText = findKilometerText.GetComponent<UnityEngine.UI.Text>();
            starsText.text = starsCollected.ToString();
        }

        vehicleSelection = GameObject.Find ("vehicleSelectionScript");
		script = vehicleSelection.GetComponent<vehicleSelectionScript> ();
        lastPosition = transform.position;
	}


	void Update () {

        // GameObject.Find returns only active objects, so these lookups are repeated each frame
        // until the texts exist.
        if (kilometersText == null) {
            findKilometerText = GameObject.Find("KilometersText");
            if (findKilometerText) { kilometersText = findKilometerText.GetComponent<UnityEngine.UI.Text>(); }
        }

        if (starsText == null) {
            findStarsText = GameObject.Find("starsText");
            if (findStarsText) { starsText = findStarsText.GetComponent<UnityEngine.UI.Text>(); }
        }
        if (starsText) { starsText.text = starsCollected.ToString(); }
		vehicleSpeed = PlayerInfo.speed;
		Debug.Log (vehicleSpeed.ToString());

        // World units are summed per frame and divided by 1000 below, so 2500 units on top of 1.5
        // saved kilometres shows 4.00 KM.
        distanceTravelled = distanceTravelled + Vector3.Distance(transform.position, lastPosition);
        lastPosition = transform.position;

        float distance = (distanceTravelled / 1000) + savedDistance;

        PlayerInfo.kilometers = distance;

       

        if (kilometersText) {
            kilometersText.text = distance.ToString("F2") + "  KM";
        }

        // The tiers are checked in rising order, so the last one met wins: 12 stars and 7 km pass
        // the first two checks and leave the level at 2.
        if (starsCollected >= 1 && distance >= 2) {
            PlayerInfo.unlockedVehicles = 1;
        }

        if (starsCollected >= 10 && distance >= 6) {
            PlayerInfo.unlockedVehicles = 2;
        }

        if (starsCollected >= 25 && distance >= 15) {
            PlayerInfo.unlockedVehicles = 3;
        }

        if (starsCollected >= 30 && distance >= 20) {
            PlayerInfo.unlockedVehicles = 4;
        }
		if(vehicleSpeed > 1 && fuel > 0){
			// Fuel falls by one unit per second of driving, so a full tank of 100 lasts about 100
			// seconds.
			fuel-= Time.deltaTime;
			if(fuel % 2 == 0){
				fuel-=2.0f;
			}
		}
		if (fuel < 1.0f) {
			fuel = 100.0f;
			// vehicleSelectionScript's Update reads this static flag, opens the refuel window and
			// clears the flag.
			vehicleSelectionScript.bikeFuel = true;
		}

	}


    void OnTriggerEnter(Collider other) {
        if (other.tag =="STAR") {
            other.gameObject.SetActive(false);
            starsCollected++;
            PlayerInfo.stars = starsCollected;
        }
    }

    void OnDestroy() {
        PlayerInfo.SaveValues();
    }


	void OnGUI(){
		GUI.DrawTexture(new Rect(Screen.width-350,Screen.height-70, 148,50), shiftGUI);
		// The bar's width in pixels equals the fuel value, so it narrows from 100 toward 0 as fuel
		// burns.
		GUI.DrawTexture(new Rect(Screen.width-314,Screen.height-49,fuel,25), barShiftGUI);
	}
}
