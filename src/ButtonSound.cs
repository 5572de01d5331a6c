using UnityEngine;

/// <summary>
/// Applies the saved sound setting to the game's audio when asked through gameSoundFunCall.
/// </summary>
public class ButtonSound : MonoBehaviour {

    public static bool gameSoundFunCall;

    void Update() {
        if (gameSoundFunCall) {
            gameSoundFunCall = false;
            AudioListener.volume = PlayerInfo.soundOnn ? 1 : 0;
        }
    }
}
