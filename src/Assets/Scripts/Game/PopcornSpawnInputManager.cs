/*
 * Turns one mouse press or one tracked finger into start and end events for spawning, and converts
 * that press into world positions. Update claims a press that does not begin over UI. On touch
 * devices it also stores which finger owns the press. It raises OnSpawnRequestEnded when the mouse
 * button is released or that finger is gone. Both position methods look up the same stored finger.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Game
{
 internal class PopcornSpawnInputManager : MonoBehaviour
 {
  public ActivePotManager ActivePotManager;
  public event EventHandler OnSpawnRequestStarted;
  public event EventHandler OnSpawnRequestEnded;

  private bool _inputActive;
  /// <summary>
  /// Finger that claimed the current press; it is matched against Touch.fingerId every frame until
  /// that finger leaves the screen.
  /// </summary>
  private int _activeFingerID;

  public void OnDisable()
  {
   // Clears the press without raising OnSpawnRequestEnded, so a re-enabled component waits for a
   // fresh press.
   _inputActive = false;
  }

  public void Update()
  {
   if (Helper.IsOnDesktopPlatform())
   {
    if (!_inputActive && Input.GetMouseButtonDown(0)
     && !Helper.IsPositionOverUI(Input.mousePosition))
    {
     _inputActive = true;
     if (OnSpawnRequestStarted != null)
     {
      OnSpawnRequestStarted(this, EventArgs.Empty);
     }
    }
    else
     if (_inputActive && Input.GetMouseButtonUp(0))
    {
     _inputActive = false;
     if (OnSpawnRequestEnded != null)
      OnSpawnRequestEnded(this, EventArgs.Empty);
    }
   }
   else
   {
    if (!_inputActive)
    {
     // Only the first touch that begins outside UI is claimed; the break keeps later touches in
     // the same frame from replacing it.
     for (int i = 0; i < Input.touchCount; i++)
     {
      var touch = Input.GetTouch(i);
      if (touch.phase == TouchPhase.Began
       && !Helper.IsPositionOverUI(touch.position))
      {
       _inputActive = true;
       _activeFingerID = touch.fingerId;
       if (OnSpawnRequestStarted != null)
       {
        OnSpawnRequestStarted(this, EventArgs.Empty);
       }
       break;
      }
     }

     if (!_inputActive)
     {
      return;
     }
    }

    // Also runs on the frame a finger is claimed; the touch that just began is still listed, so
    // the press is not ended at once.
    if (_inputActive)
    {
     Touch activeTouch = new Touch();
     for (int i = 0; i < Input.touchCount; i++)
     {
      activeTouch = Input.GetTouch(i);
      if (activeTouch.fingerId == _activeFingerID)
      {
       break;
      }
     }
     // If the finger is not found, the loop leaves the last touch, whose fingerId differs. With no
     // touches the default Touch remains, and its fingerId can equal a stored 0, so touchCount is
     // checked on its own.
     if (Input.touchCount == 0 || activeTouch.fingerId != _activeFingerID)
     {
      _inputActive = false;
      if (OnSpawnRequestEnded != null)
       OnSpawnRequestEnded(this, EventArgs.Empty);
     }
    }
   }
  }

  public Vector2 GetPressPosition()
  {
   if (Helper.IsOnDesktopPlatform())
   {
    return Camera.main.ScreenToWorldPoint(Input.mousePosition);
   }
   Touch activeTouch = new Touch();
   for (int i = 0; i < Input.touchCount; i++)
   {
    activeTouch = Input.GetTouch(i);
    if (activeTouch.fingerId == _activeFingerID)
    {
     break;
    }
   }
   return Camera.main.ScreenToWorldPoint(activeTouch.position);
  }

  /// <summary>
  /// On touch, maps the finger's world x across the screen area onto the pot's TouchSpawnRegion and
  /// fixes y at the spawn point. Example: with a screen area 10 units wide and the camera at x 0,
  /// world x -5 gives t = 0 (region min) and x 0 gives 0.5 (region middle). Mathf.Lerp clamps t, so
  /// off-screen values stick to the region's edges. Desktop returns the mouse world position
  /// unmapped.
  /// </summary>
  public Vector2 GetSpawnPressPosition()
  {
   if (Helper.IsOnDesktopPlatform())
   {
    return Camera.main.ScreenToWorldPoint(Input.mousePosition);
   }

   Touch activeTouch = new Touch();
   for (int i = 0; i < Input.touchCount; i++)
   {
    activeTouch = Input.GetTouch(i);
    if (activeTouch.fingerId == _activeFingerID)
    {
     break;
    }
   }
   float x = Camera.main.ScreenToWorldPoint(activeTouch.position).x;
   return new Vector2(
    Mathf.Lerp(
     ActivePotManager.Pot.TouchSpawnRegion.bounds.min.x,
     ActivePotManager.Pot.TouchSpawnRegion.bounds.max.x,
     (x - Camera.main.transform.position.x
      + GlobalConstants.ScreenAreaInUnits.size.x / 2)
     / GlobalConstants.ScreenAreaInUnits.size.x),
    ActivePotManager.Pot.SpawnPoint.position.y);
  }
 }
}
