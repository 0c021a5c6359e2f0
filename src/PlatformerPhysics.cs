/*
 * Moves a CharacterController each frame by a velocity that friction damps and gravity pulls down,
 * and tilts body toward the ground normal below it.
 */
using UnityEngine;

public class PlatformerPhysics : MonoBehaviour 
{
	public Transform body;
	public Vector3 velocity;
	public float gravity = 50f;
	public float friction = 1f;
	public float angleEase = 0.2f;
	Vector3 angle = Vector3.up;
	Vector3 targetAngle = Vector3.up;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		CharacterController control = GetComponent<CharacterController>();
		if (control != null)
		{
			// friction is a per-frame factor: 1 keeps speed and 0.5 halves it each frame.
			// PlayerControl overwrites it each frame.
			velocity.x *= friction;
			velocity.y -= gravity * Time.deltaTime;

			control.Move(velocity * Time.deltaTime);

			// Zeroing y once grounded keeps gravity from building speed while standing.
			if (control.isGrounded)
				velocity.y = 0f;
		}
		
		if (body != null)
		{
			RaycastHit hit;
			if (Physics.Raycast(transform.position, Vector3.down, out hit, 3f))
				targetAngle = hit.normal;
			else
				targetAngle = Vector3.up;
			// Moves the tilt angleEase of the way toward the target each frame; a hit within 3
			// units gives its normal, otherwise straight up.
			angle += (targetAngle - angle) * angleEase;
			body.rotation = Quaternion.FromToRotation(Vector3.up, angle);
		}
	}
}
