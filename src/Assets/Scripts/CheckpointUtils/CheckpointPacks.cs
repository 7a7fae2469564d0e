/*
 * A ScriptableObject asset, created from the "Checkpoint packs" asset menu, that lists checkpoint
 * packs, each pairing a skin ID string with a list of pots.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CheckpointUtils
{
    [System.Serializable]
    public class CheckpointPack
    {
        public string SkinID;
        public List<Game.Pot> Pots = null;
    }

    [CreateAssetMenu(fileName = "CheckpointPacks", menuName = "Checkpoint packs")]
    public class CheckpointPacks : ScriptableObject
    {
        public List<CheckpointPack> Packs;
    }
}
