using UnityEngine;

public class HealthRestoreVolume : MonoBehaviour {

	public DaruStates darureference;
	public bool oneUse;
	bool used;

	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Heals only the object named "Hakumen". With oneUse it heals once; otherwise it heals on
	/// every entry.
	/// </summary>
	void OnTriggerEnter(Collider other){

		if(other.name == "Hakumen" && !used){
			darureference.RestoreHealth();
			if(oneUse){
				used = true;
			}
		}
	}
}
