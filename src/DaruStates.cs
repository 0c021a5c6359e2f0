using UnityEngine;
using System.Collections;


/// <summary>
/// Player controller. Gameplay is split by playerMode, and much of the other state is static so
/// other scripts can read it without a reference.
/// </summary>
public class DaruStates : GeneralActorClass // Your class inherits from the ActorClass
{
	public enum LinkDirections {Up, UpLeft, UpRight, Left, Down, DownLeft, DownRight, Right, LastTarget};
	public enum PlayerModes {Standard, Attacking, Launching, Special, Hit, KO, Linking, LinkArrival, Paused, Charging, Dashing, FinalAttack, LaunchedByEnemy, LaunchAnimation, Dead, CinematicMode}; // An enumerator for the player's current mode. These can be added to. This segments Daru's gameplay for easier management.
	public enum Specials {VerticalLaunch, DiagonalLaunch, ForewardLaunch, RegularProjectile, SuperProjectile,
		EnemyOnlyForewardLaunch, Explosion } // An enumerator to set a special type. These can be added to.
	public enum PowerLevel {LevelOne, LevelTwo, LevelThree }
	private delegate void SpecialAction();
	private float DaruStartingHealth = 100; // The initial health of Daru.
	protected bool slidePlaying;
	public float slideSoundTiming;
	protected bool chargePlaying;
	public float chargeSoundTiming;
	public string STATIC_NUMBERS_DONT_TOUCH;
	/// <summary>
	/// Health as a fraction of starting health. Example: 70 of 100 gives 0.7.
	/// </summary>
	public static float UIpercentage; // Daru's current health as a fraction of his starting health.
	public float linkMaximumTime = 1f;
	public float linkTime = 1f;
	public float fireFallBackVelocity = (-100);
	public float fireJumpUpVelocity = 100;
	public float LaunchedByEnemyHeight = 400;
	protected int comboLimiter = 7;
	public float friction = 1f; // Sliding friction factor.
	public float angleEase = 0.2f; // The ease at which Daru rotates his body to match the slope.
	protected Vector3 angle = Vector3.up; // The assumed angle of the ground.
	protected Vector3 targetAngle = Vector3.up; // The target angle of the ground.
	public float attackRadius = 20; // The radius of Daru's attack
	public float launchRadiusBonus = 10; // Some bonus space for charge moves that are easier to hit by floating square sprites off screen
	public float FinalAttackRadius = 100;
	public float DaruKnockBack = 10; // The force Daru is knocked back by a hit
	public float linkRadius = 40; // The distance Daru searches for links.
	public float linkCastDistance = 80; // Distance when launching link.
	public static int gateActivatorCollected = 0; // Link Tutorial Gate Activation
	public static bool AlreadyDead = false; // Whether Daru is already dead or not
	/// <summary>
	/// Range 0 to 1. It rises 0.1 per counted hit and is set back to 0 by DaruFinalAttack.
	/// </summary>
	public static float finalAttackMeter = 0;
	public static float daruPunchDamage = 10; // The amount of damage a melee attack does.
	/// <summary>
	/// Picks the hit-confirm sound through "AttackConfirm" + (currentCombo+1), AttackConfirm1 to
	/// AttackConfirm8, so it must stay between 0 and 7 when MultiHitTest runs.
	/// </summary>
	public static int currentCombo = 0; // The current spot in combo you are on.
	public static float levelOneChargePower = 0;
	/// <summary>
	/// Charge thresholds. chargePower must pass these to reach levels 2 and 3 in PowerChargeLevel.
	/// </summary>
	public static float levelTwoChargePower = 50;
	public static float levelThreeChargePower = 100;
	public static int chargeLevel = 0; // Teh current charge level of Daru's charge attack.
	public static float chargePower = 0; // The current charge power of Daru's charge attack.
	public static int collectiblesCollected = 0; // Collectibles collected counter
	public static float score = 0; // Player's score.
	public static int scoreMultiplier = 1000; // How much each collectible is worth.
	public static float lerpyScore = 0; // A more aesthetically pleasing score that lerps to its numbers.
	public static string comboCallout = " "; // A string displaying how many combo hits the player has done.
	/// <summary>
	/// Hits in the current streak. Combo0 resets it 4 seconds after the last counted hit.
	/// </summary>
	public static float Combo = 0; // A combo counter of how many hits the player has done.
	/// <summary>
	/// Half-gap Daru keeps from a linked enemy. It is subtracted or added depending on which side
	/// he approaches from.
	/// </summary>
	public static Vector3 linkSide = new Vector3(10f,0,0); // Vector displacing how close Daru gets to the target he is facing.
	public static bool enemyOnLeftLink = false; // Whether the enemy is on the left side of the link or not.
	public static bool enemyOnRightLink = false; // Whether the enemy is on the right side of the link or not. Since Vector based links do not determine which side you are on, links need a boolean to state left and right to prevent back and forth jittering.
	public static bool attackAnimating = false; // Whether or not Daru is animating an attack or not.

	public ParticlesForDaru particlesDaru;
	[System.Serializable]
	public class ParticlesForDaru{
		public GameObject hitParticleCreator;
		public GameObject pedalParticleCreator;
		public GameObject questionParticleCreator;
		public GameObject deathParticleCreator;
	}
	private GameObject hitParticles;
	private GameObject pedalParticles;
	private GameObject questionParticle;
	private GameObject deathParticles;

	public DeathTransition deathTransition;
	public ChainTip chainTipScript;
	public cameraMoveScript mainCameraScript;

	public static EnemyHitBehaviour lastHitEnemy; // A container for the most recently hit enemy.
	public static EnemyHitBehaviour linkStorage; //A container for the most recent enemy hit + miscellaneous is specials. 	

