/*
 * Turns an arrow about the z axis to point from one node toward another, using the angle between
 * their positions; a target directly above gives 90 degrees.
 */
using UnityEngine;

public class EditorEdgeDirection : MonoBehaviour {
    public Vector3 direction;

    void Start () {
        direction = Vector3.forward;
    }

    public void Init (EditorNode start, EditorNode target) {
        var temp = target.transform.position - start.transform.position;
        var angle = Mathf.Atan2(temp.y, temp.x) * Mathf.Rad2Deg;

        var quat = Quaternion.AngleAxis(angle, Vector3.forward);
        gameObject.transform.rotation = quat;
    }
}
