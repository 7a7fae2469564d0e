using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// One kernel in the pot. It starts as a kernel and, when popped, swaps to its popped visual
    /// and grows its collider, so the popped corn fills the pot and pushes on the cover. Burnt
    /// kernels never pop (PopcornPopper skips them); massive ones are larger from the start.
    /// </summary>
    public class Popcorn : MonoBehaviour
    {
        /// <summary>
        /// Child shown while the kernel is unpopped (holds the KernelVisual).
        /// </summary>
        public GameObject KernelVisualObject;
        /// <summary>
        /// Child shown once popped (holds the PoppedPopcornVisual); hidden until then.
        /// </summary>
        public GameObject PoppedVisualObject;
        /// <summary>
        /// Popping multiplies the collider's size by this; 2 makes a popped corn twice as wide and
        /// tall as its kernel.
        /// </summary>
        public float PoppedColliderScale = 2f;
        /// <summary>
        /// Upward impulse given on popping, so the corn jumps a little as it opens.
        /// </summary>
        public float PopImpulse = 0.3f;
        /// <summary>
        /// Enlarge multiplies the scale of the whole popcorn by this.
        /// </summary>
        public float MassiveScale = 1.8f;

        private BoxCollider2D _collider;
        private PopcornType _type = PopcornType.Default;

        public event EventHandler Popped;
        public event EventHandler TypeChanged;

        public Rigidbody2D Rigidbody { get; private set; }
        public bool IsPopped { get; private set; }

        public PopcornType Type
        {
            get
            {
                return _type;
            }
            private set
            {
                if (_type != value)
                {
                    _type = value;

                    if (TypeChanged != null)
                    {
                        TypeChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public void Awake()
        {
            Rigidbody = GetComponent<Rigidbody2D>();
            _collider = GetComponent<BoxCollider2D>();
            // A new popcorn is a kernel; the popped look waits for Pop.
            PoppedVisualObject.SetActive(false);
        }

        public void Pop()
        {
            // A popcorn pops once.
            if (IsPopped)
            {
                return;
            }
            IsPopped = true;

            KernelVisualObject.SetActive(false);
            // The popped visual picks its sprite in its Start, which runs now that it is active.
            PoppedVisualObject.SetActive(true);
            _collider.size = new Vector2(_collider.size.x * PoppedColliderScale, _collider.size.y * PoppedColliderScale);
            Rigidbody.AddForce(new Vector2(0, PopImpulse), ForceMode2D.Impulse);

            if (Popped != null)
            {
                Popped(this, EventArgs.Empty);
            }
        }

        public void Burn()
        {
            Type = PopcornType.Burnt;
        }

        public void Enlarge()
        {
            transform.localScale = new Vector3(transform.localScale.x * MassiveScale, transform.localScale.y * MassiveScale, transform.localScale.z);
            Type = PopcornType.Massive;
        }
    }
}
