using System;
using Assets.Scripts.Common;
using UnityEngine.UI;

namespace Assets.Scripts.Tutorial
{
    /// <summary>
    /// A tutorial tip the player dismisses with its button: it hides itself and reports Closed;
    /// the tutorial manager decides what comes next.
    /// </summary>
    class TutorialDialog : TutorialTip
    {
        public Button CloseButton;

        public event EventHandler Closed;

        public override void Awake()
        {
            base.Awake();
            CloseButton.onClick.AddListener(() =>
            {
                Click.Instance.Play();
                gameObject.SetActive(false);
                if (Closed != null)
                {
                    Closed(this, EventArgs.Empty);
                }
            });
        }
    }
}
