/*
 * Shows loading progress as a bar and one label built from a name part and a count part. Each part
 * can be updated on its own, and null widgets are skipped except in clearLabel.
 */
using UnityEngine;

namespace CyviDor
{
	public class NormalLoaderView : MonoBehaviour
	{
		public UIPanel m_panel;
		public UILabelWrapper m_label;
		public UIProgressBarWrapper m_progress;
		string m_nameStr = string.Empty;
		string m_countStr = string.Empty;

		public virtual void reset()
		{
			m_nameStr = string.Empty;
			m_countStr = string.Empty;
			if(m_label != null)
			{
				m_label.clearText();
			}
			if(m_progress != null)
			{
				m_progress.setValue(0,0,100);
			}
		}
		
		public virtual void setProgress(float progress)
		{
			if(m_progress == null)
			{
				return;
			}
			// Progress is a fraction scaled to 0 to 100 and truncated, so 0.456 shows as 45.
			m_progress.setValue((int)(progress*100),0,100);
		}

		public virtual void setLabel(string label,string countLabel)
		{
			m_nameStr = label;
			m_countStr = countLabel;
			updateText();
		}

		protected virtual void updateText()
		{
			if(m_label == null)
			{
				return;
			}
			m_label.setText(StringUtils.combine(m_nameStr,m_countStr));
		}

		public virtual void setCountLabel(string label)
		{
			// Only the count part changes, and the stored name part is kept.
			m_countStr = label;
			updateText();
		}

		public void clearLabel()
		{
			m_nameStr = string.Empty;
			m_countStr = string.Empty;
			m_label.clearText();
		}

		public virtual void onScreenResize()
		{

		}
	}
}
