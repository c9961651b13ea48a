/*
 * Shows an intro name that fades in, holds and fades out, optionally together with a GuideBorder.
 * setDisplay shows the border and this object, then plays a TweenAlpha on the name label whose
 * length comes from param. stopDisplay freezes the tween and hides both. Tween ids come from the
 * border when it is set, otherwise 4 and 5.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 引导的介绍对象
	/// </summary>
	public class GuideIntro : MonoBehaviour, IGuideDisplay
	{
		public GuideBorder border;
		public UILabelWrapper introName;

        private TweenAlpha m_introNameTween;

		#region interface

        public void init()
        {
            if (null != introName)
            {
                introName.setText(string.Empty);
            }
        }

		public void show()
		{
			if(gameObject.activeSelf)
			{
				return;
			}
			gameObject.SetActive(true);
		}
		
		public void hide()
		{
			if(!gameObject.activeSelf)
			{
				return;
			}
			gameObject.SetActive(false);
		}

		public bool getShowTweenId(ref int tweenId)
		{
			if (border != null)
			{
				return border.getShowTweenId(ref tweenId);
			}

			tweenId = 4;
			return true;
		}
		
		public bool getHideTweenId(ref int tweenId)
		{
			if (border != null)
			{
				return border.getHideTweenId(ref tweenId);
			}

			tweenId = 5;
			return true;
		}

		public void setDisplay(Vector3 position, Vector2 size, string param)
		{
			if (border != null)
			{
				border.show();
			}
			show();
			
			var duration = 0.5f;
		    // param is the hold time and must parse as a float, since float.Parse throws
		    // otherwise.
		    var livetime = float.Parse(param);

            introName.localAlpha = 1f;

            if (m_introNameTween == null)
            {
                m_introNameTween = introName.gameObject.GetComponent<TweenAlpha>();
            }

            if (m_introNameTween == null)
            {
                m_introNameTween = introName.gameObject.AddComponent<TweenAlpha>();
                // The curve is built only when the component is first added, so its key times come
                // from the first livetime; a reused or pre-existing TweenAlpha keeps its curve.
                var curve = AnimationCurve.Linear(0, 0, 1, 0);
                // f is the share of the total time taken by one 0.5 fade. With livetime 2, the
                // total is 3 and f is 1/6, so alpha rises from 0 to 1 by 0.5, holds until 2.5 and
                // falls back to 0 at 3.
                var f = duration / (livetime + duration * 2);
                curve.AddKey(f, 1);
                curve.AddKey(1 - f, 1);
                m_introNameTween.animationCurve = curve;
            }

            m_introNameTween.from = 0f;
            m_introNameTween.to = 1f;
            m_introNameTween.duration = livetime + duration * 2;
		    m_introNameTween.ResetToBeginning();
            m_introNameTween.PlayForward();
		}		
		
		public void setDisplayText(string txt)
		{
			introName.setText(txt);
		}
	    
	    public void setTitle(string txt)
		{
		}
		
		public void stopDisplay()
		{
            if (m_introNameTween != null)
            {
                m_introNameTween.SetEndToCurrentValue();
                m_introNameTween.enabled = false;
            }

			if (border != null)
			{
				border.hide();
			}
			hide();
		}
		#endregion
	    
	    public void playClickAudio()
	    {

	    }
	}
}
