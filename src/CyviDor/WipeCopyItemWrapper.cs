/*
 * Fills one row of the copy list from a CopyConfigData. The copy id becomes the row's param, and
 * the title and name go to the label. The icon sprite depends on whether the copy is elite, has a
 * boss or is neither, and the stars and remaining-attempt count come from the copy controllers.
 */
namespace CyviDor
{
	using com.bridano.v2.copy;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	internal class WipeCopyItemWrapper : UIImageButtonWrapper
	{
		public TextFieldWrapper m_nameTxt;

		public List<UISpriteWrapper> m_starList;

		public TextFieldWrapper m_countTxt;

		[HideInInspector]
		public string m_mainIndexStr;

		public WipeCopyItemWrapper() : base()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_countTxt, false, destroy, true);
			this.m_countTxt = null;
			UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
			this.m_nameTxt = null;
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_starList, false, destroy, true);
			this.m_starList = null;
		}

		protected override void onInitWrapperCreate()
		{
			base.onInitWrapperCreate();
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}

		public void reset()
		{
		}

		public void setDetails(CopyConfigData config)
		{
			this.reset();
			base.setParam(config.getId());
			this.m_nameTxt.m_label.text = config.getTitle();
			this.m_nameTxt.m_content.text = config.getCopyName();
			// The elite check comes first, so an elite copy with a boss id still gets the elite
			// sprite.
			if (CopyConfigData.isEliteCopy(config.getId()))
			{
				this.m_nameTxt.m_SP.spriteName = "icon_jingyingcopy";
			}
			else if (config.getBossID() > 0)
			{
				this.m_nameTxt.m_SP.spriteName = "icon_bosscopy";
			}
			else
			{
				this.m_nameTxt.m_SP.spriteName = "icon_copy";
			}
			int maxcount = config.getMaxcount();
			// Copies at or above CopyConfigData.MAX_COUNT hide the counter. Others show
			// remaining/max clamped at 0, so a max of 3 with 5 done shows 0/3, and a copy with no
			// detail record counts as none done.
			if (maxcount >= CopyConfigData.MAX_COUNT)
			{
				this.m_countTxt.hide();
			}
			else
			{
				int doneCount = 0;
				ClientCopyDetail copyDetailsInfo = AppCC.instance.copyController.getCopyDetailsInfo(config.getId());
				if (copyDetailsInfo != null)
				{
					doneCount = copyDetailsInfo.donecount;
				}
				int remainCount = maxcount - doneCount;
				if (remainCount < 0)
				{
					remainCount = 0;
				}
				this.m_countTxt.show();
				this.m_countTxt.m_content.text = StringUtils.combine(new object[] { remainCount, "/", maxcount });
			}
			List<KeyValueVO> passConditionList = config.getPassConditionList();
			int starIndex = 0;
			// One star per pass condition, up to the number of star sprites; extra conditions are
			// ignored and unused sprites keep their previous sprite.
			foreach (KeyValueVO condition in passConditionList)
			{
				if (starIndex >= this.m_starList.Count)
				{
					break;
				}
				UISpriteWrapper starSprite = this.m_starList[starIndex];
				bool starGot = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(condition.m_key, config.getID());
				if (starGot)
				{
					starSprite.spriteName = "copy_crown";
				}
				else
				{
					starSprite.spriteName = "copy_crownEmpty";
				}
				starIndex++;
			}
		}
	}
}
