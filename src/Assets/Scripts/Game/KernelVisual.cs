/*
 * Updates a kernel's sprite whenever its popcorn type changes, and once at start.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class KernelVisual : MonoBehaviour
  {
    public Popcorn Popcorn;
    public Sprite GiantKernel;
    public SpriteRenderer SpriteRenderer;

    public void Start()
    {
      Popcorn.TypeChanged += (sender, args) => Refresh();
      Refresh();
    }

    private void Refresh()
    {
      switch (Popcorn.Type)
      {
        // Default changes nothing, so a kernel already tinted or enlarged keeps that look; unknown
        // types throw.
        case PopcornType.Default:
          break;

        case PopcornType.Burnt:
          SpriteRenderer.color = Color.gray;
          break;

        case PopcornType.Massive:
          SpriteRenderer.sprite = GiantKernel;
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
