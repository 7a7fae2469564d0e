using System;
using System.Collections.Generic;
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Lays the active skin's background tiles side by side along x. Tile k is centred on
    /// k * tile width, so tiles line up between calls. SetVisibilityRange keeps exactly the tiles
    /// that overlap the range, adding the missing ones and destroying the rest.
    /// </summary>
    internal class BackgroundManager : MonoBehaviour
    {
        public SkinAssetsManager SkinAssetsManager;

        private readonly Dictionary<int, BoxCollider2D> _tiles = new Dictionary<int, BoxCollider2D>();
        private float _tileWidth;

        public void SetVisibilityRange(float from, float to)
        {
            if (_tiles.Count == 0)
            {
                // The first tile gives the width of all of them.
                var firstTile = AddTile(0);
                _tileWidth = firstTile.bounds.size.x;
            }

            // Tile k covers k * width ± width / 2. With a width of 10, the range -5 to 15 needs
            // tiles 0 and 1.
            var firstIndex = (int)Math.Floor((from + _tileWidth / 2) / _tileWidth);
            var lastIndex = (int)Math.Ceiling((to - _tileWidth / 2) / _tileWidth);

            var tilesToRemove = new List<int>(_tiles.Count);
            foreach (var tile in _tiles)
            {
                if (tile.Key < firstIndex || tile.Key > lastIndex)
                {
                    tilesToRemove.Add(tile.Key);
                }
            }
            foreach (var index in tilesToRemove)
            {
                Destroy(_tiles[index].gameObject);
                _tiles.Remove(index);
            }

            for (int i = firstIndex; i <= lastIndex; i++)
            {
                if (!_tiles.ContainsKey(i))
                {
                    AddTile(i);
                }
            }
        }

        private BoxCollider2D AddTile(int index)
        {
            var tile = SkinAssetsManager.ActiveInstantiator.SkinAssets.GetBackgroundInstance();
            tile.transform.SetParent(transform);
            // Height and depth come from the prefab.
            tile.transform.position = new Vector3(index * _tileWidth, tile.transform.position.y, tile.transform.position.z);
            _tiles.Add(index, tile);
            return tile;
        }
    }
}
