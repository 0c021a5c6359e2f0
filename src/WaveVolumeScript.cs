/*
 * Holds a wave count and spawner references set in the Inspector.
 */
using UnityEngine;

public class WaveVolumeScript : MonoBehaviour {
	
	public int numberOfWaves;
	public EnemySpawner[] enemySpawnsInArea;
	public EnemySpawner enemySpawner;
	void Start () {
		
	}
	void Update () {
		
	}
}