	public cameraMoveScript cameraScript; // A reference to the camera shake script.
	public TandemEngineReset tandemEngine;
	public static GameObject linkedDude; // Whoever Daru is linked towards.
	public static GameObject finalAttackCameraEnemy;
	public GameObject Chain;
	public ParticleEmitter attackTracer; // Particles for attacks.
	public Transform linkDestinationRotation; // An empty container where the chain is rotated.
	public Transform lookAtEnemyRotation;
	public AudioClip slideSound; // Sound effect for wheels rolling.
	public AttackSounds attackSounds; // Sounds for attacks.
	[System.Serializable]
	public class AttackSounds{
		public AudioClip DaruAttack1; // Attack Sounds 1.	
		public AudioClip DaruAttack1b; // Attack Sounds 1.1.
		public AudioClip DaruAttack1c; // Attack Sounds 1.2.		
		public AudioClip DaruAttack2; // Attack Sounds 2.	
		public AudioClip DaruAttack2b; // Attack Sounds 2.1.
		public AudioClip DaruAttack2c; // Attack Sounds 2.2.		
		public AudioClip DaruAttack3; // Attack Sounds 3.	
		public AudioClip DaruAttack3b; // Attack Sounds 3.1.
		public AudioClip DaruAttack3c; // Attack Sounds 3.2.		
		public AudioClip DaruAttack4; // Attack Sounds 4.	
		public AudioClip DaruAttack4b; // Attack Sounds 4.1.
		public AudioClip DaruAttack4c; // Attack Sounds 4.2.		
		public AudioClip DaruAttack5; // Attack Sounds 5.	
		public AudioClip DaruAttack5b; // Attack Sounds 5.1.
		public AudioClip DaruAttack5c; // Attack Sounds 5.2.		
		public AudioClip DaruAttack6; // Attack Sounds 6.	
		public AudioClip DaruAttack6b; // Attack Sounds 6.1.
		public AudioClip DaruAttack6c; // Attack Sounds 6.2.		
		public AudioClip DaruAttack7; // Attack Sounds 7.	
		public AudioClip DaruAttack7b; // Attack Sounds 7.1.
		public AudioClip DaruAttack7c; // Attack Sounds 7.2.		
		public AudioClip DaruAttack8; // Attack Sounds 8.	
		public AudioClip DaruAttack8b; // Attack Sounds 8.1.
		public AudioClip DaruAttack8c; // Attack Sounds 8.2.
		public AudioClip DashSound; // Sound for the camera dash
	}
	public HitConfirmSounds hitConfirmSounds; // Sounds for attacks that hit an enemy.
	[System.Serializable]
	public class HitConfirmSounds{
		public AudioClip DaruAttack1; // Hit Confirm Sounds 1.	
		public AudioClip DaruAttack1b; // Hit Confirm Sounds 1.1.
		public AudioClip DaruAttack1c; // Hit Confirm Sounds 1.2.		
		public AudioClip DaruAttack2; // Hit Confirm Sounds 2.	
		public AudioClip DaruAttack2b; // Hit Confirm Sounds 2.1.
		public AudioClip DaruAttack2c; // Hit Confirm Sounds 2.2.		
		public AudioClip DaruAttack3; // Hit Confirm Sounds 3.	
		public AudioClip DaruAttack3b; // Hit Confirm Sounds 3.1.
		public AudioClip DaruAttack3c; // Hit Confirm Sounds 3.2.		
		public AudioClip DaruAttack4; // Hit Confirm Sounds 4.	
		public AudioClip DaruAttack4b; // Hit Confirm Sounds 4.1.
		public AudioClip DaruAttack4c; // Hit Confirm Sounds 4.2.		
		public AudioClip DaruAttack5; // Hit Confirm Sounds 5.	
		public AudioClip DaruAttack5b; // Hit Confirm Sounds 5.1.
		public AudioClip DaruAttack5c; // Hit Confirm Sounds 5.2.		
		public AudioClip DaruAttack6; // Hit Confirm Sounds 6.	
		public AudioClip DaruAttack6b; // Hit Confirm Sounds 6.1.
		public AudioClip DaruAttack6c; // Hit Confirm Sounds 6.2.		
		public AudioClip DaruAttack7; // Hit Confirm Sounds 7.	
		public AudioClip DaruAttack7b; // Hit Confirm Sounds 7.1.
		public AudioClip DaruAttack7c; // Hit Confirm Sounds 7.2.		
		public AudioClip DaruAttack8; // Hit Confirm Sounds 8.	
		public AudioClip DaruAttack8b; // Hit Confirm Sounds 8.1.
		public AudioClip DaruAttack8c; // Hit Confirm Sounds 8.2.
		public AudioClip ChargeSword;
		public AudioClip ChargeStart;
		public AudioClip ChargeLoop;
		public AudioClip ChargeMiss;
		public AudioClip DashSound;
	}
	public AttackTimings attackTimings; // The timings between each combo attack sound effect and animation.
	[System.Serializable]
	public class AttackTimings{
		public float DaruAttackTime1 = 0.25f; // Delay of when the hit enemy effects activate in relation to the attack animation. Timing 1.
		public float DaruAttackTime2 = 0.25f; // Timing 2
		public float DaruAttackTime3 = 0.25f; // Timing 3
		public float DaruAttackTime4 = 0.25f; // Timing 4
		public float DaruAttackTime5 = 0.25f; // Timing 5
		public float DaruAttackTime6 = 0.25f; // Timing 6
		public float DaruAttackTime7 = 0.25f; // Timing 7
		public float DaruAttackTime8 = 0.25f; // Timing 8
		public float saiDelay = 0.1f;
		public float secondGun = 0.1f;
		public float rifleGun = 0.1f;
	}
	public float DaruCurrentHealth; // A container for what Daru's health currently is.
	public static Vector3 respawnLocation; // The current location of the last set respawn point.
	public Transform body; // Daru's body.
	private string lrMode; // The string for which side the special move is facing.
	public Vector3 AttackOffset; // Distance of the attack forward.
	public Vector3 Offset; // Daru's offset in relation to his child transforms (solves awareness issue)
	public static Vector3 linkOrigin; // Container where link begins
	public static Vector3 linkDestination;  // Container where link ends
	private Vector3 linkOffset; // Where link origin begins
	private float linkTravelTime; // The currenttime for how long Daru lerps towards the link destination.
	public bool alreadyHit;
	
	private bool launchDirection;
	public bool chargePrimed; // The whether or not the player is currently charging a move.
	private bool linkSideSelected; // Whether the player has selected a side or not.
	
	public DashProperties dashProperties;
	[System.Serializable]
	public class DashProperties{
		public float dashTimer; // The ticker for the dash
		public float dashWaitTime = 10f; // How much time the player has to input another dash in one direction
		public float DashSpeed = 100f; // How fast the dash is once activiated.
		public bool leftDashPrimed; // Whether the left dash is activiated or not
		public bool rightDashPrimed; // Whether the right dash is activiated or not
		public bool dashing; // Whether Daru is currently dashing or not
		public bool dashLimiter; // Whether Daru is able to dash again or not
		public float timeBetweenDashes = 1f; // Whether Daru can dash again or not after the dash has completed
	}
	public Specials specials; // The enum for the current special attack Daru is in.
	public PlayerModes playerMode; // The enum for what class Daru currently in is.
	public LinkDirections lDirection; // The enum for what class Daru is currently in.


	/// <summary>
	/// cameraReference, cameraShaker9 and velocity are inherited fields, so they must be set before
	/// any attack or link code uses them.
	/// </summary>
	void Start() {
		cameraReference = GameObject.FindWithTag("MainCamera");
		cameraShaker9 = iTweenEvent.GetEvent (cameraReference, "cameraShaker");	
		cameraScript = Camera.main.GetComponent<cameraMoveScript>();
		
		DaruCurrentHealth = DaruStartingHealth;
	}
	
	void Update() {
		
	}
	/// <summary>
	/// ComboCountUp raises Combo before calling this, so the else branch normally runs. Each hit is
	/// worth Combo*10. Example: hits 1, 2 and 3 of a streak add 10, 20 and 30, for 60 in total.
	/// </summary>
	public virtual void ScoreKeeper(){
		if (Combo == 0){
			score = score + 10;
		}
		else{
			score = score + Combo*10;
		}
	}
	/// <summary>
	/// Moves the shown score toward the real score by a fraction of deltaTime*2 of the remaining
	/// gap each call. It slows as it nears the target.
	/// </summary>
	public virtual void LerpyDerpScore(){
		if (score > lerpyScore || score < lerpyScore){
			lerpyScore = Mathf.Lerp(lerpyScore, score, Time.deltaTime * 2);
		}
	}
	/// <summary>
	/// Adding 0.1 as a float may stop just under 1. The next call then raises it further, and the
	/// call after that clamps it to exactly 1.
	/// </summary>
	public virtual void finalAttackMeterIncreaser(){
		if (finalAttackMeter < 1){
			finalAttackMeter = finalAttackMeter + 0.1f;
		}
		else if (finalAttackMeter >= 1){
			finalAttackMeter = 1;
		}
	}
	public virtual void UIPercentCalculation(){
		UIpercentage = DaruCurrentHealth / DaruStartingHealth;
	}
	public virtual void HitParticleSpawner(){
		// Needs lastHitEnemy set first. The offset lifts the effect 10 units and moves it 5 units
		// toward the camera.
		hitParticles = Instantiate(particlesDaru.hitParticleCreator, lastHitEnemy.transform.position + new Vector3(0,10,-5), transform.rotation) as GameObject;
	}
	public virtual void DeathParticleSpawner(){
		deathParticles = Instantiate(particlesDaru.deathParticleCreator, transform.position + new Vector3(0,10,0), transform.rotation) as GameObject;
	}


	private void RegularHit (){
		if (playerMode != PlayerModes.Dead){
			playerMode = PlayerModes.Hit;
		}
	}
	private void KOed(){
		if (playerMode != PlayerModes.Dead){
			playerMode = PlayerModes.KO;
		}
	}

