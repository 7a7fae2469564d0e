/*
 * Picks pot prefabs by weighted random choice and avoids repeating the previous pick. It then
 * instantiates, scales and places the new pot so the bottom of its bounds sits at y = 0. The
 * weight table starts with the initial pots at weight 1. Score changes add unlockable pots to it
 * one by one as the score passes each threshold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Newtonsoft.Json.Utilities;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class PotSpawner : MonoBehaviour
  {
    public ScoreManager ScoreManager;
    public List<Pot> InitialPots;
    public List<Pot> UnlockablePots;
    public int UnlockStart = 10;
    public int UnlockInterval = 6;
    public float MaxPotHeight = 8.4f;
    /// <summary>
    /// Static, so the no-repeat rule carries over between spawner instances.
    /// </summary>
    private static int _lastSpawnedPotIndex = -1;
    private int _unlockedPots;
    private Dictionary<Pot, int> _weights;

    public void Awake()
    {
      _weights = new Dictionary<Pot, int>();

      foreach (Pot pot in InitialPots)
      {
        _weights.Add(pot, 1);
      }

      ScoreManager.ScoreChanged += ScoreManagerOnScoreChanged;
    }

    public Pot SpawnNewPot(float xPos)
    {
      //Spawn pot
      //Make sure that the same pot isn't spawned twice

      Pot newPot = null;


      // Up to five tries per initial pot to draw a prefab whose position in the weight table
      // differs from the last one spawned; if every try fails, the fallback below may repeat it.
      for (int i = 0; i < InitialPots.Count * 5; i++)
      {
        Pot potPrefab = WeightedRandomizer.From(_weights).TakeOne();

        int index = _weights.IndexOf(pair => pair.Key == potPrefab);

        if (index != _lastSpawnedPotIndex)
        {
          _lastSpawnedPotIndex = index;
          newPot = Instantiate(potPrefab, new Vector3(xPos, 0, 0), Quaternion.identity);

          //This pot has been spawned, set weight to 1
          _weights[potPrefab] = 1;
          break;
        }
      }

      if (newPot == null)
      {
        newPot =
          Instantiate(WeightedRandomizer.From(_weights).TakeOne(), new Vector3(xPos, 0, 0), Quaternion.identity);
      }

      Bounds maxPotBounds = new Bounds();
      // Width is 0.5625 of the height; the default 8.4 gives a 4.725 by 8.4 box.
      maxPotBounds.size = new Vector3(0.5625f * MaxPotHeight, MaxPotHeight);
      maxPotBounds.center = new Vector3(0,
        (Camera.main.orthographicSize - Camera.main.transform.position.y) + maxPotBounds.size.y * 0.5f);
      maxPotBounds.center = new Vector3(0, maxPotBounds.size.y * 0.5f, 0);

      // Random scale factor, never below GlobalConstants.MinPotScale.
      float scaleMultiplier = Mathf.Max(GlobalConstants.MinPotScale, GetPotScaler(newPot.MinScaleMultiplier));

      // Fits the pot's bounds into the box, then shrinks the result by the random factor; e.g.
      // bounds of 2 by 4 give min(2.3625, 2.1) = 2.1, and a factor of 0.8 makes that 1.68.
      float scaler = scaleMultiplier *
                     Math.Min(maxPotBounds.size.x / newPot.Bounds.size.x, maxPotBounds.size.y / newPot.Bounds.size.y);

      newPot.Initialize(new Vector3(scaler, scaler, 1.0f), scaleMultiplier);

      ResizablePot resizablePot = newPot as ResizablePot;

      if (resizablePot != null)
      {
        resizablePot.SetHeight(Mathf.Max(GlobalConstants.MinPotHeight, GetPotHeight(maxPotBounds.size.y)));
      }

      // Lifts the pot by half its scaled height minus its scaled bounds offset, so the bottom of
      // the bounds sits at y = 0.
      newPot.transform.position = new Vector3(newPot.transform.position.x,
        (newPot.Bounds.size.y * newPot.transform.localScale.y) / 2 -
        newPot.Bounds.offset.y * newPot.transform.localScale.y, 0);

      return newPot;
    }

    protected virtual float GetPotHeight(float maxPotHeight)
    {
      return UnityEngine.Random.Range(GlobalConstants.MinPotHeight, maxPotHeight);
    }

    protected virtual float GetPotScaler(float minScale)
    {
      minScale = Mathf.Max(minScale, GlobalConstants.MinPotScale);

      // The lower limit never exceeds 1, so the result lies between the clamped minimum and 1.
      return UnityEngine.Random.Range(Math.Min(minScale, 1), 1);
    }

    private void ScoreManagerOnScoreChanged(object sender, ValueChangedEventArgs valueChangedEventArgs)
    {
      // Unlocks one pot per threshold crossed: with UnlockStart 10 and UnlockInterval 6, pots
      // unlock at 10, 16 and 22, and a jump from 9 to 17 unlocks two at once; it stops when no
      // unlockable pots remain.
      while (ScoreManager.Score >= UnlockStart && ScoreManager.Score - UnlockStart - _unlockedPots * UnlockInterval >= 0 && UnlockablePots.Count > 0)
      {
        // The new weight is a fifth of the new table size, rounded up and at least 1; adding a
        // fifth pot gives weight 1, and adding a sixth gives 2.
        int weight = Mathf.Max(1, Mathf.CeilToInt((_weights.Count + 1) * 0.2f));
        _weights.Add(UnlockablePots[0], weight);
        UnlockablePots.RemoveAt(0);
        _unlockedPots++;
      }
    }
  }
}
