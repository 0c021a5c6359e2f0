/*
 * Hidden trigger that freezes the camera while Hakumen is inside it: EdgeMode selects
 * HorizontalLock, whose Update case moves nothing, and leaving restores following.
 */
using UnityEngine;

public class CameraLocker : MonoBehaviour 
{
    public cameraMoveScript cameraReference;

    void Start()
    {
        // Only the renderer is hidden; the trigger still detects entry.
        this.renderer.enabled = false;
    }

    void Update()
    {

    }
    
    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Hakumen")
        {
            cameraReference.EdgeMode();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Hakumen")
        {
            cameraReference.ReturnToNormal();
        }
    }

}
