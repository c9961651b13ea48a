/*
 * Makes the clickable label the text target of a UITextList on the same GameObject, finding or
 * adding that list on init and on the first append, and forwards the list's clicks to
 * textListClickCallback. Lines are appended and scrolled through the list, and disposal hands the
 * list to the wrapper helper and drops the reference.
 */
using System;
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIScrollLabelWrapper")]
public class UIScrollLabelWrapper : UIClickableLabelWrapper
{
	[SerializeField]public UITextList m_textList;

    public UIStatic.UIDelegate<UIScrollLabelWrapper> textListClickCallback = null;

	protected override void OnInit () {
		base.OnInit ();
		this.init ();
	}
	private void init(){
		if (this.m_textList == null) {
			this.m_textList = this.gameObject.GetComponent<UITextList>();
		}
		if (this.m_textList == null) {
			this.m_textList = this.gameObject.AddComponent<UITextList>();
		}
		this.m_textList.textLabel = this;
		this.m_textList.onClick = this.onTextListClick;
        // Content is clamped to the label's size.
        this.overflowMethod = UILabel.Overflow.ClampContent;
	}


    protected void onTextListClick()
    {
        if (this.textListClickCallback != null)
        {
            this.textListClickCallback(this);
        }
    }

	public UITextList.Style style{
		get{return this.m_textList.style;}
		set{this.m_textList.style = value;}
	}
	
	/**获取格式化后的下一行字符串**/
    public string getNextStr(string value,string blank ="         ")
    {
		// Wraps value using this label's text settings. When the text spans several lines, the
		// first line is dropped, each remaining line is prefixed with blank, and the result is
		// wrapped again. This repeats until the text fits on one line, and that line is returned.
		string val = string.Empty;
		this.m_textList.textLabel.UpdateNGUIText ();
		NGUIText.WrapText (value, out val, false, true);

		string[] list = val.Split(new char[] { '\n' });
		if (list.Length > 1) {
			string res = string.Empty;
			for(int i=1;i< list.Length;i++){
				string item = list[i];
				string temp = StringUtils.combine(blank, item);
				res = StringUtils.combine(res,temp);
			}
			return this.getNextStr(res,blank);
		}

        return list[0];
    }
    public void appendNextLineBlankScrollText(string value,string blank = "         ")
    {
        this.appendScrollText(value, true);
    }
    public void appendScrollText(string value, bool scrollToBottom = true)
    {
        // Finds or creates the text list if OnInit has not yet run.
        if (this.m_textList == null)
        {
            this.init();
        }
        this.m_textList.Add(value);
		if (scrollToBottom) {
			// scrollValue 1 is the bottom of the list and 0 is the top.
			this.m_textList.scrollValue = 1;
		}
    }
	/**
	文本滑动到开始（顶部）位置**/
	public void scrollToTop(){
		this.m_textList.scrollValue = 0;
	}
    
    public void clearScrollText()
    {
        // Clearing before the list exists does nothing.
        if (this.m_textList == null)
        {
            return;
        }
        this.m_textList.Clear();
    }
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        // The list is released through the helper before the reference is dropped.
        UIWrapperHelper.instance.dispose(this.m_textList, false, destroy, true);
        this.m_textList = null;
    }

}
