// Stand-in for UnityEngine audio: clips are named objects, sources keep their playing state; no sound is made.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip()
        {
        }

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        /// <summary>
        /// The last clip given to PlayOneShot.
        /// </summary>
        public AudioClip lastOneShot;

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
        }
    }
}
