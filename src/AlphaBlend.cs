using UnityEngine;

public class AlphaBlend : MonoBehaviour {


	// Use this for initialization
	void Start () {
	renderer.material.color = Color.clear;
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetKey(KeyCode.B)){

		// Each frame blends from a fixed endpoint with factor deltaTime/20 (about 0.0008 at 60
		// fps). The result does not build on the previous frame's colour.
		renderer.material.color = Color.Lerp(Color.clear,Color.white,Time.deltaTime/20);
		
		}else{

			renderer.material.color = Color.Lerp(Color.white,Color.clear,Time.deltaTime/20);

		}

	}
}
