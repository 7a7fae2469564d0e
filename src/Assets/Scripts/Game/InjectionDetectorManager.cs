/*
 * Keeps one instance and a flag that DetectionCallback sets; later copies destroy their object,
 * and the flag is never cleared within this class.
 */
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class InjectionDetectorManager : MonoBehaviour
  {
    public static InjectionDetectorManager Instance { get; private set; }

    public bool CheatingDetected { get; private set; }

    public void Awake()
    {
      if (Instance == null)
      {
        Instance = this;
      }
      else
      {
        Destroy(gameObject);
      }
    }

    public void DetectionCallback()
    {
      CheatingDetected = true;
    }
  }
}
