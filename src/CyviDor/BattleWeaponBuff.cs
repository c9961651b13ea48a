/*
 * Switches one buff slot between an idle icon and an active icon, and while it is active shows the
 * remaining cooldown as a number and as a fill. activeBuff swaps the visuals and plays the effect
 * only on its first call after a reset, but refreshes the countdown on every call. deactiveBuff
 * and clearBuff both clear that flag, so the next activeBuff swaps and plays again. clearBuff also
 * hides the background and blanks both icon sprite names. Every child widget is null-checked, so a
 * missing one is skipped.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
    public class BattleWeaponBuff : UIWrapper
	{
		public UISpriteWrapper bgSprite;
		public UISpriteWrapper iconSprite;
		public UISpriteWrapper iconActSprite;
		public UILabelWrapper cdLabel;
		public UISpriteWrapper cdSprite;
		public UIEffectHookWrapper activeEffect;

		/// <summary>
		/// Set by the first activeBuff call and cleared by deactiveBuff and clearBuff, so repeated
		/// cooldown updates do not replay the effect.
		/// </summary>
		private bool m_isActivated;

		protected override void onDispose(bool destroy)
		{
			base.onDispose (destroy);
			
			UIWrapperHelper.instance.dispose (bgSprite, false, destroy, true);
			bgSprite = null;
			UIWrapperHelper.instance.dispose (iconSprite, false, destroy, true);
			iconSprite = null;
			UIWrapperHelper.instance.dispose (iconActSprite, false, destroy, true);
			iconActSprite = null;
			UIWrapperHelper.instance.dispose (cdLabel, false, destroy, true);
			cdLabel = null;
			UIWrapperHelper.instance.dispose (cdSprite, false, destroy, true);
			cdSprite = null;
			UIWrapperHelper.instance.dispose (activeEffect, false, destroy, true);
			activeEffect = null;
		}
		
		public void initView()
		{
			deactiveBuff ();
		}

		public void initBuff()
		{

		}

		public void activeBuff(float cdLeft, float cdTotal)
		{
			if (!m_isActivated) {
				m_isActivated = true;

				if(iconSprite != null)
				{
					iconSprite.hide();
				}

				if(iconActSprite != null)
				{
					iconActSprite.show();
				}

				if(activeEffect != null)
				{
					activeEffect.play(string.Empty, null, false, 0f);
				}
			}

			if(cdLabel != null)
			{
				// Above one second the text is the truncated whole number, so 3.7 shows "3". At or
				// below one it shows one decimal, so 0.42 shows "0.4".
				if(cdLeft > 1f)
				{
					cdLabel.setText(((int)cdLeft).ToString());
				}else
				{
					cdLabel.setText((cdLeft).ToString("f1"));
				}
			}

			if(cdSprite != null)
			{
				// The fill is the remaining fraction, so 3 of 10 seconds gives 0.3.
				cdSprite.fillAmount = cdLeft / cdTotal;
			}
		}

		public void deactiveBuff()
		{
			m_isActivated = false;

			if(cdLabel != null)
			{
				cdLabel.clearText();
			}
			
			if(cdSprite != null)
			{
				cdSprite.fillAmount = 0f;
			}
			
			if(iconSprite != null)
			{
				iconSprite.show();
			}
			
			if(iconActSprite != null)
			{
				iconActSprite.hide();
			}
			
			if(activeEffect != null)
			{
				activeEffect.stop(false);
				activeEffect.hide();
			}
		}

		public void clearBuff()
		{
			m_isActivated = false;

			if(bgSprite != null)
			{
				bgSprite.hide();
			}

			if(cdLabel != null)
			{
				cdLabel.clearText();
			}

			if(cdSprite != null)
			{
				cdSprite.fillAmount = 0f;
			}

			if(iconSprite != null)
			{
				iconSprite.spriteName = string.Empty;
				iconSprite.show();
			}
			
			if(iconActSprite != null)
			{
				iconActSprite.spriteName = string.Empty;
				iconActSprite.hide();
			}

			if(activeEffect != null)
			{
				activeEffect.stop(false);
				activeEffect.hide();
			}
		}
    }
}
