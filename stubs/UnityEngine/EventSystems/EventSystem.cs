// Stand-in for UnityEngine.EventSystems (EventSystem, PointerEventData, RaycastResult): finds the UI
// graphics under a screen point. Plain model: every active, enabled Graphic with a RectTransform under a
// Canvas takes raycasts; the root Canvas covers the screen, centred on it, so a graphic's screen rectangle
// is its offset from the root Canvas plus the screen centre, sized by sizeDelta times its scale.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The first active, enabled EventSystem of the live world (null if the scene has none).</summary>
        public static EventSystem current
        {
            get
            {
                foreach (var eventSystem in World.FindAll<EventSystem>())
                {
                    if (eventSystem.enabled)
                        return eventSystem;
                }
                return null;
            }
        }

        /// <summary>Fills the list with the graphics under eventData.position, the latest made first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var graphic in World.FindAll<Graphic>())
            {
                if (graphic.enabled && Contains(graphic, eventData.position))
                    raycastResults.Insert(0, new RaycastResult { gameObject = graphic.gameObject });
            }
        }

        private static bool Contains(Graphic graphic, Vector2 screenPoint)
        {
            var rect = graphic.transform as RectTransform;
            if (rect == null)
                return false;
            Transform canvas = null;
            for (var t = graphic.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Canvas>() != null)
                    canvas = t;
            }
            if (canvas == null)
                return false;

            var scale = rect.LossyScale;
            var canvasScale = canvas.LossyScale;
            var centre = rect.position - canvas.position;
            var x = Screen.width / 2f + (canvasScale.x != 0f ? centre.x / canvasScale.x : 0f);
            var y = Screen.height / 2f + (canvasScale.y != 0f ? centre.y / canvasScale.y : 0f);
            var halfWidth = rect.sizeDelta.x / 2f * System.Math.Abs(canvasScale.x != 0f ? scale.x / canvasScale.x : 0f);
            var halfHeight = rect.sizeDelta.y / 2f * System.Math.Abs(canvasScale.y != 0f ? scale.y / canvasScale.y : 0f);
            return screenPoint.x >= x - halfWidth && screenPoint.x <= x + halfWidth
                && screenPoint.y >= y - halfHeight && screenPoint.y <= y + halfHeight;
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        /// <summary>The screen position in pixels.</summary>
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
