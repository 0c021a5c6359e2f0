/*
 * Starts animation 0 on the assigned SuperSprite when the object starts.
 */
using UnityEngine;

public class tandemEngine : MonoBehaviour
{
    public SuperSprite Player;
    public SuperSprite.AnimCompleteDelegate finishedAnim;
   
    void Start()
    {
        Player.DoAnim(0);
    }

    void Update()
    {

    }

}
