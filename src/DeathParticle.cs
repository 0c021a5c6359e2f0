/*
 * Short-lived effect that destroys itself lifeTime seconds after Start; while followDaru is set it
 * is moved every frame to the object named Hakumen plus followDaruOffset.
 */
using UnityEngine;

public class DeathParticle : MonoBehaviour
{
    public bool followDaru;

    public float lifeTime = 2f;

    public Vector3 followDaruOffset = new Vector3(0f, 25f, 0f);

    private void Start()
    {
        Invoke("KillSelf", lifeTime);
    }

    private void Update()
    {
        if (followDaru)
        {
            transform.position = (GameObject.Find("Hakumen").transform.position + followDaruOffset);
        }
    }

    public void KillSelf()
    {
        renderer.enabled = false;
        Destroy(gameObject);
    }
}
