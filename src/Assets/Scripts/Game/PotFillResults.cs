/*
 * Holds one pot's identifier together with a list of its fill results, which starts with room for
 * ten entries.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Game
{
  public class PotFillResults
  {
    public string PotID;
    public List<Data.PotFillResult> FillResults = new List<Data.PotFillResult>(10);

    public PotFillResults(string potID)
    {
      PotID = potID;
    }
  }
}
