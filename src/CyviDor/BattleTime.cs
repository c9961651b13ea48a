/*
 * Shows a battle countdown as a label beside an icon, formatting seconds through GameFunction and
 * clearing the text on demand; onDispose disposes and nulls both parts.
 */
using UnityEngine;

namespace CyviDor
{
	public class BattleTime : UIWrapper
	{
		public UISpriteWrapper m_timeIcon;
		public UILabelWrapper m_timeLabel;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_timeIcon, false, destroy, true);
			m_timeIcon = null;

			UIWrapperHelper.instance.dispose(m_timeLabel, false, destroy, true);
			m_timeLabel = null;
		}

		public void setTime(int seconds)
		{
			m_timeLabel.text = GameFunction.getCountDownWithoutHourStr(seconds);
		}

		public void clearTime()
		{
			m_timeLabel.text = string.Empty;
		}
	}
}
