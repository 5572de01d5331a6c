/*
 * Spawns the chosen vehicle, handles switching to unlocked vehicles and runs the out-of-fuel
 * break. Start spawns the prefab for PlayerInfo.currentVehicle. Update keeps references to the
 * spawned clone, the skybox camera and the object named VEHICLE, and moves fuelPosition onto that
 * object. It also refreshes the lock icons and, when bikeFuel is raised, destroys the vehicle and
 * camera and shows the refuel window. The continue button respawns at fuelPosition.
 */
using UnityEngine;
using System.Collections;

public class vehicleSelectionScript : MonoBehaviour {

	public GameObject bikeFuelWindow;
	public GameObject bikeFuelContinuButton;
	public GameObject bikeFuelText;
	public UnityEngine.UI.Text messageText;
	public GameObject[] vehiclesPrefab;
	public GameObject[] lockIcons;
	/// <summary>
	/// Index requested by the last vehicle button; it is compared with currentVehicle and
	/// unlockedVehicles.
	/// </summary>
	int vehicleIndex;
	int tempCurrentVehicle;
	int currentVehicle;
	int totalVehicles;
	int unlockedVehicles;
	/// <summary>
	/// Instantiate names a copy after its prefab with "(Clone)" added, so this is the name the
	/// spawned vehicle is found by. The branches expect prefab i to be named VEHICLE-0i.
	/// </summary>
	string vehicleName = string.Empty;
	public Transform vehiclePosition;
	/// <summary>
	/// Follows the VEHICLE object every frame, so after that object is destroyed it still holds the
	/// last pose, which is used as the respawn point.
	/// </summary>
	public Transform fuelPosition;
	GameObject go;
	GameManager gm;
	GameObject findVehicle;
	GameObject findGUI_Convas;
	[HideInInspector]
	public static bool bikeFuel = false;
	public GameObject guiControlsWindow;
	GameObject findCamera;
	GameObject vehicle;
	public GameObject bannerFuelWindow;

	void Start () {
	
		currentVehicle = PlayerInfo.currentVehicle;

		if (currentVehicle == 0) {
			vehicleName = "VEHICLE-00(Clone)";		
		}

		else if (currentVehicle == 1) {
			vehicleName = "VEHICLE-01(Clone)";
		}

		else if (currentVehicle == 2) {
			vehicleName = "VEHICLE-02(Clone)";
		}

		else if (currentVehicle == 3) {
			vehicleName = "VEHICLE-03(Clone)";
		}

		else if (currentVehicle == 4) {
			vehicleName = "VEHICLE-04(Clone)";
		}

		// The index comes straight from PlayerInfo, so it must lie within vehiclesPrefab.
		Instantiate (vehiclesPrefab[currentVehicle], vehiclePosition.position, vehiclePosition.rotation);
		vehicle = GameObject.Find("VEHICLE");
		ButtonSound.gameSoundFunCall = true;
        bannerFuelWindow.SetActive(false);
		go = GameObject.Find ("GameManager");
		gm = go.GetComponent<GameManager> ();
		gm.bannerPending = true;
		gm.showBanner ();
		gm.fuelGUI = true;
	}

	void Update(){
	
		// Find sees only active objects, so the camera is looked up again each frame until it
		// exists, including after a destroy and respawn.
		if (findCamera == null) {
			findCamera = GameObject.Find ("SkyboxCamera");
		}

		if (currentVehicle == 0) {
			vehicleName = "VEHICLE-00(Clone)";		
		}
		
		else if (currentVehicle == 1) {
			vehicleName = "VEHICLE-01(Clone)";
		}
		
		else if (currentVehicle == 2) {
			vehicleName = "VEHICLE-02(Clone)";
		}
		
		else if (currentVehicle == 3) {
			vehicleName = "VEHICLE-03(Clone)";
		}
		
		else if (currentVehicle == 4) {
			vehicleName = "VEHICLE-04(Clone)";
		}

		// After DestroyImmediate the reference compares equal to null, so the next frames look up
		// the newly spawned clone by the name derived from currentVehicle.
		if (findVehicle == null) {
			findVehicle = GameObject.Find (vehicleName);
		}

		if (vehicle == null) {
			vehicle = GameObject.Find ("VEHICLE");
		}

		else {
			// Once the object is destroyed, vehicle is null and Find is retried, so fuelPosition
			// keeps the last pose it had.
			fuelPosition.position = vehicle.transform.position;
			fuelPosition.rotation = vehicle.transform.rotation;
				}

		currentVehicle = PlayerInfo.currentVehicle;
		totalVehicles = PlayerInfo.totalVehicles;
		unlockedVehicles = PlayerInfo.unlockedVehicles;
		// Icons 0 through unlockedVehicles inclusive are hidden, so level 2 hides the first three.
		// Nothing here shows an icon again.
		for (int i = 0; i <= unlockedVehicles; i++) {
			lockIcons[i].SetActive(false);
						}
		Debug.Log ("Vehicles Unlocked: " + unlockedVehicles);


		if (bikeFuel) {
			gm.fuelGUI = false;
				bikeFuel = false;
				bikeFuelWindow.SetActive (true);
				guiControlsWindow.SetActive (false);
				// DestroyImmediate removes them in this frame, before the refuel window waits and
				// the interstitial delay start side by side.
				DestroyImmediate (findVehicle);
				DestroyImmediate (findCamera);
            bannerFuelWindow.SetActive(true);
            StartCoroutine(waitForRefuel(3));
			StartCoroutine (showInterstitial(1));
				}
		}

