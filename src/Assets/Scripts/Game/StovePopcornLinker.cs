using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Starts the popping of the poured kernels: lights the stove's fire, hands the kernels to
    /// PopcornPopper, and turns the fire off once every kernel that can pop has popped, or when the
    /// next popping process begins.
    /// </summary>
    internal class StovePopcornLinker : MonoBehaviour
    {
        public PopcornManager PopcornManager;
        public PopcornPopper PopcornPopper;

        private Stove _stove;

        public void BeginPoppingProcess(Stove stove)
        {
            StopCoroutine("TurnOffFireWhenPopped");
            if (_stove != null && _stove != stove)
            {
                _stove.GasFire.TurnOff();
            }

            _stove = stove;
            _stove.GasFire.TurnOn();
            PopcornPopper.Pop(PopcornManager.Popcorns);
            // Started by name so it can be stopped by name.
            StartCoroutine("TurnOffFireWhenPopped");
        }

        private IEnumerator TurnOffFireWhenPopped()
        {
            // The list is cleared when the next pot is set up, which also ends the wait.
            while (IsAnyKernelLeftToPop())
            {
                yield return null;
            }

            if (_stove != null)
            {
                _stove.GasFire.TurnOff();
            }
        }

        private bool IsAnyKernelLeftToPop()
        {
            foreach (var popcorn in PopcornManager.Popcorns)
            {
                if (popcorn.Type != PopcornType.Burnt && !popcorn.IsPopped)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
