/*
 * Holds a board reference and an integer type, which it switches on when the mouse is released
 * over the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CGButton : MonoBehaviour {
    public Board gameBoard;
    public int type;

    // Use this for initialization
    void Start () {
		
	}

    private void OnMouseUp() {
        switch (type) {
            case 1:
                break;
            case 2:
                break;
        }
    }
}
