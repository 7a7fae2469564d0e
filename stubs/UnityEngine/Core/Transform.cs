// Stand-in for UnityEngine.Transform and UnityEngine.RectTransform: position, scale and rotation in a
// parent/child hierarchy. Plain model: a child's world position is its parent's position plus its local
// position scaled by the parent's scale; rotation is kept as given and not composed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Vector3 _localScale = Vector3.one;
        private Quaternion _rotation = Quaternion.identity;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            // A bad index throws the list's ArgumentOutOfRangeException here, while Unity throws a
            // UnityException saying the child is out of bounds.
            return _children[index];
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Quaternion rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(_parent, null))
                    return _localPosition;
                // The parent's rotation plays no part here, unlike Unity, where a child is turned
                // with a rotated parent; e.g. a parent at (1,0,0) with lossy scale (2,2,2) puts
                // local (1,1,0) at (3,2,0) whatever its rotation.
                return _parent.position + Vector3.Scale(_parent.LossyScale, _localPosition);
            }
            set
            {
                if (ReferenceEquals(_parent, null))
                    _localPosition = value;
                else
                    _localPosition = Divide(value - _parent.position, _parent.LossyScale, _localPosition);
            }
        }

        internal Vector3 LossyScale
        {
            get
            {
                if (ReferenceEquals(_parent, null))
                    return _localScale;
                return Vector3.Scale(_parent.LossyScale, _localScale);
            }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent))
                return;
            var go = gameObject;
            var wasActive = go.activeInHierarchy;
            var worldPosition = position;
            var worldScale = LossyScale;

            if (!ReferenceEquals(_parent, null))
                _parent._children.Remove(this);
            _parent = parent;
            if (!ReferenceEquals(parent, null))
                parent._children.Add(this);

            if (worldPositionStays)
            {
                position = worldPosition;
                if (!ReferenceEquals(parent, null))
                    _localScale = Divide(worldScale, parent.LossyScale, _localScale);
                else
                    _localScale = worldScale;
            }
            World.OnActiveChanged(go, wasActive);
        }

        /// <summary>a / b per axis; an axis whose divisor is 0 keeps the fallback value.</summary>
        private static Vector3 Divide(Vector3 a, Vector3 b, Vector3 fallback)
        {
            return new Vector3(b.x != 0f ? a.x / b.x : fallback.x, b.y != 0f ? a.y / b.y : fallback.y, b.z != 0f ? a.z / b.z : fallback.z);
        }

        internal virtual void CopyLocalFrom(Transform other)
        {
            _localPosition = other._localPosition;
            _localScale = other._localScale;
            _rotation = other._rotation;
        }
    }

    public sealed class RectTransform : Transform
    {
        private Vector2 _sizeDelta = new Vector2(100f, 100f);

        /// <summary>The position relative to the anchor; plain model: the anchors sit at the parent's centre.</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        /// <summary>The rectangle in local space around a centred pivot.</summary>
        public Rect rect
        {
            get { return new Rect(-_sizeDelta.x / 2f, -_sizeDelta.y / 2f, _sizeDelta.x, _sizeDelta.y); }
        }

        internal override void CopyLocalFrom(Transform other)
        {
            base.CopyLocalFrom(other);
            var rect = other as RectTransform;
            if (rect != null)
                _sizeDelta = rect._sizeDelta;
        }
    }
}
