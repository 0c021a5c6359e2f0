/*
 * Hidden trigger that changes the camera's z offset to newCameraZPosition while Hakumen is inside
 * and restores the default when he leaves.
 */
using UnityEngine;

public class CameraZtrigger : MonoBehaviour 
{
    public cameraMoveScript mainCamera;

    public float newCameraZPosition = -238;

    void Start()
    {
        this.renderer.enabled = false;
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Hakumen")
        {
            // The static vector is written first because NewZOffset copies its z into newOffset;
            // standardOffset later restores the z saved at the camera's Start.
            cameraMoveScript.AreaOffsetVector.z = newCameraZPosition;
            mainCamera.NewZOffset();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Hakumen")
        {
            mainCamera.standardOffset();
        }
    }
}
