/*
 * Reports IsCompleted as true from the start and never sets it false. Each frame it calls DOPlay
 * on the assigned animation.
 */
using DG.Tweening;

namespace Assets.Scripts.GameMessageUtils
{
	class ShakeMessage : GameMessageBase
	{
		private bool _isCompleted = true;

		public override bool IsCompleted
		{
			get { return _isCompleted; }
			protected set { _isCompleted = value; }
		}

		public DOTweenAnimation StartAnimation;

		public void Update()
		{
			StartAnimation.DOPlay();
		}
	}
}
