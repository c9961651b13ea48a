/*
 * A battle control button that shows a tool sprite, a cooldown overlay made of a filling mask and
 * a rotating line, a cooldown text label and an effect for when cooldown clears. It hands press,
 * release and click events to callbacks set by its owner. The skill-enabled flag tints the icon
 * gray or white, unless a subclass overrides ignoreDisableIcon to leave the colour alone. Every
 * visual method skips any part that is not bound.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	public class BattleToolIcon : UIImageButtonWrapper
	{
		public BattleTools.BattleToolType m_type;
		
		public UISpriteWrapper m_icon;
		
		public UISpriteWrapper m_mask;
		
		public UISpriteWrapper m_line;
		
		public UIEffectHookWrapper m_cdClearEffect;
		
		/// <summary>
		/// Only stored by setLastCDState and read back by getLastCDState; nothing in this class
		/// acts on it.
		/// </summary>
		private bool m_lastCdState;
		
		/// <summary>
		/// Starts true, so a first setSkillEnable(true) changes nothing and the icon keeps whatever
		/// colour it already has.
		/// </summary>
		private bool m_isSkillenable = true;

		////按压
		private UIStatic.UIDelegate<BattleToolIcon> m_pressedCallback = null;

		////松开
		private UIStatic.UIDelegate<BattleToolIcon> m_releasedCallback = null;

		////点击
		private UIStatic.UIDelegate<BattleToolIcon> m_clickCallback = null;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_icon, false, destroy, true);
			m_icon = null;
			UIWrapperHelper.instance.dispose(m_mask, false, destroy, true);
			m_mask = null;
			UIWrapperHelper.instance.dispose(m_line, false, destroy, true);
			m_line = null;
			UIWrapperHelper.instance.dispose(m_cdClearEffect, false, destroy, true);
			m_cdClearEffect = null;

			// Cleared so a disposed icon keeps no references to its owner's handlers.
			m_pressedCallback = null;
			m_releasedCallback = null;
			m_clickCallback = null;
		}

		public virtual void initView()
		{
			initMask();
			clearCDLabel();
		}

		public void setSkillEnable(bool value)
		{
			// An unchanged value returns early, so a tint changed directly through enableIcon or
			// disableIcon is not reapplied here; resetSkillEnable does that.
			if(m_isSkillenable == value)
			{
				return;
			}
			m_isSkillenable = value;
			if(m_isSkillenable)
			{
				enableIcon();
			}
			else
			{
				disableIcon();
			}
		}
		
		/// <summary>
		/// Reapplies the tint for the stored flag whatever the icon's current colour is.
		/// </summary>
		public void resetSkillEnable()
		{
			if(m_isSkillenable)
			{
				enableIcon();
			}
			else
			{
				disableIcon();
			}
		}

		public void setLastCDState(bool value)
		{
			m_lastCdState = value;
		}

		public bool getLastCDState()
		{
			return m_lastCdState;
		}

		public void playCDClearEffect()
		{
			if(m_cdClearEffect != null)
			{
				m_cdClearEffect.play(string.Empty, null, false, 0f);
			}
		}

		public void setIcon(UIAtlas atlas, string spt)
		{
			if(m_icon != null)
			{
				if(atlas != m_icon.atlas)
				{
					m_icon.atlas = atlas;
				}
				
				if(m_icon.spriteName != spt)
				{
					m_icon.spriteName = spt;
				}
			}
		}
		
		/// <summary>
		/// A subclass returns true to make enableIcon and disableIcon, and with them
		/// setSkillEnable, leave the icon colour untouched.
		/// </summary>
		protected virtual bool ignoreDisableIcon
		{
			get{ return false; }
		}

		public void disableIcon()
		{
			if(ignoreDisableIcon)
			{
				return;
			}

			if(m_icon != null)
			{
				m_icon.color = UIUtility.GRAY_COLOR;
			}
		}

		public void disposeIcon()
		{
			if(m_icon !=null)
			{
				m_icon.atlas = null;
				m_icon.spriteName = string.Empty;
			}
		}

		public void enableIcon()
		{
			if(ignoreDisableIcon)
			{
				return;
			}

			if(m_icon != null)
			{
				m_icon.color = Color.white;
			}
		}

		/// <summary>
		/// Mask and line are shown but fully transparent, so they are active yet invisible;
		/// showMask raises them to 0.5 and 1 alpha and hideMask hides them.
		/// </summary>
		public void initMask()
		{
			if(m_mask != null)
			{
				m_mask.alpha = 0f;
				m_mask.show();
			}
			
			if(m_line != null)
			{
				m_line.alpha = 0f;
				m_line.show();
			}
		}
		
		public void showMask()
		{
			if(m_mask != null)
			{
				m_mask.alpha = 0.5f;
				m_mask.show();
			}
			
			if(m_line != null)
			{
				m_line.alpha = 1f;
				m_line.show();
			}
		}
		
		public void hideMask()
		{
			if(m_mask != null)
			{
				m_mask.hide();
			}
			
			if(m_line != null)
			{
				m_line.hide();
			}
		}
		
		public void setMaskPercent(float value)
		{
			if(m_mask!=null)
			{
				m_mask.fillAmount = value;
			}
			
			if(m_line != null)
			{
				m_line.transform.localEulerAngles = new Vector3(0, 0, value*360);
			}
		}
		
		public void setCDLabel(string value)
		{
			// m_imageLabel comes from the base class; it carries the cooldown text, and
			// clearCDLabel empties it and hides it again.
			if(m_imageLabel != null)
			{
				m_imageLabel.setText(value);
				m_imageLabel.show();
			}
		}

		public void clearCDLabel()
		{
			if(m_imageLabel != null)
			{
				m_imageLabel.clearText();
				m_imageLabel.hide();
			}
		}

		public void setPressedCallback(UIStatic.UIDelegate<BattleToolIcon> callback)
		{
			m_pressedCallback = callback;
		}

		public void setReleasedCallback(UIStatic.UIDelegate<BattleToolIcon> callback)
		{
			m_releasedCallback = callback;
		}

		public void setClickCallback(UIStatic.UIDelegate<BattleToolIcon> callback)
		{
			m_clickCallback = callback;
		}

		public BattleTools.BattleToolType getType()
		{
			return m_type;
		}
		
		protected override void onButtonPress(bool pressed)
		{
			base.onButtonPress(pressed);

			// Pressed calls the pressed callback and released calls the released callback, both
			// after the base handling.
			if(pressed)
			{
				if(m_pressedCallback != null)
				{
					m_pressedCallback(this);
				}
			}
			else
			{
				if(m_releasedCallback != null)
				{
					m_releasedCallback(this);
				}
			}
		}

		protected override void onButtonClick(bool playAudio)
		{
			base.onButtonClick(playAudio);

			if(m_clickCallback != null)
			{
				m_clickCallback(this);
			}
		}

		/// <summary>
		/// Fires the released callback with no button event, so code can close a press that input
		/// never released.
		/// </summary>
		public void notifyRelease()
		{
			if(m_releasedCallback != null)
			{
				m_releasedCallback(this);
			}
		}
	}
}
