/*
 * Moves the main camera through a state machine. In FollowDaru it blends each frame toward the
 * player plus an offset, and the blend tightens when Daru moves fast. In HubCameraState it drifts
 * toward a fixed Transform set by a trigger. Trigger scripts switch states and change newOffset's
 * z through the static AreaOffsetVector and fixedCameraPosition. A static instance reference lets
 * SetFOV start a field-of-view coroutine without a camera reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cameraMoveScript : MonoBehaviour {
    //camera movement
    public Transform follow; //who they camera will follow
    public Transform comboFollow; // so the zoom doesn't screw up the follow
    public Transform plr; //player character
    public Vector3 zoomRate = new Vector3(0, 1, 20);
    public float zoomWait = 10f; // how long until the camera zooms back out after a combo
    public float zoomOutTime = 2f; // how long does the launch zoom out take
    public float ease = 0.1f; //how fast the camera should move in relation to character
    private Vector3 cameraStartPosition; // so camera can rest
    //camera offset
    public Vector3 offSet = new Vector3(20, 0, 0); // offest from player character
    public Vector3 zoomInMax = new Vector3(0, 0, 20); // how much can the camera zoom in per combo
    public Vector3 newOffset = new Vector3(0, 30, -245);
    public float smoothness = 0.99f; // the sticky factor
    public Vector3 offsetModifier = new Vector3(100, 0, 0); // offsett from the offset to see ahead of player
    public static Vector3 AreaOffsetVector;
    private Vector3 defaultOffset;

    private float zoomTimer = 0;
    private bool zoomRestart;
    private float zoomOutTimeKeeper = 0;

    public bool defaultSet;

    public static Transform fixedCameraPosition;

    //camera enum
    public enum CameraStates
    {
        FollowDaru,
        BottomLock,
        TopLock,
        LeftLock,
        RightLock,
        ComboIn,
        LaunchOut,
        HorizontalLock,
        HubCameraState,
        FinalAttackCameraState
    }


    public CameraStates cameraStates;
   
    void Start () 
    {
        // Saved before any trigger edits newOffset.z, so standardOffset can restore it.
        defaultOffset = newOffset;
        // SetFOV goes through this reference, so it works only after Start has run; with several
        // instances, the last one to start is used.
        ins = this;
        plr = GameObject.Find("Hakumen").transform;
        cameraStartPosition = transform.position;
        // zoomInMax becomes an absolute position: the start position plus the configured amount.
        zoomInMax = transform.position + zoomInMax;
    }

	void Update () 
    {
        ZoomRestartTimer();
       
        switch (cameraStates)
        {

            case CameraStates.FollowDaru:
                NormalMode();
                break;

            case CameraStates.ComboIn:
                ComboZoomIn();
                break;

            case CameraStates.LaunchOut:
                ZoomOut();
                break;

            // HorizontalLock, FinalAttackCameraState and states without a case leave the camera
            // where it is.
            case CameraStates.HorizontalLock:
                break;

            case CameraStates.HubCameraState:
                HubCameraMode();
                break;
            case CameraStates.FinalAttackCameraState:
                break;
            default:
                break;
        }
	}
    static cameraMoveScript ins;


    public static void SetFOV(float newFOV, float duration)
    {
        ins.StartCoroutine(ins.FOVChange(newFOV, duration));
    }
    private IEnumerator FOVChange(float target, float duration)
    {
        // Linear blend from the current FOV. fov is written before progress advances, so the first
        // frame keeps the start value, and the final line lands exactly on target. With duration
        // 0.5 at 60 fps, progress gains about 0.033 a frame, so about 30 frames.
        float start = camera.fov;
        float progress = 0;
        while (progress < 1)
        {
            camera.fov = start * (1 - progress) + target * progress;
            progress += Time.deltaTime / duration;
            yield return null;
        }
        camera.fov = target;
    }
  
    void NormalMode()
    {

        // Above 90 horizontally the look-ahead follows input: exactly one of right or left held
        // gives a unit x offset that way, and both or neither gives zero. At lower speeds the last
        // value is kept.
        if (Daru.daruVelocity.x > 90 || Daru.daruVelocity.x < -90)
        {
            if (InputHandler.rightPressed ^ InputHandler.leftPressed)
            { 
                offsetModifier = new Vector3(InputHandler.rightPressed ? 1 : -1, 0, 0);
            }
            else
            {
                offsetModifier = Vector3.zero;
            }
        }
        // Fast horizontal motion or falling faster than 90 tightens the follow; any other motion
        // loosens it again.
        if(Daru.daruVelocity.x > 130 || Daru.daruVelocity.x < -130)
        {
            IncreaseSnap();
        }
        else if (Daru.daruVelocity.y < -90)
        {
            IncreaseSnap();
        }

        else
        {
            DecreaseSnap();
        }

        // Exponential smoothing: the camera keeps the smoothness share of its position and takes
        // the rest from the target, so at 0.97 it closes 3% of the gap a frame and at 0.8 it
        // closes 20%.
        transform.position = transform.position * smoothness + (plr.position + newOffset + offsetModifier) * (1 - smoothness);
    }

    public void IncreaseSnap()
    {
        // Drops 0.005 per call; from 0.97 it takes 34 calls to reach the 0.8 floor.
        smoothness -= .005f;
        if (smoothness <= .8f)
        {
            smoothness = .8f;
        }
    }

    public void DecreaseSnap()
    {
        // The 0.97 cap also replaces the field's initial 0.99 on the first call.
        smoothness += .005f;
        if (smoothness >= .97f)
        {
            smoothness = .97f;
        }
    }

    public void ComboZoomIn()
    {
    }

    public void ReturnToNormal()
    {
        cameraStates = CameraStates.FollowDaru;
    }
  
    void ZoomRestartTimer()
    {
       
    }
    
    void ZoomOut()
    {

            // LaunchOut lasts one frame before following resumes.
            cameraStates = CameraStates.FollowDaru;
        
    }

    void EdgeLocked()
    {
        Debug.Log("CAMERA IS NOW LOCKED");
    }

    public void EnemyLaunched()
    {
        cameraStates = CameraStates.LaunchOut;
    }

    public void ZoomIn()
    {
        cameraStates = CameraStates.ComboIn;
    }

    public void EdgeMode()
    {
        cameraStates = CameraStates.HorizontalLock;
    }

    public void HubCameraMode()
    {
        // Each frame covers deltaTime/3 of the gap, about 0.56% at 60 fps; fixedCameraPosition
        // must be set before this state is entered.
        transform.position = Vector3.Lerp(transform.position, fixedCameraPosition.position, Time.deltaTime / 3);
    }

    public void FixedModeActivator()
    {
        cameraStates = CameraStates.HubCameraState;
    }

    public void NewZOffset()
    {
        newOffset.z = AreaOffsetVector.z;
    }

    public void standardOffset()
    {
        newOffset.z = defaultOffset.z;
    }

    public void finalAttackMode()
    {
        // Applies whatever z AreaOffsetVector currently holds.
        NewZOffset();
    }
}
