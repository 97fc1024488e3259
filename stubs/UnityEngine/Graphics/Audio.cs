// Engine stand-in: sound sources and clips that keep their state and record one-shots (no sound is played).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public List<AudioClip> oneShots = new List<AudioClip>();
        bool playing;
        bool paused;

        /// <summary>
        /// Unlike Unity, this never turns false by itself when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause() { paused = true; }

        public void UnPause() { paused = false; }

        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }
}
