using UnityEngine;

/// <summary>
/// Base class for moving actors. It holds velocity, gravity, wall checks, ground snapping and
/// landing effects, and subclasses call these pieces each frame.
/// </summary>
public class GeneralActorClass : MonoBehaviour {

	//------------------------------
	//BOOLEANS------------------------------------------------------------------------------------------------------------------------------

	bool hitPaused; //set while the sprite animation is paused by a slowed time scale
	public GameObject landingParticleGenerator; //landing spawner script holder in any given Unity Prefab File Folders
	GameObject landingParticles;
	protected bool haveILanded;
	
	[System.Serializable] 
	public class HealthBarVariables{ //can be instantiated in side script in any given var that coresponds

		public LineRenderer SOFHealthBar; //variable for LineRenderer (tubes like)
		public Vector3 SOFHealthBarStart = new Vector3(-10f,25f,1f);//-10 left 25 up 1 forward
		public Vector3 SOFHealthBarEnd = new Vector3(10f,25f,1f);
		public Bounds currentSOFHealthBarSize;
		public Vector3 SOFCurrentPosition;
		public LineRenderer SOFBorderBlack; // line render designated for a rim of black at end of health bar
		public Vector3 SOFBorderStart;
		public Vector3 SOFBorderEnd;
		public Vector3 SOFBorderPosition;
		public bool displaySOFHealth = true;
		public float HealthBarMaxSize;
		public float StartingHealth;
		public float HealthPercentage;


	}

	public HealthBarVariables healthBar;	//access point for creation of health bar script on actor

	public iTweenEvent cameraShaker9; //iTweenEvent reference
	public GameObject cameraReference;//a gameobject ref of camera where u can locate it

	protected bool amIFalling;
	protected bool funkyTownGroundAnalyzer; //our "are we even touching cur floor" boolean!
	protected bool edgeDetected;

	//------------------------------
	//VECTORS-------------------------------------------------------------------------------------------------------------------------------

	public Vector3 velocity; //velocity update point for jump,gravity and any kind of movement vector stuff
	public Vector3 gravityRayOffest = Vector3.up * 9f; //v3 for offset so its all covered part from top to bottom
	public Bounds currentPlatformSize;	//bounding computation for platforms so you can identify edge proportions of current platform

	//------------------------------
	//FLOATS--------------------------------------------------------------------------------------------------------------------------------

	public float acceleration; //the multiplier (higher number = more arcade style of movement | lower = more realistic)
	public float moveSpeed; //the multiplier aswell, used by Friction()
	public float gravity = 3f; // just gravity multiplier
	public float maxFallSpeed = 100f; //cap for max fall speed !!!!

	//------------------------------
	//ARRAYS--------------------------------------------------------------------------------------------------------------------------------

	public Collider[] colliders = new Collider[0];

	//------------------------------
	//OTHERS--------------------------------------------------------------------------------------------------------------------------------

	[System.Serializable]
	public class LayerMasks{ //added just to view Layer masks inside the timeline inspector ,as a incase in the future can be a spot to call up on masks by other classes

	public LayerMask groundMask;
	public LayerMask playerMask;
	public LayerMask wallMask;
	public LayerMask wallJumpMask;
	public LayerMask patrolMask;
	public LayerMask enemyMask;
	public LayerMask ceilingMask;


	}

	public LayerMasks layerMasks; 
	public SuperSprite Player; //our lovely superspriteclass object reference stored here in cur class
	public SuperSprite.AnimCompleteDelegate finishedAnim; //queue when your sprite finds out its complete in current moves

