using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.SkinUtils
{
    /// <summary>
    /// Asset listing every skin; SkinsDirectory.Skins points at it.
    /// </summary>
    [CreateAssetMenu(fileName = "Skins", menuName = "Skins")]
    internal class SkinCollection : ScriptableObject
    {
        public List<Skin> Entries;
    }
}
