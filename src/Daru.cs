/*
 * Drives the player character as a mode-driven state machine, run once per physics step.
 * FixedUpdate first runs shared bookkeeping. It then dispatches on playerMode to the routines for
 * standing, attacking, charging, linking, dashing, dying and a cinematic walk. Input comes mostly
 * from InputHandler flags, plus a raw Up-arrow release that Update catches and holds in upReleased
 * until the end of the next physics step. Attacks play an animation and schedule a hit routine
 * with Invoke, and AnimationCompleteDelegate returns the player to standard play when each tracked
 * animation ends. Position, velocity, mode name and ground state are copied into static fields.
 */
using UnityEngine;
using System.Collections;

public class Daru : DaruStates {
		
	public TandemEngineReset tandemEngineReset;
	public GameObject walkingSmokePrefab;
	private GameObject walkingSmoke;
	public GameObject finalAttackPrefab;
	private GameObject finalAttack;
	/// <summary>
	/// Set when the animation with index 19 completes; nothing in this class clears it.
	/// </summary>
	public static bool specialCharged;
	public static bool cinematicModeActive = false;
	/// <summary>
	/// Written by Standing on each call: the tag of the ground that was hit, and whether a hit
	/// occurred.
	/// </summary>
	public static string TypeOfGround;
	public static bool IsOnTheGround;
	/// <summary>
	/// True once a rising jump has been cut short by releasing Up, so a jump can be cut only once;
	/// Jumping clears it on landing.
	/// </summary>
	public bool jumpTimeButton;
	public Quaternion startRotation;
	public Quaternion TESTROTATION;
	public static bool gunsReady;
	public static bool gunsEquipped;
	public float FootStepCount;
	public float FootStepDelay = 0.3f;
	public bool allowMove = true;
	public bool allowJump     = true;
	public float jumpSpeed    = 30.0f;
	/// <summary>
	/// Seconds that FallTimer holds the player in the air while attacking before dropping back to
	/// Standard.
	/// </summary>
	public float gravityPunchDelay = 2f;
	public static Vector3 playersCurrentPosition;
	/// <summary>
	/// A string copy of playerMode taken before the switch, so Move and Attack see the mode as it
	/// was at the start of the step.
	/// </summary>
	public static string playerStatus;
	public static Vector3 daruVelocity;
	/// <summary>
	/// Counts the repeated stabs of AttackSix and is reset to 0 after the eighth.
	/// </summary>
	private int SaiStab;
	/// <summary>
	/// FallTimer adds to this each Attacking step; Attack and CheckHit zero it, so each new swing
	/// or landed hit restarts the airborne hold.
	/// </summary>
	private float timer;
	private float timeRampAmount=.9f;
	private bool upReleased; // Up was let go after the last physics step.
	

	// Use this for initialization
	void  Start () 
	{
		Invoke ("RestoreHealth", 0.01f);
		// Standard and Dashing modes snap back to this rotation every step.
		startRotation = transform.rotation;
		gunsEquipped =  true;
		// Completion callback that is passed to Player.SetAnimCompleteDelegate before each
		// animation whose end must change state.
		finishedAnim = AnimationCompleteDelegate;
	}
	
	void Update () {
		// A frame may run no physics step, so the release is kept for the next one.
		if(Input.GetKeyUp(KeyCode.UpArrow)){
			upReleased = true;
		}
	}
	
