/*
 * Drives one rank star built from a background sprite, a foreground sprite, two animation hooks
 * and a particle hook. reset hides all of it, showBackground shows only the background, and
 * showForeground adds the foreground at full alpha. The up-animation start callbacks set the
 * foreground alpha to 0 and the complete callbacks set it back to 1, so the foreground stays
 * invisible while an up animation plays.
 */
using UnityEngine;

namespace CyviDor
{
	public class RankStarWrapper : UIParamWrapper
	{
		protected override void onDispose(bool destroy)
		{
			// Base disposal runs first, then each part is disposed and its field cleared.
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.background, false, destroy, true);
			this.background = null;
			UIWrapperHelper.instance.dispose(this.foreground, false, destroy, true);
			this.foreground = null;
			UIWrapperHelper.instance.dispose(this.animationHook, false, destroy, true);
			this.animationHook = null;
			UIWrapperHelper.instance.dispose(this.animationHookEx, false, destroy, true);
			this.animationHookEx = null;
			UIWrapperHelper.instance.dispose(this.particleHook, false, destroy, true);
			this.particleHook = null;
		}

		public void reset()
		{
			this.hide();
			this.background.hide();
			this.foreground.hide();
			this.animationHook.hide();
			this.animationHookEx.hide();
			this.particleHook.hide();
		}

		public void showBackground()
		{
			this.show();
			this.background.show();
			this.foreground.hide();
			this.animationHook.hide();
			this.animationHookEx.hide();
			this.particleHook.hide();
		}

		/// <summary>
		/// Leaves the background and hooks as they are, so calling showBackground first gives the
		/// foreground over its background.
		/// </summary>
		public void showForeground()
		{
			this.show();
			this.foreground.show();
			this.foreground.localAlpha = 1f;
		}

		public void onSmallUpStart()
		{
			this.foreground.localAlpha = 0f;
		}

		public void onBigUpStart()
		{
			this.foreground.localAlpha = 0f;
		}

		public void onSmallUpComplete()
		{
			this.foreground.localAlpha = 1f;
		}

		public void onBigUpComplete()
		{
			this.foreground.localAlpha = 1f;
		}

		public const string RANK_BOMB_ANI = "Bomb";

		public const string RANK_ENLARGE_ANI = "Enlarge";

		public const string RANK_FULLE_ANI = "Full";

		public UISpriteWrapper background;

		public UISpriteWrapper foreground;

		public UIAnimationHookWrapper animationHook;

		public UIAnimationHookWrapper animationHookEx;

		public UIParticleHookWrapper particleHook;
	}
}
