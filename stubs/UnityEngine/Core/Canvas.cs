// Stand-in for UnityEngine.Canvas and UnityEngine.CanvasGroup: the root of a UI and a group whose
// alpha the scripts fade.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }
    }
}
