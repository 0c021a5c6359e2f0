using UnityEngine;

public class SceneIntro : MonoBehaviour {

	public GUIStyle LevelIntroStyle;
	public string LevelStartMessage = "THE JOURNEY BEGINS...";

	bool introDone;

	// Use this for initialization
	void Start () {
		// The scene starts almost fully clipped and opens up after the 2-second intro message.
		Camera.main.farClipPlane = 1;
		Invoke("introEndStarter",2);
	}
	
	// Update is called once per frame
	void Update () {
		if(introDone){
			introEnd();

		}
	
	}
	void OnGUI(){

		if(!introDone){
		GUI.Box (new Rect (Screen.width/2,Screen.height/2,200,100),LevelStartMessage,LevelIntroStyle);
			}

		

	}

	void introEnd(){

		// Each frame closes deltaTime of the gap to 9000, so the view opens frame by frame.
		Camera.main.farClipPlane = Mathf.Lerp(Camera.main.farClipPlane,9000,Time.deltaTime);
	}

	void introEndStarter () {

		introDone = true;

	}
}
