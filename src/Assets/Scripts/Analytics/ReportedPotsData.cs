/*
 * Holds the pot IDs already sent as difficulty events. Validate swaps a null list for an empty one
 * so callers can add to it without checks.
 */
using System.Collections.Generic;
using Assets.Scripts.Common;

namespace Assets.Scripts.Analytics
{
    using System;

    internal class ReportedPotsData : BasicData
    {
        public List<String> PotIDs = new List<string>(30);

        protected override void Validate()
        {
            if (PotIDs == null)
            {
                PotIDs = new List<string>(30);
            }
        }
    }
}
