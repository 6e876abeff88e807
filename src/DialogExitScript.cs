/*
 * Deactivates the GameObject this component is on whenever onExitAnimation is called.
 */
using UnityEngine;

public class DialogExitScript : MonoBehaviour
{
    
    public void onExitAnimation()
    {
        transform.gameObject.SetActive(false);
    }
    
}