	/// <summary>
	/// Searches a sphere of linkRadius around linkOffset and starts a link toward an enemy. With no
	/// enemy in range, only the question-mark effect is shown.
	/// </summary>
	private void NearestEnemy()
	{
		RaycastHit hit; // A hit for the raycasting. Only used to verify that there is nothing inbetween when linking up.
        Vector3 playerPos = transform.position; // Player position holder.
        float closestDistance = float.MaxValue; // A container for the comparison of which enemy is closes in relation to the position of Daru.

        // linkOffset has to be set by LinkDirection before this call, because the sphere is
        // centred there rather than on Daru.
        colliders = Physics.OverlapSphere( linkOffset, linkRadius, layerMasks.enemyMask ); // The physics for how close enemies are to Daru and how far the reach is.
		if (colliders.Length == 0)
		{
			QuestionMark();
		}
        foreach (Collider collider in colliders) // The foreach statement that determines which actions the links take place once they hit an enemy.
        {
            // Distances are measured from Daru.
            var hitDir = playerPos - collider.transform.position;
            var sqrDist = Vector3.SqrMagnitude(hitDir);

            if (sqrDist < closestDistance)
            {
                closestDistance = sqrDist;
                velocity.x = 0;
				velocity.y = 0;
				linkDestination = collider.transform.position; 
				chainTipScript.RandomTexture();
                if (sqrDist == closestDistance) // If the distance to the enemy is the same as the closest distance, then Daru links to it.
				{
					// The ray only tests the ceiling layer, up to linkCastDistance. No hit means
					// the path counts as open.
					if (!Physics.Raycast(transform.position, (collider.transform.position - transform.position).normalized, out hit, linkCastDistance, layerMasks.ceilingMask)) // If this returns true, then it means that there is no obstacle in the way of the link. This is how island hopping is achieved (sort of in this one.
					{

						// Timeout. LinkingLerpEnder forces arrival after linkMaximumTime if the
						// chain never finishes. Arrival paths cancel it.
						Invoke("LinkingLerpEnder", linkMaximumTime);
						ChainRotate();
						Player.SetAnimCompleteDelegate( finishedAnim ); 
						// Animation 26 is the link animation. finishedAnim runs when it ends.
						Player.DoAnim(26);
						playerMode = PlayerModes.Linking;
						ChainScale.startChain = true;
                        linkedDude = collider.gameObject;
                        // The string lookup guards the typed call, because targets on the enemy
                        // mask may lack EnemyHitBehaviour.
                        if (collider.gameObject.GetComponent("EnemyHitBehaviour"))
						{
							collider.gameObject.GetComponent<EnemyHitBehaviour>().LinkedTo();
						}
                        
						linkDestination = collider.transform.position;
						linkedDude = collider.gameObject;
						ChainRotate();
						lastHitEnemy = collider.gameObject.GetComponent<EnemyHitBehaviour>(); // The spark shows at the linked enemy.
						if (lastHitEnemy != null)
						{
							HitParticleSpawner();
						}
					}
					else if(hit.transform.position.y > collider.transform.position.y) // If the ceiling is higher than the position of the enemy they are linking towards, this condition is true.
					{ // This is to stop Daru from linking into walls. (SIZE OF PLAYER MATTERS HERE! If a single Vector3.up for ray length is too small, then Daru still gets caught on ceilings.)
	
						Invoke("LinkingLerpEnder", linkMaximumTime);
						ChainRotate();
						Player.SetAnimCompleteDelegate( finishedAnim ); 
						Player.DoAnim(26);
						playerMode = PlayerModes.Linking;
						ChainScale.startChain = true;
						if (collider.gameObject.GetComponent("EnemyHitBehaviour"))
						{
							collider.gameObject.GetComponent<EnemyHitBehaviour>().LinkedTo();
						}
						linkDestination = collider.transform.position;

						ChainRotate();
						lastHitEnemy = collider.gameObject.GetComponent<EnemyHitBehaviour>();
						if (lastHitEnemy != null)
						{
							HitParticleSpawner();
						}
					}
					else // If all else fails, Daru does not link
					{
						Debug.Log("STUFFS IN THE WAY BRO");
					}
				}
            }
        }
	}
	/// <summary>
	/// Reads the direction from the arrow keys or the right stick, then centres the link search
	/// linkCastDistance away in that direction. Example: with the default 80, UpRight searches
	/// around Daru + (80, 80, 0).
	/// </summary>
	public virtual void LinkDirection()
	{
		linkOrigin = transform.position;
		linkDestination = Vector3.zero;
				
		// The stick Y axis is negative for up here, so up is < -0.3 and down is > 0.3. Readings
		// inside ±0.3 count as no input.
		if (Input.GetKey(KeyCode.UpArrow) || (Input.GetAxis("RightAnalogY") < -0.3))
		{
			if (Input.GetKey(KeyCode.RightArrow) || (Input.GetAxis("RightAnalogX") > 0.3)){

						lDirection = LinkDirections.UpRight;
			}
			else if (Input.GetKey(KeyCode.LeftArrow) || (Input.GetAxis("RightAnalogX") < - 0.3))
			{
						lDirection = LinkDirections.UpLeft;
			}
			else if (Input.GetAxis("RightAnalogX") == 0)
			{
						lDirection = LinkDirections.Up;
			}
		}
		else if (Input.GetKey(KeyCode.DownArrow) || (Input.GetAxis("RightAnalogY") > 0.3))
		{
			if (Input.GetKey(KeyCode.RightArrow) || (Input.GetAxis("RightAnalogX") > 0.3)){
						lDirection = LinkDirections.DownRight;
			}
			else if (Input.GetKey(KeyCode.LeftArrow) || (Input.GetAxis("RightAnalogX") < - 0.3))
			{
						lDirection = LinkDirections.DownLeft;
			}
			else if (Input.GetAxis("RightAnalogX") == 0)
			{
						lDirection = LinkDirections.Down;
			}
		}
		else if (Input.GetKey(KeyCode.LeftArrow) || (Input.GetAxis("RightAnalogX") < -0.3))
		{
			lDirection = LinkDirections.Left;
		}
		else if (Input.GetKey(KeyCode.RightArrow) || (Input.GetAxis("RightAnalogX") > 0.3))
		{
			lDirection = LinkDirections.Right;
		}
			
		switch (lDirection)
		{
		case LinkDirections.Up:
			linkOrigin = transform.position;
			linkOffset = transform.position + new Vector3(0,linkCastDistance,0);
            NearestEnemy();
			break;
		case LinkDirections.UpLeft:
			linkOrigin = transform.position;
			linkOffset = transform.position + new Vector3(-linkCastDistance,linkCastDistance,0);
            NearestEnemy();
			break;
		case LinkDirections.UpRight:
			linkOrigin = transform.position;
			linkOffset = transform.position + new Vector3(linkCastDistance,linkCastDistance,0);
            NearestEnemy();
			break;
		case LinkDirections.Left:
			linkOrigin = transform.position;
			linkOffset = transform.position + new Vector3(-linkCastDistance,0,0);
            NearestEnemy();
			break;
		case LinkDirections.Right:
			linkOrigin = transform.position;
			linkOffset = transform.position + new Vector3(linkCastDistance,0,0);
            NearestEnemy();
			break;
		case LinkDirections.Down:
			linkOrigin = transform.position;
			linkOffset = transform.position + new Vector3(0,-linkCastDistance,0);
            NearestEnemy();
			break;
		case LinkDirections.DownLeft:
			linkOrigin = transform.position;
			linkOffset = transform.position + new Vector3(-linkCastDistance,-linkCastDistance,0);
            NearestEnemy();
			break;
		case LinkDirections.DownRight:
			linkOrigin = transform.position;
			linkOffset = transform.position + new Vector3(linkCastDistance,-linkCastDistance,0);
            NearestEnemy();
			break;
		// Relinks toward linkStorage, which is only filled by LinkStorage after a special launch
		// hits.
		case LinkDirections.LastTarget: 
			linkDestination = linkStorage.transform.position;
			linkOffset = linkStorage.transform.position;
			NearestEnemy();
			playerMode = PlayerModes.Linking;
			break;
		}	
	}
	/// <summary>
	/// Setting farClipPlane to 1 hides the scene, so the red background fills the screen for 0.05
	/// seconds.
	/// </summary>
	public virtual void HurtFlasher(){
		if (playerMode != PlayerModes.Dead){
			// Cancelling first lets a new hit restart the flash instead of ending it early.
			CancelInvoke("HurtFlasherEnd");
			Camera.main.farClipPlane = 1;
			Camera.main.backgroundColor = Color.red;
			Invoke("HurtFlasherEnd", 0.05f);
		}
	}
	public virtual void HurtFlasherEnd(){
		CancelInvoke("HurtFlasherEnd");
		Camera.main.farClipPlane = 9000;
		Camera.main.backgroundColor = Color.black;
	}
	/// <summary>
	/// Drops the link without reaching the target. It clears the same state as arrival but leaves
	/// playerMode as it is.
	/// </summary>
	public void LinkInterrupt()
	{
			ChainScale.chainProgress = Vector3.zero;
			ChainScale.startChain = false; // Reduces the link from the end position rather than successfully linking.
			ChainScale.chainDestinationReached = false; // Sets chain destination.
			linkSideSelected = false; // Explained above.
			enemyOnLeftLink = false; // Explained above.
			enemyOnRightLink = false; // Explained above.
			linkTravelTime = 0f;
			Chain.renderer.enabled = false; // Disables the chain renderer once it reaches the destination
			CancelInvoke("LinkingLerpEnder");
	}
	/// <summary>
	/// Run once a frame while linking. Nothing moves until ChainScale reports that the chain tip
	/// has reached its destination.
	/// </summary>
	public virtual void LinkingLerper()
	{
		if(ChainScale.chainDestinationReached) // Once the player reaches the end of the chain, the player will be lerpded towards the linking destination.
		{
			// The side is chosen once per link (linkSideSelected), so Daru does not flip sides and
			// jitter as he passes the enemy's x. Example: approaching from the left with linkSide
			// 10, he aims at enemy.x - 10.
			if (transform.position.x < linkDestination.x && !linkSideSelected)
			{
				linkSideSelected = true;
				linkDestination = linkedDude.transform.position - linkSide;
				enemyOnRightLink = true;
			}				
			if(transform.position.x > linkDestination.x && !linkSideSelected)
			{
				linkSideSelected = true;
				linkDestination = linkedDude.transform.position + linkSide;
				enemyOnLeftLink = true;
			}
			
			// Exact Vector3 equality rarely holds while lerping. Arrival mostly comes from the
			// distance check further down or from the timeout.
			if (transform.position == linkDestination || playerMode == PlayerModes.LinkArrival)
			{		
				ChainScale.chainProgress = Vector3.zero;
				ChainScale.startChain = false; // Reduces the link from the end position rather than successfully linking.
				ChainScale.chainDestinationReached = false; // Resets linking destination
				linkSideSelected = false; // Resets link side
				enemyOnLeftLink = false; // Resets left bool
				enemyOnRightLink = false; // Resets right bool
				linkTravelTime = 0f;
				Chain.renderer.enabled = false;
				playerMode = PlayerModes.LinkArrival; // Sets player to arrival mode, since he arrived at the destination.
				CancelInvoke("LinkingLerpEnder");
			}
			else // Otherwise, reposition Daru towards destination
			{
				linkTravelTime += Time.deltaTime;
				// The lerp factor grows with time. With linkTime 1 it reaches 1, landing on the
				// enemy, after one second of travel.
				transform.position = Vector3.Lerp(transform.position, linkedDude.transform.position, linkTravelTime * linkTime);
			}
			// Arrival window: within 3 units on x and 2 units on y of the linked enemy.
			if (Mathf.Abs(linkedDude.transform.position.x - transform.position.x) < 3)
			{
				if (Mathf.Abs(linkedDude.transform.position.y - transform.position.y) < 2)
				{
					ChainScale.chainProgress = Vector3.zero;
					ChainScale.startChain = false; // Reduces the link from the end position rather than successfully linking.
					ChainScale.chainDestinationReached = false; // Resets linking destination
					linkSideSelected = false; // Resets link side
					enemyOnLeftLink = false; // Resets left bool
					enemyOnRightLink = false; // Resets right bool
					linkTravelTime = 0f;
					Chain.renderer.enabled = false;
					playerMode = PlayerModes.LinkArrival; // Sets player to arrival mode, since he arrived at the destination.
					CancelInvoke("LinkingLerpEnder");
				}
			}
		}
	}

