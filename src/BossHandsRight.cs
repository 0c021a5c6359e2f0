/*
 * Moves the boss's right hand the same way BossHands moves its hand, but keeps its own static
 * attackCompleteRight flag and its own static verticalOrHorizontal. Because of that, the boss can
 * send one hand to strike while the other retreats. It reads the boss's state text each frame. On
 * the boss's orders it winds up and strikes with a bounce ease, or falls back, then raises its
 * flag for the boss to reset. Its collider is enabled only during the strike, and a touch from
 * Hakumen calls TakeAHit.
 */
using UnityEngine;

public class BossHandsRight : MonoBehaviour 
{

    public DaruStates daruReference;

    /// <summary>
    /// Breakpoints in units of 1/2.75; 7.5625 is 2.75 squared, so each arc hits exactly 1 at its
    /// breakpoint, e.g. at B2 the second arc gives 7.5625 * (0.5/2.75)^2 + 0.75 = 1.
    /// </summary>
    private const float B1 = 1f / 2.75f;
    private const float B2 = 2f / 2.75f;

    private const float B3 = 1.5f / 2.75f;

    private const float B4 = 2.5f / 2.75f;

    private const float B5 = 2.25f / 2.75f;
    private const float B6 = 2.625f / 2.75f;



    public iTweenEvent cameraShaker9;
    public GameObject cameraReference;

    public enum HandAttacks
    {
        Vertical,
        Horizontal,
        none
    }

    public Transform handPositionTop;
    public Transform handPositionBottom;
    public Transform handVertSlamStart;
    public Transform handVertSlamEnd;
    public Transform handHoriAttackStart;
    public Transform handHoriAttackEnd;
    public Transform handFallBackPosition;

    public Transform from;
    public Quaternion target;
    public float speed = 0.1f;

    /// <summary>
    /// One timer serves both the idle ping-pong and the fall-back leg.
    /// </summary>
    private float time = 0;
    public float duration = 2;

    /// <summary>
    /// attacktime measures the wind-up and attacktime2 the strike; the strike's first frame is
    /// detected by attacktime2 still being 0.
    /// </summary>
    private float attacktime = 0f;
    private float attacktime2 = 0f;
    public float vertSlamWindupTime = 2f;
    public float vertSlamAttackTime = 0.5f;

    public float HorizontalWindupTime = 2f;
    public float HorizontalAttackTime = 0.5f;

    /// <summary>
    /// Static and shared by all instances; set at the end of a strike, cleared by attackReset.
    /// </summary>
    public static bool attackCompleteRight = false;

    /// <summary>
    /// Static order code: 1 vertical wind-up, 2 horizontal wind-up, 3 fall back, 0 idle within
    /// Attack.
    /// </summary>
    public static int verticalOrHorizontal = 0;

    private float introTimer = 0f;

    public HandAttacks handAttacks;

    Vector3 start;
    Vector3 finish;

    void Start()
    {
        collider.enabled = false;
        cameraReference = GameObject.FindWithTag("MainCamera");
        cameraShaker9 = iTweenEvent.GetEvent(cameraReference, "cameraShaker");
        // The idle motion starts with a leg from bottom to top.
        finish = handPositionTop.position;
        start = handPositionBottom.position;
    }
    void Update()
    {
        // States the switch does not list leave the hand in place.
        switch (BossControlScript.bossStateTransmitter)
        {
            case ("Intro"):
                IntroActions();
                break;
            case ("Standard"):
                StandardActions();
                break;
            case ("Attack"):
                Debug.Log("HANDS ARE ATTACKING NOW");
                


                if (verticalOrHorizontal == 1)
                {
                    VerticalAttackWindUp();
                }
                else if (verticalOrHorizontal == 2)
                {
                    HorizontalAttackWindUp();
                }
                else if (verticalOrHorizontal == 3)
                {
                    FallBack();
                }
                break;
        }

    }

