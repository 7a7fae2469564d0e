// Stand-in for UnityEngine.AudioSource: plays no sound; it keeps its settings and counts as playing
// until the clip's length has passed since Play (or until Stop when it loops).
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        /// <summary>
        /// When true, Play prints the clip's name.
        /// </summary>
        internal static bool Verbose;

        private bool _playing;
        private float _startTime;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return _playing && clip != null && (loop || Time.time - _startTime < clip.length); }
        }

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
            if (Verbose)
            {
                Console.WriteLine("[Audio] Play " + (clip != null ? clip.name : "(no clip)"));
            }
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