	void FixedUpdate () {
		// While the flag stays set, this overrides the mode on every step, except when the
		// AlreadyDead check below forces Dead.
		if (cinematicModeActive){
			playerMode = PlayerModes.CinematicMode;
		}
		if (playerMode == PlayerModes.Dashing){
			transform.rotation = startRotation;
		}
		// These run in every mode, Dead and cinematic included, before the mode-specific work.
		AnimationPauser();
		Ceiling();
		LandingParticleDevice();
		PutYaGunsOn();
		UIPercentCalculation();
		daruVelocity = velocity;
		playersCurrentPosition = transform.position;
		playerStatus = playerMode.ToString();
		// After the Dead branch's one-time cleanup sets AlreadyDead, every later step forces Dead
		// again, whatever else changed the mode.
		if(AlreadyDead){
			playerMode = PlayerModes.Dead;
		}
		switch(playerMode){
			// Action checks run before movement so that a started attack or charge has already set
			// attackAnimating or the mode when Move and Jumping read them. If one switches the
			// mode, the rest of this branch still runs for this step.
			case PlayerModes.Standard:
				transform.rotation = startRotation;
				finalExplosionTrigger();
				ChargeAttack();	
				LinkButton();
				Attack();
				VerticalLaunch();
				LeftLaunch();
				RightLaunch();
			if(!attackAnimating){
				Dash ();
			}
				Move();
				Jumping();
				Gravity();
			// A grounded attack stops horizontal sliding; an airborne attack keeps its momentum.
			if(attackAnimating && Standing()){
				velocity.x = 0;
			}
				ApplyVelocity();
				break;
			
			case PlayerModes.Attacking:
				FallTimer();
				Attack();
				// Halves horizontal speed each step, e.g. 5, then 2.5, then 1.25.
				velocity.x = velocity.x/2;
				break;
			case PlayerModes.Launching:
				break;
			case PlayerModes.Special:
				break;
			case PlayerModes.Hit:
				attackAnimating = false;
				DamageHandler();
				ApplyVelocity();
				break;
			case PlayerModes.KO:
				break;
			// The link animation 26 is requested each step; its completion chains to 27 in
			// AnimationCompleteDelegate.
			case PlayerModes.Linking:
				dashProperties.dashLimiter = false;
				Player.DoAnim(26);
				SuperPrettyParticleZone();
				Move();
				ApplyVelocity();
				LinkingLerper();
				Dash();
				break;		
			case PlayerModes.Charging:
			// Animation 21 is the loop that the delegate starts after 20 finishes; only during it
			// is the charge sound re-armed.
			if(Player.GetCurAnim().index == 21){
				ChargeSoundLogic();
			}
			if(!Standing()){
				// While airborne during a charge, the body is pushed down 0.3 units per step
				// directly on the transform until the ground ray in Standing hits and snaps it.
				transform.position = new Vector3(transform.position.x, transform.position.y - 0.3f, transform.position.z);
			}
				NewLaunchSystem();
				velocity.x = 0;
				break;
			// Lasts a single step: it resets the flags, returns to Standard, deals the link
			// damage, and Attack may begin a swing in the same step.
			case PlayerModes.LinkArrival:
				alreadyHit = false;
				attackAnimating = false;
				playerMode = PlayerModes.Standard;
				Player.DoAnim(3);
				LinkDamage();
				Attack();
				break;
			case PlayerModes.Dashing:
				LinkInterrupt();
				SuperPrettyParticleZone();
				Jumping();	
				if(Ceiling()){
					// Hitting a ceiling mid-dash forces a fast fall.
					velocity.y = -100;
				}				
				ApplyVelocity();
				break;
			case PlayerModes.LaunchedByEnemy:
				Gravity();
				ApplyVelocity();
			break;		
			case PlayerModes.FinalAttack:
			break;
			case PlayerModes.LaunchAnimation:
				Gravity();
				ApplyVelocity();
				Jumping();
				LinkButton();
				if(Standing()){
					// The launch state ends as soon as the ground ray hits.
					playerMode = PlayerModes.Standard;
				}
			break;
			case PlayerModes.Dead:
			// The one-time cleanup is guarded by AlreadyDead; after it the body only falls until
			// it is grounded.
			if(!AlreadyDead){
				this.tandemEngine.Reset();
				stateEraser();
				DeathParticleSpawner();
				AlreadyDead = true;
			}
			if(!Standing()){
				Gravity();
				ApplyVelocity();
				}
				break;
				case PlayerModes.CinematicMode:
				// Forces the right-facing scale (z of -0.2, as when pressing right) and a fixed
				// speed of 70 on every step.
				transform.localScale = new Vector3(0.2f,0.2f,-0.2f);
				Player.DoAnim(1);
				velocity.x = 70;			
				Gravity();
				ApplyVelocity();
				break;
		}
		// Cleared after the switch, so a release caught in Update affects exactly one physics
		// step.
		upReleased = false;
	}
	
	public void Restarted(){
					playerMode = PlayerModes.Standard;
	}
	
