/*
 * Plays footstep and landing sounds that match the ground type reported by Daru, and drops a smoke
 * prefab with each step. Each frame, for the three known ground strings, Update runs
 * LandingSounds, then Walking, then that ground's starter; any other string plays nothing. Walking
 * decides whether a walk is on, and the starter schedules the ground's step method once. Each step
 * method then schedules itself again, so steps repeat every walkSoundTimer seconds until
 * InvokeCanceller stops the chain. The flags walkStarted, invoked and landed are shared by all of
 * these and carry state across frames.
 */
using UnityEngine;

public class DaruWalkSound : MonoBehaviour {

	public AudioSource LandingAudioSource;
	public GameObject walkingSmokePrefab;
	GameObject walkingSmoke;

	/// <summary>
	/// Seconds before the first step and between later steps; 0.25 gives four steps a second while
	/// walking.
	/// </summary>
	public float walkSoundTimer = .25f;

	/// <summary>
	/// walkStarted is set once grounded speed passes 1 either way; invoked keeps the starters from
	/// scheduling a second chain; landed holds until the hero is airborne, so each touchdown plays
	/// one landing sound; walkGround is the ground seen on the last frame.
	/// </summary>
	bool walkStarted;
	bool invoked;
	bool landed;
	string walkGround;

	void Start () {	
	}
	
	void Update () {
		
		// A change of ground ends the old ground's steps; the new ground's starter picks them up.
		if(Daru.TypeOfGround != walkGround){
			InvokeCanceller();
			invoked = false;
			walkGround = Daru.TypeOfGround;
		}
		// LandingSounds goes first so it reads landed as the airborne frames left it, before
		// Walking updates the flags.
		switch(Daru.TypeOfGround){
		case("Bamboo"):
			LandingSounds();
			Walking();
			BambooWalkStarter();				
			break;
		case("Wood"):
			LandingSounds();
			Walking();
			WoodWalkStarter();
			break;
		case("Dirt"):
			LandingSounds();
			Walking();
			DirtWalkStarter();
			break;
		}
	}
	/// <summary>
	/// The first branch is taken whenever the hero is grounded and not walking, even below the
	/// speed limit, so the stop branches run only once a walk has started or the hero is airborne.
	/// A speed of exactly 1 or -1 neither starts nor stops a walk.
	/// </summary>
	void Walking(){
		if(Daru.IsOnTheGround && walkStarted == false){
			if(Daru.daruVelocity.x > 1 || Daru.daruVelocity.x < -1){
				walkStarted = true;
			}
		}
		else if(Daru.daruVelocity.x < 1 && Daru.daruVelocity.x > -1){
			walkStarted = false;
			InvokeCanceller();
			invoked = false;
			// Stopping on the ground is no touchdown: landed is kept until the hero is airborne.
			landed = Daru.IsOnTheGround;
		}
		else if(!Daru.IsOnTheGround){
			walkStarted = false;
			InvokeCanceller();
			invoked = false;
			landed = false;
		}
	}
	/// <summary>
	/// Cancels all three step chains by method name, since callers only know that steps must stop,
	/// not which ground's chain is running.
	/// </summary>
	void InvokeCanceller(){
		CancelInvoke("BambooWalkSound");
		CancelInvoke("WoodWalkSound");
		CancelInvoke("DirtWalkSound");
	}
	/// <summary>
	/// Plays one landing sound on the first grounded frame after landed was cleared, with the clip
	/// set chosen by the current ground.
	/// </summary>
	void LandingSounds(){
		if(!landed && Daru.IsOnTheGround){
			landed = true;
			switch(Daru.TypeOfGround){
			case("Bamboo"):
				BambooLanding();
				break;
			case("Wood"):
				WoodLanding();
				break;
			case("Dirt"):
				DirtLanding();
				break;
			}
		}
	}
	void BambooLanding(){
		// Random.Range with integers excludes the upper bound, so this rolls 1, 2 or 3, one value
		// per landing clip.
		int randomSound = Random.Range(1,4);
		
		switch(randomSound){
		case(1):
			LandingAudioSource.PlayOneShot(BambooLand1);
			break;
		case(2):
			LandingAudioSource.PlayOneShot(BambooLand2);
			break;
		case(3):
			LandingAudioSource.PlayOneShot(BambooLand3);
			break;
		}
	}
	void WoodLanding(){
		int randomSound = Random.Range(1,4);
		switch(randomSound){
		case(1):
			LandingAudioSource.PlayOneShot(WoodLand1);
			break;
		case(2):
			LandingAudioSource.PlayOneShot(WoodLand2);
			break;
		case(3):
			LandingAudioSource.PlayOneShot(WoodLand3);
			break;
		}
	}
	void DirtLanding(){
		int randomSound = Random.Range(1,4);
		
		switch(randomSound){
		case(1):
			LandingAudioSource.PlayOneShot(DirtLand1);
			break;
		case(2):
			LandingAudioSource.PlayOneShot(DirtLand2);
			break;
		case(3):
			LandingAudioSource.PlayOneShot(DirtLand3);
			break;
		}
	}
	/// <summary>
	/// Schedules the bamboo step chain once per walk; invoked stays true until a stop or a ground
	/// change cancels the chain and clears it.
	/// </summary>
	void BambooWalkStarter(){
		if(walkStarted && !invoked){
			Invoke("BambooWalkSound", walkSoundTimer);
			invoked = true;
		}
	}
	/// <summary>
	/// Spawns smoke, plays one of six clips (the roll gives 1 to 6) at Daru.playersCurrentPosition,
	/// then schedules itself again. This re-Invoke is what makes steps repeat; without it a walk
	/// would give one step.
	/// </summary>
	void BambooWalkSound () {
		WalkingSmoke();
		int randomSound = Random.Range(1,7);
		switch(randomSound){
		case(1):
			AudioSource.PlayClipAtPoint(BambooWalk1, Daru.playersCurrentPosition);
			break;		
		case(2):
			AudioSource.PlayClipAtPoint(BambooWalk2, Daru.playersCurrentPosition);
			break;		
		case(3):
			AudioSource.PlayClipAtPoint(BambooWalk3, Daru.playersCurrentPosition);
			break;
		case(4):
			AudioSource.PlayClipAtPoint(BambooWalk4, Daru.playersCurrentPosition);
			break;		
		case(5):
			AudioSource.PlayClipAtPoint(BambooWalk5, Daru.playersCurrentPosition);
			break;
		case(6):
			AudioSource.PlayClipAtPoint(BambooWalk6, Daru.playersCurrentPosition);
			break;
		}
		Invoke("BambooWalkSound", walkSoundTimer);
	}
	void WoodWalkStarter(){
		if(walkStarted && !invoked){
			Invoke("WoodWalkSound", walkSoundTimer);
			invoked = true;
		}
	}
	void WoodWalkSound () {
		WalkingSmoke();
		int randomSound = Random.Range(1,7);
		switch(randomSound){
		case(1):
			AudioSource.PlayClipAtPoint(WoodWalk1, Daru.playersCurrentPosition);
			break;		
		case(2):
			AudioSource.PlayClipAtPoint(WoodWalk2, Daru.playersCurrentPosition);
			break;		
		case(3):
			AudioSource.PlayClipAtPoint(WoodWalk3, Daru.playersCurrentPosition);
			break;
		case(4):
			AudioSource.PlayClipAtPoint(WoodWalk4, Daru.playersCurrentPosition);
			break;		
		case(5):
			AudioSource.PlayClipAtPoint(WoodWalk5, Daru.playersCurrentPosition);
			break;
		case(6):
			AudioSource.PlayClipAtPoint(WoodWalk6, Daru.playersCurrentPosition);
			break;
		}
		Invoke("WoodWalkSound", walkSoundTimer);
	}
	void DirtWalkStarter(){
		if(walkStarted && !invoked){
			Invoke("DirtWalkSound", walkSoundTimer);
			invoked = true;
		}
	}
	void DirtWalkSound () {
		WalkingSmoke();
		int randomSound = Random.Range(1,7);
		switch(randomSound){
		case(1):
			AudioSource.PlayClipAtPoint(DirtWalk1, Daru.playersCurrentPosition);
			break;		
		case(2):
			AudioSource.PlayClipAtPoint(DirtWalk2, Daru.playersCurrentPosition);
			break;		
		case(3):
			AudioSource.PlayClipAtPoint(DirtWalk3, Daru.playersCurrentPosition);
			break;
		case(4):
			AudioSource.PlayClipAtPoint(DirtWalk4, Daru.playersCurrentPosition);
			break;		
		case(5):
			AudioSource.PlayClipAtPoint(DirtWalk5, Daru.playersCurrentPosition);
			break;
		case(6):
			AudioSource.PlayClipAtPoint(DirtWalk6, Daru.playersCurrentPosition);
			break;
		}
		Invoke("DirtWalkSound", walkSoundTimer);
	}
	/// <summary>
	/// Instantiates the smoke prefab 20 units below this object with its rotation; walkingSmoke
	/// keeps only the newest one.
	/// </summary>
	void WalkingSmoke(){
		
		walkingSmoke = Instantiate(walkingSmokePrefab, transform.position + new Vector3(0,-20,0), transform.rotation) as GameObject;
	}

