/*
 * Attaches grid indices and a colour flag to a sprite and fades its alpha with a TweenAlpha
 * component that is added if absent. The blink loop started in Start runs only while isStart is
 * true.
 */
using UnityEngine;

namespace CyviDor
{
	public class Ninjia : MonoBehaviour
	{
		public bool isYellow;
		public int indexX;
		public int indexY;

		private bool isStart;

		void Start ()
		{
			// -1 marks the sprite as not yet placed on a grid cell.
			indexX = -1;
			indexY = -1;
			fadeNinjiaDisappear ();
		}
		
		void Update ()
		{
		
		}

		void fadeNinjiaDisappear()
		{
			if (isStart)
			{
				iTween.FadeTo (gameObject, 0, 0.2f);
				Invoke ("fadeNinjiaAppear", 0.2f);
			}
		}
		
		void fadeniNjiaAppear()
		{
			if (isStart)
			{
				iTween.FadeTo (gameObject, 1, 0.2f);
				Invoke ("fadeNinjiaDisappear", 0.2f);
			}
		}


		public void fadeShowNinjiaOut()
		{
			// The same TweenAlpha is reused for every fade, with only its target, duration and
			// style changed.
			TweenAlpha ta = GetComponent<TweenAlpha>();
			if (ta == null)
			{
				ta = gameObject.AddComponent<TweenAlpha>();
			}
			ta.to = 0f;
			ta.duration = 1f;
			ta.style = UITweener.Style.Once;
			ta.PlayForward();
		}

		public void fadeShowNinjia(float time = 0.6f)
		{
			TweenAlpha ta = GetComponent<TweenAlpha>();
			if (ta == null)
			{
				ta = gameObject.AddComponent<TweenAlpha>();
			}
			ta.to = 1f;
			ta.duration = time;
			ta.style = UITweener.Style.Once;
			ta.PlayForward();
		}

		public void fadeHideNinjia (float time = 0.6f)
		{
			TweenAlpha ta = GetComponent<TweenAlpha>();
			if (ta == null)
			{
				ta = gameObject.AddComponent<TweenAlpha>();
			}
			ta.to = 0f;
			ta.duration = time;
			ta.style = UITweener.Style.Once;
			ta.PlayForward();
		}
	}
}
