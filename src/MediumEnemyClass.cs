/*
 * Drives a melee enemy as a state machine stepped every physics tick. FixedUpdate first runs
 * shared upkeep (ceiling check, health bar, the player's position) and then the handlers for the
 * current enemystates value. Timed Invoke calls (Pounce, PounceEnd, NormalReturn, StartFalling)
 * and the sprite's animation-complete callback move it between states. The callback must therefore
 * be registered again with SetAnimCompleteDelegate before each animation whose end matters.
 * Getting close to the player starts a wind-up (animation 11) that leads to AttackRange, while
 * hits take health and at low health send it up into a fall, knock-down and get-up chain.
 */
using UnityEngine;

public class MediumEnemyClass : EnemyHitBehaviour
{
    public bool attackAnimating;

    void Start()
    {
        // Solid by default. Pounce turns it into a trigger so touching the player reaches
        // OnTriggerEnter, and PounceEnd makes it solid again.
        collider.isTrigger = false;
        // Starting health is taken from the current health, so HealthCheck's ratio starts at 1 and
        // the bar starts hidden.
        healthBar.StartingHealth = enemyHealth;
        healthBar.SOFCurrentPosition = healthBar.SOFHealthBarEnd;
        healthBar.SOFHealthBar = GetComponent<LineRenderer>();
        // Integer Random.Range excludes its upper bound, so the first pounce comes after 1 to 9
        // whole seconds.
        Invoke("Pounce", Random.Range(1, 10));
        
        particleEmitter.Emit(); 
        // Later SetAnimCompleteDelegate calls pass this field, which routes every registered
        // animation end to the override below.
        finishedAnim = AnimationCompleteDelegate;

    }

    void FixedUpdate()
    {
        Ceiling();
        AlmostDead();
        AnimationPauser();
        HealthCheck();
        HealthBar();
        LandingParticleDevice();
        // Refreshed by name lookup every step, before any state handler reads it.
        playerPosition = GameObject.Find("Hakumen").transform.position;
        switch (enemystates)
        {


            case EnemyStates.Normal:
                LookForPlayer();
                Facing();
                Gravity();
                ApplyVelocity();
                Falling();
                break;

            case EnemyStates.AttackRange:
                Facing();
                Attack();
                break;


            case EnemyStates.Hit:
                // In Hit, each step holds a small upward speed and calls IGotHit. IGotHit
                // subtracts damage only while hitTaken is clear.
                collider.isTrigger = false;
                velocity.y = 10;
                IGotHit();
                break;

            case EnemyStates.Launched:
                Gravity();
                ApplyVelocity();
                // Launched lasts a single step: one move, then KnockedOver and animation 7, whose
                // end the callback turns into animation 8.
                enemystates = EnemyStates.KnockedOver;
                Player.SetAnimCompleteDelegate(finishedAnim);
                Player.DoAnim(7);
                break;

            case EnemyStates.LinkedTo:
                // Held in place while LinkClock runs.
                velocity.x = 0f;
                velocity.y = 0f;
                LinkClock();
                break;
            case EnemyStates.Attacking:
                ApplyVelocity();
                Gravity();
                break;
            case EnemyStates.KnockedOver:
                SuperStabbyFunTime();
                // Pending pounce timers are dropped every step of the fall so none fires mid-air.
                // Finishing the stand-up schedules a new one.
                CancelInvoke("Pounce");
                CancelInvoke("PounceEnd");
                KeepFalling();
                Gravity();
                ApplyVelocity();
                break;
            // GettingUp does nothing itself. It is left only through the callback, at the end of
            // animation 9 and then 3.
            case EnemyStates.GettingUp:
                
                break;
            case EnemyStates.FlyingUpwards:
                SuperStabbyFunTime();
                Gravity();
                ApplyVelocity();
                StartFalling();
                break;
        }
    }
    protected bool Ceiling()
    {
        RaycastHit hit;
        // The ray starts 15 units above the origin and reaches 7 units further up. For every step
        // a ceiling is within that span, the enemy is pushed down at -60.
        if (Physics.Raycast(gameObject.transform.position + new Vector3(0, 15,0), Vector3.up, out hit, 7, layerMasks.ceilingMask))
        {           
                velocity.y = -60;
                return true;
        }
        return false;
    }

