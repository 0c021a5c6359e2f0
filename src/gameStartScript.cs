using UnityEngine;

/// <summary>
/// Resets lives, score, the shown score, the final-attack meter, collectibles and the death,
/// high-score and cinematic flags when the scene starts.
/// </summary>
public class gameStartScript : MonoBehaviour {
	public int NumberOfLive = 3;
	public Daru daru;
	public DeathTransition deathTransition;
	// Use this for initialization
	void Start () {
		// Lives come from the inspector, three unless changed.
		DeathTransition.livesRemaining = NumberOfLive;
		DaruStates.score = 0;
		DaruStates.lerpyScore = 0;
		DaruStates.finalAttackMeter = 0;
		daru.Restarted();
		deathTransition.AliveState();
		HighScore.startHighScore = false;
		DeathTransition.hideDeath = false;
		DaruStates.AlreadyDead = false;
		Daru.cinematicModeActive = false;
		DaruStates.collectiblesCollected = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
