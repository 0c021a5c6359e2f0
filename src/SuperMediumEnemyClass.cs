/*
 * A variant of the same enemy state machine with a Retreating state, a horizontal dash pounce and
 * different death handling. Timed Retreat calls leap it away from the player with animation 10 and
 * re-arm a pounce one second later, so retreats and pounces alternate. Once health is gone it
 * repeats YButtonAlert every second. A launch at zero health sets deadLaunch, after which hits no
 * longer take damage or reschedule timers, and landing at zero health cancels every timer and
 * shows the dead text. The wind-up end calls Attack, Pounce and Retreat in a row, and the last of
 * them decides the state.
 */
using UnityEngine;

public class SuperMediumEnemyClass : EnemyHitBehaviour
{
    /// <summary>
    /// Set on the first Launched step with no health left. From then on IGotHit only plays its
    /// sound.
    /// </summary>
    public bool deadLaunch;

    /// <summary>
    /// Latches so the repeating alert is set up only once, not once per step.
    /// </summary>
    bool Alert;
    public bool attackAnimating;

    public float MediumDashSpeed = 100f;

    void Start()
    {
        collider.isTrigger = false;
        healthBar.StartingHealth = enemyHealth;
        healthBar.SOFCurrentPosition = healthBar.SOFHealthBarEnd;
        healthBar.SOFHealthBar = GetComponent<LineRenderer>();
        Invoke("Pounce", Random.Range(1, 10));
        // The first retreat comes 10 to 19 seconds in.
        Invoke("Retreat", Random.Range(10, 20));
        particleEmitter.Emit();
        finishedAnim = AnimationCompleteDelegate;

    }

    void FixedUpdate()
    {
        // The first step at zero health starts YButtonAlert after 0.5 seconds, then repeats it
        // every second.
        if (enemyHealth <= 0 && !Alert)
        {
            Alert = true;
            InvokeRepeating("YButtonAlert", 0.5f, 1.0f);
        }

        Ceiling();
        AlmostDead();
        AnimationPauser();
        HealthCheck();
        HealthBar();
        LandingParticleDevice();
        playerPosition = GameObject.Find("Hakumen").transform.position;
        switch (enemystates)
        {
            case EnemyStates.Normal:
                // Every step in Normal makes the collider solid, whichever state the enemy came
                // from.
                collider.isTrigger = false;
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
                collider.isTrigger = false;
                velocity.y = 10;
                IGotHit();
                break;

            case EnemyStates.Launched:
                // Only the first launch at zero health sets the flag. Later launches leave it set.
                if (enemyHealth <= 0 && !deadLaunch)
                {
                    deadLaunch = true;
                }

                Gravity();
                ApplyVelocity();
                enemystates = EnemyStates.KnockedOver;
                Player.SetAnimCompleteDelegate(finishedAnim);
                Player.DoAnim(7);
                break;

            case EnemyStates.LinkedTo:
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
                CancelInvoke("Pounce");
                CancelInvoke("PounceEnd");
                KeepFalling();
                Gravity();
                ApplyVelocity();
                break;
            case EnemyStates.GettingUp:
                 
                break;
            case EnemyStates.FlyingUpwards:
                SuperStabbyFunTime();
                Gravity();
                ApplyVelocity();
                StartFalling();
                break;

            // Retreating only moves under gravity. The end of animation 10 returns the enemy to
            // Normal.
            case EnemyStates.Retreating:
                Gravity();
                ApplyVelocity();
                break;
        }
    }
    protected bool Ceiling()
    {
        RaycastHit hit;
        if (Physics.Raycast(gameObject.transform.position + new Vector3(0, 15, 0), Vector3.up, out hit, 7, layerMasks.ceilingMask))
        {
            velocity.y = -60;
            return true;
        }
        return false;
    }

    public virtual void HealthCheck()
    {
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
        Player.SetAnimCompleteDelegate(finishedAnim);
        Player.DoAnim(12);
        // The enemy dashes at 100 toward the player, with the same 1-unit dead zone. The 30 upward
        // is overwritten just below by a random 50 to 99.
        if (playerPosition.x > transform.position.x + 1)
        {
            transform.localScale = new Vector3(-0.2f, 0.2f, 0.2f);
            velocity.x = 100;
            velocity.y = 30;
        }
        if (playerPosition.x < transform.position.x - 1)
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            velocity.x = -100;
            velocity.y = 30;
        }