    void IntroActions()
    {
        introTimer += Time.deltaTime;
        // The factor introTimer/30 grows each frame, so the slide toward z = -12 accelerates.
        this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(this.transform.position.x, this.transform.position.y, -12f), introTimer/30);
    }

    void StandardActions()
    {
        time += Time.deltaTime;
        float t = Mathf.Min((time / duration), 1f);

        // Eased position on the current leg; CubeOut(0.5) = 0.875.
        transform.position = start + (finish - start) * CubeOut(t);


        if (t >= 1f)
        {
            time = 0;
            // Once a leg ends, the endpoints are reset by comparing with the anchors, so after a
            // strike the next leg is bottom to top.
            if (finish == handPositionTop.position)
            {
                finish = handPositionBottom.position;
            }
            else
            {
                finish = handPositionTop.position;
            }

            if (start == handPositionBottom.position)
            {
                start = handPositionTop.position;
            }
            else
            {
                start = handPositionBottom.position;
            }
        }
    }

    void FallBack()
    {
        // The timer is shared with the idle motion; OtherHandAttacking restarts it for this leg.
        time += Time.deltaTime;
        float t = Mathf.Min((time / duration), 1f);

        transform.position = start + (finish - start) * CubeOut(t);


        if (t >= 1f)
        {
            // After the retreat the hand moves to the bottom anchor, then holds there while the
            // state stays Attack.
            time = 0;

            start = this.transform.position;
            finish = handPositionBottom.position;
        }
    }

    /// <summary>
    /// Restarts the shared timer so the retreat begins at the start of its leg.
    /// </summary>
    public void OtherHandAttacking()
    {
        start = this.transform.position;
        finish = handFallBackPosition.position;
        time = 0;
        verticalOrHorizontal = 3;
    }

    public void VerticalOrHorizontalAttack()
    {
        Debug.Log("CHOOSING VERT OR HORIZONTAL");
        // Range(1, 3) gives only 1 or 2.
        verticalOrHorizontal = UnityEngine.Random.Range(1, 3);
        start = this.transform.position;
        time = 0;
    }

    void VerticalAttackWindUp()
    {
        attacktime += Time.deltaTime;
        // The wind-up eases from the hand's position at the moment of the order to
        // handVertSlamStart.
        float t = Mathf.Min((attacktime / vertSlamWindupTime), 1f);

        if (t < 1f)
        {
            finish = handVertSlamStart.position;
            Debug.Log("WINDING UP");
            transform.position = start + (finish - start) * CubeOut(t);
        }

        if (t >= 1f)
        {
            collider.enabled = true;
            // On the strike's first frame the segment start snaps to the wind-up target; it stays
            // fixed for the rest of the strike.
            if (attacktime2 == 0f)
            {
                start = handVertSlamStart.position;
            }
            finish = handVertSlamEnd.position;
            Debug.Log("SLAMMING DOWN");
            attacktime2 += Time.deltaTime;
            float t2 = Mathf.Min((attacktime2 / vertSlamAttackTime), 1f);

            // The bounce ease drops back to 0.75, 0.9375 and 0.984375 between its arcs.
            transform.position = start + (finish - start) * BounceOut(t2);

            if (t2 >= 1f)
            {
                collider.enabled = false;
                // Both timers reset so the next order begins with a wind-up; the endpoints are
                // prepared for the leg back to the bottom anchor.
                attacktime = 0f;
                attacktime2 = 0f;
                Debug.Log("BLAM!");
                start = this.transform.position;
                finish = handPositionBottom.position;


                // The boss checks this flag only when the left hand's flag is false.
                attackCompleteRight = true;
                Debug.Log("DONE ATTACKING");

            }

        }
    }
    void HorizontalAttackWindUp()
    {
        attacktime += Time.deltaTime;
        // Same two-phase wind-up and strike, on the horizontal anchors.
        float t = Mathf.Min((attacktime / HorizontalWindupTime), 1f);

        if (t < 1f)
        {
            finish = handHoriAttackStart.position;
            Debug.Log("WINDING UP");
            transform.position = start + (finish - start) * CubeOut(t);
        }

        if (t >= 1f)
        {
            collider.enabled = true;
            if (attacktime2 == 0f)
            {
                start = handHoriAttackStart.position;
            }
            finish = handHoriAttackEnd.position;
            Debug.Log("SLAMMING DOWN");
            attacktime2 += Time.deltaTime;
            float t2 = Mathf.Min((attacktime2 / HorizontalAttackTime), 1f);

            transform.position = start + (finish - start) * BounceOut(t2);

            if (t2 >= 1f)
            {
                collider.enabled = false;
                attacktime = 0f;
                attacktime2 = 0f;
                Debug.Log("BLAM!");
                start = this.transform.position;
                finish = handPositionBottom.position;


                attackCompleteRight = true;
                Debug.Log("DONE ATTACKING");

            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Hakumen")
        {
            daruReference.TakeAHit();
        }
    }

    public void attackReset()
    {
        // Zeroing the order code leaves the Attack case with no branch to run until the boss
        // issues a new one.
        attackCompleteRight = false;
        verticalOrHorizontal = 0;
    }

    float CubeOut(float t)
    {
        float b = 0;
        float c = 1 - 0;
        t -= 1;
        // Equals (t - 1)^3 + 1 since b is 0 and c is 1.
        return c * (t * t * t + 1) + b;

    }

    float BounceOut(float t)
    {
        if (t < B1)
        {
            return 7.5625f * t * t;
        }
        else if (t < B2)
        {
            return 7.5625f * (t - B3) * (t - B3) + .75f;
        }
        else if (t < B4)
        {
            // Called on each frame the strike is between about 0.727 and 0.909 of its time.
            cameraShaker9.Play();
            return 7.5625f * (t - B5) * (t - B5) + .9375f;
        }
        else
        {

            return 7.5625f * (t - B6) * (t - B6) + .984375f;

        }

    }
}