	/// <summary>
	/// Invoked as a timeout from NearestEnemy. It always ends in LinkArrival, even if Daru never
	/// got close.
	/// </summary>
	public virtual void LinkingLerpEnder()
	{
		ChainScale.chainProgress = Vector3.zero;
		ChainScale.startChain = false; // Reduces the link from the end position rather than successfully linking.
		ChainScale.chainDestinationReached = false; // Sets chain destination.
		linkSideSelected = false; // Explained above.
		enemyOnLeftLink = false; // Explained above.
		enemyOnRightLink = false; // Explained above.
		linkTravelTime = 0f;
		Chain.renderer.enabled = false; // Disables the chain renderer once it reaches the destination
		playerMode = PlayerModes.LinkArrival; // Sets player to arrival mode, since he arrived at the destination.
	}

	/// <summary>
	/// Called each frame while charging. Holding charge builds power, and letting go fires the
	/// launch.
	/// </summary>
	public virtual void NewLaunchSystem(){
		if (!chargePrimed)
		{

			Player.SetAnimCompleteDelegate( finishedAnim ); 
			Player.DoAnim(20);
		}
		if (InputHandler.ChargePressed)
		{
			chargePrimed = true;
			// Power rises 2 per call. Example: 26 calls reach 52, which is charge level 2.
			chargePower = chargePower + 2;
			PowerChargeLevel();
			Debug.Log("charging");
			if (Input.GetKey(KeyCode.UpArrow) )
			{
				specials = Specials.VerticalLaunch;
				if (Input.GetKey(KeyCode.LeftArrow))
				{
					specials = Specials.DiagonalLaunch;
				}
				
				if (Input.GetKey(KeyCode.RightArrow))
				{
					specials = Specials.DiagonalLaunch;
				}
				launchDirection = true;
			}
			else if (Input.GetKey(KeyCode.DownArrow)){
				launchDirection = true;
				specials = Specials.ForewardLaunch;
			}
			else if (Input.GetKey(KeyCode.LeftArrow))
			{
				launchDirection = true;
				specials = Specials.ForewardLaunch;
			}
			else if (Input.GetKey(KeyCode.RightArrow))
			{
				launchDirection = true;
				specials = Specials.ForewardLaunch;
			}
			
			
			// With no direction held, the launch falls back to vertical.
			if (!launchDirection)
			{
				specials = Specials.VerticalLaunch;
				launchDirection = false;
			}
		}
		
		
		// Release only fires after at least one charged frame, so a tap without charge does
		// nothing here.
		if (!InputHandler.ChargePressed && chargePrimed) // Releasing the charge launches the move.
		{
			playerMode = PlayerModes.LaunchAnimation;
			chargePrimed = false;
			Debug.Log("charge released");
			MultiLaunchTest();
			Debug.Log(chargeLevel);
			Player.SetAnimCompleteDelegate(finishedAnim);
			Player.DoAnim(22);
		}
	}

