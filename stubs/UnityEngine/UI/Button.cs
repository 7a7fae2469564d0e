// Stand-in for UnityEngine.UI.Selectable and Button: a UI control that can be made non-interactable,
// and a button whose onClick the host fires (EngineHost.Click).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }
    }

    public class Button : Selectable
    {
        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
