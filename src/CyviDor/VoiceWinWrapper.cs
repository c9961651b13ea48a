/*
 * Animates a voice indicator. While the wrapper is registered with the global timer, one more
 * sprite of m_playSpList is shown every m_deltTime seconds until all are visible, and then the
 * cycle restarts from none. setState picks one of two language strings for the label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class VoiceWinWrapper : UIParamWrapper, IGlobalTimerLocalListener
	{
		public UILabelWrapper m_txt									= null;
		public List<UISpriteWrapper> m_playSpList					= null;
		public UIWrapper m_playCon									= null;
		public float m_deltTime										= 0.2f;

		private float m_curDelt										= 0f;
		private int m_showCount										= 0;
		public VoiceWinWrapper()
		{
		}

		override protected void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_txt, false, destroy);
			m_txt						= null;

			UIWrapperHelper.instance.dispose(m_playSpList, false, destroy);
			m_playSpList				= null;

			UIWrapperHelper.instance.dispose(m_playCon, false, destroy);
			m_playCon					= null;
		}

		override protected void onInitWrapper()
		{
			base.onInitWrapper();
		}

		public void addTimerEvent()
		{
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			m_curDelt = 0f;
			m_showCount = 0;
			showVoiceSp();
		}

		public void removeTimerEvent()
		{
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}

		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			m_curDelt += param.deltaTime;
			// Leftover time is discarded when a step fires, so steps never catch up after a long
			// frame.
			if (m_curDelt > m_deltTime)
			{
				m_curDelt = 0;
				showVoiceSp();
			}

			return true;
		}

		private void showVoiceSp()
		{
			// m_showCount runs from 0 to Count and shows that many sprites; with three sprites the
			// frames show 0, 1, 2, 3, then 0 again.
			if (m_showCount > m_playSpList.Count)
			{
				m_showCount = 0;
			}

			for (int i = 0; i < m_playSpList.Count; i++)
			{
				UISpriteWrapper sp = m_playSpList[i];
				if (i >= m_showCount)
				{
					sp.hide();
				}
				else
				{
					sp.show();
				}
			}
			m_showCount++;
		}

		public void setState(bool inRange)
		{
			if (inRange)
			{
				m_txt.text = LanguageConfig.instance.getCommonString(2439);
			}
			else
			{
				m_txt.text = LanguageConfig.instance.getCommonString(2440);
			}
		}
	}
}