	IEnumerator showInterstitial(float time){
		// WaitForSeconds runs on scaled time, so these delays stall while Time.timeScale is 0.
		yield return new WaitForSeconds(time);
		gm.interStitialCheck = true;
		gm.showInterstitial ();
	}
	IEnumerator waitForRefuel(float time){
		// The continue button stays hidden for the whole wait, so the vehicle cannot be respawned
		// before the time is up.
		bikeFuelContinuButton.SetActive (false);
		bikeFuelText.SetActive (true);
		yield return new WaitForSeconds (time);
		bikeFuelText.SetActive (false);
		bikeFuelContinuButton.SetActive (true);
	}
    public void bikeFuelButtonContinue() {
        bikeFuelWindow.SetActive(false);
		bannerFuelWindow.SetActive(false);
        guiControlsWindow.SetActive(true);
        // Spawns the current vehicle where fuelPosition last tracked it; later Update calls find
        // the new clone by name.
        Instantiate(vehiclesPrefab[currentVehicle], fuelPosition.position, fuelPosition.rotation);
        ButtonSound.gameSoundFunCall = true;
        gm.fuelGUI = true;
    }
	void OnDestroy(){	
		gm.hideBanner ();
	}


    /// <summary>
    /// Each vehicle button follows the same steps with its own index. It refuses the current
    /// vehicle or one above unlockedVehicles. Otherwise it destroys the old vehicle and skybox
    /// camera, spawns the new prefab at vehiclePosition and saves the choice.
    /// </summary>
    public void vehicleZero() {
        vehicleIndex = 0;
        Debug.Log("m in 0");
        if (currentVehicle != vehicleIndex) {
          if (vehicleIndex <= unlockedVehicles){
                DestroyImmediate(findVehicle);
                DestroyImmediate(findCamera);
                // Spawning at vehiclePosition rather than fuelPosition puts a newly chosen vehicle
                // back at the start point.
                Instantiate(vehiclesPrefab[vehicleIndex], vehiclePosition.position, vehiclePosition.rotation);
                ButtonSound.gameSoundFunCall = true;
                // currentVehicle is refreshed from PlayerInfo on the next Update, which also
                // changes the name used to find the new clone.
                PlayerInfo.currentVehicle = vehicleIndex;
                PlayerInfo.SaveValues();
        }
            else {
                messageText.text = "Unlock vehicle by collecting 12 stars";
                StartCoroutine(textDisappear());
            }
        }
		else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
		}

    public void vehicleOne() {
        vehicleIndex = 1;
        Debug.Log("m in 0");
        if (currentVehicle != vehicleIndex) {
            if (vehicleIndex <= unlockedVehicles){
                DestroyImmediate(findVehicle);
                DestroyImmediate(findCamera);
                Instantiate(vehiclesPrefab[vehicleIndex], vehiclePosition.position, vehiclePosition.rotation);
                ButtonSound.gameSoundFunCall = true;
                PlayerInfo.currentVehicle = vehicleIndex;
                PlayerInfo.SaveValues();
        }
            else {
                messageText.text = "Unlock vehicle by getting 1 star & 2KM";
				StartCoroutine(textDisappear());
            }
        }
		else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
		}

    public void vehicleTwo() {
        vehicleIndex = 2;
        if (currentVehicle != vehicleIndex) {
            if (vehicleIndex <= unlockedVehicles){
                DestroyImmediate(findVehicle);
                DestroyImmediate(findCamera);
                Instantiate(vehiclesPrefab[vehicleIndex], vehiclePosition.position, vehiclePosition.rotation);
                ButtonSound.gameSoundFunCall = true;
                PlayerInfo.currentVehicle = vehicleIndex;
                PlayerInfo.SaveValues();
        }
            else {
                messageText.text = "Unlock vehicle by getting 10 stars & 6KM";
				StartCoroutine(textDisappear());
            }
        }
		else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
		}

    public void vehicleThree() {
        vehicleIndex = 3;
        if (currentVehicle != vehicleIndex) {
                if(vehicleIndex <= unlockedVehicles){
                DestroyImmediate(findVehicle);
                DestroyImmediate(findCamera);
                Instantiate(vehiclesPrefab[vehicleIndex], vehiclePosition.position, vehiclePosition.rotation);
                ButtonSound.gameSoundFunCall = true;
                PlayerInfo.currentVehicle = vehicleIndex;
                PlayerInfo.SaveValues();
        }
        else {
            messageText.text = "Unlock vehicle by getting 25 stars & 15KM";
			StartCoroutine(textDisappear());
        }
        }
		else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
    }

    public void vehicleFour() {
        vehicleIndex = 4;
        if (currentVehicle != vehicleIndex) {
            if (vehicleIndex <= unlockedVehicles){
                DestroyImmediate(findVehicle);
                DestroyImmediate(findCamera);
                Instantiate(vehiclesPrefab[vehicleIndex], vehiclePosition.position, vehiclePosition.rotation);
                ButtonSound.gameSoundFunCall = true;
                PlayerInfo.currentVehicle = vehicleIndex;
                PlayerInfo.SaveValues();
					}
            else {
                messageText.text = "Unlock vehicle by getting 30 stars & 20KM";
				StartCoroutine(textDisappear());
            }
        }
		else {
			messageText.text = "Vehicle in use";
			StartCoroutine(textDisappear());
		}
    }
    IEnumerator textDisappear() {
        yield return new WaitForSeconds(2);
        // Clears whatever message is showing at that moment, whichever button set it.
        messageText.text = string.Empty;
    }
	
}
