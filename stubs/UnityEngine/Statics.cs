// Stand-in for the Unity engine (not Unity): the static services that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Time {
        /// <summary>
        /// Set by each frame to a fixed 0.02 s times timeScale, not measured as in Unity.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input {
        public static bool GetKeyUp(KeyCode key) => Runtime.keysUp.Contains(key);
    }

    public static class Screen {
        public static int width = 1024, height = 768;
    }

    public static class Debug {
        public static void Log(object message) => Runtime.log.Add(message?.ToString() ?? "Null");
    }

    public static class Application {
        /// <summary>
        /// Logs the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    public static class Physics {
        /// <summary>The only ground is the plane y = 0.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
            hit = new RaycastHit();
            Vector3 unit = direction * (1 / direction.magnitude);
            float along = unit.y == 0 ? -1 : -origin.y / unit.y;
            if (along < 0 || along > distance) return false;
            hit.point = origin + unit * along;
            return true;
        }
    }

    public static class GUI {
        public static void DrawTexture(Rect position, Texture image) => Runtime.draws.Add($"DrawTexture {image?.name} {position}");
    }

    public static class Gizmos {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) => Runtime.draws.Add($"Line {color} {from} {to}");
        public static void DrawWireSphere(Vector3 center, float radius) => Runtime.draws.Add($"WireSphere {color} {center} {radius}");
    }

    /// <summary>Kept as key=value lines in ~/.local/share/game/PlayerPrefs.txt, so progress lasts between runs.</summary>
    public static class PlayerPrefs {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game", "PlayerPrefs.txt");

        static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        internal static void Forget() => values = null;
        /// <summary>
        /// A stored value that is not an integer makes int.Parse throw, where Unity returns the
        /// default for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out string v) ? float.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetFloat(string key, float value) => Values[key] = value.ToString();

        public static void Save() {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
