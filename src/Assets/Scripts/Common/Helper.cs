using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// Platform, connectivity and back-button checks, plus small list and sprite helpers.
    /// </summary>
    public static class Helper
    {
        public static bool IsOnAndroid()
        {
            return Application.platform == RuntimePlatform.Android;
        }

        public static bool IsOniOS()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public static bool IsOnEditor()
        {
            return Application.isEditor;
        }

        public static bool IsOnWebPlayer()
        {
            return Application.isWebPlayer;
        }

        /// <summary>
        /// Anything that is neither Android nor iOS, so the editor and the web player count as
        /// desktop too.
        /// </summary>
        public static bool IsOnDesktopPlatform()
        {
            return !IsOnAndroid() && !IsOniOS();
        }

        public static bool IsInternetAvailable()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        /// <summary>
        /// True in the frame Escape (the Android back button) is released, and only for the object
        /// that currently holds the back button.
        /// </summary>
        public static bool IsBackButtonPressed(GameObject receiver)
        {
            return Input.GetKeyUp(KeyCode.Escape) && BackButtonReceiver.ActiveReceiver == receiver;
        }

        /// <summary>
        /// True when a screen position (pixels) lands on a UI element that takes raycasts, such as a
        /// button.
        /// </summary>
        public static bool IsPositionOverUI(Vector3 position)
        {
            var pointerEventData = new PointerEventData(EventSystem.current) { position = position };
            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerEventData, results);
            return results.Count > 0;
        }

        /// <summary>
        /// An empty list gives the default value (null for clips).
        /// </summary>
        public static T GetRandomValueFromList<T>(IList<T> list)
        {
            return list.PickRandomValue();
        }

        /// <summary>
        /// Scale that stretches the renderer's sprite to the given size in world units, each axis
        /// on its own; z stays 1.
        /// </summary>
        public static Vector3 GetScaleForSize(Vector3 size, SpriteRenderer spriteRenderer)
        {
            Vector3 spriteSize = spriteRenderer.sprite.bounds.size;
            return new Vector3(size.x / spriteSize.x, size.y / spriteSize.y, 1f);
        }
    }
}
