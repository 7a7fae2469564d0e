/*
 * Editor asset of skin IDs by checkpoint index, used for checkpoints that have no locked skin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CheckpointUtils
{
    [CreateAssetMenu(fileName = "CheckpointSkinSequence", menuName = "Checkpoint skin sequence")]
    class CheckpointSkinSequence : ScriptableObject
    {
        public List<string> SkinIDSequence;
    }
}
