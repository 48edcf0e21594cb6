// Stand-in for Unity's engine (UnityEngine): plain replacement so the game's scripts compile and run.
// AudioSource keeps what is set on it; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // A blank placeholder holds no samples.
        public float length
        {
            get { return 0f; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public float dopplerLevel { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