	// Use this for initialization
	void Start () {

		finishedAnim = AnimationCompleteDelegate; //sets upper object var to the finnishAnime which is in this class below
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Pauses the sprite animation whenever timeScale is below 1, and resumes it only once
	/// timeScale is exactly 1 again, so any partial slowdown keeps it paused.
	/// </summary>
	public virtual void AnimationPauser(){
		if(Time.timeScale < 1){

			Player.PauseAnim();
			hitPaused = true;

		}
		
		if(Time.timeScale == 1 && hitPaused){

			Player.UnpauseAnim();
			hitPaused = false;


		}


		}

	/// <summary>
	/// Spawns one landing effect per landing. haveILanded clears while airborne and is set after
	/// spawning, so standing for many frames spawns only once.
	/// </summary>
	public virtual void LandingParticleDevice(){

		if(!Standing()){ //sets boolean to try again for next time its landing conditions
			haveILanded = false;

		}


		// Standing() is evaluated again here, and each call also snaps the actor onto the floor
		// hit point.
		if(Standing() && !haveILanded){  //if the player is standing and if the player doesnt have the boolean true ,then spawn landing particles

		   landingParticles = (GameObject)Instantiate(landingParticleGenerator,
			                                 transform.position,             //(order of instantiate is gameobject,position,rotation)
			                                 transform.rotation);

			haveILanded = true;
		
		}



	}


	/// <summary>
	/// Both line points are offsets from the actor, so the bar follows it. Point 1 at
	/// SOFCurrentPosition sets the visible length.
	/// </summary>
	public virtual void HealthBar(){

		healthBar.SOFHealthBar.SetPosition (0, healthBar.SOFHealthBarStart + transform.position); //line render pos at index 0 is first (0,0) part of line;and since this is tied to the actor, its pos is other pos+  v3+actor pos(doesnt have v3 its sets the first pos coord at there actor always)
		healthBar.SOFHealthBar.SetPosition (1, healthBar.SOFCurrentPosition + transform.position);//second pos sets all last segment to this vector (x,y|x,y

	}

	
	/// <summary>
	/// Probes only when |velocity.x| &gt; 1. The ray starts 2 units right of the actor and reaches
	/// this frame's travel, e.g. velocity.x 50 at deltaTime 0.02 gives a 1-unit ray.
	/// </summary>
	public virtual bool RightWall() //checks for a wall in our right using our velocity to our current frame speed (not seen btw)
	{
	if(velocity.x < -1 || velocity.x >1) //checking for velocity here if not 0 or value above caps check on velocity*.7 will not happen
		
      {
		RaycastHit wall;		//gets called hit info
		if(Physics.Raycast(gameObject.transform.position + new Vector3(2,0,0),Vector3.right, out wall,Mathf.Abs(velocity.x)*Time.deltaTime, layerMasks.wallMask))	//same here uses current wallmask

        {
			Debug.Log (velocity.x); //tests velocity ingame
				if(velocity.x > 0)
                {
				 // Reverses and keeps 70% of the speed, so 50 becomes -35. This only happens while
				 // moving into the wall, but true is returned either way.
				 velocity.x *= -.7f;   //bounces back off the wall
                }
				return true;
				
	 }
	    }
	  return false;
	}
			
				

	/// <summary>
	/// Unlike RightWall, this probes for any nonzero velocity.x.
	/// </summary>
	public virtual bool LeftWall() //same ray as above but shifted to the left lol
	{
			RaycastHit wall;
	   if(velocity.x != 0)
      {	
		if(Physics.Raycast(gameObject.transform.position + new Vector3(-2,0,0),Vector3.left, out wall,Mathf.Abs(velocity.x)*Time.deltaTime, layerMasks.wallMask))
		
			{
				if(velocity.x < 0)
				{
				velocity.x *= -.7f;
			    }
				return true;
				
		
					
			}
	      }
	     return false;
    }

	/// <summary>
	/// Example: moveSpeed 10 and acceleration 30 give 10/40 = 0.25. If both are 0 the float result
	/// is NaN.
	/// </summary>
	public virtual float Friction(){ //friction formula

		return moveSpeed / (moveSpeed + acceleration);

	}

	/// <summary>
	/// Does nothing while the pause menu is open. Wall checks run before the move so a bounce
	/// changes velocity first.
	/// </summary>
	public virtual void ApplyVelocity(){
		if(!PauseMenuScript.paused){
			RightWall();  //wall sensors etc
			LeftWall();
			// Z is forced to 0 before moving so the actor stays on the 2D plane.
			transform.position = new Vector3(transform.position.x,transform.position.y,0f); //coordinates to lock the player to a 2D feel ,by states 0 in the z index of player
			// The step uses fixedDeltaTime, so distance per call is the same regardless of how
			// often this is called.
			transform.position += velocity * Time.fixedDeltaTime;          //cur velocity update every physics.frame.time SPEED CONTROLL MECHANISM UPDATE

		}


	}

	/// <summary>
	/// Casts 10 units down from 9 units above the actor, so it finds ground from 9 above to 1 below
	/// the feet. A hit also moves the actor onto the hit point.
	/// </summary>
	public virtual bool Standing(){

		RaycastHit floor; //ground raycast device
		if(Physics.Raycast(gameObject.transform.position + gravityRayOffest,Vector3.down, out floor,10f, layerMasks.groundMask)) //(origin,direction,out RaycastHit floor,gravityRayOffset+distance a ray projected should/(10f) be casted,and times it casted it should hit the Ground layerMask ONCE ONCE PER CAST)
      {
			gameObject.transform.position = floor.point; // this is for original situation and if its correct use .point tells the ray to lock the character to "floor.point"
			// Platform bounds are captured only on the first grounded call after being airborne.
			if(!funkyTownGroundAnalyzer){
			funkyTownGroundAnalyzer = true;
			currentPlatformSize = floor.collider.bounds;
			}
			return true;
        }
				// Leaving the ground resets the edge and platform flags.
				edgeDetected = false;
		funkyTownGroundAnalyzer = false;
			return false;
		
	}

	public virtual void SnapToGround(){
		RaycastHit floor; //repeated if standing ray
		// The ray runs from 5 units up and is 5 long, so it only snaps to ground at or above the
		// feet.
		if(Physics.Raycast(gameObject.transform.position + new Vector3(0,5f,0),Vector3.down, out floor,5f, layerMasks.groundMask))		//repeated controls
      {
			gameObject.transform.position = floor.point;
        }



	}

	/// <summary>
	/// This is a fixed step per call, not scaled by time: with gravity 3, each call subtracts 3.
	/// </summary>
	public virtual void Gravity(){ //default gravity logic

		if(!PauseMenuScript.paused){
			// Only downward velocity is zeroed on ground, so upward velocity from a jump still
			// leaves the ground.
			if(velocity.y < 0 && Standing()) //if player is falling onto ground,velocity is 0,used as backup
            {
				velocity.y = 0;

            }
			else
            {
				// The clamp runs before gravity is subtracted, so velocity can end at
				// -maxFallSpeed - gravity, e.g. -103 with the defaults.
				if(velocity.y < -maxFallSpeed)
                {
					velocity.y = -maxFallSpeed; //caps max falling speed
                }

					velocity.y -= gravity;

            }
      }

	}

	/// <summary>
	/// Assigned to finishedAnim in Start and called with the sprite whose animation finished.
	/// </summary>
	public virtual void AnimationCompleteDelegate(SuperSprite sprite)
	{
		int animationIndex = sprite.GetCurAnim().index; //index of the animation that just finished
		if(animationIndex ==1) //if the index is 1 then log out EXAMPLE
		{
			Debug.Log ("EXAMPLE");

		}

	}

}
