/*
 * Callbacks for slot-based saved state: load result, conflict resolved by returning the bytes to
 * keep, and save result.
 */
namespace GooglePlayGames.BasicApi {
  public interface OnStateLoadedListener {
    void OnStateLoaded(bool success, int slot, byte[] data);
    byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);
    void OnStateSaved(bool success, int slot);
  }
}
