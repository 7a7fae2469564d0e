/*
 * Holds pots and popcorn handed over for disposal and, on each Clean call, destroys those that
 * have left the camera's view area. Each cover of a pot is destroyed on its own once it is
 * off-screen. The pot itself goes only when none of its covers remains on screen and its collider
 * bounds no longer touch the view.
 */
using System.Collections.Generic;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Game
{
    class GameCleaner : MonoBehaviour
    {
        private readonly List<Pot> _pots = new List<Pot>(20);
        private List<Popcorn> _popcorn = new List<Popcorn>(200);

        public void AddPotToBin(Pot pot)
        {
            _pots.Add(pot);
        }

        public void AddPopcornToBin(List<Popcorn> popcorn)
        {
            _popcorn.AddRange(popcorn);
        }

        public void Clean()
        {
            var cameraBounds = GlobalConstants.ScreenAreaInUnits;
            // The view size comes from a constant. It is re-centred on the camera's current x and
            // y with z at 0, so it follows a moving camera.
            cameraBounds.center = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);

            var removeList = new List<Pot>(_pots.Count);
            foreach (var pot in _pots)
            {
                var allCoversOffScreen = true;
                foreach (var cover in pot.PotCovers)
                {
                    // Covers already destroyed compare equal to null in Unity and are skipped, so
                    // they count as off-screen.
                    if (cover != null)
                    {
                        if (!cameraBounds.Contains(cover.transform.position))
                        {
                            Destroy(cover.gameObject);
                        }
                        else
                        {
                            allCoversOffScreen = false;
                        }
                    }
                }
                if (allCoversOffScreen && !cameraBounds.Intersects(pot.Bounds.bounds))
                {
                    removeList.Add(pot);
                }
            }

            // Removal happens after the loop, because removing items from a List while it is being
            // enumerated throws.
            foreach (var removePot in removeList)
            {
                _pots.Remove(removePot);
                Destroy(removePot.gameObject);
            }

            // Each popcorn is tested as a cube of PopcornSize around its position, so it stays
            // while any part of it overlaps the view.
            var popcornBound = new Bounds(Vector3.zero, 
                new Vector3(GlobalConstants.PopcornSize, GlobalConstants.PopcornSize, GlobalConstants.PopcornSize));
            var removePopcorn = new List<Popcorn>(_popcorn.Count);
            foreach (var popcorn in _popcorn)
            {
                popcornBound.center = popcorn.transform.position;
                if (!cameraBounds.Intersects(popcornBound))
                {
                    removePopcorn.Add(popcorn);
                }
            }

            foreach (var removePop in removePopcorn)
            {
                _popcorn.Remove(removePop);
                Destroy(removePop.gameObject);
            }
            removePopcorn.Clear();
        }
    }
}
