/*
 * Chooses a popped kernel's sprite and tint from a SpritePack, again whenever the kernel's type
 * changes. Massive kernels use the massive pack when it has sprites. Other kernels pick uniformly
 * over all sprites of all entries, so each entry is weighted by its sprite count.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game
{
    [System.Serializable]
    public class PoppedPopcornSpritePack
    {
        /// <summary>
        /// The tint is picked independently of the sprite; an empty list means white.
        /// </summary>
        public List<Sprite> sprites;
        public List<Color> colors;
    }

    public class PoppedPopcornVisual : MonoBehaviour
    {
        public Popcorn Popcorn;
        public SpritePack SpritePack;
        public SpriteRenderer SpriteRenderer;

        public void Start()
        {
            Popcorn.TypeChanged += (sender, args) =>
            {
                Refresh();
            };
            Refresh();
        }

        private void Refresh()
        {
            if (Popcorn.Type == PopcornType.Massive && SpritePack.MassiveSpritePack.sprites.Count > 0)
            {
                SpriteRenderer.sprite = SpritePack.MassiveSpritePack.sprites.PickRandomValue();
                SpriteRenderer.color = SpritePack.MassiveSpritePack.colors.Count > 0
                    ? SpritePack.MassiveSpritePack.colors.PickRandomValue()
                    : Color.white;
            }
            else
            {
                // Uses one flat index over all entries. With 3 and 2 sprites, sum is 5 and index 4
                // skips the first entry (4 ≥ 3), becomes 1, and picks the second entry's sprite 1.
                var sum = SpritePack.SpritePackEntries.Sum(pack => pack.sprites.Count);
                // With no sprites at all, no entry matches and the renderer keeps its current
                // sprite.
                var index = sum > 1 ? Random.Range(0, sum) : 0;
                for (int i = 0; i < SpritePack.SpritePackEntries.Count; i++)
                {
                    if (index < SpritePack.SpritePackEntries[i].sprites.Count)
                    {
                        SpriteRenderer.sprite = SpritePack.SpritePackEntries[i].sprites[index];
                        SpriteRenderer.color = SpritePack.SpritePackEntries[i].colors.Count > 0
                            ? SpritePack.SpritePackEntries[i].colors.PickRandomValue()
                            : Color.white;
                        break;
                    }
                    index -= SpritePack.SpritePackEntries[i].sprites.Count;   
                }
            }
        }
    }
}
