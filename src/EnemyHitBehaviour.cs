/*
 * Shared enemy base: it holds health, launch vectors, the state enum and timers, and exposes
 * virtual hooks that enemy subclasses override or call from their own update loops. Damage methods
 * subtract fixed amounts from enemyHealth. Launch methods scale a launch vector by the static
 * DaruStates.chargeLevel, write it to velocity, clear the charge and set the state to Launched.
 * Hit feedback tints the first child's material and restores it by a delayed Invoke. Player
 * detection fills daruReference from an overlap sphere, which callers use and then clear with
 * HitEraser. OnDestroy reports the death to the spawner.
 */
using UnityEngine;

public class EnemyHitBehaviour : GeneralActorClass
{	
	[System.Serializable]
	public class EnemySounds
		{
		public AudioClip cawAngry1, cawAngry2, cawAngry3, cawAngry4, cawAngry5;
		public AudioClip cawDecisive1, cawDecisive2, cawDecisive3, cawDecisive4, cawDecisive5;
		public AudioClip cawRandom1, cawRandom2, cawRandom3, cawRandom4, cawRandom5, cawRandom6, cawRandom7, cawRandom8, cawRandom9;
		public AudioClip cawSurprise1, cawSurprise2, cawSurprise3;
		public AudioClip cawMisc1, cawMisc2, cawMisc3;
		public bool playAudio = true;
	}
	/// <summary>
	/// Clip sets grouped by mood; the Audio* methods pick one clip from a set at random.
	/// </summary>
	public EnemySounds enemySounds;
	
	
	public GameObject yButtonPrefab;
	private GameObject yButton;
	
	public GameObject deadTextGenerator;
	private GameObject deadText;
	public GameObject bleedParticleGenerator;
	private GameObject bleedParticle;
	/// <summary>
	/// Set by the spawner when there is one; OnDestroy reports back to it only when this is not
	/// null.
	/// </summary>
	public EnemySpawner whoSpawnedMe;
	
public GameObject deathParticleGenerator;
private GameObject deathParticle;

	public DaruStates darureference;
	
	public Color hitColor = Color.red;

	public Color unHitColor = Color.white;

	public bool hitTaken = false;

	//BODY REFERENCES- APPARENTLY TRANSFORM WORKS FOR GAME OBJECTS TOO!
	public Transform colorSwitch;
	
	public enum EnemyStates{Normal, AttackRange, Hit, Attacking, Stunned, PreLaunch, Launched, 
							LaunchedDiagonalLeft, LaunchedDiagonalRight, LaunchedLeft, LaunchedRight,
		                    LinkedTo, KnockedOver, GettingUp, FlyingUpwards, Retreating}
	
	//REFERENCING STANDARD SHADERS
	public static Shader standardShader;
	public static Shader hitShader;
	
	//STATS
	public float enemyHealth = 50f;
	public float enemyRecoveryTime = 3f;
	public float enemyComboFinishTime = 0.5f;
	
	//LAUNCH STATS
	public Vector3 HorizontalLaunch = new Vector3(400f, 40f, 0);
	/// <summary>
	/// Launch vectors are full strength at charge level 3, and the launch helpers divide them by 3
	/// or 2 for levels 1 and 2. For example, charge 1 with DiagonalLaunch gives (133.3, 166.7, 0).
	/// </summary>
	public Vector3 DiagonalLaunch = new Vector3(400f, 500f, 0);
	public Vector3 VerticalLaunch = new Vector3(0f, 400f, 0);
	/// <summary>
	/// Raises the centre of the attack overlap sphere above the pivot.
	/// </summary>
	public Vector3 Offset = new Vector3(0, 10, 0);
	
	public Vector3 knockbackVelocity = new Vector3(60f, 80f, 0);
	
	//RANGE FINDERS
	public float playerSightDistance = 50f;
	public DaruStates daruReference = null;
	
	public bool amIHit = false;
	public bool amIAttacking = false;
	
	public Vector3 playerPosition;
	
	public float launchTime = 3f;
	/// <summary>
	/// Accumulates Time.deltaTime only while LaunchClock is being called, and resets after
	/// launchTime.
	/// </summary>
	private float launchClock = 0f;
	public float linkTime = 1f;
	public float linkClock = 0f;
	
	public float attackRadius = 10f;
	
	public bool aboutToAttack = false;
	
	public EnemyStates enemystates;
	
	
	// Use this for initialization
	void Start ()
{
		// Both shaders are static, so the first instance to start loads them and later instances
		// reuse them.
		if(standardShader == null)
		standardShader = Shader.Find ("Transparent/Diffuse");
			
		if(hitShader == null)
		hitShader = Shader.Find ("Self-Illumin/Diffuse");
}
	
