using Assets.Scripts.Game;
using UnityEngine.UI;

namespace Assets.Scripts.Tutorial
{
    /// <summary>
    /// The tip that asks for kernels. After a failed fill it says what went wrong, so the next
    /// attempt can correct it.
    /// </summary>
    class AddKernelsTutorial : TutorialTip
    {
        public Text Text;
        public string FirstAttemptText = "Touch and hold the stove to add kernels";
        public string UnderfillText = "Not enough popcorn. Add more kernels";
        public string OverfillText = "Too much popcorn. Add fewer kernels";

        /// <summary>
        /// A null result, as after the examples close, gives the first-attempt text.
        /// </summary>
        public void SetState(FillEvaluationResultEventArgs lastFill)
        {
            if (lastFill == null)
            {
                Text.text = FirstAttemptText;
            }
            else if (lastFill.FillFailReason == FillFailReason.Underfill)
            {
                Text.text = UnderfillText;
            }
            else
            {
                Text.text = OverfillText;
            }
        }
    }
}
