/*
 * Glides the camera to a target over duration seconds with cubic ease-out. Start stores its own
 * position and the CreditsCamera and OptionsCamera positions as statics, so Goto targets exist
 * only after Start runs.
 */
using UnityEngine;

public class TitleScreenCamera : MonoBehaviour {

	public float duration = 2;

	public static Vector3 MainMenu;


	public static Vector3 Credits;

	public static Vector3 Option;


	Vector3 target;
	bool moving;


	float time;
	Vector3 start;
	Vector3 end;

	// Use this for initialization
	void Start () {

		MainMenu = transform.position;

		target = MainMenu;
		Credits = GameObject.Find("CreditsCamera").transform.position;

		Option = GameObject.Find("OptionsCamera").transform.position;

	}
	
	// Update is called once per frame
	void Update () {
		if(moving){
			time += Time.deltaTime;
			// Clamping at 1 makes the last frame land exactly on end. With duration 2, tick is 0.5
			// after 1 second, and CubeOut gives 0.875 of the way.
			float tick = Mathf.Min(time/duration,1);

			transform.position = start + (end-start) * CubeOut(tick);

	
			if(tick >=1){
				moving = false; //end of clip just had to do this so it would stop ehh
			}

		}
	}


	public void Goto (Vector3 _target){
		time = 0;
		target = _target;
		start = transform.position;
		end = target;
		moving = true;
	}



	float CubeIn (float t){
		return t*t*t;
	}

	float CubeOut (float t){
		return 1 + ( --t) *t*t;

	}

	float CubeInOut (float t){
		return (t <= 0.5)?(t*t*t*4):(1+ (--t) *t*t*4);
	}

	/// <summary>
	/// These are the segment boundaries and centres for BounceOut's four parabolic arcs.
	/// </summary>
	const float B1 = 1/2.75f;
	const float B2 = 2/2.75f;
	const float B3 = 1.5f/2.75f;
	const float B4 = 2.5f/2.75f;
	const float B5 = 2.25f/2.75f;
	const float B6 = 2.625f/2.75f;

	
	float BackOut (float t){
		float s = 1.70158f;
		return 1 + (--t)*t*( (s+1)*t + s); 
	}
	
	
	float BounceOut (float t){
		if(t < B1){
			return 7.5625f * t * t;
		}
		if(t<B2){
			return 7.5625f* (t -= B3)*t + 0.75f;
		}
		if(t<B4){
			return 7.5625f*(t-=B5) * t + 0.9375f;
		}
		return 7.5625f * (t -= B6) * t + 0.984375f;
	
	}
}
