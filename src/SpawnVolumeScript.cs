/*
 * Runs a wave battle when an object named Hakumen enters this hidden trigger. Up to five spawner
 * arrays serve as waves one to five. NextWave picks the array for currentWave and SpawnDudes makes
 * each spawner spawn. Deaths reported through AddEnemyDeath are counted until they equal the
 * wave's slot count, which starts the next wave. An empty array, or any wave past five, ends the
 * battle in EventFinished, which sets BattleComplete and can play up to two iTween events. Leaving
 * early kills the current wave's enemies, resets the counters and can play two other events.
 */
using UnityEngine;

public class SpawnVolumeScript : MonoBehaviour {

	//TRIGGER EVENTS
	//************************************************************
	public bool BattleComplete;
	/// <summary>
	/// Each event name is looked up on its iTweenObject and played only when the matching flag is
	/// set.
	/// </summary>
	public GameObject iTweenObject;
	
	public bool triggerEventWhenBattleFinishes;
	public string iTweenEventNameBattleFinished;
	public bool triggerEventLeaveBeforeEnd;
	public string iTweenEventLeaveBeforeEndOfFight;
	
	//Second
	public GameObject iTweenObject2;
	
	public bool triggerEventWhenBattleFinishes2;
	public string iTweenEventNameBattleFinished2;
	public bool triggerEventLeaveBeforeEnd2;
	public string iTweenEventLeaveBeforeEndOfFight2;
	//***********************************************************
	
	
	int totalWaves;
	/// <summary>
	/// Deaths in the current wave, reset by NextWave and on exit.
	/// </summary>
	public int enemyDeathCount;
	public int currentWave = 1;
	bool spawnWave = true;
	

	bool battleInProgress;

	/// <summary>
	/// Cleared on exit so NextWave returns at once while Hakumen is outside, and set again on
	/// entry.
	/// </summary>
	public bool increaseDeaths = true;

	public EnemySpawner[] enemySpawnsInArea1;
	public EnemySpawner[] enemySpawnsInArea2;
	public EnemySpawner[] enemySpawnsInArea3;
	public EnemySpawner[] enemySpawnsInArea4;
	public EnemySpawner[] enemySpawnsInArea5;
	public EnemySpawner enemySpawner;

	EnemySpawner[] activeArray = new EnemySpawner[0];
	
	void Start () {
		battleInProgress = false;
		renderer.enabled = false;
		CheckBattleLength();
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		// BattleComplete keeps a finished battle from starting again on re-entry.
		if(other.name == "Hakumen" && !BattleComplete){
			increaseDeaths = true;
			battleInProgress = true;
			StartBattle();
		}
	}
	void OnTriggerExit(Collider other){
		if(other.name == "Hakumen" && !BattleComplete){
			increaseDeaths = false;
			// ActiveArray stays empty until NextWave sets it; an empty slot has no enemy.
			foreach(EnemySpawner s in activeArray){
				if(s == null)
					continue;
				s.KillEnemy();
			}
			battleInProgress = false;
			// Counters are cleared so a later entry starts from wave 1 with a fresh death count.
			enemyDeathCount = 0;
			currentWave = 0;
			
			//*****************************
			if(triggerEventLeaveBeforeEnd == true){
				iTweenEvent.GetEvent(iTweenObject, iTweenEventLeaveBeforeEndOfFight.ToString()).Play();
			}
			if(triggerEventLeaveBeforeEnd2 == true){
				iTweenEvent.GetEvent(iTweenObject2, iTweenEventLeaveBeforeEndOfFight2.ToString()).Play();
			}
			//*****************************
		}
	}
	public void AddEnemyDeath(){
		// Called by each EnemySpawner's Idied and by SpawnDudes for empty slots.
		enemyDeathCount += 1;
		CheckCurrentWave();
	}
	
	void CheckCurrentWave(){
		// A wave ends when deaths match the number of spawner slots; SpawnDudes counts the empty
		// ones as dead.
		if( enemyDeathCount == activeArray.Length){
			NextWave ();
		}
			
	}
	
	void StartBattle(){
		currentWave = 0;
		NextWave();
	}
	
	/// <summary>
	/// Example with areas of 3, 2 and 0 spawners: entry runs wave 1 with 3 spawns, and the third
	/// death starts wave 2. The second death there picks area 3, finds it empty and finishes the
	/// battle.
	/// </summary>
	void NextWave(){
		if(!increaseDeaths)
			return;
		
		enemyDeathCount = 0;
		currentWave += 1;

			switch(currentWave){
			case(1):
			activeArray = enemySpawnsInArea1;
			break;
			case(2):
			activeArray = enemySpawnsInArea2;
			break;
			case(3):
			activeArray = enemySpawnsInArea3;
				break;
			case(4):
				activeArray = enemySpawnsInArea4;
				break;
			case(5):
				activeArray = enemySpawnsInArea5;
				break;
			default:
				activeArray = new EnemySpawner[0];
				break;
			}
		
		if(activeArray.Length > 0){
			SpawnDudes ();
		}else if(activeArray.Length == 0){
			EventFinished();
		}
	}
	/// <summary>
	/// If every slot of a wave is empty, the last slot's death starts the next wave from inside
	/// this loop; the loop goes on walking the array it started with.
	/// </summary>
	void SpawnDudes(){
		foreach(EnemySpawner s in activeArray){
			// An empty slot spawns nothing, so it counts as dead at once.
			if(s == null){
				AddEnemyDeath();
				continue;
			}
			
			// Pointing the spawner at this volume first routes its death reports here.
			s.spawnVolume = this;
			s.SpawnEnemy();
		}
	}
	void EventFinished(){
		BattleComplete = true;
		
		if(triggerEventWhenBattleFinishes == true){
		iTweenEvent.GetEvent(iTweenObject, iTweenEventNameBattleFinished.ToString()).Play();
		}
		
		//Second iTween call
		if(triggerEventWhenBattleFinishes2 == true){
			iTweenEvent.GetEvent(iTweenObject2, iTweenEventNameBattleFinished2.ToString()).Play();
		}
	}
	/// <summary>
	/// Counts the non-empty area arrays into totalWaves, so areas of 3, 0 and 2 spawners give 2;
	/// Start runs it once.
	/// </summary>
	void CheckBattleLength(){
		if(enemySpawnsInArea1.Length > 0){
			totalWaves += 1;
		}
		if(enemySpawnsInArea2.Length > 0){
			totalWaves += 1;
		}
		if(enemySpawnsInArea3.Length > 0){
			totalWaves += 1;
		}
		if(enemySpawnsInArea4.Length > 0){
			totalWaves += 1;
		}	
		if(enemySpawnsInArea5.Length > 0){
			totalWaves += 1;
		}
	}
}
