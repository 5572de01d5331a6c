/*
 * Drives a car around a loop of waypoints using wheel colliders. Start collects the waypoints
 * under pathGroup. Each frame GetSteer aims the front wheels at the current waypoint and moves on
 * to the next one once the car is within distFromPath, then Move drives or lightly brakes the rear
 * wheels around topSpeed. The obstacle trigger callbacks set isBreaking, which makes Move leave
 * the wheel torques untouched while the obstacle brake holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class AICarScript : MonoBehaviour {

    public Transform pathGroup;
    public float maxSteer = 15.0f;
    public WheelCollider WheelFL;
    public WheelCollider WheelFR;
    public WheelCollider WheelRL;
    public WheelCollider WheelRR;
    public float distFromPath = 20.0f;
    public float maxTorque = 50.0f;
    private List<Transform> path;
    public int currentPathObj;
    public float topSpeed = 150.0f;
    public float currentSpeed;
    public float decellarationSpeed = 10.0f;
    public bool isBreaking = false;
    public float maxBreakTorque = 3000f;
    public float minCarSpeed;

    public Vector3 centerOfMass;

	// Use this for initialization
	void Start () {
        // Replaces the center of mass that the rigidbody would otherwise work out from its
        // colliders, and does so before any driving begins.
        rigidbody.centerOfMass = centerOfMass;
        GetPath();
	}

    void GetPath() {
        // GetComponentsInChildren returns pathGroup itself plus every descendant in hierarchy
        // order, so the loop drops the parent and keeps the waypoints in that order.
        Transform[] pathTransform = pathGroup.GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        for (int i = 0; i < pathTransform.Length; i++) {
            if (pathTransform[i] != pathGroup) { path.Add(pathTransform[i]); }
        }
    }
	
	// Update is called once per frame
	void Update () {
        GetSteer();
        Move();
	}

    void GetSteer() {
        // The waypoint is moved to the car's own height, so the local vector holds only the
        // horizontal offset.
        Vector3 relativeVector = transform.InverseTransformPoint(new Vector3(path[currentPathObj].position.x, transform.position.y, path[currentPathObj].position.z));
        // x over magnitude is the sine of the angle to the target: dead ahead gives 0, directly
        // right gives maxSteer, and 45 degrees right with maxSteer 15 gives about 10.6.
        float newSteer = maxSteer * (relativeVector.x / relativeVector.magnitude);
        WheelFL.steerAngle = newSteer;
        WheelFR.steerAngle = newSteer;

        // Past the last waypoint the index wraps to 0, so the path is driven as a closed loop.
        if (relativeVector.magnitude <= distFromPath) {
            currentPathObj++;
            if (currentPathObj >= path.Count) {
                currentPathObj = 0;
            }
        }
    }

    void Move() {
        // 2 * 22 / 7f is 2 pi as a float, about 6.29, so the wheel's circumference times rpm
        // gives km/h; radius 0.5 at 500 rpm gives about 94.
        currentSpeed = 2 * 22 / 7f * WheelRL.radius * WheelRL.rpm * 60 / 1000;
        // Rounded to whole km/h before it is compared with topSpeed.
        currentSpeed = Mathf.Round(currentSpeed);

        // While braking for an obstacle the torques are left alone.
        if (isBreaking) { return; }

        // At or below topSpeed the rear wheels drive with no brake. Above it they coast with a
        // light brake of decellarationSpeed.
        if (currentSpeed <= topSpeed) {
            WheelRL.motorTorque = maxTorque;
            WheelRR.motorTorque = maxTorque;
            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;
        }
        else {
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;
            WheelRL.brakeTorque = decellarationSpeed;
            WheelRR.brakeTorque = decellarationSpeed;
        }
    }

    void OnTriggerStay(Collider other) {
        if (other.tag == "obstacle") {
            isBreaking = true;
            if (currentSpeed >= minCarSpeed) {
                WheelRR.brakeTorque = maxBreakTorque;
                WheelRL.brakeTorque = maxBreakTorque;
            }
            else {
                WheelRR.brakeTorque = maxBreakTorque;
                WheelRL.brakeTorque = maxBreakTorque;
            }
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "obstacle") {
            // With the brake cleared and isBreaking false, the next Move call takes back control
            // of the torques.
            isBreaking = false;
            WheelRR.brakeTorque = 0;
            WheelRL.brakeTorque = 0;
        }
    }
}
