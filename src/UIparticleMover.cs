/*
 * Slides this object sideways under the title menu entry that matches TitleScreen.menuSelection.
 * Start takes each entry's x and keeps this object's own y and z.
 */
using UnityEngine;

public class UIparticleMover : MonoBehaviour {


	public Vector3 STARTlocation, OPTIONSlocation, CREDITSlocation, MYlocation;

	// Use this for initialization
	void Start () {

		MYlocation = transform.position;

		STARTlocation = new Vector3(GameObject.Find("START").transform.position.x,MYlocation.y,MYlocation.z);
		OPTIONSlocation = new Vector3(GameObject.Find("OPTIONS").transform.position.x,MYlocation.y,MYlocation.z);
		CREDITSlocation = new Vector3(GameObject.Find("CREDITS").transform.position.x,MYlocation.y,MYlocation.z);


	}
	
	// Update is called once per frame
	void Update () {
	
		LerpADerp();


	}



	void LerpADerp(){

		if(TitleScreen.menuSelection == 1){
			// Moving a deltaTime fraction of the remaining gap each frame gives an approach that
			// slows near the target. Selection 2 maps to CREDITS and 3 to OPTIONS.
			transform.position = Vector3.Lerp(transform.position, STARTlocation + new Vector3(-0.1f,0f,0f), Time.deltaTime);}

			if(TitleScreen.menuSelection == 2){
				transform.position = Vector3.Lerp(transform.position, CREDITSlocation + new Vector3(0.1f,0f,0f), Time.deltaTime);}
			
			if(TitleScreen.menuSelection == 3){
				transform.position = Vector3.Lerp(transform.position, OPTIONSlocation + new Vector3(0.5f,0f,0f), Time.deltaTime);}
	}
}