	// Update is called once per frame
	void Update (){
		
}
	
	///COMBAT STUFF
	public virtual void charge1Damage()
	{
		enemyHealth -= 10f;
	}
	public virtual void charge2Damage()
	{
		enemyHealth -= 15f;
	}
	public virtual void charge3Damage()
	{
		enemyHealth -= 20f;
	}
	public virtual void AlmostDead()
	{
		// Re-invokes itself every 0.6s while health is at or below 20%, so the enemy flashes red
		// for 0.3s (HitColor), then white. The loop stops on the first tick where health is above
		// 20%.
		if(healthBar.HealthPercentage <= 0.2f)
		{
			HitColor ();
			Invoke ("AlmostDead", 0.6f);
		}
	}
	public virtual void HitColor()
	{
		// Only the first child is tinted; with no children nothing is coloured and HitColorEnd is
		// never scheduled.
		if(transform.childCount != 0)
		{
		colorSwitch = transform.GetChild(0);
		if(colorSwitch != null)
			{
			colorSwitch.renderer.material.color = hitColor;
			
			Invoke ("HitColorEnd", 0.3f);
			}
		}
	}
	public virtual void HitColorEnd()
	{
		if(transform.childCount != 0)
		{
		colorSwitch = transform.GetChild(0);
		if(colorSwitch != null)
			colorSwitch.renderer.material.color = unHitColor;
		}
	}
	///STATE SWITCHERS
	public virtual void Hit()
	{
		HitColor ();
		// Clearing hitTaken lets damage code gated on it run again for this new hit.
		hitTaken = false;
		enemystates = EnemyStates.Hit;
		
	}
	public virtual void Attacking()
	{
		enemystates = EnemyStates.Attacking;
	}
	public virtual void Stunned()
	{
		enemystates = EnemyStates.Stunned;
	}
	public virtual void Launched()
	{
		// Velocity must be set before LaunchPowerClear; clearing first would leave chargeLevel at
		// 0, no branch would match and the old velocity would stay.
		Vertical ();
		LaunchPowerClear ();
		enemystates = EnemyStates.Launched;
	}
	public virtual void LaunchedDiagonalLEFT()
	{
		DiagonalLeft ();
		LaunchPowerClear ();
		// Every directional launch sets the state to Launched, so one update case and LaunchClock
		// handle all of them.
		enemystates = EnemyStates.Launched;
	}
	public virtual void LaunchedDiagonalRIGHT()
	{
		DiagonalRight ();
		LaunchPowerClear ();
		enemystates = EnemyStates.Launched;
	}
	public virtual void LaunchedHorizontalLEFT()
	{
		HorizontalLeft ();
		LaunchPowerClear ();
		enemystates = EnemyStates.Launched;
	}
	public virtual void LaunchedHorizontalRIGHT()
	{
		HorizontalRight ();
		LaunchPowerClear ();
		enemystates = EnemyStates.Launched;
	}
	public virtual void StunnedCaller()
	{
	}
	void Vertical()
	{
		// A chargeLevel outside 1 to 3, such as 0, matches no branch and leaves velocity as it
		// was.
		if(DaruStates.chargeLevel == 1)
			{ velocity = VerticalLaunch / 3f; }
		if(DaruStates.chargeLevel == 2)
			{ velocity = VerticalLaunch / 2f; }
		if(DaruStates.chargeLevel == 3)
			{ velocity = VerticalLaunch / 1f; }
 	}
	void DiagonalLeft()
	{
			// Only x and y are written here, with x negated; z keeps its previous value.
			if(DaruStates.chargeLevel == 1)
				{ velocity.y = DiagonalLaunch.y / 3f;
				  velocity.x = -DiagonalLaunch.x / 3f; }
			if(DaruStates.chargeLevel == 2)
				{ velocity.y = DiagonalLaunch.y / 2f;
				  velocity.x = -DiagonalLaunch.x / 2f;}
			if(DaruStates.chargeLevel == 3)
				{ velocity.y = DiagonalLaunch.y / 1f;
				  velocity.x = -DiagonalLaunch.x / 1f;}
	}
	void DiagonalRight()
	{
			if(DaruStates.chargeLevel == 1)
					{ velocity = DiagonalLaunch / 3f; }
			if(DaruStates.chargeLevel == 2)
					{ velocity = DiagonalLaunch / 2f; }
			if(DaruStates.chargeLevel == 3)
					{ velocity = DiagonalLaunch / 1f; }
	}
	void HorizontalRight()
	{
			if(DaruStates.chargeLevel == 1)
					{ velocity = HorizontalLaunch / 3f; }
			if(DaruStates.chargeLevel == 2)
					{ velocity = HorizontalLaunch / 2f; }
			if(DaruStates.chargeLevel == 3)
					{ velocity = HorizontalLaunch / 1f; }
	}
	void HorizontalLeft()
	{
			if(DaruStates.chargeLevel == 1)
					{ velocity = -HorizontalLaunch / 3f; }
			if(DaruStates.chargeLevel == 2)
					{ velocity = -HorizontalLaunch / 2f; }
			if(DaruStates.chargeLevel == 3)
					{ velocity = -HorizontalLaunch / 1f; }
	}
	public virtual void LaunchClock()
	{
		// Call once per step while Launched; after launchTime (3s by default) the enemy returns to
		// Normal and the clock restarts from zero.
		launchClock += Time.deltaTime;
		if(launchClock >= launchTime)
		{
		enemystates = EnemyStates.Normal;
		launchClock = 0f;
		}
	}
	public virtual void LinkClock()
	{
		// Same pattern as LaunchClock; a caller that wants the full linkTime resets linkClock
		// first.
		linkClock += Time.deltaTime ;
		if(linkClock >= linkTime)
		{
			enemystates = EnemyStates.Normal;
			linkClock = 0f;
		}
	}
	public virtual void LinkedTo()
	{
		// Cancelling the scheduled behaviours keeps a queued retreat, pounce or fall from firing
		// while the enemy is held in LinkedTo.
		CancelInvoke("Retreat");
		CancelInvoke ("Pounce");
		CancelInvoke ("NormalReturn");
		CancelInvoke ("StartFalling");
		CancelInvoke ("Retreat");
		velocity.x = 0f;
		velocity.y = 0f;
		enemystates = EnemyStates.LinkedTo;
	}
	public virtual void LaunchPowerClear()
	{
		// These are static, so the charge is spent for every enemy once one launch consumes it.
		DaruStates.chargeLevel = 0;
		DaruStates.chargePower = 0f;
	}
public virtual void AttackPlayer()
	{
		//checks a sphere around the enemy for the player
		
			colliders = Physics.OverlapSphere(transform.position + Offset, attackRadius, layerMasks.playerMask);
			// The last collider found is used; if none is found, daruReference keeps its old
			// value, which is why callers clear it with HitEraser after acting.
			if(colliders.Length >= 1)
			{
				daruReference = colliders[colliders.Length -1].gameObject.GetComponent<DaruStates>();
			}
}
	public virtual void LaunchPlayer()
	{
		//checks a sphere around the enemy for the player
		
			colliders = Physics.OverlapSphere(transform.position + Offset, attackRadius, layerMasks.playerMask);
		Debug.Log ("LAUNCH " + colliders);
			if(colliders.Length >= 1)
			{
				daruReference = colliders[colliders.Length -1].gameObject.GetComponent<DaruStates>();
			}
	}
	public virtual void HitEraser()
	{
		daruReference = null;
	}
 public virtual void KillSelf()
	{
		// Destroy fires OnDestroy, which notifies the spawner.
		deathParticle = Instantiate (deathParticleGenerator, transform.position, transform.rotation) as GameObject;
		Destroy (gameObject);	
	}
	public virtual void SuperStabbyFunTime()
	{
		bleedParticle = Instantiate (bleedParticleGenerator, transform.position, transform.rotation) as GameObject;
	}
	public virtual void DeadTextParticle()
	{
		deadText = Instantiate (deadTextGenerator, transform.position + new Vector3(0f, 20f, 0f), transform.rotation) as GameObject;	
	}
	public virtual void YButtonAlert()
	{
		yButton = Instantiate (yButtonPrefab, transform.position + new Vector3(0f,25f,0f), transform.rotation) as GameObject;	
	}
	public virtual void DaruFinalAttackHit()
	{
		// Lifts the enemy with a random upward speed of 100 to 250 and a random horizontal speed
		// from -100 to 99 (int overload). It cancels any pending behaviours and schedules
		// StartFalling after 1s. No death check is made here.
		enemyHealth -= DaruStates.daruPunchDamage;
		HitColor ();
		velocity.y = Random.Range(100f, 250f);
		velocity.x = Random.Range(-100, 100);
		CancelInvoke("Retreat" );
		CancelInvoke("Pounce");
		CancelInvoke("NormalReturn");
		CancelInvoke("StartFalling");
		CancelInvoke("Retreat");
		amIHit = true;
		aboutToAttack = false;
		Invoke("StartFalling", 1f);
		enemystates = EnemyStates.FlyingUpwards;
	}
	public virtual void KnockBack()
	{
		// The x velocity points away from the player. With the player to the right it becomes
		// (-60, 80). With the player to the left the whole knockbackVelocity (60, 80, 0) is used.
		// With equal x only y is set.
		Player.DoAnim(6);
		enemystates = EnemyStates.KnockedOver;
		if(playerPosition.x > transform.position.x )
			velocity.x = -knockbackVelocity.x;
		
		velocity.y = knockbackVelocity.y;
		if(playerPosition.x < transform.position.x )
			velocity = knockbackVelocity;
		
		Invoke ("KnockBackFinisher", enemyRecoveryTime);
	}
	public virtual void KnockBackFinisher()
	{
		amIHit = false;
		// Destroy takes effect at the end of the frame, so the lines below still run for a dying
		// enemy.
		if(enemyHealth <=0)
			{
			particleEmitter.Emit ();
			KillSelf ();
			}
				
		Player.DoAnim(0);
		// A small downward speed settles the enemy back onto the ground after recovering.
		velocity = new Vector3(0f, -30f, 0f);
		enemystates = EnemyStates.Normal;
	}
	