	/// <summary>
	/// Launch hit test. The radius is widened by launchRadiusBonus, so the default is 20 + 10 = 30.
	/// Every enemy in range takes damage for the current chargeLevel.
	/// </summary>
	public virtual void MultiLaunchTest()
	{
		colliders = Physics.OverlapSphere(transform.position + Offset, (attackRadius + launchRadiusBonus), layerMasks.enemyMask );
		if (colliders.Length >= 1)
		{
		}
		if (colliders.Length == 0)
		{
			ChargeMiss();
		}
		
		int level = chargeLevel; // Each launch consumes the level, so every enemy gets it back.
		foreach(Collider collider in colliders)
		{
			lastHitEnemy = collider.gameObject.GetComponent<EnemyHitBehaviour>();
			if(lastHitEnemy != null)
			{
				chargeLevel = level;
				ChargeHit();
				// chargeLevel 0 matches no case, so an uncharged launch deals no charge damage but
				// still runs SpecialMoveExecuter.
				switch ( chargeLevel )
				{
				case 1:
					collider.gameObject.GetComponent<EnemyHitBehaviour>().charge1Damage();
					break;
					
				case 2:
					collider.gameObject.GetComponent<EnemyHitBehaviour>().charge2Damage();
					break;
					
				case 3:
					collider.gameObject.GetComponent<EnemyHitBehaviour>().charge3Damage();
					break;
				}
				HitParticleSpawner();				
				SpecialMoveExecuter();
			}
		}
	}
	public void SuperPrettyParticleZone()
	{
		pedalParticles = Instantiate(particlesDaru.pedalParticleCreator, transform.position + new Vector3(0, 5, 0), transform.rotation) as GameObject;
	}
	public void QuestionMark()
	{
		questionParticle = Instantiate(particlesDaru.questionParticleCreator, transform.position + new Vector3(0, 25, 0), transform.rotation) as GameObject;
	}
	/// <summary>
	/// Levels are set only by strict comparisons. Power of exactly 50 or 100 keeps the previous
	/// level. Example: 48 gives level 1, 50 stays at 1, and 52 gives level 2.
	/// </summary>
	private void PowerChargeLevel()
	{
		// Zero power gives level 0 and a 50 upward velocity. Levels 1 to 3 lift by 100, 150 and
		// 200.
		if (chargePower == 0)
		{
			chargeLevel = 0;
			velocity.y = 50f;
		}
		else if (chargePower > levelOneChargePower && chargePower < levelTwoChargePower && chargePower < levelThreeChargePower)
		{
			chargeLevel = 1;
		}
		else if (chargePower > levelTwoChargePower && chargePower < levelThreeChargePower)
		{
			chargeLevel = 2;
		}
		else if (chargePower > levelThreeChargePower)
		{
			chargeLevel = 3;
		}
		
		if (chargeLevel == 1)
		{
			velocity.y = 100;
		}
		if (chargeLevel == 2)
		{
			velocity.y = 150;
		}
		if (chargeLevel == 3)
		{
			velocity.y = 200;
		}
		
	}
	/// <summary>
	/// Only records the last collider found, or resets the combo when nothing is in range. No
	/// damage is dealt.
	/// </summary>
	public virtual void HitTest()
	{
		colliders = Physics.OverlapSphere( transform.position + Offset, attackRadius, layerMasks.enemyMask );
		
		if (colliders.Length >= 1)
		{
			lastHitEnemy = colliders[colliders.Length-1].gameObject.GetComponent<EnemyHitBehaviour>();
		}
		else if(colliders.Length == 0)
		{
			currentCombo = 0;
		}
	}
	
	/// <summary>
	/// Melee hit test. Each enemy hit spawns particles, takes Hit() and counts toward Combo.
	/// currentCombo advances once per swing, not once per enemy.
	/// </summary>
	public virtual void MultiHitTest()
	{
		colliders = Physics.OverlapSphere( transform.position + Offset, attackRadius, layerMasks.enemyMask );
		
		if (colliders.Length >= 1)
		{
			playerMode = PlayerModes.Attacking;
			string attackMethodString = "AttackConfirm" + (currentCombo+1);
			// The near-zero delay defers the confirm sound out of this call. The method is picked
			// by name from currentCombo.
			Invoke(attackMethodString,  0.00001f);
		}
		foreach(Collider collider in colliders)
		{
			lastHitEnemy = collider.gameObject.GetComponent<EnemyHitBehaviour>();
			if(lastHitEnemy != null)
			{
				HitParticleSpawner();
				lastHitEnemy.Hit();
				ComboCountUp();
			}
		}
	


		if (colliders.Length >= 1)
		{
			lastHitEnemy = colliders[colliders.Length-1].gameObject.GetComponent<EnemyHitBehaviour>();
			currentCombo++;
		}
		if (colliders.Length == 0)
		{
			// A whiff resets the combo sound sequence to the first confirm sound.
			currentCombo = 0;
		}
	}
	
	public virtual void LaunchUpStrike()
	{
		colliders = Physics.OverlapSphere( transform.position + Offset, attackRadius, layerMasks.enemyMask );
		
		int level = chargeLevel;
		foreach(Collider collider in colliders)
		{
			chargeLevel = level;
			lastHitEnemy = collider.gameObject.GetComponent<EnemyHitBehaviour>();
			if(lastHitEnemy != null)
			{
				HitParticleSpawner();
				lastHitEnemy.Launched();
			}
		}
				
		if (colliders.Length >= 1)
		{
			lastHitEnemy = colliders[colliders.Length-1].gameObject.GetComponent<EnemyHitBehaviour>();
			ComboCountUp();
			currentCombo++;
		}

	}

	/// <summary>
	/// The sign of localScale.z encodes facing. Negative z means facing right, and GunHitTest reads
	/// it the same way.
	/// </summary>
	public virtual void ChainRotate()
	{
		if (transform.position.x < linkDestination.x)
		{
			transform.forward = (linkDestination - transform.position).normalized;
			transform.localScale = new Vector3(0.2f,0.2f,-0.2f);
		}
		else if (transform.position.x > linkDestination.x)
		{
			transform.forward = -(linkDestination - transform.position).normalized;
			transform.localScale = new Vector3(0.2f,0.2f,0.2f);
		}
	}

	public virtual void LaunchLeftStrike()
	{
		colliders = Physics.OverlapSphere( transform.position + Offset, attackRadius, layerMasks.enemyMask );
		
		int level = chargeLevel;
		foreach(Collider collider in colliders)
		{
			chargeLevel = level;
			
	
			lastHitEnemy = collider.gameObject.GetComponent<EnemyHitBehaviour>();
			
			if(lastHitEnemy != null)
			{
				particleEmitter.Emit((lastHitEnemy.transform.position +  
				                      new Vector3(0 + UnityEngine.Random.Range(-3f,4f), 15 + UnityEngine.Random.Range(-3f,4f), -5 + UnityEngine.Random.Range(-3f,4f))), 
				                     new Vector3(UnityEngine.Random.Range(-20f,20f),UnityEngine.Random.Range(-20f,20f),UnityEngine.Random.Range(-20f,20f)), // Points
				                     (10 + (UnityEngine.Random.Range(1.0f, 20.0f))),      		         // Size
				                     0.3f,                                                             // Energy
				                     Color.red);                                                       // Color
				lastHitEnemy.LaunchedDiagonalLEFT();
			}
		}
		
		if (colliders.Length >= 1)
		{
			lastHitEnemy = colliders[colliders.Length-1].gameObject.GetComponent<EnemyHitBehaviour>();
			ComboCountUp();
			currentCombo++;
		}
	}
	public virtual void LaunchRightStrike()
	{
		colliders = Physics.OverlapSphere( transform.position + Offset, attackRadius, layerMasks.enemyMask );
		
		int level = chargeLevel;
		foreach(Collider collider in colliders)
		{
			chargeLevel = level;
			
	
			lastHitEnemy = collider.gameObject.GetComponent<EnemyHitBehaviour>();
			
			if(lastHitEnemy != null)
			{
				particleEmitter.Emit((lastHitEnemy.transform.position +  
				                      new Vector3(0 + UnityEngine.Random.Range(-3f,4f), 15 + UnityEngine.Random.Range(-3f,4f), -5 + UnityEngine.Random.Range(-3f,4f))), 
				                     new Vector3(UnityEngine.Random.Range(-20f,20f),UnityEngine.Random.Range(-20f,20f),UnityEngine.Random.Range(-20f,20f)), // Points
				                     (10 + (UnityEngine.Random.Range(1.0f, 20.0f))),      		         // Size
				                     0.3f,                                                             // Energy
				                     Color.red);                                                       // Color
				lastHitEnemy.LaunchedDiagonalRIGHT();
			}
		}
		

		if (colliders.Length >= 1)
		{
			lastHitEnemy = colliders[colliders.Length-1].gameObject.GetComponent<EnemyHitBehaviour>();
			ComboCountUp();
			currentCombo++;
		}
	}
	/// <summary>
	/// Hits everything within FinalAttackRadius around a point 10 units above Daru, then always
	/// empties the meter, even when nothing was hit.
	/// </summary>
	public virtual void DaruFinalAttack()
	{
		
		colliders = Physics.OverlapSphere( transform.position + new Vector3(0,10,0) , FinalAttackRadius, layerMasks.enemyMask );
		
		foreach(Collider collider in colliders)
		{
			lastHitEnemy = collider.gameObject.GetComponent<EnemyHitBehaviour>();
			if(lastHitEnemy != null)
			{
				HitParticleSpawner();
				hitCamera();
				lastHitEnemy.DaruFinalAttackHit();
				ComboCountUp();
				
			}
		}
		
		if (colliders.Length >= 1)
		{
			lastHitEnemy = colliders[colliders.Length-1].gameObject.GetComponent<EnemyHitBehaviour>();
			currentCombo++;
		}
		finalAttackMeter = 0;
		
	}
	public virtual void hitCamera(){
		
		mainCameraScript.finalAttackMode();
		StartCoroutine("FinalAttackStopper");
	}
	
