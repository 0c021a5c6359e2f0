using UnityEngine;

public class BasementCalm : MonoBehaviour {

	public AudioClip BasementCalmMusic;

	// Use this for initialization
	void Start () {
		audio.clip = BasementCalmMusic;
		audio.loop = true;
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Calm and battle tracks are switched by volume, so both keep their playback position.
	/// </summary>
	public void CalmMode(){
		audio.volume = 1;

	}

	public void BattleMode(){

		audio.volume = 0;

	}
}
