/*
 * Pairs a skin ID with a checkpoint index, both set once by the constructor and read-only
 * afterwards.
 */
namespace Assets.Scripts.Game
{
  public class LockedCheckpointSkin
  {
    public LockedCheckpointSkin(string skinID, int checkpointIndex)
    {
      SkinID = skinID;
      CheckpointIndex = checkpointIndex;
    }

    public string SkinID { get; private set; }
    public int CheckpointIndex { get; private set; }
  }
}