	private void stateEraser(){
				allowJump = true;
				attackAnimating = false;
				dashProperties.dashing = false;	
	}
		
	private void finalExplosionTrigger(){
					// Fires only when the meter is exactly 1 and then zeroes it. The camera zooms
					// in, and 0.75 s later it zooms out while the explosion spawns. AttackEight
					// also schedules the five final hits.
					if (InputHandler.superSpecialTime && finalAttackMeter == 1){
						cameraMoveScript.AreaOffsetVector = new Vector3(0,-80,-50);
						mainCameraScript.NewZOffset();	
						Invoke ("explosionZoomOut", 0.75f);
						finalAttackMeter = 0;
						playerMode = PlayerModes.FinalAttack;
						Player.SetAnimCompleteDelegate(finishedAnim);
						Player.DoAnim(19);
						Invoke ("KaboomLauncher", 0.75f);
						AttackEight();
					}	
	}
	
	private void explosionZoomOut(){
		cameraMoveScript.AreaOffsetVector = new Vector3(0,0,-900);
		mainCameraScript.NewZOffset();
		// The standard camera offset returns one second after the zoom-out.
		mainCameraScript.Invoke("standardOffset", 1f);
	}
	
	private void WalkingSmoke(){
			// Spawned 20 units below the player each time a wall-jump surface is detected, so a
			// slide can leave a trail of smoke.
			walkingSmoke = (GameObject)Instantiate(walkingSmokePrefab , transform.position + new Vector3(0, -20, 0), transform.rotation );
	}
	
	private void KaboomLauncher(){
		finalAttack = (GameObject)Instantiate(finalAttackPrefab , transform.position + new Vector3(-90, 5, 0), transform.rotation );
	}
	
	private void SlideSound(){
			audio.clip = slideSound;
			audio.Play();
	}
	
	private void reSlideSound(){
		slidePlaying = false;
	}
	
	/// <summary>
	/// The slidePlaying gate lets the sound restart at most once per slideSoundTiming seconds.
	/// CancelInvoke drops any pending reset before a fresh one is scheduled.
	/// </summary>
	private void SlideSoundLogic(){			
		    if(!slidePlaying){
					slidePlaying = true;
					CancelInvoke("reSlideSound");
					Invoke("reSlideSound", slideSoundTiming);
					audio.clip = slideSound;
					audio.Play();
		}	
	}
	
	private void ChargeSound(){
		audio.clip = hitConfirmSounds.ChargeLoop;
		audio.Play();
	}
	
	private void reChargeSound(){
		chargePlaying = false;
	}
	
	/// <summary>
	/// Same gate as the slide sound, using chargePlaying and chargeSoundTiming.
	/// </summary>
	private void ChargeSoundLogic(){	
					if(!chargePlaying){
						chargePlaying = true;
						CancelInvoke("reChargeSound");
						Invoke("reChargeSound", chargeSoundTiming);
						audio.clip = hitConfirmSounds.ChargeLoop;
						audio.Play();
			}	
	}
	
