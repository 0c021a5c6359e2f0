/*
 * Return freezes time and opens a menu whose selection runs from 1 to 3 with the arrow keys.
 * Return on selection 1 resumes at normal time scale. GeneralActorClass reads the static paused
 * flag to halt movement and gravity.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {


	public static bool paused = false;

	bool menuActive;




	float pausemenuSelection = 1;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Because of the else-if, MenuLaunch does not see the Return press that pauses in that
		// same frame, so that press cannot resume the game at once.
		if(!paused){
		if(Input.GetKeyDown(KeyCode.Return))
			{

			paused = true;

			menuActive = true; //should pop up the menu here

			Debug.Log("PAUSE ACTIVATED");

			Time.timeScale = 0; //freezes game time

				
			}


		}

		else if(menuActive){

			MenuLaunch();

		}

	}


	void MenuLaunch(){

		Debug.Log("MENUACTIVE");

		if(Input.GetKeyDown(KeyCode.DownArrow))
		{

			MenuItemDown();

		}

		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			
			MenuItemUp();
			
		}
		
		if(Input.GetKeyDown(KeyCode.Return))
		{

			MenuSelection();

		}
	}


	void MenuItemDown(){
		
		if(pausemenuSelection > 1 ){

			pausemenuSelection --;

		}
	}

	void MenuItemUp(){

		pausemenuSelection ++;
		
		if(pausemenuSelection > 3){
			
			pausemenuSelection = 3;
		}
		
		
	}

	void MenuSelection(){

		if(pausemenuSelection == 1){

			menuActive = false;
			paused = false;
			Time.timeScale = 1;

		}


	}



	void OnGUI(){

		if(paused){

		GUI.Label(new Rect(10,10,100,20),"MENU ITEM SELECTED");
		GUI.Label(new Rect(110,10,100,20),""+pausemenuSelection);

		}

		}
	}
