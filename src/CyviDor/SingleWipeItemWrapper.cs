/*
 * Shows one wipe item with the owned count, a chosen count set by the left and right buttons, a
 * multiplier text and a rendered model. onInitWrapper reads the item id from the object name and
 * the model id from the item config. Every count change goes through updateCount, which clamps the
 * chosen count to the owned count and then asks the parent SingleWipeWrapper to refresh its award
 * details. Because of that call, m_view must be assigned before reset or any click. The right
 * button is also blocked once the parent's total round reaches the limit stored as the param of
 * the parent's count label.
 */
using System;
using UnityEngine;

namespace CyviDor
{
	public class SingleWipeItemWrapper : UIParamWrapper, IUIButtonWrapperEventListener
	{
		public TextFieldWrapper m_addTxt;
		public UIModelRenderHookWrapper m_petAvatar;
		public UIRepeatImageButtonWrapper m_btnLeft;
		public UIRepeatImageButtonWrapper m_btnRight;
		public UILabelWrapper m_countTxt;
		[HideInInspector]
		public int m_count;
		[HideInInspector]
		public int m_totleCount;
		[HideInInspector]
		public int m_itemID;
		/// <summary>
		/// Taken from the item config's extra value and shown as "x" followed by the number.
		/// </summary>
		[HideInInspector]
		public int m_addBeiShu;
		[HideInInspector]
		public SingleWipeWrapper m_view;
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_addTxt, false, destroy, true);
			m_addTxt = null;
			UIWrapperHelper.instance.dispose (m_btnLeft, false, destroy, true);
			m_btnLeft = null;
			UIWrapperHelper.instance.dispose (m_countTxt, false, destroy, true);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose (m_petAvatar, false, destroy, true);
			m_petAvatar = null;
			UIWrapperHelper.instance.dispose (m_btnRight, false, destroy, true);
			m_btnRight = null;
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			// Sets the model id to 0 first, so reset and destoryAvatar still read an int param if
			// the config lookup below fails.
			this.m_petAvatar.setParam (0);
			this.m_btnLeft.addListener (this);
			this.m_btnRight.addListener (this);
			// The object name must be an integer item id; otherwise int.Parse throws.
			this.m_itemID = int.Parse (base.name);
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig (this.m_itemID);
			if (itemConfig == null) {
				return;
			}
			this.m_addBeiShu = itemConfig.getExtra ();
			this.m_addTxt.m_label.text = StringUtils.combine ("x", this.m_addBeiShu);
			// The first function value serves as the render model id, which reset later renders.
			this.m_petAvatar.setParam (itemConfig.getFunValueList () [0]);
		}

		public void reset ()
		{
			this.m_count = 0;
			this.m_totleCount = 0;
			// The count is zeroed before updateCount, so the buttons and the label start from 0 of
			// the owned amount.
			this.updateCount ();
			int param = (int)this.m_petAvatar.getParam ();
            AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(param, this.m_petAvatar, 1);
		}

		private void updateCount ()
		{
			int myCountBy = ConsumeUtility.getMyCountBy (this.m_itemID, string.Empty);
			this.m_totleCount = myCountBy;
			// The upper clamp runs before the lower one. With 5 owned and a count of 6, the count
			// becomes 5, the right button is disabled and the left button is enabled. With 0
			// owned, the count ends at 0 and both buttons are disabled.
			if (this.m_count >= myCountBy) {
				this.m_count = myCountBy;
				this.m_btnRight.isEnabled = false;
			} else {
				this.m_btnRight.isEnabled = true;
			}
			if (this.m_count <= 0) {
				this.m_count = 0;
				this.m_btnLeft.isEnabled = false;
			} else {
				this.m_btnLeft.isEnabled = true;
			}
			this.m_countTxt.text = StringUtils.combine (new object[]{
				this.m_count,
				"/",
				myCountBy
			});
			// The parent refresh runs after every clamp, including the one that reset triggers.
			this.m_view.updateAwardDetails ();
		}

		public void destoryAvatar (bool recycle)
		{
			int param = (int)this.m_petAvatar.getParam ();
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(param, this.m_petAvatar, recycle);
		}

		/// <summary>
		/// Returns true and shows a prompt when the parent's total round is at or above the limit;
		/// for example, a total of 10 with a limit of 10 blocks the next increment.
		/// </summary>
		private bool isOutRange ()
		{
			int totleRound = this.m_view.getTotleRound ();
			int roundLimit = (int)this.m_view.m_countTxt.getParam ();
			if (totleRound >= roundLimit) {
				AppCC.instance.promptController.showPromptGuideBox (LanguageConfig.instance.getCommonString (2691, new object[0]), true, PromptDefine.AudioStyle.Common);
				return true;
			}
			return false;
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (this.m_btnRight.Equals (wrapper)) {
				if (this.isOutRange ()) {
					return;
				}
				this.m_count++;
				this.updateCount ();
			} else if (this.m_btnLeft.Equals (wrapper)) {
				// There is no lower bound here, because updateCount raises a negative count back
				// to 0.
				this.m_count--;
				this.updateCount ();
			}
		}

		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