	/// <summary>
	/// Clips are assigned in the Inspector under these headers; each walking group is indexed by a
	/// 1 to 6 roll and each landing group by a 1 to 3 roll.
	/// </summary>
	[Header("WALKING SFX - BAMBOO")]
	public AudioClip BambooWalk1;
	public AudioClip BambooWalk2;
	public AudioClip BambooWalk3;
	public AudioClip BambooWalk4;
	public AudioClip BambooWalk5;
	public AudioClip BambooWalk6;

	[Header("JUMPING SFX - BAMBOO")]
	public AudioClip BambooJump1;
	public AudioClip BambooJump2;
	public AudioClip BambooJump3;

	[Header("LANDING SFX - BAMBOO")]
	public AudioClip BambooLand1;
	public AudioClip BambooLand2;
	public AudioClip BambooLand3;

	[Header("WALKING SFX - WOOD")]
	public AudioClip WoodWalk1;
	public AudioClip WoodWalk2;
	public AudioClip WoodWalk3;
	public AudioClip WoodWalk4;
	public AudioClip WoodWalk5;
	public AudioClip WoodWalk6;
	
	[Header("JUMPING SFX - WOOD")]
	public AudioClip WoodJump1;
	public AudioClip WoodJump2;
	public AudioClip WoodJump3;
	
	[Header("LANDING SFX - WOOD")]
	public AudioClip WoodLand1;
	public AudioClip WoodLand2;
	public AudioClip WoodLand3;

	[Header("WALKING SFX - DIRT")]
	public AudioClip DirtWalk1;
	public AudioClip DirtWalk2;
	public AudioClip DirtWalk3;
	public AudioClip DirtWalk4;
	public AudioClip DirtWalk5;
	public AudioClip DirtWalk6;
	
	[Header("JUMPING SFX - DIRT")]
	public AudioClip DirtJump1;
	public AudioClip DirtJump2;
	public AudioClip DirtJump3;
	
	[Header("LANDING SFX - DIRT")]
	public AudioClip DirtLand1;
	public AudioClip DirtLand2;
	public AudioClip DirtLand3;
}
