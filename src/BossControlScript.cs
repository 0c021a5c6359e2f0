/*
 * Drives a boss's head through a state machine and schedules attacks by its two hands. Each frame
 * Update checks the hands' static completion flags, publishes the current state as text in
 * bossStateTransmitter for the hands to read, then runs that state's action. PickAHand runs
 * through Invoke ten seconds after Start and ten seconds after each finished attack. It gives one
 * hand an attack, sends the other to its fall-back position and switches to Attack. The idle
 * look-around and the vertical-attack tilt share one rotation timer.
 */
using UnityEngine;

public class BossControlScript : MonoBehaviour 
{
    /// <summary>
    /// Rewritten from bossStates every frame; BossHands and BossHandsRight switch on this text, so
    /// their case strings must match the enum member names.
    /// </summary>
    public static string bossStateTransmitter;
    private float introTimer = 0;
    /// <summary>
    /// Set to "Left" or "Right" by PickAHand; the Attack case reads it to choose whose
    /// verticalOrHorizontal steers the head.
    /// </summary>
    public static string HandChoice;

    public BossHands bosshandReference;
    public BossHandsRight bosshandReferenceRight;

    private int randomSelector;

    private float time = 0;
    public float duration = 2;

    public Transform headTiltUp;
    public Transform lookForeward;
    public Transform lookLeft;
    public Transform lookRight;
    public Transform headTiltDown;

    private Transform EndRotation;
    
    public enum BossStates
    {
        Intro,
        Standard,
        Attack,
        Hittable,
        Damaged,
        Dead
    }

    public BossStates bossStates;
    
	void Start () 
    { 
        // The first attack comes after 10 seconds, but Intro hands over to Standard after about 5,
        // so the idle motion fills the rest of the wait.
        Invoke("PickAHand", 10);
        // lookForeward becomes the boss's own transform, so every rotation lerp below starts from
        // the current rotation, not a fixed pose.
        lookForeward = this.transform;
        EndRotation = lookForeward;
	}
	
	void Update () 
    {
        // attackReset clears the flag, so this branch runs once per finished attack and queues one
        // PickAHand; the right flag is only looked at while the left one is false.
        if (BossHands.attackComplete == true)
        {
            Invoke("PickAHand", 10);
            bosshandReference.attackReset();
            bossStates = BossStates.Standard;
        }
        else if (BossHandsRight.attackCompleteRight == true)
        {
            Invoke("PickAHand", 10);
            bosshandReferenceRight.attackReset();
            bossStates = BossStates.Standard;
        }

        bossStateTransmitter = bossStates.ToString();
        switch (bossStates)
        {
            case (BossStates.Intro):
                IntroActions();
                break;
           
            case (BossStates.Standard):
                StandardAction();
                break;

            case (BossStates.Attack):
                // Each hand keeps its own choice; the one picked to attack decides the head's move.
                int attack = HandChoice == "Right" ? BossHandsRight.verticalOrHorizontal : BossHands.verticalOrHorizontal;
                if (attack == 1)
                {
                    VerticalAttack();
                } 
                else if (attack == 2)
                {
                    HorizontalAttack();
                }
                
                break;
       
            case (BossStates.Hittable):
                break;

            case (BossStates.Damaged):
                break;
           
            case (BossStates.Dead):
                break;
        }
	}
    
    void IntroActions()
    {
        introTimer += Time.deltaTime;
        // The lerp factor grows with introTimer, so the approach to z = 210 speeds up: at
        // introTimer = 1 each frame closes 5% of the remaining gap, at 5 it closes 25%.
        this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(this.transform.position.x, this.transform.position.y, 210f), introTimer/20);
        if (introTimer > 5f)
        {
            bossStates = BossStates.Standard;
        }
    }
    
    void StandardAction()
    {
        time += Time.deltaTime;
        // Clamped at 1; with duration 2 the leg lasts two seconds, then the timer restarts and a
        // new look target is drawn.
        float t = Mathf.Min((time / duration), 1f);

        // Because the start is the current rotation, each frame covers fraction t of what remains,
        // so the head settles into EndRotation well before t reaches 1.
        transform.rotation = Quaternion.Lerp(lookForeward.rotation, EndRotation.rotation, t);

        if (t >= 1f)
        {
            time = 0;
            // Integer Random.Range excludes the upper bound, giving 1 to 5; case 2 targets the
            // boss's own transform, which leaves the head where it is.
            switch (UnityEngine.Random.Range(1,6))
            {
                case 1:
                    EndRotation = headTiltUp;
                    break;
                case 2:
                    EndRotation = lookForeward;
                    break;
                case 3:
                    EndRotation = lookLeft;
                    break;
                case 4: 
                    EndRotation = lookRight;
                    break;
                case 5:
                    EndRotation = headTiltDown;
                    break;
            }
        }
    }

    void PickAHand()
    {
        // Returns 1 or 2. The picked hand draws its attack kind and the other hand falls back, so
        // only one hand strikes at a time.
        switch (UnityEngine.Random.Range(1, 3))
        {
            case 1:
                HandChoice = "Left";
                bosshandReference.VerticalOrHorizontalAttack();
                bosshandReferenceRight.OtherHandAttacking();
                break;
            case 2:
                HandChoice = "Right";
                bosshandReferenceRight.VerticalOrHorizontalAttack();
                bosshandReference.OtherHandAttacking();
                break;
        }
        bossStates = BossStates.Attack;
    }

    void VerticalAttack()
    {
        // Advances the same time counter as StandardAction without resetting it; once t is clamped
        // at 1 the tilt holds, and back in Standard the overrun timer makes t 1 at once, so a new
        // target is drawn on the first frame.
        EndRotation = headTiltUp;

        time += Time.deltaTime;
        float t = Mathf.Min((time / duration), 1f);

        transform.rotation = Quaternion.Lerp(lookForeward.rotation, EndRotation.rotation, t);
    }

    void HorizontalAttack()
    {

    }

    /// <summary>
    /// These setters change only the state; Update acts on it from the next frame.
    /// </summary>
    void ActivateIntro()
    {
        bossStates = BossStates.Intro;
    }
    void ActivateStandard()
    {
        bossStates = BossStates.Standard;
    }
    void ActivateAttack()
    {
        bossStates = BossStates.Attack;
    }
    void ActivateHittable()
    {
        bossStates = BossStates.Hittable;
    }
    void ActivateDamaged()
    {
        bossStates = BossStates.Damaged;
    }
    void ActivateDead()
    {
        bossStates = BossStates.Dead;
    }
}
