using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Places a stove under each new pot. Only the previous stove is kept, so it stays in view
    /// while the camera pans to the new one; older stoves, and a previous stove at the very place
    /// of the new one, are destroyed.
    /// </summary>
    internal class StoveManager : MonoBehaviour
    {
        public Stove StovePrefab;

        private readonly List<Stove> _stoves = new List<Stove>(2);

        public Stove AddNewStove(float xPosition)
        {
            for (int i = _stoves.Count - 1; i >= 0; i--)
            {
                if (i < _stoves.Count - 1 || _stoves[i].transform.position.x == xPosition)
                {
                    Destroy(_stoves[i].gameObject);
                    _stoves.RemoveAt(i);
                }
            }

            // Height and depth come from the prefab; only x follows the pot.
            var stove = Instantiate(StovePrefab,
                new Vector3(xPosition, StovePrefab.transform.position.y, StovePrefab.transform.position.z),
                Quaternion.identity);
            stove.transform.SetParent(transform);
            _stoves.Add(stove);
            return stove;
        }
    }
}
