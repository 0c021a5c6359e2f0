/*
 * Horizontal input steps a static selection between 1 and 3. Jump starts scene 3 or sends the
 * TitleScreenCamera to the credits or options view. UIparticleMover reads the same selection.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {

	public TitleScreenCamera titleCamera;

	public bool moveAgain = true; //bool


	public static float menuSelection = 1f;

	Vector3 start;
	bool credits;
	// Use this for initialization
	void Start () {
		start = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		Debug.Log (Input.GetAxis("Horizontal"));

		// A step needs the axis pushed past 0.3 and then returned to exactly zero, so holding it
		// moves the selection only once.
		if(Input.GetAxis("Horizontal") == 0){ //reset
			moveAgain = true;
		}


		if(Input.GetAxis("Horizontal") < -.3 && moveAgain){
			moveAgain = false;
			MenuItemDown();
		
		}


		if(Input.GetAxis("Horizontal") > .3 && moveAgain){
			moveAgain = false;
			MenuItemUp();
		}

		if(Input.GetButtonDown("Jump")){

			CheckSelection();


		}
	
	}





	void MenuItemDown(){
		
		if(menuSelection> 1 ){
			
			menuSelection --;
			
		}
	}
	
	void MenuItemUp(){
		
		menuSelection ++;
		
		if(menuSelection > 3){
			
			menuSelection = 3;
		}
		
		
	}






	void OnGUI(){

	}



	void CreditsFalse(){
		credits = false;
	}

	void CheckSelection(){

		// While a sub-view is shown, Jump returns the camera to the main menu and clears the flag
		// a second later.
		if(credits){
			Invoke ("CreditsFalse",1);
			titleCamera.Goto(TitleScreenCamera.MainMenu);
		}

		if(!credits){
			if(menuSelection == 1){
				//StartGame
				Application.LoadLevel(3);

			}
			
			if(menuSelection == 2){
				//CREDITS
				titleCamera.Goto(TitleScreenCamera.Credits);
				CancelInvoke("CreditsFalse");
				
			}credits = true;
			if(menuSelection == 3){
				titleCamera.Goto(TitleScreenCamera.Option);
				//OPTIONS
				CancelInvoke("CreditsFalse");
				
			}
		}
	}
		
}
