using System.Globalization;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tutorial
{
    /// <summary>
    /// Shows the current score and follows every change of it.
    /// </summary>
    class ScoreCounter : MonoBehaviour
    {
        public ScoreManager ScoreManager;
        public Text Text;

        public void Start()
        {
            Text.text = ScoreManager.Score.ToString(CultureInfo.InvariantCulture);
            ScoreManager.ScoreChanged += (sender, args) =>
                Text.text = args.NewValue.ToString(CultureInfo.InvariantCulture);
        }
    }
}
