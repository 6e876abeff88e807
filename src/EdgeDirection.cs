using UnityEngine;

/// <summary>
/// Arrow sprite for a directed edge.
/// </summary>
public class EdgeDirection : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
    public void Init(Node start, Node target) {
        // This function set up the direction of the edge. It rotates at right angle.
        // It parent directly to the edge, so no matter edge should be vertical or horizontal or 45 degree,
        // the arrow points from start to target.

        // Rotatate correct angle
        Vector3 diff = target.transform.position - start.transform.position;
        // Atan2 gives the angle from the start node to the target in degrees, so the arrow sprite
        // must point along +x when it is not rotated.
        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        Quaternion deviation = Quaternion.AngleAxis(rot_z, Vector3.forward);
        gameObject.transform.rotation = deviation;
    }
}
