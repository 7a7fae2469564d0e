/*
 * Declares three background audio categories (Ambience, Music, GameOver); no explicit values, so
 * they count 0, 1, 2.
 */
#region

using System;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using UnityEngine;
using Random = UnityEngine.Random;

#endregion

namespace Assets.Scripts.AmbiencePlayerUtils
{
  public enum BackgroundAudioType
  {
    Ambience,
    Music,
    GameOver
  }

}
