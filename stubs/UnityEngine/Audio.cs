// Stand-in for the engine's sound: nothing is heard; each play is reported with its clip's name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float volume_ = 1;

        public float volume { get { return volume_; } set { volume_ = Mathf.Clamp01(value); } }

        static string Name(AudioClip clip) { return clip == null ? "(no clip)" : clip.name; }

        public void Play() { Engine.Report("sound", Name(clip) + " on " + name); }
        public void PlayOneShot(AudioClip clip) { Engine.Report("sound", Name(clip) + " on " + name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Report("sound", Name(clip) + " at " + position); }
    }
}
