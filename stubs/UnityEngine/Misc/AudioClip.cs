// Stand-in for UnityEngine.AudioClip: a sound asset; here only a name and a length in seconds, no samples.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private float _length;

        private AudioClip()
        {
        }

        public float length
        {
            get { return _length; }
        }

        /// <summary>
        /// Makes a blank placeholder clip (the host uses it for the game's sounds).
        /// </summary>
        internal static AudioClip Create(string name, float length)
        {
            return new AudioClip { name = name, _length = length };
        }
    }
}
