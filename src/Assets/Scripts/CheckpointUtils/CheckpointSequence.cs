/*
 * Editor asset listing checkpoints in order; a checkpoint's index is its position in this list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CheckpointUtils
{
    [CreateAssetMenu(fileName = "CheckpointSequence", menuName = "Checkpoint sequence")]
    public class CheckpointSequence : ScriptableObject
    {
        public List<CheckpointData> Checkpoints;
    }
}
