// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a part of a GameObject; a Behaviour
// can be enabled and disabled (OnEnable/OnDisable for scripts).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        internal override string GetName()
        {
            return _gameObject.name;
        }

        internal override void SetName(string value)
        {
            _gameObject.name = value;
        }

        public bool CompareTag(string tag)
        {
            return _gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                var script = this as MonoBehaviour;
                if (!ReferenceEquals(script, null) && script._awoken && !_destroyed && gameObject.activeInHierarchy)
                {
                    if (value)
                        World.Enable(script);
                    else
                        World.Disable(script);
                }
            }
        }

        /// <summary>Sets the flag without messages (Instantiate copies it before the copy wakes).</summary>
        internal void SetEnabledSilently(bool value)
        {
            _enabled = value;
        }
    }
}
