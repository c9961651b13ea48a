/*
 * A guide prompt that places itself relative to a target rectangle and shows an optional title
 * whose background is sized to the text. show and hide act only when the active state changes,
 * then call the virtual onShowInner or onHideInner hooks. setDisplay calls onSetDisplayInner after
 * positioning, so subclasses extend behaviour through those hooks. No show or hide tween is
 * offered.
 */
using UnityEngine;
using System;

namespace CyviDor
{
	/// <summary>
	/// 引导的提示通用对象
	/// </summary>
	public class GuideCommon : MonoBehaviour, IGuideDisplay
	{
	    public UILabelWrapper m_title;
	    public UISpriteWrapper m_titleBG;

        public int offsetX=0;
        public bool autoSet2DisplayPosition=true;

        public string audioId_click = string.Empty;
	    
		#region interface
		
		public void show()
		{
			if(gameObject.activeSelf)
			{
				return;
			}
			gameObject.SetActive(true);
		    onShowInner();
		}
		
		public void hide()
		{
			if(!gameObject.activeSelf)
			{
				return;
			}
			gameObject.SetActive(false);
		    onHideInner();
		}

		public bool getShowTweenId(ref int tweenId)
		{
			return false;
		}
		
		public bool getHideTweenId(ref int tweenId)
		{
			return false;
		}

		public void setDisplay(Vector3 position, Vector2 size, string param)
		{
		    if (autoSet2DisplayPosition)
		    {
                // Moves right by half the width plus offsetX and down by half the height. For
                // example, position (100, 50), size (80, 40) and offsetX 10 give (150, 30).
                transform.localPosition = new Vector3(position.x + size.x * 0.5f + offsetX, position.y - size.y * 0.5f, position.z);
		    }
		    onSetDisplayInner();
		}		
		
		public void setDisplayText(string txt)
		{
		}
		
		public void setTitle(string txt)
		{
		    if (m_titleBG != null)
		    {
		        m_titleBG.hide();
		    }
		    if (null != m_title)
		    {
		        m_title.setText(txt);

		        // The background is hidden first and shown again only for non-empty text, widened
		        // to the label's printed width plus 40.
		        if (txt.Equals(string.Empty) == false && m_titleBG != null)
		        {
		            var pSize = m_title.printedSize.x;
		            m_titleBG.width = ((int)pSize) + 40;
		            m_titleBG.show();
		        }
		    }
		}
		#endregion

        protected virtual void onSetDisplayInner() { }
        protected virtual void onShowInner() { }
        protected virtual void onHideInner() { }

	    public void playClickAudio()
	    {
	        if (!string.IsNullOrEmpty(audioId_click))
	        {
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audioId_click, false, false);
	        }
	    }
	}
}
