/*
 * Shows a pot thumbnail in one of three states: hidden as a dim silhouette with a question mark,
 * visible with its sprite, or with tick images showing a success ratio. Initialize must set PotID
 * before SetVisible, which looks the sprite up by that ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.General
{
 internal class PotScreenshot : MonoBehaviour
 {
  public List<Sprite> PotSprites;

  public Image PotImage;
  public Image GreenTickImage;
  public Image RedTickImage;
  public Image QuestionImage;

  public string PotID { get; private set; }

  public void Initialize(string potID)
  {
   PotID = potID;
  }

  public void SetHidden()
  {
   PotImage.color = new Color(0, 0, 0, 0.47058823529411764f);
   QuestionImage.gameObject.SetActive(true);
   GreenTickImage.gameObject.SetActive(false);
   RedTickImage.gameObject.SetActive(false);
  }

  public void SetVisible()
  {
   // Takes the first sprite whose name equals PotID; if none matches, the sprite becomes null.
   PotImage.sprite = PotSprites.FirstOrDefault(
    sprite => string.Equals(sprite.name, PotID));
   PotImage.color = new Color(1, 1, 1);
   QuestionImage.gameObject.SetActive(false);
   GreenTickImage.gameObject.SetActive(false);
   RedTickImage.gameObject.SetActive(false);
  }

  public void SetSuccessRatio(float successRatio)
  {
   GreenTickImage.gameObject.SetActive(true);
   RedTickImage.gameObject.SetActive(true);
   // The ratio is clamped, so 1.3 gives a full fill and -0.2 gives none.
   GreenTickImage.fillAmount
    = Mathf.Clamp01(successRatio);
  }
 }
}
