/*
 * Declares a private Image field and no behavior.
 */
using Assets.Scripts.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Click = Assets.Scripts.Common.Click;

namespace Assets.Scripts.Game
{
  internal class KernelSpawnHighlighter : MonoBehaviour
  {
    private Image _image;
  }
}
