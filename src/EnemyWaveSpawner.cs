using UnityEngine;
using System.Collections.Generic;

public class EnemyWaveSpawner : MonoBehaviour {

	//the enemy to spawn
	public GameObject enemyPrefab;

	//all my waves
	public List<GameObject> wave0;
	public List<GameObject> wave1;
	public List<GameObject> wave2;
	public List<GameObject> wave3;
	public List<GameObject> wave4;
	public List<GameObject> wave5;
	public List<GameObject> wave6;
	List<GameObject>[] waves;

	//the enemy
	GameObject enemy;

	/// <summary>
	/// -1 means no wave has started, so the first NextWave selects wave 0.
	/// </summary>
	public int currentWave = -1; //start at -1 because first wave will be "next wave"
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		waves = new List<GameObject>[] { wave0, wave1, wave2, wave3, wave4, wave5, wave6 };
	}

	void NextWave(){
		// Start gathers the wave lists into waves. Advancing stops at the last wave.
		if (currentWave < waves.Length - 1) { //-1 due to arrays starting at 0 and acounting for an unexpected
			//advance to next wave
			currentWave++;

			foreach (GameObject enemy in waves[currentWave]){
			}
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void SpawnEnemy() {
		enemy =(GameObject)Instantiate(enemyPrefab, transform.position, transform.rotation);
		Debug.Log("ENEMY SPAWNED--------------");
	}

	void ThreatCheck(){


	}

	public void KillEnemy(){

		// Only the most recently spawned enemy is tracked, so earlier spawns are not destroyed
		// here.
		if(enemy){
		Destroy(enemy);
		}
		Debug.Log("ENEMY DESTROYED-----------------");
	}
}
