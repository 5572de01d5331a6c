// Stand-in for the Unity engine (not Unity): the parts that only hold values. No physics, no rendering.
namespace UnityEngine {
    public class Rigidbody : Component {
        public Vector3 centerOfMass;
    }

    public class Collider : Component { }

    /// <summary>Its values stay as set: rpm is what the host's physics command gives it.</summary>
    public class WheelCollider : Collider {
        public float steerAngle, motorTorque, brakeTorque, radius, rpm, suspensionDistance;
    }

    public class Light : Component {
        public float intensity = 1;
    }

    public class Texture : Object { }

    public class Texture2D : Texture {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Nothing is rendered, so the pixels are blank.</summary>
        public byte[] EncodeToPNG() => BigGustave.PngBuilder.Create(width, height, false).Save();
    }

    public class Sprite : Object {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public struct RaycastHit {
        public Vector3 point;
    }
}

namespace UnityEngine.UI {
    public class Image : Component {
        public Sprite sprite;
    }

    public class Text : Component {
        public string text = string.Empty;
    }
}
