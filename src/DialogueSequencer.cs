/*
 * Shows a portrait and a series of text boxes once the object named Hakumen enters this trigger.
 * Start hides the renderer and, from the first emotion flag set (checked as Talk, then Scared,
 * then Frantic), swaps currentEmotion between portrait textures every 0.1 s. Entering the trigger
 * disables the collider, then DialogueStepper advances currentStep every nextDialogueDelay
 * seconds. OnGUI draws the portrait and the text asset for the step just reached, and the display
 * ends when the step count reaches DialogueImages.Length.
 */
using System;
using UnityEngine;

public class DialogueSequencer : MonoBehaviour
{
    [Serializable]
    public class Emotion
    {
        public bool Talk;
        public bool Frantic;
        public bool Scared;
    }
    [Serializable]
    public class HawkageTalk
    {
        public Texture HawkageTalk1;

        public Texture HawkageTalk2;

        public Texture HawkageTalk3;

        public Texture HawkageTalk4;

        public Texture HawkageTalk5;
    }
    [Serializable]
    public class HawkageFrantic
    {
        public Texture HawkageFrantic1;

        public Texture HawkageFrantic2;

        public Texture HawkageFrantic3;

        public Texture HawkageFrantic4;

        public Texture HawkageFrantic5;
    }
    [Serializable]
    public class HawkageScared
    {
        public Texture HawkageScared1;

        public Texture HawkageScared2;

        public Texture HawkageScared3;

        public Texture HawkageScared4;

        public Texture HawkageScared5;
    }

    public Emotion emotion;
    public HawkageTalk hawkageTalk;
    public HawkageFrantic hawkageFrantic;
    public HawkageScared hawkageScared;
    private Texture currentEmotion;

    public GUIStyle DialogueTextStyle;

    /// <summary>
    /// Indexed by the same step counter as DialogueImages, so it needs at least as many entries as
    /// that array.
    /// </summary>
    public TextAsset[] DialogueTextDisplay;

    public Texture[] DialogueImages;

    private int currentStep;

    private Texture textureHolder;

    private bool showDialogue;

    /// <summary>
    /// Shared by the Talk, Frantic and Scared cycles; it starts at 1 and is incremented before use,
    /// so the first tick shows frame 2.
    /// </summary>
    private int CycleCounter = 1;

    public float startupDelay = 0.5f;

    public float nextDialogueDelay = 1f;

    public float delayBetweenDialogue = 1f;

    private void Start()
    {
        renderer.enabled = false;
        if (emotion.Talk)
        {
            // First swap after 0.5 s, then every 0.1 s; with four frames a full loop takes 0.4 s.
            InvokeRepeating("Talk", 0.5f, 0.1f);
        }
        else if (emotion.Scared)
        {
            InvokeRepeating("Scared", 0.5f, 0.1f);
        }
        else if (emotion.Frantic)
        {
            InvokeRepeating("Frantic", 0.5f, 0.1f);
        }
    }

    private void Update()
    {
    }

    private void Talk()
    {
        CycleCounter++;
        // Increment then wrap past 4 gives the sequence 2, 3, 4, 1, 2 and so on.
        if (CycleCounter > 4)
        {
            CycleCounter = 1;
        }

        switch (CycleCounter)
        {
            case 1:
                currentEmotion = hawkageTalk.HawkageTalk1;
                break;
            case 2:
                currentEmotion = hawkageTalk.HawkageTalk2;
                break;
            case 3:
                currentEmotion = hawkageTalk.HawkageTalk3;
                break;
            case 4:
                currentEmotion = hawkageTalk.HawkageTalk4;
                break;
            case 5:
                currentEmotion = hawkageTalk.HawkageTalk5;
                break;
        }
    }

    private void Frantic()
    {
        CycleCounter++;
        if (CycleCounter > 4)
        {
            CycleCounter = 1;
        }

        switch (CycleCounter)
        {
            case 1:
                currentEmotion = hawkageFrantic.HawkageFrantic1;
                break;
            case 2:
                currentEmotion = hawkageFrantic.HawkageFrantic2;
                break;
            case 3:
                currentEmotion = hawkageFrantic.HawkageFrantic3;
                break;
            case 4:
                currentEmotion = hawkageFrantic.HawkageFrantic4;
                break;
            case 5:
                currentEmotion = hawkageFrantic.HawkageFrantic5;
                break;
        }
    }

    private void Scared()
    {
        CycleCounter++;
        if (CycleCounter > 4)
        {
            CycleCounter = 1;
        }

        switch (CycleCounter)
        {
            case 1:
                currentEmotion = hawkageScared.HawkageScared1;
                break;
            case 2:
                currentEmotion = hawkageScared.HawkageScared2;
                break;
            case 3:
                currentEmotion = hawkageScared.HawkageScared3;
                break;
            case 4:
                currentEmotion = hawkageScared.HawkageScared4;
                break;
            case 5:
                currentEmotion = hawkageScared.HawkageScared5;
                break;
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Hakumen")
        {
            showDialogue = true;
            Invoke("DialogueStepper", startupDelay);
            // Disabling the collider keeps later entries from restarting the sequence.
            collider.enabled = false;
        }
    }

    /// <summary>
    /// Traced with 3 images: calls at currentStep 0, 1 and 2 each schedule the next call and
    /// advance the step; the fourth call sees 3 equal to Length and hides the dialogue. With no
    /// images the first call ends it at once.
    /// </summary>
    private void DialogueStepper()
    {
        if (currentStep == DialogueImages.Length)
        {
            showDialogue = false;
            CancelInvoke("DialogueStepper");
            return;
        }

        if (DialogueImages.Length >= 1)
        {
            textureHolder = DialogueImages[currentStep];
            Invoke("DialogueStepper", nextDialogueDelay);
        }

        // Incremented after the current image is taken, so OnGUI reads text index currentStep - 1,
        // the entry just reached.
        currentStep++;
    }

    private void OnGUI()
    {
        // The currentStep > 0 check stops OnGUI from indexing -1 during the startup delay.
        if (showDialogue && currentEmotion != null && currentStep > 0)
        {
            // Drawn at half the texture's size, with its left edge at the screen centre.
            GUI.Label(new Rect(Screen.width / 2, 10, currentEmotion.width / 2, currentEmotion.height / 2), currentEmotion);
            GUI.Box(new Rect(Screen.width / 2, Screen.height * .8f, 0, 800), DialogueTextDisplay[currentStep - 1].ToString(), DialogueTextStyle);
        }
    }
}
