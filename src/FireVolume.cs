/*
 * Plays one of three lava clips on any trigger entry. It then burns Hakumen through the linked
 * DaruStates, or makes any entrant carrying EnemyHitBehaviour kill itself.
 */
using UnityEngine;

public class FireVolume : MonoBehaviour {

	public AudioClip Lava1;
	public AudioClip Lava2;
	public AudioClip Lava3;

	public DaruStates darureference;
	public EnemyHitBehaviour enemyReference;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){

		RandomFire();


		if(other.name == "Hakumen"){


			darureference.OuchFire();

		}
		else if(other.GetComponent<EnemyHitBehaviour>()!= null){
			enemyReference = other.gameObject.GetComponent<EnemyHitBehaviour>();
			enemyReference.KillSelf();
            Debug.Log("FIRE DEATH TRIGGERED");
		}
	}


	void RandomFire(){
		// The integer overload of Random.Range excludes its upper bound, so this picks 1, 2 or 3
		// evenly.
		switch(Random.Range(1,4)){
			
		case 1:
			
			audio.clip = Lava1;
			
			break;
			
			
		case 2:
			
			audio.clip = Lava2;
			
			break;
			
			
		case 3:
			
			audio.clip = Lava3;
			
			break;
			
			
		}
		
		audio.Play();
	}

}
