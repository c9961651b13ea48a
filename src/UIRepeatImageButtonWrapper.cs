/*
 * Makes a held image button repeat: while it is pressed, Update runs the parent's click handling
 * each time repeatDelta seconds have passed, and release sends one last click and then the release
 * notice. The empty click and double-click overrides keep the usual click path from notifying.
 */
using UnityEngine;

public class UIRepeatImageButtonWrapper : UIImageButtonWrapper
{

	#region repeat

	private bool m_pressing;

	public float repeatDelta = 0.15f;

	private float m_lastPressTime;

	private float m_curPressTime;

	#endregion

	public bool isPressing()
	{
		return m_pressing;
	}

	void Update()
	{
		if (m_pressing)
		{
			m_curPressTime = Time.time;

			// With repeatDelta 0.15, a press at 2.0 clicks on the first frame at or after 2.15.
			if (m_curPressTime - m_lastPressTime < repeatDelta)
			{
				return;
			}

			m_lastPressTime = m_curPressTime;

			base.onButtonClick(true);
		}
	}

	public void OnDisable()
	{
		this.m_pressing = false;
	}

	public void notifyPressButtonOnce()
	{
		if (m_pressing)
		{
			m_pressing = false;
			base.onButtonClick(true);
			base.onButtonPress(false);
		}
		else
		{
			base.onButtonClick(true);
		}
	}

	protected override void onButtonClick(bool playAudio)
	{
	}

	protected override void onButtonDoubleClick()
	{
	}

	protected override void onButtonPress(bool pressed)
	{
		if (pressed)
		{
			m_pressing = true;
			base.onButtonPress(true);
			m_lastPressTime = Time.time;
		}
		else
		{
			m_pressing = false;
			base.onButtonClick(true);
			base.onButtonPress(false);
		}
	}
}
