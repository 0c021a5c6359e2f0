/*
 * Spawns one enemy from a prefab at its own position when a volume calls SpawnEnemy, links that
 * enemy back to itself, and passes deaths on to spawnVolume.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

	public SpawnVolumeScript spawnVolume;
	
	GameObject enemy;
	public GameObject enemyPrefab;
	EnemyHitBehaviour hitReference;
	
	void Start () {
		renderer.enabled = false;
	}
	
	void Update () {
		
	}
	public void SpawnEnemy(){
		enemy = Instantiate(enemyPrefab, transform.position, transform.rotation) as GameObject;
		hitReference = enemy.GetComponent<EnemyHitBehaviour>();
		hitReference.whoSpawnedMe = this;
	}
	void ThreatCheck(){
		
	}
	/// <summary>
	/// Only the latest spawned enemy is tracked, so this destroys that one if it still exists.
	/// </summary>
	public void KillEnemy(){
		if(enemy)
		Destroy(enemy);
	}
	public void Idied(EnemyHitBehaviour enemy){
		spawnVolume.AddEnemyDeath();
	}
}
