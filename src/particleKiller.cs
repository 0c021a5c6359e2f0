/*
 * DestroySelf stops the particle emitter and destroys the object 10 seconds later; CollectSpawner
 * instantiates collectParticleCreator at this object's position.
 */
using UnityEngine;

public class particleKiller : MonoBehaviour {
	public GameObject collectParticleCreator;
	GameObject collectParticle;
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void DestroySelf(){
		particleEmitter.emit = false;
		Invoke("KillSelf", 10);
	}
	void KillSelf(){
		Destroy(gameObject);
	}
	public void CollectSpawner(){
		collectParticle = Instantiate(collectParticleCreator, transform.position, transform.rotation) as GameObject;
	}
}
