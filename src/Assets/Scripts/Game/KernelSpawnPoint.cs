/*
 * Records the world position of a press and disables itself on release, so Update stops polling.
 */
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class KernelSpawnPoint : MonoBehaviour
  {
    public PolygonCollider2D SpawnRegion;

    private Vector2 _origin;

    public void Update()
    {
      if (Input.GetMouseButtonDown(0))
      {
        // The z coordinate is dropped when assigned to a Vector2.
        _origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
      }
      else if (Input.GetMouseButton(0))
      {
      }
      else if (Input.GetMouseButtonUp(0))
      {
        enabled = false;
      }
    }
  }
}
