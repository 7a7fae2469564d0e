/*
 * Contract for objects that report whether removal is currently possible and can start a removal
 * process.
 */
#region

using System;
using Assets.Scripts.Common;
using Assets.Scripts.Data;

using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

#endregion

namespace Assets.Scripts.SkinUtils
{
  internal interface ISafeRemove
  {
    bool IsSafeToRemove { get; }
    void BeginSafeRemoval();
  }
}
