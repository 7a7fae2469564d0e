/*
 * Each frame, sets this object's Image colour from the current HSB value of the RainbowColor
 * component. RequireComponent guarantees the RainbowColor; the Image has to be present as well.
 */
using Assets.Scripts.DubstepUtils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverUtils
{
	[RequireComponent(typeof(RainbowColor))]
	class DubstepPopcornIcon : MonoBehaviour
	{
		private RainbowColor _rainbowColor;

		private Image _image;

		public void Awake()
		{
			_rainbowColor = GetComponent<RainbowColor>();
			_image = GetComponent<Image>();
		}

		public void Update()
		{
			_image.color = _rainbowColor.HSB.ToColor();
		}
	}
}
