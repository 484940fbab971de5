// Stand-in for Unity's audio: an AudioSource keeps its clip and playing state, and a clip that does not
// loop ends after its length; no sound is played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        bool paused;

        public bool isPlaying { get; private set; }

        int plays;

        /// <summary>As in Unity, a source without a clip plays nothing, and a clip that does not loop ends
        /// after its length.</summary>
        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            isPlaying = true;
            paused = false;
            int play = ++plays;
            if (!loop)
            {
                Engine.After(this, clip.length, () =>
                {
                    if (plays == play && !paused)
                    {
                        isPlaying = false;
                    }
                });
            }
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            if (paused)
            {
                isPlaying = true;
                paused = false;
            }
        }
    }
}
