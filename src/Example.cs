/*
 * Keyboard helper for screenshots and progress. F1 to F4 pick a capture size, H and U hide and
 * show the GUI controls, L writes preset kilometres and stars to PlayerInfo and saves them, and Y
 * captures a screen region through the CaptureAndSave found in Start. Capture results are logged
 * through event handlers.
 */
using UnityEngine;

public class Example : MonoBehaviour {
    CaptureAndSave snapShot;
    public GameObject guiControls;
    private string x = "0",y="0",width="0",height="0";
	// Use this for initialization
	void Start () {
        snapShot = FindObjectOfType(typeof(CaptureAndSave)) as CaptureAndSave;
        print(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures));

     

	}

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable stops the static events from
        // calling this object once it is disabled or destroyed.
        CaptureAndSaveEventListener.onError += OnError;
        CaptureAndSaveEventListener.onSuccess += OnSuccess;
    }

    void OnDisable()
    {
        CaptureAndSaveEventListener.onError -= OnError;
        CaptureAndSaveEventListener.onSuccess -= OnSuccess;
    }


    void OnError(string error)
    {
        Debug.Log("Error : " + error);
    }
    void OnSuccess(string msg)
    {
        Debug.Log("Success : " + msg);
    }

    // Update is called once per frame
	void Update () {

        if (Input.GetKeyUp(KeyCode.F1))
        {
            Debug.Log("in 1");
            width = "800";
            height = "500"; 
        }
        if (Input.GetKeyUp(KeyCode.F2))
        {
            width = "1024";
            height = "600"; 
        }
        if (Input.GetKeyUp(KeyCode.F3))
        {
            width = "1280";
            height = "800"; 
        }
        if (Input.GetKeyUp(KeyCode.F4))
        {
            width = "800";
            height = "500"; 
        }
        if (Input.GetKeyUp(KeyCode.H)) {
            guiControls.SetActive(false);
        }
        if (Input.GetKeyUp(KeyCode.U)) {
            guiControls.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.L)) {
            PlayerInfo.kilometers = 30.0f;
            PlayerInfo.stars = 41;
            PlayerInfo.SaveValues();
        }
        if (Input.GetKeyUp(KeyCode.Y))
        {

            // The region starts at 0,0, and width and height stay "0" until one of F1 to F4 sets
            // them.
            snapShot.CaptureAndSaveToAlbum(int.Parse(x), int.Parse(y), int.Parse(width),int.Parse(height));
        }
	}
}
