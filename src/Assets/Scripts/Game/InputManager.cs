/*
 * Turns mouse or touch input into start and end events for spawn requests, and gives the press
 * position in world space. On desktop, a left click that is not over the UI starts a request and
 * the button release ends it. On touch devices, the first touch to begin off the UI is tracked by
 * its finger ID, and the request ends once that finger is no longer listed. GetSpawnPressPosition
 * maps the press's horizontal screen position across the active pot's touch spawn region.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Game
{
    class InputManager : MonoBehaviour
    {
        public GameManagerBase GameManager;

        public event EventHandler OnSpawnRequestStarted;
        public event EventHandler OnSpawnRequestEnded;

        /// <summary>
        /// True between the start and end events; _activeFingerID is only meaningful while this is
        /// true on touch devices.
        /// </summary>
        private bool _inputActive;
        private int _activeFingerID;

        public void Update()
        {
            if (GameHelper.IsOnDesktopPlatform())
            {
                // Presses over the UI are ignored, so tapping buttons does not start a request.
                if (!_inputActive && Input.GetMouseButtonDown(0) && !Helper.IsPointerOverUI())
                {
                    _inputActive = true;

                    if (OnSpawnRequestStarted != null)
                        OnSpawnRequestStarted(this, EventArgs.Empty);
                }
                else if (_inputActive && Input.GetMouseButtonUp(0))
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
                    // Poll for new touches
                    for (var i = 0; i < Input.touchCount; i++)
                    {
                        var touch = Input.GetTouch(i);
                        if (touch.phase == TouchPhase.Began)
                        {
                            if (!Helper.IsTouchOverUI(touch))
                            {
                                _inputActive = true;
                                _activeFingerID = touch.fingerId;
                                if (OnSpawnRequestStarted != null)
                                    OnSpawnRequestStarted(this, EventArgs.Empty);

                                // Only the first qualifying touch is tracked; other fingers are
                                // ignored until this one ends.
                                break;
                            }
                        }
                    }

                    if (!_inputActive)
                        return;
                }

                // Poll for touch end
                if (_inputActive)
                {
                    var touchEnded = new Touch();
                    // After the loop, touchEnded holds the tracked touch, or the last listed touch
                    // if the tracked one is gone, hence the finger ID check below.
                    for (var i = 0; i < Input.touchCount; i++)
                    {
                        touchEnded = Input.GetTouch(i);
                        if (touchEnded.fingerId == _activeFingerID)
                        {
                            break;
                        }
                    }

                    // The end is detected when the tracked finger disappears from the list, not
                    // from its Ended phase.
                    if (Input.touchCount == 0 || touchEnded.fingerId != _activeFingerID)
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
            if (GameHelper.IsOnDesktopPlatform())
            {
                // ScreenToWorldPoint returns a Vector3, and the implicit conversion to Vector2
                // drops z.
                return Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            else
            {
                var touch = new Touch();
                for (var i = 0; i < Input.touchCount; i++)
                {
                    touch = Input.GetTouch(i);
                    if (touch.fingerId == _activeFingerID)
                    {
                        break;
                    }
                }

                // If the tracked finger isn't found, the last listed touch is used, or a default
                // Touch when there are no touches.
                return Camera.main.ScreenToWorldPoint(touch.position);
            }
        }

        public Vector2 GetSpawnPressPosition()
        {
            if (GameHelper.IsOnDesktopPlatform())
            {
                // On desktop, the raw mouse position is returned without mapping it to the spawn
                // region.
                return Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            else
            {
                var touch = new Touch();
                for (var i = 0; i < Input.touchCount; i++)
                {
                    touch = Input.GetTouch(i);
                    if (touch.fingerId == _activeFingerID)
                    {
                        break;
                    }
                }

                var pressPos = Camera.main.ScreenToWorldPoint(touch.position).x;

                // The screen fraction of the press picks a point across the region. For example,
                // width 10, camera at 20 and press at 17.5 give (17.5-20+5)/10 = 0.25. Lerp clamps
                // the result, so presses past the region's ends stick to its edges.
                return new Vector2(
                    Mathf.Lerp(GameManager.ActivePot.TouchSpawnRegion.bounds.min.x,
                        GameManager.ActivePot.TouchSpawnRegion.bounds.max.x,
                        (pressPos - Camera.main.transform.position.x +
                         GlobalConstants.ScreenAreaInUnits.size.x / 2) /
                        GlobalConstants.ScreenAreaInUnits.size.x),
                    GameManager.ActivePot.SpawnPoint.position.y);
            }
        }
    }
}
