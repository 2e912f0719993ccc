/*
 * Draws a blue wire sphere of radius 1 at the object's position.
 */
using UnityEngine;

public class CustomGizmo : MonoBehaviour {
    float radius = 1f;
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, radius);
    }

}
