/*
 * Serializable container for an ordered list of pots.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.CheckpointUtils
{
    [Serializable]
    public class CheckpointData
    {
        public List<Game.Pot> Pots;
    }
}
