using UnityEngine;

/// <summary>
/// The player's progress, loaded from and saved to PlayerPrefs; speed is the driver's speed in km/h and is not saved.
/// </summary>
public static class PlayerInfo {

    public static int stars;
    public static float kilometers;
    public static int speed;
    public static int unlockedVehicles;
    public static int currentVehicle;
    public static int totalVehicles = 5;
    public static bool soundOnn;

    // Loaded on first use, so a script that reads a value before any Init call sees the saved one.
    static PlayerInfo() {
        Init();
    }

    public static void Init() {
        stars = PlayerPrefs.GetInt("stars", 0);
        kilometers = PlayerPrefs.GetFloat("kilometers", 0);
        unlockedVehicles = PlayerPrefs.GetInt("unlockedVehicles", 0);
        currentVehicle = PlayerPrefs.GetInt("currentVehicle", 0);
        soundOnn = PlayerPrefs.GetInt("soundOnn", 1) == 1;
    }

    public static void SaveValues() {
        PlayerPrefs.SetInt("stars", stars);
        PlayerPrefs.SetFloat("kilometers", kilometers);
        PlayerPrefs.SetInt("unlockedVehicles", unlockedVehicles);
        PlayerPrefs.SetInt("currentVehicle", currentVehicle);
        PlayerPrefs.SetInt("soundOnn", soundOnn ? 1 : 0);
        PlayerPrefs.Save();
    }
}
