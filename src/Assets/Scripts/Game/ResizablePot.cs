using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// A pot whose height can change while its bottom stays put. Body (the walls and their
    /// sprite) is stretched vertically, and Top (the rim with the covers, spawn point, spawn
    /// regions and detector generators) moves up or down by the change, so it stays on the rim.
    /// </summary>
    public class ResizablePot : Pot
    {
        public Transform Body;
        public Transform Top;

        /// <summary>
        /// Height in world units. It is called after Initialize, so the pot's uniform scale is
        /// already set; for example, a height of 6 at scale 2 makes the pot 3 local units tall.
        /// </summary>
        public void SetHeight(float height)
        {
            var oldHeight = Bounds.size.y;
            var newHeight = height / transform.localScale.y;
            var ratio = newHeight / oldHeight;
            var bottom = Bounds.offset.y - oldHeight / 2;

            Bounds.size = new Vector2(Bounds.size.x, newHeight);
            Bounds.offset = new Vector2(Bounds.offset.x, bottom + newHeight / 2);

            // Scaling the body about its pivot and moving the pivot by the same ratio keeps every
            // point of the body at the same place relative to the bottom, whatever the pivot.
            Body.localScale = new Vector3(Body.localScale.x, Body.localScale.y * ratio, Body.localScale.z);
            Body.localPosition = new Vector3(Body.localPosition.x, bottom + (Body.localPosition.y - bottom) * ratio, Body.localPosition.z);

            Top.localPosition = new Vector3(Top.localPosition.x, Top.localPosition.y + newHeight - oldHeight, Top.localPosition.z);
        }
    }
}
