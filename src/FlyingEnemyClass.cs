/*
 * A flying enemy drifts toward random points above the player and swoops when level with them.
 * FixedUpdate refreshes health, the health bar and facing, reads the player position by finding
 * the object named "Hakumen" each step, then dispatches on enemystates. Invokes of
 * LookForNewPosition, GiveUp and HurtTimeReset drive retargeting and the attack cooldown. The
 * hurtTime flag limits each swoop to one hit, and animation-complete callbacks clear the hit flags
 * and handle death.
 */
using UnityEngine;

public class FlyingEnemyClass : MediumEnemyClass
{
	/// <summary>
	/// The point the enemy lerps toward; it is set by LookForNewPosition and by the swoop.
	/// </summary>
	Vector3 targetPosition;
	
/// <summary>
/// Attack cooldown: it is cleared on attacking and set again 3s later by HurtTimeReset, or when a
/// hit animation completes.
/// </summary>
public bool hurtTime = true;
	
	// Use this for initialization
	void Start () 
	{	
		healthBar.StartingHealth = enemyHealth;
		healthBar.SOFCurrentPosition = healthBar.SOFHealthBarEnd;
		healthBar.SOFHealthBar = GetComponent<LineRenderer>();
		particleEmitter.Emit();
		// IGotHit registers this delegate with Player, so hit animations report back to
		// AnimationCompleteDelegate.
		finishedAnim = AnimationCompleteDelegate;
		Player.DoAnim(0);
	}

	void FixedUpdate () 
	{
		HealthCheck ();
		HealthBar ();
		Facing ();
		playerPosition = GameObject.Find ("Hakumen").transform.position;
		switch(enemystates){
		case EnemyStates.Normal:
			// Normal zeroes velocity, so movement in this state comes from LookForPlayer moving
			// the transform directly.
			velocity.x = 0f;
			velocity.y = 0f;
			LookForPlayer();
			ApplyVelocity();
				Falling();
			break;
		
		case EnemyStates.AttackRange:
			Attack();
			break;
			
		case EnemyStates.Hit:
			IGotHit ();
			ApplyVelocity();
			break;
		
		case EnemyStates.Launched:
			ApplyVelocity();
			LaunchClock ();
			break;
			
		case EnemyStates.LinkedTo:
			velocity.x = 0f; // Lets them not have weird movement when hit fa sho jayo
			velocity.y = 0f;
			LinkClock();
			break;
			
		case EnemyStates.Attacking:
			SkyAttackScraw();
			break;			
		}
	}
	
	/// <summary>
	/// Unlike the base Hit, this neither flashes nor clears hitTaken; IGotHit handles damage on the
	/// next step.
	/// </summary>
	public override void Hit ()
	{
		enemystates = EnemyStates.Hit;
	}
		
	public override void LookForPlayer ()
	{
		float playerDistance = Vector3.Distance (playerPosition, transform.position);
		if(!aboutToAttack)
		{
			if(playerDistance > playerSightDistance)
			{
				Player.DoAnim(1);
				velocity.x = 0f;
			}
		
			//if player is within watching and/or attacking distance, 
			if(playerDistance < playerSightDistance)
			{
				//picks a random spot around player and flits in that direction
				LookForNewPosition ();
				
				//if player in front, move forward
				if(!amIHit || !amIAttacking)
				{
					if(playerPosition.x > transform.position.x )
					{
						// A Lerp by Time.deltaTime closes a fixed fraction of the gap each step.
						// With a 0.02s step that is 2%, so the approach slows as the target nears.
						transform.position = Vector3.Lerp (transform.position, targetPosition, Time.deltaTime);
					}
					else if(playerPosition.x < transform.position.x )
					{
						//if player behind, backup backwards
						
						transform.position = Vector3.Lerp (transform.position, targetPosition, Time.deltaTime);
					}
				}
			}
		}	

	}
	
	void LookForNewPosition()
	{
		// The target is up to 20 units to either side and 10 to 20 units above the player. The
		// method reschedules itself every 5 to 10s unless attacking; the calls in between, made
		// every step while the player is in sight, keep the target and only look for a swoop.
		if(!IsInvoking ("LookForNewPosition"))
		{
		targetPosition = playerPosition + new Vector3( Random.Range(-20f, 20f), Random.Range (10f, 20f), 0);
		if(enemystates != EnemyStates.Attacking)
		Invoke ("LookForNewPosition",Random.Range (5f, 10f) );
		}
		// The swoop starts when the player is within 5 units vertically of the enemy; GiveUp ends
		// it after 5 to 10s if no hit lands.
		if(playerPosition.y >= transform.position.y - 5f )
		{
			//abort all invokes, and attack
			if(playerPosition.y <= transform.position.y + 5f )
			{
				Player.DoAnim(4);
				enemystates = EnemyStates.Attacking;
				Invoke ("GiveUp",Random.Range (5f, 10f) );
				CancelInvoke ("LookForNewPosition");
			}			
		} 
	}
	
