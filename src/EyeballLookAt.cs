/*
 * Turns this object every frame so its forward axis points at targetPlayer.
 */
using UnityEngine;

public class EyeballLookAt : MonoBehaviour 
{
    public Transform targetPlayer;
    
    void Start()
    {
    
    }

    void Update()
    {
        this.transform.LookAt(targetPlayer);
    }
}
