/*
 * Extends a label with a box collider for clicks and a timed reveal that types text out chunk by
 * chunk. Clicks look up a link under the last touch position and hand it to a single registered
 * listener. setAnimationText splits the text into chunks, treating each bracketed span as one
 * chunk so it appears whole, and a global timer callback adds one chunk each time the accumulated
 * milliseconds reach the per-chunk interval. The collider is sized on init from the label's pivot
 * and size, with its centre shifted to cover the widget.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("TrueUI/UI/UIClickableLabelWrapper")]
public class UIClickableLabelWrapper : UILabelWrapper
{
	protected BoxCollider m_collider;

	/// <summary>
	/// Maps chunk order to chunk text, filled from 0 upward by setAnimationText and read by
	/// addOneChar at m_strIndex.
	/// </summary>
	protected Dictionary<int, string> m_strList;
	/// <summary>
	/// Character ranges of bracketed spans, inclusive at both ends.
	/// </summary>
	protected List<labelKeyValue> m_fuhaoList;
	protected int m_strIndex;
	/// <summary>
	/// Milliseconds between chunks.
	/// </summary>
	protected float m_perTime;
	/// <summary>
	/// Milliseconds accumulated since the last chunk was added.
	/// </summary>
	protected float m_delaTime;

	private IUILabelClickEventListner m_listener;

	protected override void OnInit ()
	{
		base.OnInit ();

		if(null == m_collider)
		{
			m_collider = gameObject.GetComponent<BoxCollider>();
		}

		if(null == m_collider)
		{
			m_collider = gameObject.AddComponent<BoxCollider>();
		}

		setBoxColliderSize(pivot, width, height, 0, 0);
		
		m_strList = new Dictionary<int, string>();
		m_fuhaoList = new List<labelKeyValue>();
		m_strIndex = 0;
		m_perTime = 0;
		m_transform = transform;
	}
	/// <summary>
	/// Only one listener is kept; a new one replaces the previous.
	/// </summary>
	public void addListener(IUILabelClickEventListner listener)
	{
		m_listener = listener;
	}
	
	public void removeListener( IUILabelClickEventListner listener)
	{
		// A different instance is ignored, so one caller cannot clear another's registration.
		if ( m_listener != listener )
		{
			return;
		}
		m_listener = null;
	}
	
	protected virtual  void OnClick() 
	{
		if (m_listener == null) 
		{
			return;
		}
		
		UILabel thisLabel = this;
		
		if (thisLabel != null) 
		{
			// Only a non-empty link under the last world position reaches the listener; clicks on
			// plain text do nothing.
			string url = thisLabel.GetUrlAtPosition(UICamera.lastWorldPosition);
			
			if ( !string.IsNullOrEmpty( url ) ) {
				m_listener.onClickLabelUnderLine(url);
			}
		}
	}

	public void setAnimationText(string value,float needSec)
	{
		// Stopping the timer and clearing state first lets a new call cancel an animation still in
		// progress.
		m_delaTime = 0;
		TrueUIControllerCenter.instance.removeGlobalTimer(onOneCharTimeCount);
		m_strList.Clear();
		m_fuhaoList.Clear();
		m_strIndex = 0;
		setText("");
		// Empty text or a non-positive duration shows the text at once with no timer.
		if(string.IsNullOrEmpty(value) || (needSec <= 0))
		{
			setText(value);
			return;
		}
		labelKeyValue tempFuhaoIndex = new labelKeyValue();
		char[] tempCharList = value.ToCharArray();
		int tempI = 0;
		string tempStr = "";
		
		for(tempI = 0; tempI < tempCharList.Length; tempI ++)
		{
			tempStr = tempCharList[tempI].ToString();
			// Records the first '[' and first ']' since the last completed pair; once both are set
			// the pair is stored and a fresh record starts, so "[a][b]" yields ranges 0-2 and 3-5.
			if( (tempStr.Equals("[")) && (tempFuhaoIndex.startindex == -1))
			{
				tempFuhaoIndex.startindex = tempI;
			}else if( (tempStr.Equals("]")) && (tempFuhaoIndex.endindex == -1))
			{
				tempFuhaoIndex.endindex = tempI;
			}
			if( (tempFuhaoIndex.startindex != -1) && (tempFuhaoIndex.endindex != -1))
			{
				m_fuhaoList.Add(tempFuhaoIndex);
				tempFuhaoIndex =  new labelKeyValue();
			}
		}
		string tempFuhaoStr = "";
		int strIndex = 0;
		// Example: "ab[ff]c" gives chunks "a", "b", "[ff]", "c": characters inside a range collect
		// into one string, which is stored together with the next plain character.
		for(int strI = 0; strI < tempCharList.Length; strI ++)
		{
			string temOneChar = tempCharList[strI].ToString();
			bool isFuhao = inFuhaoStr(strI);
			if(isFuhao)
			{
				tempFuhaoStr = StringUtils.combine(tempFuhaoStr,temOneChar);
			}else if(!isFuhao && !string.IsNullOrEmpty(tempFuhaoStr))
			{
				m_strList[strIndex] = tempFuhaoStr;
				tempFuhaoStr = "";
				strIndex ++;
				m_strList[strIndex] = temOneChar;
				strIndex ++;
			}else
			{
				m_strList[strIndex] = temOneChar;
				strIndex ++;
			}
		}
		// A span that ends the text is still pending after the loop and is stored here.
		if(!string.IsNullOrEmpty(tempFuhaoStr))
		{
			m_strList[strIndex] = tempFuhaoStr;
			strIndex ++;
		}
		// Four chunks over 2 seconds give 500 ms per chunk; the first chunk is added immediately
		// below rather than after the first interval.
		m_perTime = needSec * 1000 / m_strList.Count;
		TrueUIControllerCenter.instance.addGlobalTimer(onOneCharTimeCount);
		addOneChar();
	}
	public void speedUpAnimation(float sec)
	{
		// Divides by the total chunk count, not the remaining ones, so 1 second with 4 chunks sets
		// 250 ms per chunk from now on.
		m_perTime = sec * 1000 / m_strList.Count;
	}
	protected bool inFuhaoStr(int curindex)
	{
		for(int i = 0; i < m_fuhaoList.Count; i ++)
		{
			labelKeyValue tempFuhao = m_fuhaoList[i];
			if( (curindex >= tempFuhao.startindex) && (curindex <= tempFuhao.endindex))
			{
				//这些特殊字符需要特殊处理
				return true;
			}
		}
		return false;
	}
	protected void addOneChar()
	{
		// The timer is removed once there is nothing left to add, which ends the animation.
		if(m_strList.Count == 0)
		{
			TrueUIControllerCenter.instance.removeGlobalTimer(onOneCharTimeCount);
			return;
		}
		if(m_strIndex >= m_strList.Count)
		{
			TrueUIControllerCenter.instance.removeGlobalTimer(onOneCharTimeCount);
			return;
		}
		string tempStr = m_strList[m_strIndex];
		appendText(tempStr);
	}
	protected void onOneCharTimeCount(float deltaTime)
	{
		float tempMilliSec = deltaTime * 1000;
		m_delaTime += tempMilliSec;
		// Resetting to zero discards any overshoot, so at most one chunk is added per tick.
		if(m_delaTime >= m_perTime)
		{
			m_delaTime = 0;
			m_strIndex ++;
			addOneChar();
		}
	}

	/// <summary>
	/// Example: a TopLeft pivot at 100x40 with no offsets gives centre (50,-20), so the box extends
	/// right and down from the pivot; centred pivots leave that axis at 0.
	/// </summary>
	public void setBoxColliderSize(UIWidget.Pivot imgPivo, int width, int height, float offsetX, float offsetY)
	{
		setBoxColliderCenterX(imgPivo, width, offsetX);
		setBoxColliderWidth(width);
		setBoxColliderCenterY(imgPivo, height, offsetY);
		setBoxColliderHeight(height);
	}
	protected void setBoxColliderWidth(int value)
	{
		if(null != m_collider)
		{
			Vector3 tempSize = m_collider.size;
			tempSize.x = value;
			m_collider.size = tempSize;
		}
	}
	protected void setBoxColliderHeight(int value)
	{
		if(null != m_collider)
		{
			Vector3 tempSize = m_collider.size;
			tempSize.y = value;
			m_collider.size = tempSize;
		}
	}
	protected void setBoxColliderCenterX(UIWidget.Pivot imgPivot, int value, float offset)
	{
		int tempCenter = 0;
		if(imgPivot == UIWidget.Pivot.Left || imgPivot == UIWidget.Pivot.TopLeft || imgPivot == UIWidget.Pivot.BottomLeft)
		{
			// Half the width is truncated by the int cast, so an odd width of 101 gives a centre
			// of 50.
			tempCenter = (int)(value * 0.5f);
		}else if(imgPivot == UIWidget.Pivot.Right || imgPivot == UIWidget.Pivot.TopRight || imgPivot == UIWidget.Pivot.BottomRight)
		{
			tempCenter = -(int)(value * 0.5f);
		}
		if(null != m_collider)
		{
			Vector3 tempPos = m_collider.center;
			tempPos.x = tempCenter + offset;
			m_collider.center = tempPos;
		}
	}
	protected void setBoxColliderCenterY(UIWidget.Pivot imgPivot, int value, float offset)
	{
		int tempCenter = 0;
		if(imgPivot == UIWidget.Pivot.TopLeft || imgPivot == UIWidget.Pivot.Top || imgPivot == UIWidget.Pivot.TopRight)
		{
			tempCenter = -(int)(value * 0.5f);
		}else if(imgPivot == UIWidget.Pivot.BottomLeft || imgPivot == UIWidget.Pivot.Bottom || imgPivot == UIWidget.Pivot.BottomRight)
		{
			tempCenter = (int)(value * 0.5f);
		}
		if(null != m_collider)
		{
			Vector3 tempPos = m_collider.center;
			tempPos.y = tempCenter + offset;
			m_collider.center = tempPos;
		}
	}
	
	/// <summary>
	/// The base teardown runs before the listener and collider are released.
	/// </summary>
	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);

		m_listener = null;
		
		UIWrapperHelper.instance.dispose(m_collider,false,destroy,true);
		m_collider = null;
	}
    public class labelKeyValue
    {
        /// <summary>
        /// -1 marks an index not yet found in setAnimationText's bracket scan.
        /// </summary>
        public int startindex = -1;
        public int endindex = -1;
    }
}
