/*
 * Shows a pointing hand at the active pot shortly after start and removes it for good once popcorn
 * begins spawning.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class GamePointingHand : MonoBehaviour
  {
    public PointingHand PointingHand;
    public PopcornManager PopcornManager;
    public ActivePotManager ActivePotManager;

    public void Start()
    {
      PopcornManager.StartedSpawning += PopcornManagerOnStartedSpawning;
      // Invoke finds the method by its name string, so renaming MakeHandVisible needs this string
      // changed too.
      Invoke("MakeHandVisible", 0.06f); // delaying the appearance so pot initialisation (including position) is done correctly
    }

    private void PopcornManagerOnStartedSpawning(object sender, EventArgs eventArgs)
    {
      PopcornManager.StartedSpawning -= PopcornManagerOnStartedSpawning;
      Destroy(gameObject);
    }

    private void MakeHandVisible()
    {
      PointingHand.SetPot(ActivePotManager.Pot);
    }
  }
}
