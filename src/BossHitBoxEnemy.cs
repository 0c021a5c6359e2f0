/*
 * Logs every collider that enters this trigger, plus a second message when its name is
 * "Light_Enemy(Clone)".
 */
using UnityEngine;

public class BossHitBoxEnemy : MonoBehaviour
{

    void Start()
    {

    }
    
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other);

        if(other.name == "Light_Enemy(Clone)")
        {
            Debug.Log("YOU HURT THE BOSS DAWG");
        }
    }
}
