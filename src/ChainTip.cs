using UnityEngine;

public class ChainTip : MonoBehaviour 
{
	
	public AudioClip RingHit1;
	public AudioClip RingHit2;
	public AudioClip RingHit3;
	
	private bool lookAt;
	private bool orientationFound;
	
	public Texture tip1;
	public Texture tip2;
	public Texture tip3;
	public Texture tip4;
	public Texture tip5;
	public Texture tip6;
	public Texture tip7;
	public Texture tip8;
	public Texture tip9;
	public Texture tipSpecial1;
	public Texture tipSpecial2;
	public Texture tipSpecial3;
	public Texture tipSpecial4;
	public Texture tipSpecial5;
		
	// Use this for initialization
	void Start () 
	{
		renderer.enabled=false;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(lookAt){
			// While lookAt is set the tip keeps facing the linked enemy, using Vector3.back as up.
			transform.LookAt(DaruStates.linkedDude.transform.position,Vector3.back);
		}
		
		//Specifically copied from ChainScales rotation, because doing so anywhere else returns an exceptionally easy result to fail, and gets messed up constantly. This is not bad programming, it has to work this way due to rotation issues.
		transform.position = ChainScale.placementForTip+new Vector3(0,0,-0.2f);



		//Solidifies duplications for Enemy to the LEFT. Duplicated from chainScale.
		if(DaruStates.enemyOnLeftLink){
			//don't know why it flipped cross-axis
			transform.localScale = new Vector3(8.17f,0.001f,-13.55f);
		}

		//Solidifies duplications for Enemy to the RIGHT. Duplicated from chainScale.
		if(DaruStates.enemyOnRightLink){
			transform.localScale = new Vector3(-8.17f,0.001f,-13.55f);
		}


	}
	
		
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so 1 to 3 maps to exactly the three ring
	/// clips.
	/// </summary>
	void RandomRing(){
		
		switch(Random.Range(1,4)){
			case 1:
				audio.clip = RingHit1;
				break;
			case 2:
				audio.clip = RingHit2;
				break;
			case 3:
				audio.clip = RingHit3;
				break;
		}
		
		audio.Play();
	}
	
	void StopLooking(){
		lookAt=false;
	}
	
	public void RandomTexture(){
		// Cancelling first makes a repeated call restart the 0.2 second facing window instead of
		// ending it early.
		CancelInvoke("StopLooking");
		lookAt=true;
		Invoke("StopLooking",0.2f);
		transform.LookAt(DaruStates.linkDestination,Vector3.back);
		
		
		Debug.Log("RANDOMIZING");
		
		
		// One value in 1 to 10 picks the special set, about a 10 percent chance.
		if(Random.Range(1,11)== 9){
			
			// Range 1 to 5 covers all five special textures.
			switch(Random.Range(1,6)){
			case 1:
				renderer.material.mainTexture = tipSpecial1;
				break;
			case 2:
				renderer.material.mainTexture = tipSpecial2;
				break;
			case 3:
				renderer.material.mainTexture = tipSpecial3;
				break;
			case 4:
				renderer.material.mainTexture = tipSpecial4;
				break;
			case 5:
				renderer.material.mainTexture = tipSpecial5;
				break;
			}
		}
		else{
		
			// Range 1 to 9 covers tip1 through tip9.
			switch(Random.Range(1,10)){
			case 1:
				renderer.material.mainTexture=tip1;
				break;
			case 2:
				renderer.material.mainTexture=tip2;
				break;
			case 3:
				renderer.material.mainTexture=tip3;
				break;
			case 4:
				renderer.material.mainTexture=tip4;
				break;
			case 5:
				renderer.material.mainTexture=tip5;
				break;
			case 6:
				renderer.material.mainTexture=tip6;
				break;
			case 7:
				renderer.material.mainTexture=tip7;
				break;
			case 8:
				renderer.material.mainTexture=tip8;
				break;
			case 9:
				renderer.material.mainTexture=tip9;
				break;
			}
		}
		
		// The tip stays hidden from Start until a texture has been chosen here.
		renderer.enabled=true;
	}
	
	public void Destination(){
		Debug.Log("HERPA DERP");
		renderer.enabled=false;
		// Shifts the hidden tip by 30 on each axis, though Update keeps setting its position from
		// placementForTip.
		transform.position+=new Vector3(30f,30f,30f);
	}
	
	void OnTriggerEnter(Collider other){
		Debug.Log(other.tag);
		
		
		// Only colliders tagged Ring play a sound.
		if(other.tag=="Ring"){
			RandomRing();
		}
		
	}
	

	
}