	IEnumerator FinalAttackStopper(){

		yield return new WaitForSeconds (0.015f);
	}
	/// <summary>
	/// Ray of 150 units at chest height (y+9) in the facing direction. RaycastAll returns every
	/// collider along it, not only the first.
	/// </summary>
	public virtual void GunHitTest()
	{
		Vector3 chosenDirection = Vector3.zero;
        if (transform.localScale.z <= 0)
        {
            chosenDirection = Vector3.right;
			Debug.Log("FACING RIGHT");
        }
        else if (transform.localScale.z >= 0)
        {
            chosenDirection = Vector3.left;
			Debug.Log ("FACING LEFT");
        }

		var hits = Physics.RaycastAll(transform.position + new Vector3(0,9,0), chosenDirection, 150.0f);
		Debug.Log(hits.Length + " THINGS HAVE BEEN HIT");
		bool enemyHit = false;
		for (int i = 0; i < hits.Length; i++)
		{
			var hitBehave = hits[i].collider.gameObject.GetComponent<EnemyHitBehaviour>();
			if (hitBehave)
			{
				lastHitEnemy = hitBehave;
				enemyHit = true;
				Debug.Log(lastHitEnemy.name);
				lastHitEnemy.Hit();
				HitParticleSpawner();
			}
			else{
				Debug.Log("i found " + hits[i].collider.name + " insted ");
			}
		}
		

		// Counts only when this shot's ray hit an enemy.
		if (enemyHit)
		{
			ComboCountUp();
			currentCombo++;
		}
		
	}
	/// <summary>
	/// Moves the launched enemy into linkStorage for a LastTarget relink, and clears lastHitEnemy.
	/// </summary>
	public virtual void LinkStorage()
	{
		linkStorage = lastHitEnemy;
		lastHitEnemy = null;
	}
	public virtual void SpecialMoveExecuter(){
		// If neither facing flag is set, lrMode keeps its previous value. Diagonal and forward
		// launches then go right.
		if (InputHandler.lookingLeft)
		{
			lrMode = "left";
		}
		if (InputHandler.lookingRight)
		{
			lrMode = "right";
		}
		launchDirection = false;

		// An EventFunction is a variable which holds a function as its value. We define an EventFunction based on any conditions we want, and then assign the appropriate events to it...
		// We then invoke it at the end of the routine:
		SpecialAction EventFunction = delegate {};	// Does nothing unless a special move assigns an action below.
		
		switch (specials)
		{
		case Specials.VerticalLaunch:
			EventFunction = delegate { lastHitEnemy.Launched(); };	// This will be called later if the conditions are true. It's just doing some nice typecasting so we don't have to pass an argument
			break;
		case Specials.DiagonalLaunch:
			if (lrMode == "left")
			{
				EventFunction = delegate{lastHitEnemy.LaunchedDiagonalLEFT();}; // Same as above
			}
			else
			{
				EventFunction = delegate{lastHitEnemy.LaunchedDiagonalRIGHT();}; // ... I actually used Daru's old functions to do the same thing.
			}
			break;
		case Specials.ForewardLaunch:
			if (lrMode == "left")
			{
				EventFunction = delegate{lastHitEnemy.LaunchedHorizontalLEFT();};
			}
			else
			{
				EventFunction = delegate{lastHitEnemy.LaunchedHorizontalRIGHT();};
			}
			break;
		case Specials.Explosion:
			break;
		default:
			EventFunction = delegate {};
			break;
		}
		
		// Charge is only consumed when a target exists. On a miss, chargeLevel and chargePower
		// carry over.
		if (lastHitEnemy != null)
		{
			
			EventFunction();	// Execute...
			LinkStorage();
			chargeLevel = 0;
			chargePower = 0;
			
			Camera.main.GetComponent<cameraMoveScript>().EnemyLaunched();
		}
		
	}
	/// <summary>
	/// Double-tap: the first press primes a side, and a second press of the same arrow within
	/// dashWaitTime seconds dashes. Pressing the other arrow re-primes to that side.
	/// </summary>
	public virtual void Dash(){ // Double-tap dash, or a dash in the facing direction with the dash button.
		// dashLimiter is set only by the dash button. DashComplete clears it through DashRelease
		// after 0.5 + timeBetweenDashes seconds.
		if(!dashProperties.dashLimiter){
		    if (dashProperties.leftDashPrimed || dashProperties.rightDashPrimed){
				dashProperties.dashTimer = dashProperties.dashTimer + Time.deltaTime;
				}
		        if(Input.GetKeyDown(KeyCode.LeftArrow) && dashProperties.leftDashPrimed)
		        {
		            dashProperties.dashTimer = 0;
		            velocity.y = 0;
		            velocity.x = 0;
		            dashProperties.dashing = true;
		            Player.DoAnim(11);
		            playerMode = PlayerModes.Dashing;
		            velocity.x = -dashProperties.DashSpeed;
					audio.clip = attackSounds.DashSound;
					audio.Play();
		            // DashComplete returns Daru to Standard after 0.5 seconds at DashSpeed, about
		            // 50 units at the default speed of 100.
		            Invoke("DashComplete", 0.5f);
		            dashProperties.leftDashPrimed = false;
		        }
		        else if (Input.GetKeyDown(KeyCode.LeftArrow) && !dashProperties.leftDashPrimed)
		        {
		            dashProperties.dashTimer = 0;
		            dashProperties.leftDashPrimed = true;
		            dashProperties.rightDashPrimed = false;
		        }
		        if(Input.GetKeyDown(KeyCode.RightArrow) && dashProperties.rightDashPrimed)
		        {
		            dashProperties.dashTimer = 0;
		            velocity.x = 0;
		            velocity.y = 0;
		            dashProperties.dashing = true;
		            Player.DoAnim(11);
		            playerMode = PlayerModes.Dashing;
		            velocity.x = dashProperties.DashSpeed;
					audio.clip = attackSounds.DashSound;
					audio.Play();
		            Invoke("DashComplete", 0.5f);
		            dashProperties.rightDashPrimed = false;
		        }
		        else if (Input.GetKeyDown(KeyCode.RightArrow) && !dashProperties.rightDashPrimed)
		        {
		            dashProperties.dashTimer = 0;
		            dashProperties.leftDashPrimed = false;
		            dashProperties.rightDashPrimed = true;
		        }
		        // Priming expires after dashWaitTime seconds of no second tap. The default is 10.
		        if(dashProperties.dashTimer > dashProperties.dashWaitTime)
		        {
		            dashProperties.leftDashPrimed = false;
		            dashProperties.rightDashPrimed = false;
		            dashProperties.dashTimer = 0;
		        }
				if (InputHandler.DashPressed)
				{
					if (InputHandler.lookingLeft)
					{
						dashProperties.dashLimiter = true;
			            dashProperties.dashTimer = 0;
			            velocity.y = 0;
			            velocity.x = 0;
			            dashProperties.dashing = true;
			            Player.DoAnim(11);
			            playerMode = PlayerModes.Dashing;
			            velocity.x = -dashProperties.DashSpeed;
						audio.clip = attackSounds.DashSound;
						audio.Play();
						Invoke("DashComplete", 0.5f);
			            dashProperties.leftDashPrimed = false;
					}
					else if(InputHandler.lookingRight)
					{ 
						dashProperties.dashLimiter = true;
						dashProperties.dashTimer = 0;
			            velocity.y = 0;
			            velocity.x = 0;
			            dashProperties.dashing = true;
			            Player.DoAnim(11);
			            playerMode = PlayerModes.Dashing;
			            velocity.x = dashProperties.DashSpeed;
						audio.clip = attackSounds.DashSound;
						audio.Play();
						Invoke("DashComplete", 0.5f);
			            dashProperties.rightDashPrimed = false;
					}
				}
		}
	}
	private void DashRelease(){
		dashProperties.dashLimiter = false;
	}
	/// <summary>
	/// Short probe starting 15 units above the origin and 7 units long. A ceiling hit forces
	/// downward velocity so Daru cannot stick to it.
	/// </summary>
	protected bool Ceiling()
	{
			RaycastHit hit;
			if(Physics.Raycast(this.gameObject.transform.position + new Vector3(0,15,0), Vector3.up, out hit, 7f, layerMasks.ceilingMask) )
			{
			velocity.y = -60f;
			return true;
			}
			return false;
	}

