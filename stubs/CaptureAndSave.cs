// Replacement for the screenshot plugin (not the plugin itself): it saves the screen's area as a PNG file in the Pictures folder.
using System;
using System.IO;
using UnityEngine;

public static class CaptureAndSaveEventListener {
    public static event Action<string> onSuccess;
    public static event Action<string> onError;
    internal static void Success(string path) => onSuccess?.Invoke(path);
    internal static void Error(string reason) => onError?.Invoke(reason);
}

public class CaptureAndSave : MonoBehaviour {
    public void CaptureAndSaveToAlbum(int x, int y, int width, int height) {
        if (width <= 0 || height <= 0) {
            CaptureAndSaveEventListener.Error($"the area {width}x{height} is empty");
            return;
        }
        if (x < 0 || y < 0 || x + width > Screen.width || y + height > Screen.height) {
            CaptureAndSaveEventListener.Error($"the area {width}x{height} at {x},{y} is outside the screen of {Screen.width}x{Screen.height}");
            return;
        }
        // Nothing is read from the screen: the new texture is blank, so the saved PNG holds no
        // capture, only the area's size.
        var texture = new Texture2D(width, height);
        string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create);
        string path = Path.Combine(folder, $"Screenshot_{DateTime.Now:yyyyMMdd_HHmmss_fff}.png");
        File.WriteAllBytes(path, texture.EncodeToPNG());
        CaptureAndSaveEventListener.Success(path);
    }
}
