/*
 * Once the level flags completion, this collects the player's name, adds a collectible bonus to
 * the score and inserts it into a ten-slot table kept in PlayerPrefs. OnGUI shows a text field
 * until Jump is pressed, then records the score and draws the table. Three seconds later, Jump in
 * Update reloads scene 0.
 */
using UnityEngine;

public class HighScore : MonoBehaviour {

	public static bool startHighScore = false;
	bool exitAvailable;
	
	bool collectiblesCalculated;
	public bool scoreEntered;
	public float spacing = 70;

	string playerName = "CLICK HERE,TYPE NAME THEN, PRESS A";

	public GUIStyle scoreStyle;
	public GUIStyle tableStyle;
	public TextAsset highScoreTable;

	int i;


	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {


		if(Input.GetButtonDown("Jump") && scoreEntered && exitAvailable){

			EndMode();

		}
		
	}


	public void AddScore(string name, int score){


		// Guarded so the collectible bonus is added at most once for this component, even if
		// AddScore runs again.
		if(!collectiblesCalculated){

			score += ScoreMultiplier();

			collectiblesCalculated = true;

		}



		int tempScore = score;
		string tempName = name;

		// Slots 0 to 9 are kept highest first: a larger score takes a slot and the displaced entry
		// is carried down. Example: with 500 and 300 stored, a new 400 gives 500, 400, 300, and
		// slots 3 to 9 are filled with 0 and an empty name. An equal score does not displace.
		for(i = 0; i < 10; i++){
			if(PlayerPrefs.HasKey(i + "HScore")){
				if(PlayerPrefs.GetInt(i + "HScore") < tempScore){

					int swap = PlayerPrefs.GetInt( i + "HScore");
					string swapName = PlayerPrefs.GetString(i + "HScoreName");

					PlayerPrefs.SetInt(i + "HScore", tempScore);
					PlayerPrefs.SetString(i + "HScoreName", tempName);

					tempScore = swap;
					tempName = swapName;


				}

			

			}else{
				PlayerPrefs.SetInt(i + "HScore",tempScore);
				PlayerPrefs.SetString(i + "HScoreName", tempName);
				tempScore = 0;
				tempName = string.Empty;
			}
		}
	}

	int ScoreMultiplier(){
		// The bonus grows with the square of the collectibles: a multiplier of 2 with 3
		// collectibles gives 2*3*3 = 18, which is also added to the static score.
		int bonus = DaruStates.scoreMultiplier * DaruStates.collectiblesCollected * DaruStates.collectiblesCollected;
		DaruStates.score += bonus;
		return bonus;
	}

	void OnGUI(){

		if(startHighScore){


			if(!scoreEntered){
				playerName = GUI.TextField(new Rect((Screen.width/2),(Screen.height/2),100,100),playerName,scoreStyle);

				// OnGUI can run several times per frame, so scoreEntered stops one press from
				// submitting twice. exitAvailable stays false for three seconds, so this press
				// cannot also end the scene.
				if(Input.GetButtonDown("Jump") && !scoreEntered){
					Invoke("AllowEnd",3f);
					CheckName();
                    scoreEntered = true;

				}
			}



			if(scoreEntered){
				GUI.Box(new Rect(Screen.width/2 - 50,Screen.height/3-spacing*1,1,800),"HIGH SCORES",scoreStyle);

				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*1),1,800),PlayerPrefs.GetString("0HScoreName") + "   " + PlayerPrefs.GetInt("0HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*2),1,800),PlayerPrefs.GetString("1HScoreName") + "   " + PlayerPrefs.GetInt("1HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*3),1,800),PlayerPrefs.GetString("2HScoreName") + "   " + PlayerPrefs.GetInt("2HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*4),1,800),PlayerPrefs.GetString("3HScoreName") + "   " + PlayerPrefs.GetInt("3HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*5),1,800),PlayerPrefs.GetString("4HScoreName") + "   " + PlayerPrefs.GetInt("4HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*6),1,800),PlayerPrefs.GetString("5HScoreName") + "   " + PlayerPrefs.GetInt("5HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*7),1,800),PlayerPrefs.GetString("6HScoreName") + "   " + PlayerPrefs.GetInt("6HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*8),1,800),PlayerPrefs.GetString("7HScoreName") + "   " + PlayerPrefs.GetInt("7HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*9),1,800),PlayerPrefs.GetString("8HScoreName") + "   " + PlayerPrefs.GetInt("8HScore"),tableStyle);
				GUI.Box(new Rect(Screen.width/2 - 50,(Screen.height/3+spacing*10),1,800),PlayerPrefs.GetString("9HScoreName") + "   " + PlayerPrefs.GetInt("9HScore"),tableStyle);
			}
			}
		}
	void CheckName () {

		// The score is floored before insertion, so 1234.9 becomes 1234.
		int newScore = Mathf.FloorToInt(DaruStates.score);

		AddScore(playerName,newScore);

	}

	public void AllowEnd(){

		exitAvailable = true;

	}

	public void EndMode(){

		Application.LoadLevel(0);

	}
}