    public virtual void HealthCheck()
    {
        // Example: 40 health out of 80 gives 0.5, so the bar shows and its end sits 20 units past
        // its start. At full (1) or at zero and below, the bar is hidden.
        healthBar.HealthPercentage = enemyHealth / healthBar.StartingHealth;
        healthBar.SOFCurrentPosition.x = healthBar.SOFHealthBarStart.x + (enemyHealth / 2.0f);
        healthBar.SOFCurrentPosition.y = healthBar.SOFHealthBarStart.y;
        if (healthBar.HealthPercentage == 1 || (healthBar.HealthPercentage) <= 0)
        {
            healthBar.SOFHealthBar.enabled = false;
        }
        else
        {
            healthBar.SOFHealthBar.enabled = true;
        }
    }
    public virtual void OnTriggerEnter(Collider other)
    {
		if (other.name == "Hakumen")
		{
            AttackPlayer();
            // OuchFire is skipped when there is no reference or the player's status reads "Dead".
            if (daruReference != null && Daru.playerStatus != "Dead")
            {
                daruReference.OuchFire();

            }


        }

    }
    #region Enemy

    public virtual void Pounce()
    {
        AudioAngry();
        enemystates = EnemyStates.Attacking;
        collider.isTrigger = true;
        Player.DoAnim(12);
        // There is a 1-unit dead zone: within 1 unit of the player's x the facing is kept.
        // Horizontal speed is zeroed either way, so this pounce only rises.
        if (playerPosition.x > transform.position.x + 1)
        {
            transform.localScale = new Vector3(-0.2f, 0.2f, 0.2f);
            velocity.x = 0;
        }
        if (playerPosition.x < transform.position.x - 1)
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            velocity.x = 0;
        }

