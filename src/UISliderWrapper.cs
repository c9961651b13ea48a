/*
 * Wraps an NGUI slider with background and foreground sprite wrappers and maps a long
 * min/max/current range onto the slider's 0..1 value. onInit creates any missing part, so it must
 * run before the sizing, sprite and value members, which all dereference those parts. The setters
 * store values and then call updateValue, which writes the fraction to the slider and hides the
 * foreground at zero. updateValueWithProgress reads the slider back into the stored value.
 */
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UISliderWrapper")]
public class UISliderWrapper : UICollideWrapper
{
	[SerializeField] private UISpriteWrapper m_background;
	[SerializeField] private UISpriteWrapper m_foreground;
	[SerializeField] private UISlider m_slider;
	/// <summary>
	/// Not serialized, unlike the range, so it starts at 0 on each load.
	/// </summary>
	private long m_currentValue = 0;
	[SerializeField] private long m_minValue = 0;
	[SerializeField] private long m_maxValue;
	[SerializeField] private bool m_reverse = false;
	[SerializeField] protected UILayout m_layout = UILayout.Vertical;
	
	protected override void onInit ()
	{
		base.onInit ();
		
		if(m_background == null)
		{
			m_background = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Sliced, null, string.Empty, true, UIWidget.Pivot.TopLeft);
			m_background.name = "Background";
			m_background.gameObject.AddComponent<BoxCollider>();
			m_background.autoResizeBoxCollider = true;
		}
		
