/*
 * In LateUpdate, after other movement, moves the camera over the target while keeping its own
 * height.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform Target;

    void LateUpdate() {
            transform.position = new Vector3(Target.position.x, transform.position.y, Target.position.z);
	}
}
