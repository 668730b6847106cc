// Stand-in for the Unity engine (UnityEngine): AudioClip and AudioSource; no sound output, Host.Sounds records what played.
namespace UnityEngine {
    public class AudioClip : Object {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        bool playing;
        float startTime;

        public bool isPlaying {
            // Play ends after the clip length passes; unlike Unity's AudioSource, this stub has no
            // loop setting.
            get { return playing && clip != null && Time.realtimeSinceStartup - startTime < clip.length; }
        }

        public void Play() {
            if (clip == null) return;
            playing = true;
            startTime = Time.realtimeSinceStartup;
            Host.Sounds.Add(clip);
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip c) {
            if (c != null) Host.Sounds.Add(c);
        }

        public static void PlayClipAtPoint(AudioClip c, Vector3 position) {
            if (c != null) Host.Sounds.Add(c);
        }
    }
}
