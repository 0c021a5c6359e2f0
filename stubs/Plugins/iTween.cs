// Small working replacement of the iTween store plug-in and its iTweenEvent component, written
// from the scripts' calls. An iTweenEvent names one tween on its object: move by an amount,
// rotate by angles (degrees) or shake by an amount, over its time, linearly; when it completes it
// sends its optional message (with its string argument, if any) to its object. One marked to play
// automatically starts when its object starts.
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
    public enum TweenType { MoveBy, RotateBy, ShakePosition }

    public string tweenName = "";
    public TweenType type;
    public Vector3 amount;
    public float time = 1;
    public string onComplete = "";
    public string onCompleteParams = "";
    public bool playAutomatically;

    public bool playing;
    public bool paused;
    float elapsed;
    Vector3 startPosition;
    Quaternion startRotation;

    /// <summary>The event of that name on the object.</summary>
    public static iTweenEvent GetEvent(GameObject obj, string name)
    {
        if (obj != null)
            foreach (iTweenEvent e in Engine.ComponentsOf<iTweenEvent>(obj))
                if (e.tweenName == name) return e;
        throw new System.ArgumentException("No iTweenEvent named '" + name + "' on " + (obj == null ? "null" : obj.name));
    }

    void Start()
    {
        if (playAutomatically) Play();
    }

    public void Play()
    {
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
        elapsed = 0;
        playing = true;
        paused = false;
    }

    void Update()
    {
        if (!playing || paused) return;
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        switch (type)
        {
            case TweenType.MoveBy:
                transform.localPosition = startPosition + amount * t;
                break;
            case TweenType.RotateBy:
                transform.localRotation = startRotation * Quaternion.Euler(amount.x * t, amount.y * t, amount.z * t);
                break;
            case TweenType.ShakePosition:
                float fade = 1 - t;
                transform.localPosition = startPosition + new Vector3(Random.Range(-1f, 1f) * amount.x, Random.Range(-1f, 1f) * amount.y, Random.Range(-1f, 1f) * amount.z) * fade;
                break;
        }
        if (t < 1) return;
        playing = false;
        if (type == TweenType.ShakePosition) transform.localPosition = startPosition;
        if (onComplete.Length > 0)
        {
            if (onCompleteParams.Length > 0) gameObject.SendMessage(onComplete, onCompleteParams);
            else gameObject.SendMessage(onComplete);
        }
    }
}

public static class iTween
{
    /// <summary>Holds the running tweens of the object, and of its children if asked.</summary>
    public static void Pause(GameObject target, bool includechildren)
    {
        foreach (iTweenEvent e in Engine.ComponentsOf<iTweenEvent>(target))
            if (e.playing) e.paused = true;
        if (includechildren)
            for (int i = 0; i < target.transform.childCount; i++) Pause(target.transform.GetChild(i).gameObject, true);
    }
}
