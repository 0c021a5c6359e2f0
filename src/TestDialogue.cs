using UnityEngine;

/// <summary>
/// Shows the object named UItest once the dialogue is triggered.
/// </summary>
public class TestDialogue : MonoBehaviour {
	public bool dialogueTriggered;
	public GameObject dialogue1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void TriggerDialogue	(){
		Debug.Log ("DIALOGE EVENT TRIGGERED");
		dialogueTriggered = true;
	}

	void OnGUI(){
		if(dialogueTriggered == true){
			//get references to things
			dialogue1 = GameObject.Find("UItest");
			dialogue1.renderer.enabled = true;
		}
	}
}
