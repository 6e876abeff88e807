using UnityEngine;

/// <summary>
/// Empty behaviour that is attached to an object in the scene.
/// </summary>
public class CreateGraph : MonoBehaviour {
    // Use this for initialization
    void Start () {
	}
	
    // Update is called once per frame
    void Update () {
		
	}
}
