using UnityEngine;

public class AlphaBlend : MonoBehaviour {


	// Use this for initialization
	void Start () {
	renderer.material.color = Color.clear;
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetKey(KeyCode.B)){

		// Each frame closes deltaTime/20 of the gap (about 0.0008 at 60 fps), building on the
		// previous frame's colour.
		renderer.material.color = Color.Lerp(renderer.material.color,Color.white,Time.deltaTime/20);
		
		}else{

			renderer.material.color = Color.Lerp(renderer.material.color,Color.clear,Time.deltaTime/20);

		}

	}
}
