using UnityEngine;

public class PedalParticleScript : MonoBehaviour {

	public float lifeTime = 3;
	public bool isAlive = true;

	// Use this for initialization
	void Start () {
		// Self-destructs after lifeTime seconds, 3 by default.
		Invoke("KillSelf",lifeTime);
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	void KillSelf(){
		isAlive = false;
		Destroy(gameObject);
	}
}
