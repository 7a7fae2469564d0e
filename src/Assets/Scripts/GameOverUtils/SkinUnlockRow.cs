/*
 * Previews the skin awarded at the next checkpoint on the game-over screen. Start hides the row on
 * a one-in-three roll. Otherwise it finds the next pack's skin by ID and shows its preview along
 * with the score needed to reach it.
 */
using System;
using System.Linq;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverUtils
{
 internal class SkinUnlockRow : MonoBehaviour
 {
  public Image SkinImage;
  public Text Text;
  public CheckpointManager CheckpointManager;

  public void Start()
  {
   if (UnityEngine.Random.Range(0, 3) == 0)
   {
    gameObject.SetActive(false);
   }
   else
   {
    int checkpointIndex = CheckpointManager.CurrentCheckpointIndex;
    // Example: at checkpoint index 2 with five packs, 3 < 5, so pack 3's skin is shown with the
    // score for checkpoint 3.
    if (checkpointIndex + 1 < CheckpointDirectory.Instance.CheckpointPacks.Packs.Count)
    {
     string nextSkinID = CheckpointDirectory.Instance.CheckpointPacks.Packs[checkpointIndex + 1].SkinID;
     Skin skin
      = SkinsDirectory.Instance.Skins.Entries.FirstOrDefault(
       entry => entry.ID.Equals(nextSkinID, StringComparison.InvariantCulture));

     if (skin != null)
     {
      Text.text = string.Format("Score {0} to win",
       GameHelper.ConvertCheckpointIndexToScore(checkpointIndex + 1));
      SkinImage.sprite = skin.Preview;
     }
     else
     {
      // A skin ID with no matching entry hides the row.
      gameObject.SetActive(false);
     }
    }
   }
  }
 }
}
