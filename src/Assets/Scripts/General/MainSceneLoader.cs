using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.General
{
    /// <summary>
    /// Starts the game from the Init scene: once the objects kept across scenes there are awake,
    /// loads the main menu.
    /// </summary>
    internal class MainSceneLoader : MonoBehaviour
    {
        public void Start()
        {
            // Start runs after every Awake of the scene, so the banner manager that picks the Main
            // index is set up by then.
            SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Game.Scene.Main));
        }
    }
}
