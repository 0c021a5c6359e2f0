/*
 * Idle dummy that plays timed animations through the Player sprite. Start plays animation 0 and
 * schedules a wind gust in 1 to 10 s and a wake-up in 10 to 50 s; each gust and wake reschedules
 * both. When animation 1 or 3 completes, the delegate clears IHAVEAWOKENMORTAL and returns to
 * animation 0. Hit plays animation 2 and forces a wake 0.375 s later.
 */
using UnityEngine;

public class Dummy : EnemyHitBehaviour
{
    private bool IHAVEAWOKENMORTAL;

    private void Start()
    {
        Player.DoAnim(0);
        finishedAnim = AnimationCompleteDelegate;
        Invoke("WindGust", Random.Range(1f, 10f));
        Invoke("WakeUp", Random.Range(10f, 50f));
    }

    private void Update()
    {
    }

    public override void Hit()
    {
        Player.DoAnim(2);
        Invoke("WakeUp", 0.375f);
    }

    private void WindGust()
    {
        CancelInvoke("WindGust");
        if (!IHAVEAWOKENMORTAL)
        {
            // The sway is skipped while the wake animation is playing, but the next sway is still
            // queued, and a wake when none is pending.
            Player.SetAnimCompleteDelegate(finishedAnim);
            Player.DoAnim(1);
        }

        Invoke("WindGust", Random.Range(1f, 10f));
        if (!IsInvoking("WakeUp"))
        {
            Invoke("WakeUp", Random.Range(15f, 50f));
        }
    }

    private void WakeUp()
    {
        // Both are cancelled first, so a wake forced by Hit leaves no extra wake or gust queued.
        CancelInvoke("WindGust");
        CancelInvoke("WakeUp");
        IHAVEAWOKENMORTAL = true;
        Player.SetAnimCompleteDelegate(finishedAnim);
        Player.DoAnim(3);
        Invoke("WindGust", Random.Range(1f, 10f));
        Invoke("WakeUp", Random.Range(15f, 50f));
    }

    public override void AnimationCompleteDelegate(SuperSprite sprite)
    {
        int index = sprite.GetCurAnim().index;
        if (index == 1)
        {
            IHAVEAWOKENMORTAL = false;
            Player.DoAnim(0);
        }

        if (index == 3)
        {
            IHAVEAWOKENMORTAL = false;
            Player.DoAnim(0);
        }
    }
}