		if(m_foreground == null)
		{
			// The trailing 1 is the only argument that differs from the background call.
			m_foreground = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Sliced, null, string.Empty, true, UIWidget.Pivot.TopLeft, 1);
			m_foreground.name = "Foreground";
			m_foreground.gameObject.AddComponent<BoxCollider>();
			m_foreground.autoResizeBoxCollider = true;
		}
		
		if(m_slider == null)
		{
			m_slider = gameObject.AddComponent<UISlider>();
			m_slider.backgroundWidget = m_background;
			m_slider.foregroundWidget = m_foreground;
			
			// Fill direction is taken from the layout and reverse at creation; the reverse setter
			// recomputes it the same way.
			if(m_layout == UILayout.Horizon)
			{
				m_slider.fillDirection = m_reverse ? UIProgressBar.FillDirection.RightToLeft : UIProgressBar.FillDirection.LeftToRight;
			}
			else
			{
				m_slider.fillDirection = m_reverse ? UIProgressBar.FillDirection.BottomToTop : UIProgressBar.FillDirection.TopToBottom;
			}
		}
	}
	
	protected override void onInitWrapperEvent ()
	{
		base.onInitWrapperEvent ();
	}
	
	public UISlider slider
	{
		get
		{
			return m_slider;
		}
	}
	
	protected override void onWidthChange (int value)
	{	
		m_background.width = value;
		
		// The foreground keeps the same inset as the sprites: background sprite 100 and foreground
		// sprite 90 at width 200 give a foreground of 190, offset 5 to the right.
		m_foreground.width = m_background.width - (m_background.spriteWidth - m_foreground.spriteWidth);
		m_foreground.x = m_background.x + (m_background.width - m_foreground.width)*0.5f;
		
		setBoxColliderCenterX(m_background.pivot, value, m_background.x);
		setBoxColliderWidth(value);
	}
	
	protected override void onHeightChange (int value)
	{
		m_background.height = value;
		
		m_foreground.height = m_background.height - (m_background.spriteHeight - m_foreground.spriteHeight);
		// Y is subtracted, so the inset goes downward: sprite heights 20 and 16 at height 30 give
		// a foreground of 26, placed 2 below the background's y.
		m_foreground.y = m_background.y - (m_background.height - m_foreground.height)*0.5f;
		
		setBoxColliderCenterY(m_background.pivot, value, m_background.y);
		setBoxColliderHeight(value);
	}
	
	public UIAtlas atlas
	{
		get 
		{	
			return m_background.atlas;
		}
		set 
		{
			if(m_background.atlas == value)
			{
				return;
			}
			
			m_background.atlas = value;
			m_foreground.atlas = value;
		}
	}
	
	public string backgroundSprite
	{
		get
		{
			return m_background.spriteName;
		}
		set
		{
			if(m_background.spriteName == value)
			{
				return;
			}
			
			m_background.spriteName = value;
		}
	}
	
	public string foregroundSprite
	{
		get
		{
			return m_foreground.spriteName;
		}
		set 
		{
			if(m_foreground.spriteName == value)
			{
				return;
			}
			
			m_foreground.spriteName = value;
		}
	}
	
	public bool reverse
	{
		get
		{
			return m_reverse;
		}
		set
		{
			if(m_reverse == value)
			{
				return;
			}
			
			m_reverse = value;
			if(m_reverse)
			{
				// A reversed vertical slider fills bottom to top, and a non-reversed one top to
				// bottom, as onInit creates it.
				if(m_layout == UILayout.Horizon)
				{
					m_slider.fillDirection = UIProgressBar.FillDirection.RightToLeft;
				}
				else
				{
					m_slider.fillDirection = UIProgressBar.FillDirection.BottomToTop;
				}
			}
			else
			{
				if(m_layout == UILayout.Horizon)
				{
					m_slider.fillDirection = UIProgressBar.FillDirection.LeftToRight;
				}
				else
				{
					m_slider.fillDirection = UIProgressBar.FillDirection.TopToBottom;
				}	
			}
		}
	}
	
	/**@Wrapper_Uniform_Interface: Pivot*/
	public override UIWidget.Pivot pivot 
	{
		get
		{
			return m_background.pivot;
		}
		set
		{
			
		}
	}
	
	protected override void updateInner ()
	{
		base.updateInner ();
		
		// The foreground is re-centered inside the background's rectangle on every update.
		UIWrapperLayout.instance.sort(m_foreground, UIWidget.Pivot.Center, m_background.x, m_background.y, m_background.width, m_background.height);
	}
	
	protected override void calculateSizeInner ()
	{
		// The wrapper's size is the background's size.
		m_width = m_background.width;
		m_height = m_background.height;
	}
	
	public float getCurrentPercent()
	{
		return slider.value;
	}
	
	public long getCurrentValue()
	{
		// The fraction of the range above the minimum; e.g. min 50, max 200 at 0.5 gives 125.
		return (long)(m_minValue + (m_maxValue - m_minValue) * m_slider.value);
	}
	
	public long getMinValue()
	{
		return m_minValue;
	}
	
	public long getMaxValue()
	{
		return m_maxValue;
	}
	
	public void setCurrentValue(long value)
	{
		if(m_currentValue == value)
		{
			return;
		}

		m_currentValue = value;
		updateValue();
	}
	
	public void setCurrentPercent(float percent)
	{
		// Truncates toward zero: min 0, max 10 at 0.25 gives 2.5 and then 2.
		int max = (int)(m_minValue + (m_maxValue - m_minValue)*percent);
		
		setCurrentValue(max);
	}

	public void setMinValue(int value)
	{
		if(m_minValue == value)
		{
			return;
		}
		
		m_minValue = value;
		// A minimum above the maximum is pulled down to it and current is reset: max 100 and
		// setMinValue(150) give min 100, current 100 and a slider value of 0.
		if(m_minValue > m_maxValue)
		{
			m_minValue = m_maxValue;
			m_currentValue = m_minValue;
		}
		
		updateValue();
	}
	
	public void setMaxValue(int value)
	{
		if(m_maxValue == value)
		{
			return;
		}
		
		m_maxValue = value;
		// A maximum below the minimum is raised to it: min 50 and setMaxValue(20) give max 50,
		// current 50.
		if(m_maxValue < m_minValue)
		{
			m_maxValue = m_minValue;
			m_currentValue = m_minValue;
		}
		
		updateValue();
	}
	
	public void setValue(long current, long min, long max)
	{
		// Returns early only when all three values are unchanged.
		if(m_currentValue == current && m_minValue == min && m_maxValue == max)
		{
			return;
		}
		
		m_currentValue = current;
		m_minValue = min;
		m_maxValue = max;
		if(m_maxValue < m_minValue)
		{
			m_maxValue = m_minValue;
			m_currentValue = m_minValue;
		}
		
		updateValue();
	}

	public void clearValue()
	{
		// The stored current value and range are left unchanged.
		m_slider.value = 0;
		m_slider.foregroundWidget.gameObject.SetActive(false);
	}
	
	protected void updateValue()
	{
		// With min equal to max the range is empty and the value is 0.
		float value = m_maxValue == m_minValue ? 0 : ((float)(m_currentValue - m_minValue)) / (m_maxValue - m_minValue);
		
		m_slider.value = value;

		// A zero or negative fraction hides the foreground; any positive one shows it.
		if(value <= 0) 
		{
			m_slider.foregroundWidget.gameObject.SetActive(false);
		} 
		else 
		{
			m_slider.foregroundWidget.gameObject.SetActive(true);
		}
	}
	
	protected void updateValueWithProgress()
	{
		float value = m_slider.value;
		// The inverse of updateValue, truncated to int: min 0, max 10 at 0.37 gives 3.
		m_currentValue = (int)(m_minValue + (m_maxValue - m_minValue)*value);
	}
	
	protected override void onDispose (bool destroy)
	{	
		// The child sprites are disposed before the base disposal.
		UIWrapperHelper.instance.dispose(m_foreground, false, destroy);
		m_foreground = null;
		UIWrapperHelper.instance.dispose(m_background, false, destroy);
		m_background = null;
		
		base.onDispose (destroy);
	}
}
