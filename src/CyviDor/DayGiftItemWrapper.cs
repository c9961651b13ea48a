/*
 * Drives one reward row of a daily gift list: a title, a level sprite, a row of reward icons
 * filled from a drop id, a function button with a rotation tween, and an accept label. The owning
 * list calls setAward to fill the icons and setState to pick the row's look, and reset or
 * resetList clear the row. setState maps 0 to a shown but disabled button, 1 to an enabled button
 * with the tween playing, and any other value to a hidden button with the accept label and second
 * background shown. onDispose releases each widget through UIWrapperHelper and nulls its field,
 * but leaves m_rotateTween as it is.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.mail;
using com.bridano.v2.gmactivity;

namespace CyviDor
{
	public class DayGiftItemWrapper : UIParamWrapper
	{
		public UILabelWrapper m_titleTxt          = null;
		public UISpriteWrapper m_bgSP             = null;
		public UISpriteWrapper m_subBgSp          = null;

		public List<ButtonHookWrapper> m_HeadList = null;
		public UILabelWrapper m_accepTxt          = null;
		public UIImageButtonWrapper m_btnFun      = null;

		public UISpriteWrapper m_lvSp             = null;

		public TweenRotation m_rotateTween        = null;
		public UISpriteWrapper m_bgSP2            = null;

		public UILabelWrapper m_labelTxt          = null;

		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);

			UIWrapperHelper.instance.dispose (m_titleTxt, false, destroy, true);
			m_titleTxt = null;
			UIWrapperHelper.instance.dispose (m_subBgSp, false, destroy, true);
			m_subBgSp = null;
			UIWrapperHelper.instance.dispose (m_bgSP, false, destroy, true);
			m_bgSP = null;
			UIWrapperHelper.instance.dispose (m_labelTxt, false, destroy, true);
			m_labelTxt = null;
			UIWrapperHelper.instance.dispose (m_lvSp, false, destroy, true);
			m_lvSp = null;
			UIWrapperHelper.instance.dispose (m_accepTxt, false, destroy, true);
			m_accepTxt = null;
			UIWrapperHelper.instance.dispose (m_HeadList, false, destroy, true);
			m_HeadList = null;
			UIWrapperHelper.instance.dispose (m_btnFun, false, destroy, true);
			m_btnFun = null;
			UIWrapperHelper.instance.dispose (m_bgSP2, false, destroy, true);
			m_bgSP2 = null;
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
		}

		/// <summary>
		/// Clears the icon row, rewinds and stops the tween, and hides the accept label and the
		/// button; m_bgSP2 keeps whatever the last setState gave it.
		/// </summary>
		public void reset()
		{
			this.resetList ();

			m_rotateTween.ResetToBeginning ();
			m_rotateTween.enabled = false;
			m_accepTxt.hide ();
			m_btnFun.hide ();
		}

		public void resetList()
		{
			// Each slot is reset, hidden and has its background color restored, so setAward only
			// needs to show the slots it fills.
			foreach(ButtonHookWrapper btnHook in m_HeadList)
			{
				btnHook.reset();
				btnHook.hide();

				UIUtility.recoverColorUISprite(btnHook.m_bgSP);
			}
		}

		/// <summary>
		/// Every call first disables the button and rewinds and stops the tween, so only state 1
		/// ends with the tween running. Example: setState(1) then setState(2) leaves the tween at
		/// its start, the button hidden and the accept label shown.
		/// </summary>
		public void setState(int state)
		{
			m_btnFun.isEnabled = false;
			m_rotateTween.ResetToBeginning ();
			m_rotateTween.enabled = false;

			if(0 == state)
			{
				m_btnFun.show ();
				m_btnFun.isEnabled = false;
				m_accepTxt.hide ();
				m_bgSP2.hide();
			}
			else if(1 == state)
			{
				m_btnFun.show ();
				m_btnFun.isEnabled = true;
				m_accepTxt.hide ();
				m_btnFun.isEnabled = true;
				m_rotateTween.PlayForward ();
				m_bgSP2.hide();
			}
			else
			{
				m_btnFun.hide();
				m_btnFun.isEnabled = false;
				m_accepTxt.show();
				m_bgSP2.show();
			}
		}

		/// <summary>
		/// Clears the row, then fills slots in drop-list order. Drops past the slot count are not
		/// shown: five drops with four slots shows the first four, and two drops leave the last two
		/// slots hidden.
		/// </summary>
		public void setAward(int dropID)
		{
			this.resetList ();

			List<KeyValueVO> listDrop = ConsumeUtility.getDropList (dropID, -1, -1);
			int index = 0;

			foreach(KeyValueVO keyValue in listDrop)
			{
				if(index >= m_HeadList.Count)
				{
					break;
				}
				
				ButtonHookWrapper wrapper = m_HeadList[index];
				wrapper.show();
				UIUtility.hookLazyObject(keyValue.m_key, keyValue.m_value, wrapper, false);

				index++;
			}
		}
	}
}
