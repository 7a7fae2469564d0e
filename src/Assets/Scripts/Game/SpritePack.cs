using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// The looks of popped popcorn: massive popcorn uses MassiveSpritePack when it has sprites,
    /// other popcorn picks among all sprites of SpritePackEntries (see PoppedPopcornVisual).
    /// </summary>
    [CreateAssetMenu(fileName = "SpritePack", menuName = "Sprite pack")]
    public class SpritePack : ScriptableObject
    {
        public PoppedPopcornSpritePack MassiveSpritePack;
        public List<PoppedPopcornSpritePack> SpritePackEntries;
    }
}
