/*
 * Fades this object's material between clear and black to cover a death and a respawn.
 * TriggerDeath sets Dead mode, in which Update fades to black over about four seconds; once fully
 * black it shows the death message and schedules the life loss at 1.5 s and the respawn plus
 * Spawned mode at 5 s. Spawned mode fades back to clear over about two seconds unless the high
 * score screen has started. When lives reach zero the respawn is cancelled,
 * HighScore.startHighScore is set and the message is hidden a second later.
 */
using System;
using UnityEngine;

public class DeathTransition : MonoBehaviour
{
    [Serializable]
    public enum TransitionModes
    {
        Dead,

        Spawned,

        Text
    }

    public static bool hideDeath;

    public DaruStates daruStates;

    private bool notifyDeath;

    public GUIStyle DeathText;

    /// <summary>
    /// Static, so the count is shared across instances and scene reloads; with the default of 1,
    /// the first death ends the game.
    /// </summary>
    public static int livesRemaining = 1;

    public TransitionModes transitionModes;

    public Color32 deathColour;

    private float deatht;

    private float alivet;

    private Color32 blackColour = Color.black;

    private Color32 clearColour = Color.clear;

    private void Start()
    {
        gameObject.renderer.material.color = blackColour;
    }

    private void Update()
    {
        switch (transitionModes)
        {
            case TransitionModes.Dead:
                DeathColour();
                return;
            case TransitionModes.Spawned:
                AliveColour();
                return;
        }
    }

    private void DeathColour()
    {
        // Dividing by 4 means deatht reaches 1 after about four seconds, for example 0.25 after
        // one second.
        deatht += Time.deltaTime / 4f;
        renderer.material.color = Color32.Lerp(clearColour, blackColour, deatht);
        if (deatht >= 1f && !notifyDeath)
        {
            notifyDeath = true;
            deatht = 0;
            DeathNotification();
            // Text mode matches no case in Update, so the fade stops while the scheduled calls
            // run.
            transitionModes = TransitionModes.Text;
        }
    }

    private void DeathNotification()
    {
        Invoke("LifeDecreaser", 1.5f);
        Invoke("RespawnPlayer", 5);
        Invoke("AliveState", 5);
    }

    private void LifeDecreaser()
    {
        livesRemaining--;
        if (livesRemaining == 0)
        {
            HighScore.startHighScore = true;
            Invoke("HideDeath", 1.0f);
            CancelInvoke("AliveState");
            CancelInvoke("RespawnPlayer");
        }
    }

    private void OnGUI()
    {
        if (notifyDeath && !hideDeath)
        {
            GUI.Box(new Rect(Screen.width / 2, Screen.height / 2, 0, 0), "YOU DIED.. " + livesRemaining + " LIVES REMAIN", DeathText);
        }
    }

    private void HideDeath()
    {
        hideDeath = true;
    }

    private void RespawnPlayer()
    {
        Debug.Log("RESPAWN THE PLAYER");
        daruStates.Respawn();
        alivet = 0f;
    }

    public void AliveState()
    {
        transitionModes = TransitionModes.Spawned;
    }

    private void AliveColour()
    {
        if (!HighScore.startHighScore)
        {
            notifyDeath = false;
            alivet += Time.deltaTime / 2f;
            renderer.material.color = Color32.Lerp(blackColour, clearColour, alivet);
        }
    }

    public void TriggerDeath()
    {
        Debug.Log("TRIGGER DEATH");
        transitionModes = TransitionModes.Dead;
    }
}
