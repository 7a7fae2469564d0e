/*
 * A debug button that hides itself on Awake. LaunchTestWindow loads the scene named "Checkpoint".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.DebugUtils
{
    internal class TestBtn : MonoBehaviour
    {
        // Initialization
        // ---------------------------------------------------------------------
        #region Initialization

        public void Awake()
        {
            // Deactivating in Awake keeps the button hidden unless something turns it on again.
            gameObject.SetActive(false);
        }

        #endregion

        public void LaunchTestWindow()
        {
            SceneManager.LoadScene("Checkpoint");
        }
    }
}
