/*
 * Points the camera at a fixed Transform while Hakumen is inside this trigger and returns it to
 * following when Hakumen leaves.
 */
using UnityEngine;

public class CameraAreaTrigger : MonoBehaviour 
{
    public Transform fixedCameraLocation;
    public cameraMoveScript mainCamera;
    
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Hakumen")
        {
            // The static target is set before the state switch because HubCameraMode reads it on
            // the camera's next Update.
            cameraMoveScript.fixedCameraPosition = fixedCameraLocation;
            mainCamera.FixedModeActivator();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Hakumen")
        {
            mainCamera.ReturnToNormal();
        }
    }
}
