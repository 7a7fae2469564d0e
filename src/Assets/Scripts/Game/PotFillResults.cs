using System.Collections.Generic;

namespace Assets.Scripts.Game
{
  /// <summary>
  /// Collects the fill results of one pot, keyed by PotID.
  /// </summary>
  public class PotFillResults
  {
    public string PotID;
    public List<PotFillResult> FillResults = new List<PotFillResult>(10);

    public PotFillResults(string potID)
    {
      PotID = potID;
    }
  }
}
