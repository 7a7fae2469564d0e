/*
 * On start, takes the ambience player from the linked instantiator's skin assets and parents it
 * under this object's transform.
 */
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.AmbiencePlayerUtils
{
    class AmbiencePlayerInstantiator : MonoBehaviour
    {
        public AmbiencePlayerBase AmbiencePlayer { get; private set; }
        public SkinAssetsInstantiator SkinAssetsInstantiator;

        public void Start()
        {
            // SkinAssetsInstantiator must be assigned and its SkinAssets available by the time
            // this Start runs.
            AmbiencePlayer = SkinAssetsInstantiator.SkinAssets.GetAmbiencePlayer();
            AmbiencePlayer.transform.SetParent(transform);
        }
    }
}
