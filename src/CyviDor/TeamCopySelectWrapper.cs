/*
 * One selectable row in the team copy list. setCopyDetails stores the copy ID and fight type as
 * the row's parameter, fills the title and name from that copy's configuration, and sets one crown
 * sprite per pass condition to filled or empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;

namespace CyviDor
{
	public class TeamCopySelectWrapper : UIImageButtonWrapper
	{
		public TextFieldWrapper						m_nameTxt				= null;
		public List<UISpriteWrapper>				m_starList				= null;

		private KeyValueVO m_vo = null;

		public TeamCopySelectWrapper()
		{
		}

		override protected void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
			m_nameTxt = null;

			UIWrapperHelper.instance.dispose(m_starList, false, destroy);
			m_starList = null;
		}

		override protected void onInitWrapper()
		{
			base.onInitWrapper();
		}

		public void reset()
		{

		}

		public void setCopyDetails(int copyID, int fightType)
		{
			reset();

			// The same KeyValueVO is reused on every call, so the parameter that click handlers
			// read always reflects the latest copy.
			if (m_vo == null)
			{
				m_vo = new KeyValueVO(0, 0);
			}

			m_vo.m_key = copyID;
			m_vo.m_value = fightType;
			setParam(m_vo);

			CopyConfigData configData = CDMC.instance.getData(9, copyID) as CopyConfigData;

			m_nameTxt.m_label.text = configData.getTitle();
			m_nameTxt.m_content.text = configData.getCopyName();

			List<KeyValueVO> starConditionList = configData.getPassConditionList();
			int i = 0;
			foreach (KeyValueVO keyValue in starConditionList)
			{
				// Conditions beyond the number of star sprites are not shown; for example, four
				// conditions and three stars fill only three.
				if (i >= m_starList.Count)
				{
					break;
				}

				UISpriteWrapper star = m_starList[i];
				bool isActive = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(keyValue.m_key, configData.getID());
				if (isActive)
				{
					star.spriteName = "copy_crown";
				}
				else
				{
					star.spriteName = "copy_crownEmpty";
				}

				++i;
			}
		}
	}
}
