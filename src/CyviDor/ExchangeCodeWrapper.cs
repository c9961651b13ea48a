/*
 * Runs a code-redemption panel with two faces: an entry face (m_codeContain) where the player
 * types a code, and an award face (m_awardContain) listing what the code grants. Clicking start
 * trims the text, stores it as a parameter on m_btnStart and posts SUBMIT_AWARD_CODE_DO. showAward
 * then swaps to the award face, and accepting reads the stored code back and posts
 * ACCEPT_AWARD_CODE_DO. The finish, error and close paths all end in reset, which brings back the
 * entry face and re-enables the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	public class ExchangeCodeWrapper : UIWrapper, IUIButtonWrapperEventListener, IUITextInputWrapperEventListener
	{
		public UIWrapper m_codeContain;
		public UITextInputWrapper m_nameInputTxt;
		public UIImageButtonWrapper m_btnStart;
		public UIWrapper m_awardContain;
		public UIImageButtonWrapper m_btnAccept;
		public UIImageButtonWrapper m_btnClose;
		public List<ButtonHookWrapper> m_HeadList;
		/// <summary>
		/// Releases each child wrapper through UIWrapperHelper and nulls its field, so the panel
		/// keeps no reference to disposed children.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_codeContain, false, destroy, true);
			m_codeContain = null;
			UIWrapperHelper.instance.dispose(m_awardContain, false, destroy, true);
			m_awardContain = null;
			UIWrapperHelper.instance.dispose(m_btnAccept, false, destroy, true);
			m_btnAccept = null;
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_HeadList, false, destroy, true);
			m_HeadList = null;
			UIWrapperHelper.instance.dispose(m_btnStart, false, destroy, true);
			m_btnStart = null;
			UIWrapperHelper.instance.dispose(m_nameInputTxt, false, destroy, true);
			m_nameInputTxt = null;
		}
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnStart.addListener(this);
			this.m_nameInputTxt.addListener(this);
			// The input starts unfocused when the panel is built.
			this.m_nameInputTxt.setSelect(false);
			this.m_btnAccept.addListener(this);
			this.m_btnClose.addListener(this);
		}
		public void acceptFInish()
		{
			this.reset();
		}
		/// <summary>
		/// Does the same prompt-and-reset as showError. Either way the panel returns to the entry
		/// face with an empty input.
		/// </summary>
		public void showAccpetError(string error)
		{
			AppCC.instance.promptController.showPromptGuideBox(error, true, PromptDefine.AudioStyle.Common);
			this.reset();
		}
		public void showError(string error)
		{
			AppCC.instance.promptController.showPromptGuideBox(error, true, PromptDefine.AudioStyle.Common);
			this.reset();
		}
		public void showAward(int awardid)
		{
			// The award face stays shown even if the config lookup below fails. In that case the
			// slots have all been reset and stay empty.
			this.m_codeContain.hide();
			this.m_awardContain.show();
			ExchangeCodeConfigData exchangeCodeConfigData = CDMC.instance.getData(257, awardid) as ExchangeCodeConfigData;
			// Every slot is reset before filling, so slots left over from an earlier, larger award
			// keep no stale icons.
			foreach (ButtonHookWrapper head in this.m_HeadList)
			{
				head.reset();
			}
			if (exchangeCodeConfigData == null)
			{
				return;
			}
			List<KeyValueVO> dropList = ConsumeUtility.getDropList(exchangeCodeConfigData.getDropID(), -1, -1);
			int slotIndex = 0;
			foreach (KeyValueVO drop in dropList)
			{
				// Drops beyond the number of slots are not shown. For example, 5 drops with 4
				// slots fills slots 0 to 3 and skips the fifth.
				if (slotIndex >= this.m_HeadList.Count)
				{
					break;
				}
				ButtonHookWrapper wrapper = this.m_HeadList[slotIndex];
				UIUtility.hookLazyObjectWithWords(drop.m_key, drop.m_value.ToString(), wrapper);
				slotIndex++;
			}
		}
		public void reset()
		{
			this.m_awardContain.hide();
			this.m_codeContain.show();
			// Re-enables the two buttons that the click handler disables while a request is
			// pending.
			this.m_btnStart.isEnabled = true;
			this.m_nameInputTxt.clearText();
			this.m_btnAccept.isEnabled = true;
		}
		public void onUITextInputWrapperSubmit(IUITextInputWrapper wrapper, string text)
		{
		}
		public void onUITextInputWrapperChange(IUITextInputWrapper wrapper, string text)
		{
		}
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnStart))
			{
				string text = this.m_nameInputTxt.getText();
				text = text.Trim();
				// Whitespace-only input trims to empty, so prompt 2110 is shown and nothing is
				// sent.
				if (text.Equals(string.Empty))
				{
					AppCC.instance.promptController.showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(2110, new object[0]), PromptDefine.AudioStyle.None);
					return;
				}
				// Disabling start blocks a second submit until reset. The trimmed code is kept on
				// the button so that the accept click sends the same code.
				wrapper.isEnabled = false;
				this.m_btnStart.setParam(text);
				ApplicationFacade.getInstance().SendNotification("SUBMIT_AWARD_CODE_DO", text);
			}
			else if (wrapper.Equals(this.m_btnAccept))
			{
				// Uses the code saved at submit, not the current contents of the input.
				string text2 = (string)this.m_btnStart.getParam();
				text2 = text2.Trim();
				ApplicationFacade.getInstance().SendNotification("ACCEPT_AWARD_CODE_DO", text2);
				wrapper.isEnabled = false;
			}
			else if (wrapper.Equals(this.m_btnClose))
			{
				this.reset();
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