	/// <summary>
	/// Eases toward the ground normal by angleEase of the gap per call. Adding Vector3.up halves
	/// the tilt. Example: a 90° wall normal gives a 45° target.
	/// </summary>
	public virtual void RotateToGround() // A raycast used to rotate Daru
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.down, out hit, 3.0f))
		{
			targetAngle = hit.normal + Vector3.up;
		}
		else
		{
			targetAngle = Vector3.up;
		}
		
		angle = angle + ((targetAngle - angle) * angleEase);
		body.rotation = Quaternion.FromToRotation(new Vector3(0,0,180), angle);
	}
	public virtual void TakeAHit()
	{
		// Daru.playerStatus is a string state checked alongside playerMode. Linking, dashing,
		// final attack and being already hit are immune.
		if (Daru.playerStatus!="Linking" && Daru.playerStatus!="Hit" && Daru.playerStatus!="Dashing" && Daru.playerStatus!="FinalAttack" && playerMode != PlayerModes.Dead && playerMode != PlayerModes.Special) // For regular enemies
		{
			HurtFlasher();
				Player.SetAnimCompleteDelegate( finishedAnim );	
				Player.DoAnim(6);  
				playerMode = PlayerModes.Hit;
		}
	}
	/// <summary>
	/// alreadyHit gives one second of immunity through HitEnder. Each hit costs 10, so 100 health
	/// lasts ten hits.
	/// </summary>
	public virtual void DamageHandler()
	{

		if (!alreadyHit && playerMode != PlayerModes.Dead && playerMode != PlayerModes.Special){
			Invoke("HitEnder", 1f);
			alreadyHit = true;
			HitFallBack();
			DaruCurrentHealth = DaruCurrentHealth - (10f);
			if (DaruCurrentHealth <= 0 && AlreadyDead == false){
				// Cancelling HitEnder keeps it from setting Standard after death. The scene reset
				// follows 3 seconds later.
				CancelInvoke("HitEnder");
				Invoke("TandemRestart", 3);
				playerMode = PlayerModes.Dead;
				deathTransition.TriggerDeath();
				
			}
		}
	}

	public void TandemRestart(){
		this.tandemEngine.Reset();
	}	

	public virtual void Respawn()
	{
		transform.position = respawnLocation;
		playerMode = PlayerModes.Standard;
		DaruCurrentHealth = DaruStartingHealth;
		AlreadyDead = false;
		alreadyHit = false;
	}
	public virtual void InstaKill()
	{
		if (playerMode != PlayerModes.Dead){
			DaruCurrentHealth = 0;
			playerMode = PlayerModes.Hit;
		}
	}
	public virtual void OuchFire()
	{
		if (playerMode != PlayerModes.Dead){
			LaunchedByHeavy();
		}
	}
	/// <summary>
	/// Knockback goes opposite to facing, with upward force twice the horizontal.
	/// </summary>
	public virtual void HitFallBack()
	{
		
		if (InputHandler.lookingLeft)
		{
			velocity.x = DaruKnockBack;
			velocity.y = DaruKnockBack*2;
		}
		if (InputHandler.lookingRight)
		{
			velocity.x = -DaruKnockBack;
			velocity.y = DaruKnockBack*2;
		}
		
	}
	public virtual void RestoreHealth()
	{
		Debug.Log("Your Health Was!: " + DaruCurrentHealth);
		DaruCurrentHealth = DaruStartingHealth;
		Debug.Log("Health Restored!: " + DaruCurrentHealth);
	}
	
	/// <summary>
	/// Heavy hit: it costs 10 health and throws Daru up with a random sideways speed between -150
	/// and 149. Death is checked one second later in PostLaunchedByEnemy.
	/// </summary>
	public virtual void LaunchedByHeavy()
	{
		if (playerMode != PlayerModes.Dead && playerMode != PlayerModes.Special){
			attackAnimating = false;
			DaruCurrentHealth = DaruCurrentHealth - (10);
			HurtFlasher();
			Player.SetAnimCompleteDelegate( finishedAnim );
			Player.DoAnim(10);
			velocity.y = LaunchedByEnemyHeight;
			velocity.x = UnityEngine.Random.Range(-150,150);
			playerMode = PlayerModes.LaunchedByEnemy;
			Invoke("PostLaunchedByEnemy", 1f);
		}
	}
	public virtual void PostLaunchedByEnemy()
	{
		if (DaruCurrentHealth <= 0 && AlreadyDead == false){
			CancelInvoke("HitEnder");
			playerMode = PlayerModes.Dead;
			deathTransition.TriggerDeath();
		}
		else if (playerMode != PlayerModes.Dead){
			playerMode = PlayerModes.Standard;
		}
	}
	public void HitEnder(){
		alreadyHit = false;
		if (playerMode != PlayerModes.Dead){
			playerMode = PlayerModes.Standard;
		}
	}
	/// <summary>
	/// OnGUI can run several times per frame, so the lerp and rounding may repeat within one frame.
	/// </summary>
	void OnGUI() {
		if (playerMode != PlayerModes.Dead){
			LerpyDerpScore();
			// Rounded toward the real score, so the last small steps still reach it.
			lerpyScore = lerpyScore < score ? Mathf.CeilToInt(lerpyScore) : Mathf.FloorToInt(lerpyScore);
		}
	}
	
	public void Attack1()
	{
			// The integer Random.Range excludes the upper bound, so this picks 1, 2 or 3, one for
			// each clip variant. The same applies in every sound method below.
			int chosenNumber = UnityEngine.Random.Range(1,4);
			switch ( chosenNumber )
			{
			case 1:
				audio.clip = attackSounds.DaruAttack1;
			break;
			case 2:
				audio.clip = attackSounds.DaruAttack1b;
			break;
			case 3:
				audio.clip = attackSounds.DaruAttack1c;
			break;
			}
			audio.Play();	
		
	}
	
	public void Attack2()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = attackSounds.DaruAttack2;
			break;
		case 2:
			audio.clip = attackSounds.DaruAttack2b;
			break;
		case 3:
			audio.clip = attackSounds.DaruAttack2c;
			break;
		}
		audio.Play();
	}
	
	public void Attack3()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = attackSounds.DaruAttack3;
			break;
		case 2:
			audio.clip = attackSounds.DaruAttack3b;
			break;
		case 3:
			audio.clip = attackSounds.DaruAttack3c;
			break;
		}
		audio.Play();
		
	}
	
	public void Attack4()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = attackSounds.DaruAttack4;
			break;
		case 2:
			audio.clip = attackSounds.DaruAttack4b;
			break;
		case 3:
			audio.clip = attackSounds.DaruAttack4c;
			break;
		}
		audio.Play();
		
	}
	
	public void Attack5()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = attackSounds.DaruAttack5;
			break;
		case 2:
			audio.clip = attackSounds.DaruAttack5b;
			break;
		case 3:
			audio.clip = attackSounds.DaruAttack5c;
			break;
		}
		audio.Play();		
	}
	
	public void Attack6()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = attackSounds.DaruAttack6;
			break;
		case 2:
			audio.clip = attackSounds.DaruAttack6b;
			break;
		case 3:
			audio.clip = attackSounds.DaruAttack6c;
			break;
		}
		audio.Play();
		
	}
	
	public void Attack7()
	{
		
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = attackSounds.DaruAttack7;
			break;
		case 2:
			audio.clip = attackSounds.DaruAttack7b;
			break;
		case 3:
			audio.clip = attackSounds.DaruAttack7c;
			break;
		}
		audio.Play();		
	}

	public void AttackConfirm1()
	{
		
		Debug.Log("CONFIRMED");
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = hitConfirmSounds.DaruAttack1;
			break;
		case 2:
			audio.clip = hitConfirmSounds.DaruAttack1b;
			break;
		case 3:
			audio.clip = hitConfirmSounds.DaruAttack1c;
			break;
		}
		audio.Play();	
		
	}
	
	public void AttackConfirm2()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = hitConfirmSounds.DaruAttack2;
			break;
		case 2:
			audio.clip = hitConfirmSounds.DaruAttack2b;
			break;
		case 3:
			audio.clip = hitConfirmSounds.DaruAttack2c;
			break;
		}
		audio.Play();
	}
	
	public void AttackConfirm3()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = hitConfirmSounds.DaruAttack3;
			break;
		case 2:
			audio.clip = hitConfirmSounds.DaruAttack3b;
			break;
		case 3:
			audio.clip = hitConfirmSounds.DaruAttack3c;
			break;
		}
		audio.Play();
		
	}
	
	public void AttackConfirm4()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = hitConfirmSounds.DaruAttack4;
			break;
		case 2:
			audio.clip = hitConfirmSounds.DaruAttack4b;
			break;
		case 3:
			audio.clip = hitConfirmSounds.DaruAttack4c;
			break;
		}
		audio.Play();
		
	}
	
	public void AttackConfirm5()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = hitConfirmSounds.DaruAttack5;
			break;
		case 2:
			audio.clip = hitConfirmSounds.DaruAttack5b;
			break;
		case 3:
			audio.clip = hitConfirmSounds.DaruAttack5c;
			break;
		}
		audio.Play();		
	}
	
	public void AttackConfirm6()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = hitConfirmSounds.DaruAttack6;
			break;
		case 2:
			audio.clip = hitConfirmSounds.DaruAttack6b;
			break;
		case 3:
			audio.clip = hitConfirmSounds.DaruAttack6c;
			break;
		}
		audio.Play();
		
	}
	
	public void AttackConfirm7()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = hitConfirmSounds.DaruAttack7;
			break;
		case 2:
			audio.clip = hitConfirmSounds.DaruAttack7b;
			break;
		case 3:
			audio.clip = hitConfirmSounds.DaruAttack7c;
			break;
		}
		audio.Play();		

	}
	
	public void AttackConfirm8()
	{
		int chosenNumber = UnityEngine.Random.Range(1,4);
		switch ( chosenNumber )
		{
		case 1:
			audio.clip = hitConfirmSounds.DaruAttack8;
			break;
		case 2:
			audio.clip = hitConfirmSounds.DaruAttack8b;
			break;
		case 3:
			audio.clip = hitConfirmSounds.DaruAttack8c;
			break;
		}
		audio.Play();		
	}
	
	public void ChargeStart()
	{
		audio.clip = hitConfirmSounds.ChargeStart;
		audio.Play();	

	}
	
	public void ChargeLoop()
	{
		audio.clip = hitConfirmSounds.ChargeLoop;
		audio.Play();	
		
	}
	
	public void ChargeMiss()
	{
		audio.clip = hitConfirmSounds.ChargeMiss;
		audio.Play();	
		
	}
	
	public void ChargeHit()
	{
		audio.clip = hitConfirmSounds.ChargeSword;
		audio.Play();	
		
	}
	
	/// <summary>
	/// Starts the cooldown before the dash button works again. Both branches play animation 5
	/// unless Daru is dead.
	/// </summary>
	public void DashComplete()
	{
		Invoke("DashRelease", dashProperties.timeBetweenDashes);
		Debug.Log("TIMESCALED");

			if (playerMode != PlayerModes.Dead){
				playerMode = PlayerModes.Standard;
			}
		
			if (Standing())
			{
				if (playerMode != PlayerModes.Dead){
					Player.DoAnim(5);
				}
			}
			else if (!Standing() && playerMode != PlayerModes.Dead)
			{
				Player.DoAnim(5);
			}

	}
	public void OutOfWorldRIGHT()
	{
		transform.position += new Vector3(20,0,0);
		
	}
	
	/// <summary>
	/// Restarting the Combo0 timer means a streak ends 4 seconds after its last hit.
	/// </summary>
	public void ComboCountUp()
	{

		CancelInvoke("Combo0");
		Combo++;
		finalAttackMeterIncreaser();
		ScoreKeeper();
		Invoke("Combo0", 4);
	}
	public void SpeedNormalizer(){
		Time.timeScale = 1;	
	}
	/// <summary>
	/// Slows time by 0.1 per call, with a floor of 0.1. SpeedNormalizer restores 1.
	/// </summary>
	public void DecreaseTimeScale(){
		Time.timeScale = Time.timeScale - 0.1f;
		if (Time.timeScale < 0.1){
			Time.timeScale = 0.1f;
		}
	}
	/// <summary>
	/// The checks run in ascending order and each overwrites the last, so the highest threshold
	/// reached wins. Below 5, the callout is left as it was.
	/// </summary>
	public void Combo0()
	{
		if (Combo >= 5)
		{
			comboCallout = "PRESIDENTS CHOICE!";
		}
		if (Combo >= 25)
		{
			comboCallout = "ARE YOU A WIZARD?!";
		}
		if (Combo >= 50)
		{
			comboCallout = "TUBULAR!";
		}
		if (Combo >= 75)
		{
			comboCallout = "C-C-C-COMBO BREAKER";
		}
		if (Combo >= 100)
		{
			comboCallout = "SACREBLEU";
		}
		if (Combo >= 125)
		{
			comboCallout = "KILLAMANJARO";
		}
		
		Combo = 0;
		Invoke("ComboCommentGone", 3);
		
	}

	public void DeadMode()
	{
		Player.DoAnim(7);
		Player.StopAnim();
		playerMode = PlayerModes.Dead;
	}
	public void ComboCommentGone()
	{

		comboCallout = " ";
		
	}
	public void ChargeRelease() // What the tap does
	{
		chargeLevel = 0;
		chargePower = 0f;		
	}
	public void Collectible1()
	{
		collectiblesCollected = collectiblesCollected + 1;
	}
	
	
	public void Collectible2()
	{
		Debug.Log("COLLECTED THAT JUNK # 2");
		collectiblesCollected = collectiblesCollected + 1;
		// Collectibles 2 and 3 also count toward the gate activator.
		gateActivatorCollected = gateActivatorCollected + 1;
	}
	
	public void Collectible3()
	{
		Debug.Log("COLLECTED THAT JUNK # 3");
		collectiblesCollected = collectiblesCollected + 1;
		gateActivatorCollected = gateActivatorCollected + 1;
	}
	
	public void Collectible4()
	{
		Debug.Log("COLLECTED THAT JUNK # 4");
		collectiblesCollected = collectiblesCollected + 1;
	}
	
	public void Collectible5()
	{
		Debug.Log("COLLECTED THAT JUNK # 5");
		collectiblesCollected = collectiblesCollected + 1;
	}
	
	public void Collectible6()
	{
		Debug.Log("COLLECTED THAT JUNK # 6");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible7()
	{
		Debug.Log("COLLECTED THAT JUNK # 7");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible8()
	{
		Debug.Log("COLLECTED THAT JUNK # 8");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible9()
	{
		Debug.Log("COLLECTED THAT JUNK # 9");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible10()
	{
		Debug.Log("COLLECTED THAT JUNK # 10");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible11()
	{
		Debug.Log("COLLECTED THAT JUNK # 11");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible12()
	{
		Debug.Log("COLLECTED THAT JUNK # 12");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible13()
	{
		Debug.Log("COLLECTED THAT JUNK # 13");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible14()
	{
		Debug.Log("COLLECTED THAT JUNK # 14");
		collectiblesCollected = collectiblesCollected + 1;
	}
	public void Collectible15()
	{
		Debug.Log("COLLECTED THAT JUNK # 15");
		collectiblesCollected = collectiblesCollected + 1;
	}
}