	void OnDestroy()
	{
		if(whoSpawnedMe != null)
		whoSpawnedMe.Idied (this);
	}
	#region AUDIO ANGRY
	public void AudioAngry()
	{
		// The int overload of Random.Range excludes its maximum, so (1, 6) yields 1 to 5, one
		// value per clip. The same holds for the other pickers: (1, 10) gives 9 values and (1, 4)
		// gives 3.
		switch (Random.Range (1, 6))
		{
		case 1:
			audio.clip = enemySounds.cawAngry1;
			break;
		case 2:
			audio.clip = enemySounds.cawAngry2;
			break;
		case 3:
			audio.clip = enemySounds.cawAngry3;
			break;
		case 4:
			audio.clip = enemySounds.cawAngry4;
			break;
		case 5:
			audio.clip = enemySounds.cawAngry5;
			break;
		}
		
		AudioModes ();
	}
	#endregion
	#region AUDIO DECISIVE
	public void AudioDecisive()
	{
		switch (Random.Range (1, 6))
		{
		case 1:
			audio.clip = enemySounds.cawDecisive1;
			break;
		case 2:
			audio.clip = enemySounds.cawDecisive2;
			break;
		case 3:
			audio.clip = enemySounds.cawDecisive3;
			break;
		case 4:
			audio.clip = enemySounds.cawDecisive4;
			break;
		case 5:
			audio.clip = enemySounds.cawDecisive5;
			break;
		}
		
		AudioModes ();
	}
	#endregion
	#region AUDIO RANDOM
	public void AudioRandom()
	{
		switch (Random.Range (1, 10))
		{
		case 1:
			audio.clip = enemySounds.cawRandom1;
			break;
		case 2:
			audio.clip = enemySounds.cawRandom2;
			break;
		case 3:
			audio.clip = enemySounds.cawRandom3;
			break;
		case 4:
			audio.clip = enemySounds.cawRandom4;
			break;
		case 5:
			audio.clip = enemySounds.cawRandom5;
			break;
		case 6:
			audio.clip = enemySounds.cawRandom6;
			break;
		case 7:
			audio.clip = enemySounds.cawRandom7;
			break;
		case 8:
			audio.clip = enemySounds.cawRandom8;
			break;
		case 9:
			audio.clip = enemySounds.cawRandom9;
			break;
		}
		
		
		AudioModes ();
	}
	#endregion
	#region AUDIO Surprised
	public void AudioSurprised()
	{
		switch (Random.Range (1, 4))
		{
		case 1:
			audio.clip = enemySounds.cawSurprise1;
			break;
		case 2:
			audio.clip = enemySounds.cawSurprise2;
			break;
		case 3:
			audio.clip = enemySounds.cawSurprise3;
			break;
		}
		
		AudioModes ();
	}
	#endregion
	#region AUDIO Misc
	public void AudioMisc()
	{
		switch (Random.Range (1, 4))
		{
		case 1:
			audio.clip = enemySounds.cawMisc1;
			break;
		case 2:
			audio.clip = enemySounds.cawMisc2;
			break;
		case 3:
			audio.clip = enemySounds.cawMisc3;
			break;
		}
		
		AudioModes ();
	}
	#endregion
	/// <summary>
	/// Plays whichever clip the caller just assigned.
	/// </summary>
	private void AudioModes()
	{
		audio.volume = 5f;
		audio.Play ();
	}
}
