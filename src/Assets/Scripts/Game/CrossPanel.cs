using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// One mark of the cross panel: an image tinted OnColor while on and OffColor while off.
    /// </summary>
    [Serializable]
    public class Cross
    {
        public Image Image;
        public Color OnColor = new Color(0.9f, 0.2f, 0.2f, 1f);
        public Color OffColor = new Color(1f, 1f, 1f, 0.3f);

        private bool _isOn;

        public bool IsOn
        {
            get
            {
                return _isOn;
            }
            set
            {
                _isOn = value;
                Image.color = _isOn ? OnColor : OffColor;
            }
        }
    }

    /// <summary>
    /// Marks the objects spilled from the current pot: the first n crosses are on while n objects
    /// have spilled, for example one cross for the one spill that is still tolerated.
    /// </summary>
    internal class CrossPanel : MonoBehaviour
    {
        public FillEvaluationManager FillEvaluationManager;
        public CanvasGroup CanvasGroup;
        public List<Cross> Crosses;

        public event EventHandler ActiveCrossesChanged;

        public void Awake()
        {
            SetActiveCrosses(0);
            FillEvaluationManager.SpilledObjectsCountChanged += (sender, args) => SetActiveCrosses(args.NewValue);
        }

        private void SetActiveCrosses(int count)
        {
            var changed = false;
            for (int i = 0; i < Crosses.Count; i++)
            {
                var isOn = i < count;
                if (Crosses[i].IsOn != isOn)
                {
                    changed = true;
                }
                Crosses[i].IsOn = isOn;
            }

            if (changed && ActiveCrossesChanged != null)
            {
                ActiveCrossesChanged(this, EventArgs.Empty);
            }
        }
    }
}