        // An upward speed from 50 to 99.
        velocity.y = Random.Range(50, 100);
        // The pounce ends 3 seconds later, wherever the enemy is by then.
        Invoke("PounceEnd", 3);
    }

    public virtual void PounceEnd()
    {
        // Both timers are cancelled before rescheduling, leaving a single pending pounce, 1 to 4
        // seconds away.
        CancelInvoke("Pounce");
        CancelInvoke("PounceEnd");
        Invoke("Pounce", (Random.Range(1, 5)));
        collider.isTrigger = false;
        aboutToAttack = false;
        // A pounce cuts short a wind-up in progress, whose end would have cleared this.
        attackAnimating = false;
        enemystates = EnemyStates.Normal;
        velocity.x = 0;
    }
    public virtual void RegularEnd()
    {
        // Once called, it schedules itself again every 5 seconds, each time forcing Normal.
        Invoke("RegularEnd", 5);
        enemystates = EnemyStates.Normal;

    }
    public virtual void Falling()
    {
        // The falling animation plays while dropping faster than 1 and off the ground. Otherwise
        // the idle animation plays, unless a wind-up is under way, so animation 11 is not
        // overwritten.
        if (velocity.y < -1 && !Standing())
        {
            Player.DoAnim(2);
        }
        else if (!aboutToAttack)
        {
            Player.DoAnim(0);

        }
    }
    public virtual void Facing()
    {
        if (playerPosition.x > transform.position.x + 1)
        {
            transform.localScale = new Vector3(-0.2f, 0.2f, 0.2f);
        }
        if (playerPosition.x < transform.position.x - 1)
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }
    }

    public virtual void LookForPlayer()
    {
        // The range yields 1 to 59, so the sound plays on roughly 1 in 59 steps.
        if (Random.Range(1, 60) == 50)
        {
            AudioMisc();
        }
        float Distance = Vector3.Distance(playerPosition, transform.position);
        if (!aboutToAttack)
        {
            // At exactly the sight distance neither branch runs, and velocity is left as it was.
            if (Distance > playerSightDistance)
            {
                Player.DoAnim(4);
                velocity.x = 0f; 
            }

            else if (Distance < playerSightDistance)
            {
                if (Standing())
                {
                    // Within 5 units of the platform's left end, edgeDetected is set while the
                    // player is further left (walking on would leave the platform). It is cleared
                    // once the player is to the right. The block below mirrors this for the right
                    // end.
                    if (transform.position.x < currentPlatformSize.min.x + 5)
                    {
                        if (playerPosition.x < transform.position.x)
                        {
                            edgeDetected = true;
                        }
                        else if (playerPosition.x > transform.position.x)
                        {
                            edgeDetected = false;
                        }
                    }

                }
                if (Standing())
                {
                    if (transform.position.x > currentPlatformSize.max.x - 5)
                    {
                        if (playerPosition.x > transform.position.x)
                        {
                            edgeDetected = true;
                        }

                        else if (playerPosition.x < transform.position.x)
                        {
                            edgeDetected = false;
                        }
                    }
                }

                // This holds unless amIHit and amIAttacking are both set.
                if (!amIHit || !amIAttacking)
                {
                    if (Standing())
                    {
                        // On the ground it walks toward the player at moveSpeed, or stands still
                        // at a detected edge. With equal x, velocity is unchanged.
                        if (playerPosition.x > transform.position.x)
                        {
                            if (!edgeDetected)
                            {
                                velocity.x = moveSpeed;
                            }
                            else if (edgeDetected)
                            {
                                velocity.x = 0;
                            }

                        }
                        else if (playerPosition.x < transform.position.x)
                        {
                            if (!edgeDetected)
                            {
                                velocity.x = -moveSpeed;
                            }
                            else if (edgeDetected)
                            {
                                velocity.x = 0;
                            }
                        }
                    }

                }

            }

        }


        // Within 10 units, with no wind-up or hit pending and health left, the enemy stops and
        // plays the wind-up. The two flags keep this from starting again on every step until the
        // callback clears them.
        if (Distance <= 10 && !aboutToAttack && !amIHit && enemyHealth > 0 && !attackAnimating)
        {
            attackAnimating = true;
            aboutToAttack = true;
            velocity.x = 0;
            Player.StopAnim();
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(11);


        }



    }




    public virtual void Attack()
    {
        // Runs once from AttackRange: it deals the hit and goes back to Normal on the same step.
        AttackPlayer();
        AudioDecisive();
        if (daruReference != null)
        {
            daruReference.TakeAHit();
        }
        HitEraser();
        aboutToAttack = false;
        enemystates = EnemyStates.Normal;

    }

    /// <summary>
    /// Like Attack, but with the angry sound and OuchFire in place of TakeAHit.
    /// </summary>
    public virtual void MediumDashAttack()
    {
        AttackPlayer();
        AudioAngry();
        if (daruReference != null)
        {
            daruReference.OuchFire();
        }

        HitEraser();
        aboutToAttack = false;
        enemystates = EnemyStates.Normal;

    }


    public virtual void IGotHit()
    {
        AudioSurprised();
        // Damage is taken once for each time hitTaken is cleared, however many steps the enemy
        // stays in Hit.
        if (hitTaken == false)
        {

            enemyHealth -= DaruStates.daruPunchDamage;
            hitTaken = true;
        }

        // On the first step of a hit, pending timers are cancelled, the link clock restarts from 0
        // and animation 1 plays. The end of animation 1 returns the enemy to Normal.
        if (amIHit == false)
        {
            CancelInvoke("Pounce");
            CancelInvoke("NormalReturn");
            CancelInvoke("StartFalling");
            linkClock = 0;
            LinkClock();
            amIHit = true;
            aboutToAttack = false;
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(1);

        }


        // Every Hit step takes another 0.5 off horizontal speed.
        velocity.x = velocity.x - 0.5f;
        // Each hit step pushes NormalReturn to 10 seconds away and the next pounce to 15 to 19
        // seconds away.
        CancelInvoke("NormalReturn");
        Invoke("NormalReturn", 10);
        CancelInvoke("Pounce");
        Invoke("Pounce", Random.Range(15, 20));

        // At 20% health or less, the enemy is flung up and away from the player: negative x speed
        // when the player is to the right, positive when to the left. Then StartFalling is
        // scheduled after enemyComboFinishTime.
        if(healthBar.HealthPercentage <= 0.2)
        {
            Invoke("StartFalling", enemyComboFinishTime);
            velocity.y = 10;
            if (Daru.playersCurrentPosition.x > gameObject.transform.position.x)
            {
                velocity.x = Random.Range(-10, -30);
            }
            if (Daru.playersCurrentPosition.x < gameObject.transform.position.x)
            {
                velocity.x = Random.Range(10, 30);
            }
            enemystates = EnemyStates.FlyingUpwards;
        }
        if ((healthBar.HealthPercentage) <= 0)
        {

            AudioSurprised();
            DeadTextParticle();
        }

    }

    public virtual void StartFalling()
    {
        // Rising plays animation 6. Falling registers the callback and plays 7, whose end leads on
        // to 8. At exactly zero vertical speed nothing changes.
        if (velocity.y > 0)
        {
            Player.DoAnim(6);
        }

        if (velocity.y < 0)
        {
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(7);
        }
    }
    public virtual void KeepFalling()
    {

        // On landing, horizontal motion stops and animation 9 plays. Its end either kills the
        // enemy at zero health or moves on to standing up.
        if (Standing())
        {
            velocity.x = 0;
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(9);
            enemystates = EnemyStates.GettingUp;
        }
    }
    /// <summary>
    /// Called 10 seconds after the last hit step. It clears the hit and wind-up flags and returns
    /// to idle.
    /// </summary>
    void NormalReturn()
    {
        AudioRandom();
        aboutToAttack = false;
        Player.DoAnim(0);
        amIHit = false;
        enemystates = EnemyStates.Normal;
    }
    #endregion


    #region Animation Complete
    public override void AnimationCompleteDelegate(SuperSprite sprite)
    {
        int index = sprite.GetCurAnim().index;

        if (index == 1) //End of Getting Hit Animation
        {
            aboutToAttack = false;
            attackAnimating = false;
            Player.DoAnim(0);
            amIHit = false;
            enemystates = EnemyStates.Normal;

        }

        // Both index-3 blocks run on the same completion. The later one also schedules the next
        // pounce.
        if (index == 3) //End of Standing Up Animation
        {
            attackAnimating = false;
            enemystates = EnemyStates.Normal;

        }

        if (index == 11) //Prepare Attack Animation
        {
            // The wind-up completing hands over to AttackRange, whose next step deals the attack
            // once and returns to Normal.
            enemystates = EnemyStates.AttackRange;
            attackAnimating = false;

        }


        // No callback is registered before animation 8.
        if (index == 7) //End of Launched Animation
        {
            enemystates = EnemyStates.KnockedOver;
            Player.DoAnim(8);
        }
        if (index == 9) // End of Uppercut End
        {
            attackAnimating = false;
            if (enemyHealth <= 0)
            {
                // The stand-up animation is still queued after KillSelf.
                KillSelf();
            }
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(3);
        }
        if (index == 3) // End of Standing Up
        {
            attackAnimating = false;
            // Pounces were dropped while knocked over; back on its feet the cycle starts again.
            Invoke("Pounce", Random.Range(1, 5));
            enemystates = EnemyStates.Normal;
        }


    }
    #endregion
}
