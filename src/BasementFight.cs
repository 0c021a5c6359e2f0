/*
 * Plays the fight track silently on a loop. While Hakumen is inside this trigger, it raises that
 * track to full volume and mutes the linked calm track; leaving reverses both.
 */
using UnityEngine;

public class BasementFight : MonoBehaviour {

	public AudioClip BasementFightMusic;
	public BasementCalm calmMusicPlayer;
	// Use this for initialization
	void Start () {
		audio.clip = BasementFightMusic;
		audio.loop = true;
		audio.volume = 0;
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){

		if(other.name == "Hakumen"){
			audio.volume = 1;
			calmMusicPlayer.BattleMode();

		}
	}

	void OnTriggerExit(Collider other){
		
		if(other.name == "Hakumen"){
			audio.volume = 0;
			calmMusicPlayer.CalmMode();
		}
	}
}