        velocity.y = Random.Range(50, 100);
        Invoke("PounceEnd", 2); //Wait till we are close to our target.
    }

    public virtual void Retreat()
    {
        AudioDecisive();
        // Any pending pounce is replaced with one exactly 1 second out, so a pounce always follows
        // a retreat. The leap goes 50 away from the player and 80 up, while still facing the
        // player.
        CancelInvoke("Pounce");
        Invoke("Pounce", 1);
        enemystates = EnemyStates.Retreating;
        Player.SetAnimCompleteDelegate(finishedAnim);
        Player.DoAnim(10);
        if (playerPosition.x > transform.position.x + 1)
        {
            transform.localScale = new Vector3(-0.2f, 0.2f, 0.2f);
            velocity.x = -50;
        }
        if (playerPosition.x < transform.position.x - 1)
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            velocity.x = 50;
        }

        velocity.y = 80;
    }


    public virtual void PounceEnd()
    {
        AudioMisc();
        CancelInvoke("Pounce");
        CancelInvoke("PounceEnd");
        // Both the next pounce and a retreat are scheduled 1 to 9 seconds out. If the retreat
        // fires first, it moves the pounce to 1 second after it.
        Invoke("Pounce", (Random.Range(1, 10)));
        Invoke("Retreat", (Random.Range(1, 10)));
        collider.isTrigger = false;
        aboutToAttack = false;
        enemystates = EnemyStates.Normal;
        velocity.x = 0;

    }
    public virtual void RegularEnd()
    {
        Invoke("RegularEnd", 5);
        enemystates = EnemyStates.Normal;

    }
    public virtual void Falling()
    {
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
        // The range yields 1 to 99, so the sound plays on roughly 1 in 99 steps.
        if (Random.Range(1, 100) == 50)
        {
            AudioMisc();
        }
        // Distance and most x comparisons here use Daru.playersCurrentPosition. The left-edge
        // check and Facing use playerPosition from the "Hakumen" object.
        float Distance = Vector3.Distance(Daru.playersCurrentPosition, transform.position);
        if (!aboutToAttack)
        {
            if (Distance > playerSightDistance)
            {
                Player.DoAnim(4);
                velocity.x = 0f;
            }

            else if (Distance < playerSightDistance)
            {
                if (Standing())
                {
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
                        if (Daru.playersCurrentPosition.x > transform.position.x)
                        {
                            edgeDetected = true;
                        }

                        else if (Daru.playersCurrentPosition.x < transform.position.x)
                        {
                            edgeDetected = false;
                        }
                    }
                }

                if (!amIHit || !amIAttacking)
                {
                    if (Standing())
                    {
                        if (Daru.playersCurrentPosition.x > transform.position.x)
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
                        else if (Daru.playersCurrentPosition.x < transform.position.x)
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


        // Same wind-up start as the medium enemy. Its end is handled by the index-11 block in the
        // callback.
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




    /// <summary>
    /// Ends by calling Retreat, which replaces the Normal state set above with Retreating and sets
    /// a pounce 1 second out.
    /// </summary>
    public virtual void Attack()
    {
        AudioAngry();
        AttackPlayer();
        if (daruReference != null)
        {
            daruReference.TakeAHit();
        }
        HitEraser();
        aboutToAttack = false;
        enemystates = EnemyStates.Normal;
        Retreat();
    }


    public virtual void IGotHit()
    {
        AudioSurprised();

        // After a dead launch, hits neither take health nor touch timers.
        if (!deadLaunch)
        {
            // Animation 1 plays here without the callback. On the first hit the block below plays
            // it again with the callback registered.
            if (hitTaken == false)
            {

                enemyHealth -= DaruStates.daruPunchDamage;
                hitTaken = true;
                Player.DoAnim(1);

            }

            if (amIHit == false)
            {
                CancelInvoke("Retreat");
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


            // Every hit step moves NormalReturn to 10 seconds away and the retreat to 10 to 19
            // seconds away. It cancels the pounce, which comes back only through a later Retreat.
            CancelInvoke("Retreat");
            CancelInvoke("NormalReturn");
            Invoke("NormalReturn", 10);
            Invoke("Retreat", Random.Range(10, 20));
            CancelInvoke("Pounce");

            // At 20% health or less, the retreat is brought forward to 5 to 9 seconds.
            if (healthBar.HealthPercentage <= 0.2)
            {
                CancelInvoke("Retreat");
                Invoke("Retreat", (Random.Range(5, 10)));
            }

        }


    }

    public virtual void StartFalling()
    {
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

        if (Standing())
        {
            velocity.x = 0;
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(9);
            enemystates = EnemyStates.GettingUp;
            // Landing with no health cancels every timer and shows the dead text. The end of
            // animation 9 then calls KillSelf.
            if (healthBar.HealthPercentage <= 0)
            {

                CancelInvoke("Retreat");
                CancelInvoke("Pounce");
                CancelInvoke("NormalReturn");
                CancelInvoke("StartFalling");
                DeadTextParticle();

            }

        }
    }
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

        if (index == 3)
        {
            attackAnimating = false;
            enemystates = EnemyStates.Normal;

        }

        // End of the retreat leap: back to Normal, with the hit flag cleared.
        if (index == 10)
        {
            enemystates = EnemyStates.Normal;
            attackAnimating = false;
            amIHit = false;

        }

        if (index == 11) //Prepare Attack Animation
        {
            // Trace: Attack deals the hit and calls Retreat. AttackRange is set, a retreat timer
            // is added and the pounce is cancelled. Pounce then sets Attacking with dash speed and
            // PounceEnd in 2 seconds. The final Retreat leaves the state at Retreating, with leap
            // velocity and a pounce 1 second out.
            Attack();
            enemystates = EnemyStates.AttackRange;
            attackAnimating = false;
            Invoke("Retreat", (Random.Range(5, 20)));
            CancelInvoke("Pounce");
            Pounce();
            Retreat();



        }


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
                KillSelf();
            }
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(3);
        }
        if (index == 3) // End of Standing Up
        {
            attackAnimating = false;
            // Runs after the earlier index-3 block on the same completion, adding a retreat 5 to
            // 19 seconds out.
            Invoke("Retreat", (Random.Range(5, 20)));
            enemystates = EnemyStates.Normal;
        }

        if (index == 12) //End of Pounce
        {
            // Small forward slide after landing the pounce, the way the enemy faces (a negative x
            // scale faces right).
            velocity.x = transform.localScale.x < 0 ? 5f : -5f; //Slide a bit afterwards
            // Another retreat is scheduled 5 to 19 seconds after the pounce animation ends.
            Invoke("Retreat", (Random.Range(5, 20)));
            enemystates = EnemyStates.Normal;
        }
    }
    #endregion
}