	void SkyAttackScraw()
	{
		if(!hitTaken)
		{
			Player.DoAnim(5);
		CancelInvoke ("LookForNewPosition");
		targetPosition = playerPosition;
			// The doubled Lerp factor makes the swoop chase faster than the drift.
			transform.position = Vector3.Lerp (transform.position, targetPosition, Time.deltaTime * 2f);
		float playerDistance = Vector3.Distance (playerPosition, transform.position);
		// Attacks only once per cooldown; Attack returns the state to Normal.
		if(playerDistance < 12f && hurtTime)
		{
			hurtTime = false;
			CancelInvoke ("LookForNewPosition");
			CancelInvoke ("GiveUp");
			
			enemystates = EnemyStates.Normal;
			Player.DoAnim(6);
			Attack ();
			Invoke ("LookForNewPosition",Random.Range (5f, 10f) );
		}
		}
	}

public override void Attack ()
	{
		Player.DoAnim(1);
		Invoke ("HurtTimeReset", 3f);
		hurtTime = false;
			AttackPlayer ();
		if(daruReference != null)
			daruReference.TakeAHit ();
		HitEraser ();
		aboutToAttack = false;
	enemystates = EnemyStates.Normal;
	}
	
	void HurtTimeReset ()
	{
		hurtTime = true;
	}
	
	void GiveUp()
	{
		// If the swoop already ended through a hit or an attack, GiveUp does nothing.
		if(enemystates != EnemyStates.Attacking)
			return;
		enemystates = EnemyStates.Normal;
		Invoke ("LookForNewPosition",Random.Range (5f, 10f) );
	}
	
	public override void IGotHit ()
	{
		// hitTaken limits damage to once per hit animation; AnimationCompleteDelegate clears it.
		if(!hitTaken)
		{
		Debug.Log ("TAKING DAMAGE");
		Debug.Log (enemyHealth );
			enemyHealth -=  DaruStates.daruPunchDamage;
		hitTaken = true;
			
		if(healthBar.HealthPercentage <= 0f )
			DeadTextParticle ();
		}
		CancelInvoke ("LookForNewPosition");
		CancelInvoke ("GiveUp");
		
		if(!amIHit)
		{
			Debug.Log ("HIT TRUE");
			amIHit = true;
			
			if(playerPosition.x > transform.position.x )
				velocity.x = -knockbackVelocity.x;
			
			if(playerPosition.x < transform.position.x )
				velocity.x = knockbackVelocity.x;
			
			Player.SetAnimCompleteDelegate(finishedAnim);
						Player.DoAnim(3);
		}
		// At or below 20% health the knockback is pushed further, by a random extra amount away
		// from the player.
		if(healthBar.HealthPercentage <= 0.2)
		{
			
			if(playerPosition.x > transform.position.x )
				velocity.x = -knockbackVelocity.x + Random.Range (-10,-40);
			
			if(playerPosition.x < transform.position.x )
				velocity.x = knockbackVelocity.x + Random.Range (10,40);
		}
	}
	
	#region Castle Enemy Unique Stuff
	public override void AnimationCompleteDelegate (SuperSprite sprite)
		{
			// Index 3 is the hit animation started in IGotHit. Both indexes reset the flags,
			// restart retargeting and check for death.
			int index = sprite.GetCurAnim().index;
		
		if(index == 2)
		{
			hitTaken = false;
			amIHit = false;
			hurtTime = true;
			Player.DoAnim(0);
			Invoke ("LookForNewPosition",Random.Range (5f, 10f) );
			if(enemyHealth <= 0f )
				KillSelf ();
			enemystates = EnemyStates.Normal;
		}
		
		if(index == 3)
		{
			hitTaken = false;
			amIHit = false;
			Player.DoAnim(0);
			hurtTime = true;
			Invoke ("LookForNewPosition",Random.Range (5f, 10f) );
			if(enemyHealth <=0)
				{
				DeadTextParticle ();
				KillSelf ();
				}
			enemystates = EnemyStates.Normal;
		}
		}
		
	public override void DaruFinalAttackHit()
	{
		// Unlike the base version, this checks death at once and returns to Normal without
		// scheduling a fall.
		enemyHealth -=  DaruStates.daruPunchDamage;
		
		if(enemyHealth <=0)
			{
				DeadTextParticle ();
				KillSelf ();
			}
		velocity.y = Random.Range(100f, 250f);
		velocity.x = Random.Range(-100, 100);
		amIHit = false;
		aboutToAttack = false;
		hitTaken = false;
		enemystates = EnemyStates.Normal;
	}
	#endregion
}
