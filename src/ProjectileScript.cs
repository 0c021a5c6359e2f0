/*
 * Places itself ten units above the object named Hakumen, moves along x at projectileSpeed per
 * second, and destroys itself after projectileLifeSpan seconds.
 */
using UnityEngine;

public class ProjectileScript : MonoBehaviour {


	public float projectileLifeCounter;
	public Vector3 projectileVelocity = Vector3.zero;
	public float projectileSpeed = 10f;
	public float projectileLifeSpan = 40f;


	void Start () {
		projectileLifeCounter = 0f;
		transform.position = GameObject.Find("Hakumen").transform.position + new Vector3(0, 10, 0);
		Debug.Log("STARTUP");
		projectileVelocity.x = projectileSpeed;
	}

	void Update () {
		projectileLifeCounter += Time.deltaTime;
		if (projectileLifeCounter >= projectileLifeSpan) {
			Destroy(gameObject);
		}

		ApplyVelocity ();

	}

	private void ApplyVelocity () {
		Debug.Log ("DERP");
		// Zeroes z before each move so the projectile stays in the x-y plane.
		transform.position = new Vector3 (transform.position.x, transform.position.y, 0);
		transform.position += projectileVelocity * Time.deltaTime;
	}
}
