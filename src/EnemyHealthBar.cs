using UnityEngine;

/// <summary>
/// Health bar behaviour for an enemy; both methods do nothing.
/// </summary>
public class EnemyHealthBar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
