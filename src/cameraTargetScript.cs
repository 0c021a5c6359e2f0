/*
 * Moves the camera target each frame according to targetStates. In HorizontalLock it follows the
 * player's x but keeps the height captured on entry, and drops into FollowDaru if the player falls
 * more than 10 units below it. FollowDaru tracks the player fully, 25 units above. States without
 * a case, such as ComboIn, leave the target where it is.
 */
using UnityEngine;

public class cameraTargetScript: MonoBehaviour {

    private bool yLockSet = false;

    public enum TargetStates
    {
        FollowDaru, HorizontalLock, TopLock, LeftLock, RightLock, ComboIn, LaunchOut

    }

    private Vector3 BottomLockOffset = new Vector3(0f, 25f, 0f);
    private Vector3 playersPosition = Vector3.zero;
    private Vector3 horizontalLead = new Vector3(500f, 0f, 0f);
    public TargetStates targetStates = TargetStates.HorizontalLock;

    void Start()
    {

    }

    void Update()
    {
        // Leaving horizontal lock clears the captured height, so the next lock captures a fresh
        // one.
        if (targetStates != TargetStates.HorizontalLock)
        {
            yLockReset();
        }

        switch (targetStates)
        {
            case TargetStates.FollowDaru:
                FollowDaru();
                HorizontalPan();
                break;

            case TargetStates.ComboIn:
                break;

            case TargetStates.HorizontalLock:
                HorizontalLock();
                HorizontalPan();
                break;
        }
    }

    void HorizontalLock()
    {

        if (!yLockSet)
        {
            playersPosition.y = GameObject.Find("Hakumen").transform.position.y;
            yLockSet = true;
        }
		
		
        playersPosition.x = GameObject.Find("Hakumen").transform.position.x;

        transform.position = playersPosition + BottomLockOffset;

        // With a lock at y 50, the player at 39.9 switches to follow mode.
        if (GameObject.Find("Hakumen").transform.position.y < playersPosition.y - 10f)
        {
            FollowMode();
        }
		
    }

    void FollowDaru()
    {
        transform.position = GameObject.Find("Hakumen").transform.position + BottomLockOffset;
    }

    void yLockReset()
    {
        if (yLockSet)
        {
            yLockSet = false;
        }
    }

    public void HorizontalMode()
    {
        // Climbing more than 10 units above the old lock height forces a new height to be
        // captured.
        if (GameObject.Find("Hakumen").transform.position.y > playersPosition.y + 10f)
        {
            yLockSet = false;
        }

        targetStates = TargetStates.HorizontalLock;
    }

    public void FollowMode()
    {
        targetStates = TargetStates.FollowDaru;
    }
	
	public void HorizontalPan(){
	}
}