	/// <summary>
	/// The ray starts 2 units right of centre, and its length is the distance covered this step: at
	/// velocity.x 300 and a 0.02 s step it reaches 6 units. Move and Jumping call this as a test,
	/// so its side effects happen whenever they check.
	/// </summary>
	public override bool RightWall() {
		RaycastHit hit;
		// Plain walls only block rightward speed. Wall-jump surfaces also set airborne fall speed
		// to -15 and re-enable jumping.
		if (velocity.x < -1 || velocity.x > 1) {
			if (Physics.Raycast (gameObject.transform.position + new Vector3 (2, 0, 0), Vector3.right, out hit, Mathf.Abs (velocity.x) * Time.deltaTime, layerMasks.wallMask)) {
				if (velocity.x > 0)
					velocity.x = 0f;

				return true;
			} else if (Physics.Raycast (gameObject.transform.position + new Vector3 (2, 0, 0), Vector3.right, out hit, Mathf.Abs (velocity.x) * Time.deltaTime, layerMasks.wallJumpMask)) {	
				SlideSoundLogic();
				if (velocity.x > 0)
					velocity.x = 0f;
					if(!Standing()){
						velocity.y = -15;
					}
				allowJump = true;
				WalkingSmoke();
				return true;
			}
		} else {
			// When nearly still (|velocity.x| ≤ 1), a fixed 1-unit ray checks only wall-jump
			// surfaces. A hit puts the player into the cling pose: paused animation 3, Standard
			// mode, and attack and dash cleared.
			if (Physics.Raycast (gameObject.transform.position + new Vector3 (2, 0, 0), Vector3.right, out hit, 1f, layerMasks.wallJumpMask)) {
				SlideSoundLogic();
				if (velocity.x > 0)
					velocity.x = 0f;
					if(!Standing()){
						velocity.y = -15;
					}
				// Faces away from the wall: a z of +0.2 matches the facing used when pressing
				// left.
				transform.localScale = new Vector3(0.2f,0.2f,0.2f);
				Player.DoAnim(3);
				Player.PauseAnim();
				if (playerMode != PlayerModes.Dead){
				playerMode = PlayerModes.Standard;
				}
				attackAnimating = false;
				dashProperties.dashing = false;
				allowJump = true;
				WalkingSmoke();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Mirror of RightWall, casting left from 2 units left of centre and zeroing only leftward
	/// speed.
	/// </summary>
	public override bool LeftWall() {
		RaycastHit hit;
		if (velocity.x < -1 || velocity.x > 1) {
			if (Physics.Raycast (gameObject.transform.position + new Vector3 (-2, 0, 0), Vector3.left, out hit, Mathf.Abs (velocity.x) * Time.deltaTime, layerMasks.wallMask)) {
				if (velocity.x < 0)
					velocity.x *= 0;
				return true;
			} else if (Physics.Raycast (gameObject.transform.position + new Vector3 (-2, 0, 0), Vector3.left, out hit, Mathf.Abs (velocity.x) * Time.deltaTime, layerMasks.wallJumpMask)) {
				SlideSoundLogic();
				if (velocity.x < 0)
					velocity.x *= 0;
					if(!Standing()){
						velocity.y = -15;
					}
				allowJump = true;
				WalkingSmoke();
				return true;
			}
		} else {
			if (Physics.Raycast (gameObject.transform.position + new Vector3 (-2, 0, 0), Vector3.left, out hit, 1f, layerMasks.wallJumpMask)) {
				SlideSoundLogic();
				if (velocity.x < 0)
					velocity.x *= 0;
					if(!Standing()){
						velocity.y = -15;
					}
				transform.localScale = new Vector3(0.2f,0.2f,-0.2f);
				Player.DoAnim(3);
				Player.PauseAnim();
				if (playerMode != PlayerModes.Dead){
				playerMode = PlayerModes.Standard;
				}
				attackAnimating = false;
				dashProperties.dashing = false;
				allowJump = true;
				WalkingSmoke();
				return true;
			}
		}
		return false;
	}
	
	private void PutYaGunsOn(){
		// Latches true when the combo is exactly 10; nothing here clears it.
		if (gunsEquipped && Combo == 10) {
				gunsReady = true;
			}
	}
	
	private void Move() {
		
		if (playerStatus != ("Dashing")){
			// If pressing right.
			if(InputHandler.rightPressed) {
				velocity.x += acceleration ;	
				transform.localScale = new Vector3(0.2f,0.2f,-0.2f);
				// Because && short-circuits, RightWall, with its side effects, runs only when the
				// earlier terms hold.
				if (allowJump && playerMode == 0 && !attackAnimating && !RightWall() && Standing() && playerMode != PlayerModes.Dashing){	
					Player.DoAnim(1);
				}
			}
			
			// If pressing left.
			if(InputHandler.leftPressed) {
				velocity.x -= acceleration ;	
				transform.localScale = new Vector3(0.2f,0.2f,0.2f);
				if (allowJump && playerMode == 0 && !attackAnimating && !LeftWall() && Standing() && playerMode != PlayerModes.Dashing){	
					Player.DoAnim(1);
				}
			}
			// Apply some friction to horizontal speed.
			velocity.x *= Friction();
			
			// Player standing
			if (velocity.x < 0.5f && velocity.x > -0.5f && velocity.y <= 0f && velocity.y >= -8f && !InputHandler.APressed && !attackAnimating && playerMode != PlayerModes.Hit && Standing() && playerMode != PlayerModes.Dashing) {
				Player.DoAnim(0);
				allowJump = true;
			}
			
			// Leftover speed above 0.5 either way keeps the walk animation going even with no key
			// held.
			if(Standing() && !attackAnimating && velocity.x > 0.5 && playerMode != PlayerModes.Dashing){
				Player.DoAnim(1);
			} else if(Standing() && !attackAnimating && velocity.x < -0.5 && playerMode != PlayerModes.Dashing){
				Player.DoAnim(1);
			}
			
			
		}
	}
	
	
	/// <summary>
	/// Holds vertical speed at zero during Attacking. Once timer passes gravityPunchDelay (2 s by
	/// default) without a reset, it drops with y at -1 and returns to Standard.
	/// </summary>
	private void FallTimer(){
		velocity.y = 0;
		timer += Time.deltaTime;
		if(timer > gravityPunchDelay){
			velocity.x = 0f;
			velocity.y = -1f;
			timer = 0;
			if (playerMode != PlayerModes.Dead){
			playerMode = PlayerModes.Standard;
			}
		}
	}
	
	private void Jumping(){
	
		// Releasing Up while rising faster than 3 cuts the jump. The live key-up and the flag kept
		// by Update are both checked, because GetKeyUp reports only for the frame it happened in.
		if((Input.GetKeyUp(KeyCode.UpArrow) || upReleased) && !jumpTimeButton && !Standing() && velocity.y > 3)
		{
			velocity.y = 0f;
			jumpTimeButton = true;
		}		
		if (Standing()) {
			jumpTimeButton = false;
			allowJump = true;
		}	
		if (InputHandler.upPressed && allowJump && !attackAnimating ) {
				if (playerMode != PlayerModes.Dead){
				playerMode = PlayerModes.Standard;
				}
				// Cleared so that holding Up cannot jump again until landing or a wall-jump
				// surface re-enables it.
				allowJump = false;
				
				if(!attackAnimating){
					Player.SetAnimCompleteDelegate(finishedAnim);
				}
				if (playerMode != PlayerModes.Dashing){
					Player.DoAnim(2);
					}
				velocity.y = jumpSpeed;
				
				// Touching a wall at take-off adds a 450 horizontal kick away from it.
				if (RightWall()) {
					velocity.x =  -450;
				} else if (LeftWall()){
					velocity.x =  450;
				}
				
		}
		// Near the apex (|velocity.y| < 1) after a jump, animation 5 plays; the delegate moves to
		// 4 when it ends.
		if(!Standing() && velocity.y < 1 && velocity.y > -1 && !allowJump && playerMode != PlayerModes.Dashing){
				Player.SetAnimCompleteDelegate(finishedAnim);
				Player.DoAnim(5);
		}
	}
		

	
	/// <summary>
	/// The three launch methods differ only in the strike they call. Each mirrors Offset for
	/// facing: left uses +AttackOffset.x, right negates it.
	/// </summary>
	private void VerticalLaunch(){
		if (InputHandler.WPressed && attackAnimating == false){
				Player.DoAnim(23);
				if (InputHandler.lookingLeft){
					Offset.x = AttackOffset.x;
					Offset.y = AttackOffset.y;
				}
				if (InputHandler.lookingRight){
					Offset.x = -AttackOffset.x;
					Offset.y = AttackOffset.y;
				}
					chargeLevel = 1;
					LaunchUpStrike();
		}
	}
	
	
	private void LeftLaunch(){
		if (InputHandler.QPressed && attackAnimating == false){
				Player.DoAnim(23);
				if (InputHandler.lookingLeft){
					Offset.x = AttackOffset.x;
					Offset.y = AttackOffset.y;
				}
				if (InputHandler.lookingRight){
					Offset.x = -AttackOffset.x;
					Offset.y = AttackOffset.y;
				}
					chargeLevel = 1;
					LaunchLeftStrike();
		}
	}
	
	private void RightLaunch(){
		if (InputHandler.EPressed && attackAnimating == false){
				Player.DoAnim(23);
				if (InputHandler.lookingLeft){
					Offset.x = AttackOffset.x;
					Offset.y = AttackOffset.y;
				}
				if (InputHandler.lookingRight){
					Offset.x = -AttackOffset.x;
					Offset.y = AttackOffset.y;
				}
					chargeLevel = 1;
					LaunchRightStrike();
		}
	}
	/// <summary>
	/// Casts 10 units down from position plus gravityRayOffest. On a hit it moves the transform to
	/// the hit point, so every call also corrects position.
	/// </summary>
	public override bool Standing(){
		RaycastHit hit;
		if (Physics.Raycast (gameObject.transform.position + gravityRayOffest, Vector3.down, out hit, 10f, layerMasks.groundMask)) {
			gameObject.transform.position = hit.point;
			TypeOfGround = hit.transform.tag;
			IsOnTheGround = true;
			// currentPlatformSize is recorded only on the first hit after leaving the ground.
			if(!funkyTownGroundAnalyzer){
					funkyTownGroundAnalyzer = true;
					currentPlatformSize = hit.collider.bounds;
					
			}
			return true;
		}
		else
			edgeDetected = false;
			funkyTownGroundAnalyzer = false;	
			IsOnTheGround = false;			
			return false;
	}
	
	/// <summary>
	/// Facing follows the input even mid-swing.
	/// </summary>
	private void Attack() {
		if(InputHandler.rightPressed) {
				transform.localScale = new Vector3(0.2f,0.2f,-0.2f);
		}
		if(InputHandler.leftPressed) {
				transform.localScale = new Vector3(0.2f,0.2f,0.2f);
		}
			
		if (playerStatus != ("Dashing")){
		// The combo restarts once currentCombo reaches comboLimiter and no swing is playing. This
		// method itself never advances currentCombo.
		if (currentCombo >= comboLimiter && !attackAnimating){
					Debug.Log ("COMBO RESET");
					currentCombo = 0;
				}
			if(InputHandler.APressed && attackAnimating == false) {				
					SoundPlayer();
					timer = 0f;
					attackAnimating = true;					
						if (InputHandler.lookingLeft){
							Offset = AttackOffset;
						}
						if (InputHandler.lookingRight){
							// Negating the whole vector also flips x and z; y is then restored, so
							// the hit area mirrors sideways only.
							Offset = -AttackOffset;
							Offset.y = AttackOffset.y;
						}
							if (currentCombo == 0) {
								Player.SetAnimCompleteDelegate (finishedAnim);
								Player.DoAnim (12);
								Invoke ("AttackOne", attackTimings.DaruAttackTime1);
							}
							if (currentCombo == 1) {
								Player.SetAnimCompleteDelegate (finishedAnim);
								Player.DoAnim (13);
								Invoke ("AttackTwo", attackTimings.DaruAttackTime2);
							}
							if (currentCombo == 2) {
								Player.SetAnimCompleteDelegate (finishedAnim);
								Player.DoAnim (14);
								Invoke ("AttackThree", attackTimings.DaruAttackTime3);
							}
							if (currentCombo == 3) {
								Player.SetAnimCompleteDelegate (finishedAnim);
								Player.DoAnim (15);
								Invoke ("AttackFour", attackTimings.DaruAttackTime4);
							}
							if (currentCombo == 4) {
								Player.SetAnimCompleteDelegate (finishedAnim);
								Player.DoAnim (16);
								Invoke ("AttackFive", attackTimings.DaruAttackTime5);
							}
							if (currentCombo == 5) {
								// Stage 5 starts AttackSix's stab loop, and stage 6 fires the
								// pistol, which resets the combo to 0 at once.
								Attack6 ();
								Player.SetAnimCompleteDelegate (finishedAnim);
								Player.DoAnim (17);
								Invoke ("AttackSix", attackTimings.DaruAttackTime6);
							}
							if (currentCombo == 6) {
								Attack7();
								Player.SetAnimCompleteDelegate (finishedAnim);
								Player.DoAnim (18);
								PistolAttack ();
							}
							if (currentCombo == 7) {
								Player.SetAnimCompleteDelegate (finishedAnim);
								Player.DoAnim (19);
								Invoke ("AttackEight", attackTimings.DaruAttackTime8);
							}
						
			}	
		}
	}
	
	private void LinkButton(){
		if (InputHandler.DPressed){
			LinkDirection();
		}
	}
	
	/// <summary>
	/// A single hit test, whose target gets Hit and is then passed through LinkStorage.
	/// </summary>
	private void LinkDamage(){
		if (InputHandler.lookingLeft){
							Offset.x = AttackOffset.x;
							Offset.y = AttackOffset.y;
						}
		if (InputHandler.lookingRight){
							Offset.x = -AttackOffset.x;
							Offset.y = AttackOffset.y;
						}
		HitTest();	
			if(lastHitEnemy != null){
					lastHitEnemy.Hit();
				}	
			LinkStorage();
		if (playerMode != PlayerModes.Dead){	
			playerMode = PlayerModes.Standard;
		}
	}
	
	/// <summary>
	/// Maps each finished animation index to the next state. Jump 2 goes to 3 and fall 5 to 4.
	/// Combo swings 12–18 go to idle 0. The finale 19 charges the special and zeroes the combo.
	/// Charge 20 starts loop 21, 22 releases the charge, 24 links and 26 goes to 27. Every return
	/// to Standard is skipped when the player is Dead.
	/// </summary>
	public override void AnimationCompleteDelegate(SuperSprite sprite){
			int index = sprite.GetCurAnim().index;
	
			if(index == 2){
						attackAnimating = false;
						Player.DoAnim(3);
						
			}
	
			if(index == 5){
						attackAnimating = false;
						Player.DoAnim(4);
	
			}
			
			if(index == 12 || index == 13 || index == 14 || index == 15 || index == 16 || index == 18 || index == 17){
						attackAnimating = false;
						Player.DoAnim(0);
						
			}
			
			if(index == 10 && playerMode != PlayerModes.Dead){
					playerMode = PlayerModes.Standard;
			}
			
			if(index == 19){
						specialCharged = true;
					if (playerMode != PlayerModes.Dead){
						playerMode = PlayerModes.Standard;
					}
					attackAnimating = false;
					Player.DoAnim(0);
					currentCombo = 0;	
			}
			
			if(index == 6){
					alreadyHit = false;
					Player.DoAnim(0);
					attackAnimating = false;
					if (playerMode != PlayerModes.Dead){
						playerMode = PlayerModes.Standard;
					}
			}
			
			if(index == 11 && playerMode != PlayerModes.Dead){
						playerMode = PlayerModes.Standard;
			}
			
			if(index == 24){
						LinkDirection();
			}
			
			if(index == 26){
						Player.DoAnim(27);
			}
			
			if(index == 20){
					ChargeSoundLogic();
					Player.DoAnim(21);
			}

			if(index == 22){
						attackAnimating = false;
						ChargeRelease();
					if (playerMode != PlayerModes.Dead){
						playerMode = PlayerModes.Standard;
					}	
			}
	}

	
	/// <summary>
	/// Three shots follow one another: AttackSeven, then AttackSeven2 after secondGun, then
	/// AttackSeven3 after rifleGun.
	/// </summary>
	private void PistolAttack(){
		if (!attackAnimating)
				attackAnimating = true;
			playerMode = PlayerModes.Attacking;
			Player.SetAnimCompleteDelegate(finishedAnim);
			Player.DoAnim(18);
			Invoke ("AttackSeven", attackTimings.DaruAttackTime7);	
			currentCombo = 0;
	}
	
	private void ChargeAttack(){
			if(InputHandler.ChargePressed) {				
						attackAnimating = true;
						if (InputHandler.lookingLeft){
							Offset = AttackOffset;
						}
						if (InputHandler.lookingRight){
							Offset = -AttackOffset;
							Offset.y = AttackOffset.y;
						}
						ChargeStart();
						Player.SetAnimCompleteDelegate(finishedAnim);
						Player.DoAnim(20);
						playerMode = PlayerModes.Charging;
			}	
	}
	
	private void AttackOne (){
		MultiHitTest();	
		CheckHit();
	}
	
	private void AttackTwo(){
		MultiHitTest();	
		CheckHit();						

	}
	
	private void AttackThree(){
	   MultiHitTest();	
		CheckHit();
								
	}	
	
	private void AttackFour(){
		MultiHitTest();
		CheckHit();

	}	

	private void AttackFive(){
		MultiHitTest();
		CheckHit();

	}
	/// <summary>
	/// Reschedules itself every saiDelay. On the call that takes SaiStab from 7 to 8, the second
	/// check resets it and cancels the call just queued, so there are eight stabs in all.
	/// </summary>
	private void AttackSix(){
		if(SaiStab < 8){
			MultiHitTest();	
			CheckHit();
			SaiStab++;
			Invoke ("AttackSix", attackTimings.saiDelay);
			}
			if(SaiStab >= 8){
			SaiStab = 0;
		if(lastHitEnemy != null){
			currentCombo = 6;
			}
				CancelInvoke("AttackSix");
			}
			currentCombo = 6;
	}
	
	private void AttackSeven(){
					Debug.Log ("ATTACK 7 SHOT 1");
					GunHitTest();
		Invoke("AttackSeven2", attackTimings.secondGun);
	}
	
	private void AttackSeven2(){
					Debug.Log ("ATTACK 7 SHOT 2");
					GunHitTest();
		Invoke("AttackSeven3", attackTimings.rifleGun);
	}	
	
	private void AttackSeven3(){
					Debug.Log ("ATTACK 7 SHOT 3");
					GunHitTest();
	}	
	
	/// <summary>
	/// Five final hits, 0.2 s apart, from 0.8 s to 1.6 s.
	/// </summary>
	private void AttackEight(){
			Invoke ("DaruFinalAttack", 0.8f);
			Invoke ("DaruFinalAttack", 1f);
			Invoke ("DaruFinalAttack", 1.2f);
			Invoke ("DaruFinalAttack", 1.4f);
			Invoke ("DaruFinalAttack", 1.6f);
			playerMode = PlayerModes.FinalAttack;
			Debug.Log ("ROFLCOPTERS AWAY");
			attackAnimating =true;
	}
		
	/// <summary>
	/// lastHitEnemy is set by the preceding hit test. A hit sparks that enemy, restarts the
	/// FallTimer hold, nudges the player 5 units toward the facing side and enters Attacking.
	/// </summary>
	private void CheckHit(){
			if(lastHitEnemy != null){
				lastHitEnemy.particleEmitter.rndAngularVelocity = 100;
				lastHitEnemy.particleEmitter.enabled = true;
				timer = 0f;
				if(InputHandler.lookingLeft){
					velocity.x = -5;
				}
				if(InputHandler.lookingRight){
					velocity.x = 5;
				}
				playerMode = PlayerModes.Attacking;
				LinkStorage();
			}			
	}	

	IEnumerator PunchGameStopper() {
  	  yield return new WaitForSeconds(0.015f);
	}
	
	/// <summary>
	/// Each call subtracts 0.1, clamped at 0.1; timeNormal restores 0.9.
	/// </summary>
	private void timeRamp(){
		timeRampAmount -=.1f;
		if(timeRampAmount <= 0.1f){
			timeRampAmount = 0.1f;
		}
	}
	
	private void timeNormal(){
		timeRampAmount = .9f;
	}
	/// <summary>
	/// Picks the swing sound for the current stage. Stages 5 and 6 play none here, because Attack
	/// calls Attack6 and Attack7 itself.
	/// </summary>
	private void SoundPlayer(){
		switch (currentCombo){
			case 0: Attack1();
			break;
			case 1: Attack2();
			break;
			case 2: Attack3();
			break;
			case 3: Attack4();
			break;
			case 4: Attack5();
			break;
			case 5:
			break;
			case 6:
			break;
			default:
			break;
		}
	}

		/// <summary>
		/// Editor view: the yellow sphere is the swing's hit area, and the red and green lines run
		/// 150 units right and left at height 10.
		/// </summary>
		private void OnDrawGizmos(){
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere (Offset + transform.position, attackRadius);
			Gizmos.color = Color.red;
			Gizmos.DrawLine (transform.position + new Vector3 (0,10,0), transform.position + new Vector3 (150,10,0));
			Gizmos.color = Color.green;
			Gizmos.DrawLine (transform.position + new Vector3 (0,10,0), transform.position + new Vector3 (-150,10,0));
		}

}
