/*
 * Hides its renderer on start, then a moment later shows it, plays the explosion sound at the
 * player's position and runs Player animation 0. The completion callback chains animation 0 into
 * animation 1 and hides the renderer when 1 ends. Every physics step the object is placed at the
 * object named "Hakumen" plus the attackCenter offset.
 */
using UnityEngine;

public class FinalAttackScript : MonoBehaviour {

    public SuperSprite Player;
    public AudioClip ExplosionSound;
    public SuperSprite.AnimCompleteDelegate finishedAnim;
    public Vector3 attackCenter;

    void Start()
    {
        this.renderer.enabled = false;
        Debug.Log("KABOOM SOON");
        Invoke("Detonate", 0.001f);
        // Invoke only fires after Start returns, so this callback is in place before Detonate
        // registers it.
        finishedAnim = AnimationCompleteDelegate;
    }
    void FixedUpdate()
    {
        transform.position = GameObject.Find("Hakumen").transform.position + attackCenter;
    }
    void Detonate()
    {
        Debug.Log("STARTING");
        this.renderer.enabled = true;
        AudioSource.PlayClipAtPoint(ExplosionSound, Daru.playersCurrentPosition);
        Player.SetAnimCompleteDelegate(finishedAnim);
        Player.DoAnim(0);
       


    }
    private void AnimationCompleteDelegate(SuperSprite sprite)
    {
        int index = sprite.GetCurAnim().index;

        if (index == 0)
        {
            Debug.Log("DONE 0");
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(1);
        }
        if (index == 1)
        {
            Debug.Log("DONE 1");
            this.renderer.enabled = false;
        }


    }

}
