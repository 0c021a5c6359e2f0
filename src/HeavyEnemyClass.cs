using UnityEngine;

public class HeavyEnemyClass : MediumEnemyClass
{
	// Use this for initialization
	void Start () 
	{
		cameraReference = GameObject.FindWithTag("MainCamera");
		// Expects the camera tagged MainCamera to carry an iTween event named "cameraShaker",
		// played on landing.
		cameraShaker9 = iTweenEvent.GetEvent(cameraReference, "cameraShaker");
		
		particleEmitter.Emit();
		finishedAnim = AnimationCompleteDelegate;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Facing ();
		playerPosition = GameObject.Find ("Hakumen").transform.position;
		switch(enemystates){
		case EnemyStates.Normal:
			velocity.x = 0f; // Lets them not have weird movement when hit fa sho jayo
			LookForPlayer();
			Gravity ();
			ApplyVelocity();
			Falling();
			break;
		
		case EnemyStates.AttackRange:
			Attack();
			break;
			
		case EnemyStates.Hit:
			velocity.y = 0f;
			IGotHit ();
			break;
		
		case EnemyStates.Launched:
			Attack();
			break;
			
		case EnemyStates.LinkedTo:
			velocity.x = 0f; // Lets them not have weird movement when hit fa sho jayo
			velocity.y = 0f;
			LinkClock();
			break;
			
		case EnemyStates.Attacking:
			break;
			
		case EnemyStates.KnockedOver:
			KeepFalling ();
			Gravity ();
			ApplyVelocity();
			break;
		}
	}

	public override void LookForPlayer ()
	{
		float playerDistance = Vector3.Distance (playerPosition, transform.position);
		if(!aboutToAttack)
		{
			if(playerDistance > playerSightDistance)
			{
				aboutToAttack = false;
				Player.DoAnim(4);
				velocity.x = 0f; // Lets them not have weird movement when hit fa sho jayo
			}
		
			//if player is within watching and/or attacking distance, 
			if(playerDistance < playerSightDistance )
			{
				if(Standing())
				{
					// Within 5 units of either platform edge, the enemy stops when the player is
					// beyond that edge and moves again once the player is back toward the centre.
					if(transform.position.x < currentPlatformSize.min.x + 5f)
					{
					//checks if player is on left or right of enemy trying to look for platform edge
					if(playerPosition.x < transform.position.x)
					{
						edgeDetected = true;
					}
					//if player is not in the direction it's facing, it goes forward West no edge has been detected
					if(playerPosition.x > transform.position.x)
					{
						edgeDetected = false;
					}
					}
				}
				
				if(Standing ())
				{
					if(transform.position.x > currentPlatformSize.max.x - 5f )
					{
						if(playerPosition.x > transform.position.x)
						{
							edgeDetected = true;
						}
						//if player is not in the direction it's facing, it goes forward West no edge has been detected
						if(playerPosition.x < transform.position.x)
						{
							edgeDetected = false;
						}
					}
					
				}
				
				//if player in front, move forward
				if(!amIHit || !amIAttacking)
				{
					if(playerPosition.x > transform.position.x )
					{
						if(!edgeDetected)
						{
							velocity.x = moveSpeed;
						}
						else if(edgeDetected)
						{
							velocity.x = 0f;
						}
					}
					else if(playerPosition.x < transform.position.x )
					{
						//if player behind, backup backwards
						if(!edgeDetected)
						{
							velocity.x = -moveSpeed;
						}
						else if(edgeDetected)
						{
							velocity.x = 0f;
						}
					}
				}
			}
		}
		
		//Launch him into Air
		if(playerDistance <= 50f && !aboutToAttack &&  !amIHit)
		{
			Debug.Log ("ABOUT TO HIT YOU");
			aboutToAttack = true;
			velocity.x = 0f;
		
			Player.StopAnim();
			Player.SetAnimCompleteDelegate(finishedAnim);
			Player.DoAnim(11);
		}
	}
	
	public override void Facing ()
	{
		if(playerPosition.x > transform.position.x + 1f )
			{	
					transform.localScale = new Vector3(-0.6f, 0.6f, 0.6f);
			}
		if(playerPosition.x < transform.position.x - 1f )
			{
			transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
	}
	
	public override void Attack ()
	{
		LaunchPlayer ();
		if(daruReference != null)
			daruReference.LaunchedByHeavy();
		HitEraser ();
		aboutToAttack = false;
		
		enemystates = EnemyStates.Normal;
	}
	
	public override void IGotHit ()
	{
		
		
		// Only about 1 in 4 hits (value 2 out of 1 to 4) is a stagger; the rest just nudge
		// velocity.x by -0.5 each frame in the Hit state.
		if(Random.Range(1,5) == 2)
		{
			
		    if(!amIHit)
			{
				CancelInvoke ("StartFalling");
				linkClock = 0f;
				LinkClock ();
				amIHit = true;
				aboutToAttack = false;
				enemyHealth -= DaruStates.daruPunchDamage;
				Player.SetAnimCompleteDelegate(finishedAnim);
				Player.DoAnim(1);
			}
		
		// Each qualifying hit pushes back the fall, replacing the one queued before.
		CancelInvoke ("StartFalling");
		Invoke ("StartFalling", enemyComboFinishTime);
		}
		velocity.x -= 0.5f;
	}

	public override void StartFalling ()
	{
		aboutToAttack = false;
		enemystates = EnemyStates.KnockedOver;
		velocity.y = 100f;
		Player.SetAnimCompleteDelegate(finishedAnim);
		Player.DoAnim(7);
	}
	
	public override void KeepFalling ()
	{
		if(Standing ())
		{
				// Runs every frame while standing in the KnockedOver state, so dust and camera
				// shake repeat until animation 9 completes and sets the state back to Normal.
				particleEmitter.Emit (transform.position, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-3, 3)), 100f, 0.3f, Color.gray);
			velocity.x = 0f;
		Player.DoAnim(9);
			
			cameraShaker9.Play ();
		}
	}
	
	public override void LinkedTo()
	{
		velocity.x = 0f;
		velocity.y = 0f;
		// Being linked sends the heavy straight to AttackRange, so it counters on the next Update.
		enemystates = EnemyStates.AttackRange;
	}
	#region Castle Enemy Unique Stuff
	public override void AnimationCompleteDelegate (SuperSprite sprite)
		{
		Debug.Log ("ENEMY ANIM DELEGATE ACTIVE");
			int index = sprite.GetCurAnim().index;
			
			//on Hit
			if(index == 1)
			{
				Player.DoAnim(0);
				amIHit = false;
				velocity.x = 0f;
				enemystates = EnemyStates.Normal;
			}
		
		if(index == 3)
		{
			enemystates = EnemyStates.Normal;
		}
		
			//Launch into air
		    if(index == 7)
			{
				// Animation 7 finishing gives a second upward push of 120 after the initial 100
				// set in StartFalling.
				velocity.y = 120f;
				Player.DoAnim(8);
			}
			
			if(index == 11)
			{
				// AttackRange deals the launch once on the next step.
				enemystates = EnemyStates.AttackRange;
			}
			
			if(index == 9)
			{
				if(enemyHealth <= 0f )
					KillSelf ();
				
				Player.DoAnim(0);
				enemystates = EnemyStates.Normal;
			}
		}
	#endregion
}
