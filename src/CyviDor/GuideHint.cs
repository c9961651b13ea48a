/*
 * Shows a guide text message in a background label. setDisplayText hands the text to the label,
 * and show and hide only toggle the object. The position and size passed to setDisplay are
 * ignored, and both tween getters return false.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 引导的中间显示明文对象
    /// </summary>
    public class GuideHint : MonoBehaviour, IGuideDisplay
    {
        public UIBackgroundLabelWrapper contentLabel;

        #region interface

        public void show()
        {
            gameObject.SetActive(true);
        }

        public void hide()
        {
            gameObject.SetActive(false);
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
        }

        public void setDisplayText(string txt)
        {
            contentLabel.setText(txt,true);
        }

        public void setTitle(string txt)
        {
        }
        #endregion
        
        public void playClickAudio()
	    {

	    }
    }
}
