/*
 * Moves one of the boss's hands by the state text the boss publishes. In Intro it slides toward z
 * = -12. In Standard it ping-pongs with easing between two anchors. In Attack it either winds up
 * and strikes or retreats, chosen by the static verticalOrHorizontal. The boss gives orders
 * through VerticalOrHorizontalAttack and OtherHandAttacking, then calls attackReset after reading
 * the static attackComplete flag that a finished strike sets. start and finish hold the current
 * leg's endpoints and pass from each phase to the next.
 */
using UnityEngine;

public class BossHands : MonoBehaviour 
{
    public iTweenEvent cameraShaker9;
    public GameObject cameraReference;

    public DaruStates daruReference;

    /// <summary>
    /// Bounce breakpoints as fractions of 2.75. Each arc returns to 1 at its end: at B1 (about
    /// 0.364), 7.5625 * B1 * B1 is 1.0, and BounceOut(1) is 1.
    /// </summary>
    private const float B1 = 1f / 2.75f;
    private const float B2 = 2f / 2.75f;

    private const float B3 = 1.5f / 2.75f;

    private const float B4 = 2.5f / 2.75f;

    private const float B5 = 2.25f / 2.75f;
    private const float B6 = 2.625f / 2.75f;
    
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
    /// Leg timer shared by StandardActions and FallBack.
    /// </summary>
    private float time = 0;
    public float duration = 2;

    /// <summary>
    /// attacktime times the wind-up and attacktime2 the strike; attacktime2 == 0 marks the strike's
    /// first frame.
    /// </summary>
    private float attacktime = 0f;
    private float attacktime2 = 0f;
    public float vertSlamWindupTime = 2f;
    public float vertSlamAttackTime = 0.5f;

    public float HorizontalWindupTime = 2f;
    public float HorizontalAttackTime = 0.5f;
    
    /// <summary>
    /// Static, so all BossHands instances share it; set when a strike ends and cleared only by
    /// attackReset.
    /// </summary>
    public static bool attackComplete = false;

    /// <summary>
    /// 1 runs VerticalAttackWindUp, 2 HorizontalAttackWindUp, 3 FallBack, and 0 runs nothing;
    /// static, so shared by every instance of this class.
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
        // The first idle leg runs from the bottom anchor to the top one.
        finish = handPositionTop.position;
        start = handPositionBottom.position;
    }
    void Update()
    {
        // For any other state text, such as Hittable or Dead, the hand stays where it is.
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
        // The same growing-factor lerp as the boss head, but slower: at introTimer = 3 each frame
        // covers 10% of the gap.
        this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(this.transform.position.x, this.transform.position.y, -12f), introTimer/30);
    }

    void StandardActions()
    {
        time += Time.deltaTime;
        float t = Mathf.Min((time / duration), 1f);

        // CubeOut eases out: at t = 0.5 it gives 0.875, so the hand covers most of the leg early
        // and slows into the anchor.
        transform.position = start + (finish - start) * CubeOut(t);
        

        if (t >= 1f)
        {
            time = 0;
            // The swap compares against the anchors. After an attack start is the strike's end
            // point, so that leg goes from there to the bottom. Then start becomes bottom and
            // finish top, restoring the ping-pong.
            if(finish == handPositionTop.position)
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
        // Shares time with StandardActions; OtherHandAttacking restarts it, so the fall back begins
        // at the start of its leg.
        time += Time.deltaTime;
        float t = Mathf.Min((time / duration), 1f);

        transform.position = start + (finish - start) * CubeOut(t);
        

        if (t >= 1f)
        {
            // After the retreat leg the hand heads for the bottom anchor. From then on every leg
            // runs from bottom to bottom, so the hand rests until the state changes.
            time = 0;
            
            start = this.transform.position;
            finish = handPositionBottom.position;
        }
    }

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
        // Yields 1 or 2, never 3; start is taken from the hand's present position so the wind-up
        // begins without a jump.
        verticalOrHorizontal = UnityEngine.Random.Range(1, 3);
        start = this.transform.position;
        time = 0;
    }
    void VerticalAttackWindUp()
    {
        attacktime += Time.deltaTime;
        // Wind-up phase: over vertSlamWindupTime seconds the hand eases from start to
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
            // start moves to the wind-up target only on the strike's first frame; later frames
            // keep it, so the bounce interpolates one fixed segment.
            if (attacktime2 == 0f)
            {
                start = handVertSlamStart.position;
            }
            finish = handVertSlamEnd.position;
            Debug.Log("SLAMMING DOWN");
            attacktime2 += Time.deltaTime;
            float t2 = Mathf.Min((attacktime2 / vertSlamAttackTime), 1f);

            // BounceOut reaches 1 at about 0.36 of the strike, then dips to 0.75, 0.9375 and
            // 0.984375 between hits, so the hand rebounds off the end point before settling.
            transform.position = start + (finish - start) * BounceOut(t2);

            if (t2 >= 1f)
            {
                collider.enabled = false;
                // Clearing both timers makes the next attack start with a fresh wind-up; start and
                // finish are set for the Standard leg back to the bottom anchor.
                attacktime = 0f;
                attacktime2 = 0f;
                Debug.Log("BLAM!");
                start = this.transform.position;
                finish = handPositionBottom.position;
                
                
                // The boss reads this on its next Update, queues the next PickAHand and switches
                // to Standard.
                attackComplete = true;
                Debug.Log("DONE ATTACKING");
                
            }
            
        }
    }
    /// <summary>
    /// Follows the same two phases as VerticalAttackWindUp, using the horizontal anchors and times.
    /// </summary>
    void HorizontalAttackWindUp()
    {
        attacktime += Time.deltaTime;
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


                attackComplete = true;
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

    /// <summary>
    /// Zeroing verticalOrHorizontal makes the Attack case run no branch until new orders arrive.
    /// </summary>
    public void attackReset()
    {
        attackComplete = false;
        verticalOrHorizontal = 0;
    }

    float CubeOut(float t)
    {
        float b = 0;
        float c = 1 - 0;
        // With b = 0 and c = 1 this is (t - 1)^3 + 1, which is 0 at t = 0 and 1 at t = 1.
        t -= 1;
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
            // The shake is started on every frame the strike spends in its third arc, t from about
            // 0.727 to 0.909.
            cameraShaker9.Play();
            return 7.5625f * (t - B5) * (t - B5) + .9375f;
        }
        else
        {
            
            return 7.5625f * (t - B6) * (t - B6) + .984375f;
            
        }

    }
}
