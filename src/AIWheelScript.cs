/*
 * Keeps a visible wheel in step with its WheelCollider each frame. It spins the wheel by the
 * collider's rpm, copies the steer angle into its local yaw, and places the wheel where the
 * suspension holds it.
 */
using UnityEngine;

public class AIWheelScript : MonoBehaviour {

    public WheelCollider myWheelCollider;

	// Use this for initialization
	void Start () {
	


	}
	
	// Update is called once per frame
	void Update () {
	
		// rpm / 60 * 360 gives degrees per second, so 60 rpm turns 360 degrees each second, scaled
		// here by the frame time.
		transform.Rotate(myWheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);

        Vector3 wheelEuler = transform.localEulerAngles;

        wheelEuler.y = myWheelCollider.steerAngle - transform.localEulerAngles.z;

        transform.localEulerAngles = wheelEuler;


        RaycastHit hit;
        Vector3 wheelPosition;

        // The ray reaches radius plus suspension travel. On a hit the wheel centre sits one radius
        // above the contact point; otherwise it hangs at full suspension extension.
        if (Physics.Raycast(myWheelCollider.transform.position, -myWheelCollider.transform.up, out hit, myWheelCollider.radius + myWheelCollider.suspensionDistance)) {
            wheelPosition = hit.point + myWheelCollider.transform.up * myWheelCollider.radius;
        }

        else {
            wheelPosition = myWheelCollider.transform.position - myWheelCollider.transform.up * myWheelCollider.suspensionDistance;
        }

        transform.position = wheelPosition;

	}
}
