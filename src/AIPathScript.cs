/*
 * Draws the waypoint path in the Scene view. Each gizmo pass collects this object's descendant
 * transforms in hierarchy order, leaving out the object itself. It then draws a line between each
 * consecutive pair and a small wire sphere on every waypoint after the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIPathScript : MonoBehaviour {

    public Color rayColor = Color.white;
    private List<Transform> path;


    void OnDrawGizmos() {
        Gizmos.color = rayColor;
        Transform[] pathTransform = GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        foreach (Transform pathObj in pathTransform) {
            if (pathObj != transform) { path.Add(pathObj); }
        }

        for (int i = 0; i < path.Count; i++) {
            Vector3 position = path[i].position;
            if (i > 0) {
                Vector3 previous = path[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.3f);
            }
        }
    }
}
