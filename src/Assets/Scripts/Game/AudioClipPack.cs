using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// A set of interchangeable clips; players pick one at random each time.
    /// </summary>
    [CreateAssetMenu(fileName = "AudioClipPack", menuName = "Audio clip pack")]
    public class AudioClipPack : ScriptableObject
    {
        public List<AudioClip> AudioClips;
    }
}
