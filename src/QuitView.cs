/*
 * Shows a dialog of stacked buttons and reports each click to a listener as the button's key. A
 * label shows the system and graphics memory sizes. sort lays the given buttons out vertically
 * centred and resizes the two backgrounds to fit them.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuitView:MonoBehaviour,IUIButtonWrapperEventListener
{
	public List<UIImageButtonWrapper> buttonList = new List<UIImageButtonWrapper>();
	public UIPanel quitPanel;
	public const string BUTTON_KEY_SAVE_SELF = "save_self";
	public const string BUTTON_KEY_QUIT = "quit";
	public const string BUTTON_KEY_BACK = "back";
	public UISpriteWrapper backgroundSpt;
	public UISpriteWrapper containerBackground;
	public UISpriteWrapper innerBackground;
	public UILabelWrapper memoryLabel;
	public int buttonGap;
	public int backgroundExtend;
	public int backgroundInnerExtend;
	private IQuitViewEventListener m_listener;
	
	/// <summary>
	/// Subscribes to every button in buttonList; clicks do nothing until setListener gives a
	/// receiver.
	/// </summary>
	public void init()
	{
		int i, count;
		for(i = 0,count = buttonList.Count;i < count;i ++)
		{
			buttonList[i].addListener(this);
		}
		updateMemoryInfo();
	}
	
	public void sort(List<UIImageButtonWrapper> list)
	{
		// It reads the first button's height for every row, so the list must hold at least one
		// button of uniform height.
		int buttonH = list[0].height;
		int buttonGapH = buttonH * list.Count + buttonGap * (list.Count - 1);
		int startY = (int)(buttonH * 0.5f);
		int i,count;
		for(i = 0, count = list.Count;i < count;i ++)
		{
			// Rows are centred on y 0. For example, 3 buttons of height 60 with gap 20 give a
			// stack of 220 and y values 80, 0 and -80.
			list[i].y = (int)(buttonGapH  * 0.5f - startY - i * (buttonH + buttonGap));
		}
		// Both backgrounds are sized from the whole stack height plus padding.
		innerBackground.height = buttonGapH  + backgroundInnerExtend * 2;
		containerBackground.height = buttonGapH  + backgroundInnerExtend * 2 + backgroundExtend * 2;
		// The label sits in the middle of the outer padding band at the top of the container.
		memoryLabel.y = (int)(containerBackground.y + containerBackground.height * 0.5f - backgroundExtend * 0.5f);
	}
	
	public void setListener(IQuitViewEventListener listener)
	{
		m_listener = listener;
	}
	
	public void show()
	{
		if(gameObject.activeSelf)
		{
			return;
		}
		gameObject.SetActive(true);
		// The memory text is refreshed only when the view goes from hidden to shown.
		updateMemoryInfo();
	}
	
	public void hide()
	{
		if(!gameObject.activeSelf)
		{
			return;
		}
		gameObject.SetActive(false);
	}
	
	protected void updateMemoryInfo()
	{
		if(memoryLabel != null)
		{
			memoryLabel.setText(StringUtils.combine(SystemInfo.systemMemorySize,"/",SystemInfo.graphicsMemorySize));
		}
	}
	
	public void setButtonEnable(string key,bool bEnable)
	{
		for(int i = 0,count = buttonList.Count;i < count;i ++)
		{
			// Only the first button with the key is changed.
			if(buttonList[i].buttonKey.Equals(key))
			{
				buttonList[i].isEnabled = bEnable;
				break;
			}
		}
	}
	
	public void onScreenResize()
	{
		if(backgroundSpt != null)
		{
			backgroundSpt.updateLayouts();
		}
	}
	
	public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
	{
		if(m_listener != null)
		{
			m_listener.onQuitCallback(wrapper.buttonKey);
		}
	}
	
	public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
	{
		
	}
	
	public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
	{
		
	}
}
