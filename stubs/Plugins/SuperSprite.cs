// Small working replacement of the SuperSprite store plug-in (numbered sprite animations),
// written from the scripts' calls. Nothing is drawn: an animation is an index, a length and
// whether it loops. DoAnim(i) starts animation i from its start unless i is already playing;
// when a non-looping animation ends, the completion delegate is called with the sprite.
// Animations advance with scaled time.
using UnityEngine;

public class SuperSpriteAnim
{
    public int index = -1;
}

public class SuperSprite : MonoBehaviour
{
    public delegate void AnimCompleteDelegate(SuperSprite sprite);

    /// <summary>Seconds each animation lasts, by index; indices past the end last defaultLength.</summary>
    public float[] animLengths = new float[0];
    public float defaultLength = 0.5f;
    /// <summary>The animations that loop; the others end and call the delegate.</summary>
    public int[] loopingAnims = new int[0];

    public bool playing;
    public bool paused;
    public float animTime;
    readonly SuperSpriteAnim current = new SuperSpriteAnim();
    AnimCompleteDelegate onComplete;

    public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { onComplete = del; }

    public SuperSpriteAnim GetCurAnim() { return current; }

    public void DoAnim(int index)
    {
        if (playing && current.index == index) return;
        current.index = index;
        animTime = 0;
        playing = true;
        paused = false;
    }

    public void PauseAnim() { paused = true; }
    public void UnpauseAnim() { paused = false; }
    public void StopAnim() { playing = false; }

    float Length(int index)
    {
        return index >= 0 && index < animLengths.Length ? animLengths[index] : defaultLength;
    }

    bool Loops(int index)
    {
        foreach (int i in loopingAnims)
            if (i == index) return true;
        return false;
    }

    void Update()
    {
        if (!playing || paused) return;
        animTime += Time.deltaTime;
        float length = Length(current.index);
        if (animTime < length) return;
        if (Loops(current.index))
        {
            animTime = length > 0 ? animTime % length : 0;
            return;
        }
        playing = false;
        if (onComplete != null) onComplete(this);
    }
}
