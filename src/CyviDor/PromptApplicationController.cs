/*
 * Turns calls from game modules into PromptInfo objects and hands them to one registered
 * presentation listener, which displays them; each info carries the caller's IPromptEventListener
 * and param along with it. doInitialize must run before any button-label call, because it creates
 * the map that setButtonLabel, getButtonLabel and clearButtonLabel read. Every show and clear
 * method checks the listener first, so until addPromptApplicationEventListener is called they all
 * do nothing. Boxes reach the listener through one of three calls: onAppendPromptInfo for most
 * boxes, onShowPromptInfo for the immediate and blocking guide boxes, and onShowPromptFloatInfo
 * for float-up boxes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 提示系统的应用层.
    /// 它一方面接收接口的发过来的命令并显示给表现层,也将表现层的点击上次返回的结果传递给使用了接口的模块.
    /// </summary>
    public class PromptApplicationController : IApplicationController, IPromptApplicationController
    {
        ////////////////////////////////////////////////////////////////  接口

        /// <summary>
        /// 底部提示框Offset系数(相对于界面高度)
        /// </summary>
        public static float BOTTOM_PROMPT_OFFSET = 100f;

        /// <summary>
        /// Creates a new, empty label map, so calling it a second time discards every label set so
        /// far. It always reports success.
        /// </summary>
        public bool doInitialize()
        {
            m_buttonLabelMap = new Dictionary<PromptDefine.ButtonStyle, string>();
            return true;
        }

        /// <summary>
        /// Resetting uses clearAllPrompts, the clear-and-hide path, rather than clearPrompt. Float
        /// prompts are cleared as well.
        /// </summary>
        public void doResetController()
        {
            clearAllPrompts();
        }

        public void addPromptApplicationEventListener(IPromptApplicationEventListener listener)
        {
            // Only one listener is kept. A second call replaces the first, and passing null turns
            // every show and clear method back into a no-op.
            m_listener = listener;
        }

        public void setButtonLabel(PromptDefine.ButtonStyle style, string label)
        {
            // Existing styles are overwritten in place, because Dictionary.Add would throw on a
            // duplicate key.
            if (m_buttonLabelMap.ContainsKey(style))
            {
                m_buttonLabelMap[style] = label;
            }
            else
            {
                m_buttonLabelMap.Add(style, label);
            }
        }
        public string getButtonLabel(PromptDefine.ButtonStyle style)
        {
            // A label set through setButtonLabel always wins. Without one, Ok and Cancel fall back
            // to entries 475 and 476 of LanguageConfig's common strings, and None gets an empty
            // string.
            if (m_buttonLabelMap.ContainsKey(style))
            {
                return m_buttonLabelMap[style];
            }
            else if (style == PromptDefine.ButtonStyle.Ok)
            {
                return LanguageConfig.instance.getCommonString(475); //"确定";
            }
            else if (style == PromptDefine.ButtonStyle.Cancel)
            {
                return LanguageConfig.instance.getCommonString(476); //"取消";
            }
            else
            {
                return string.Empty;
            }
        }
        public void clearButtonLabel(PromptDefine.ButtonStyle style)
        {
            // Removing a style brings back the fallback from getButtonLabel. Removing a style that
            // was never set does nothing.
            if (m_buttonLabelMap.ContainsKey(style))
            {
                m_buttonLabelMap.Remove(style);
            }
        }

        /// <summary>
        /// Differs from clearAllPrompts only in asking the listener to clear the main prompt rather
        /// than clear and hide it. Float prompts are cleared either way.
        /// </summary>
        public void clearPrompt()
        {
            if (m_listener != null)
            {
                m_listener.onClearPrompt();
                m_listener.onClearFloatPrompt();
            }
        }
        public void clearAllPrompts()
        {
            if (m_listener != null)
            {
                m_listener.onClearAndHidePrompt();
                m_listener.onClearFloatPrompt();
            }
        }

        /// <summary>
        /// Builds a Simple box with no param or listener, so no click result goes back to any
        /// caller. It is flagged to disappear on its own and plays no sound by default.
        /// </summary>
        public void showSimplePromptMessageBox(string content, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.None)
        {
            if (m_listener != null)
            {
                m_listener.onAppendPromptInfo(new PromptMessageInfo(PromptDefine.DisplayDetails.Simple, 
                    content,
                    null,
                    null,
                    true,
                    audioStyle));
            }
        }

        /// <summary>
        /// Builds the same Simple info as showSimplePromptMessageBox, but sends it through the
        /// float channel and uses the Item sound by default.
        /// </summary>
        public void showSimplePromptFloatUpBox(string content, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                m_listener.onShowPromptFloatInfo(new PromptMessageInfo(PromptDefine.DisplayDetails.Simple,
                    content,
                    null,
                    null,
                    true,
                    audioStyle));
            }
        }

        public void showAttrArtPromptFloatUpBox(List<KeyValueVO> attrList, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                // Sends one float info per attribute, in list order, each auto-disappearing and
                // using the same sound. The count is read only after the listener check, so a null
                // list throws only when a listener is set. An empty list sends nothing.
                int attrCount = attrList.Count;
                for (int i = 0; i < attrCount; i++)
                {
                    m_listener.onShowPromptFloatInfo(new PromptAttrInfo(attrList[i],
                    null,
                    null,
                    true,
                    audioStyle));
                }
            }
        }

        /// <summary>
        /// Builds a confirm box whose alignment and overflow replace the Center and ResizeHeight
        /// defaults of PromptConfirmMessageInfo.
        /// </summary>
        public void showFreePromptMessageBox(string content, string title, object param, PromptDefine.ButtonStyle button, NGUIText.Alignment alignment, UILabel.Overflow overflow, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm)
        {
            if (m_listener != null)
            {
                PromptConfirmMessageInfo info = new PromptConfirmMessageInfo(content, title, button, param, listener, audioStyle);
                info.contentAlignment = alignment;
                info.contentOverflow = overflow;
                m_listener.onAppendPromptInfo(info);
            }
        }

        /// <summary>
        /// Adds a sub-content line to the free box. The two spacing arguments are copied onto the
        /// info as hasButtonLabelSpacingX and buttonLabelSpacingX; no other controller method sets
        /// them.
        /// </summary>
        public void showFreePromptMessageBox(string content, string subContent, string title, object param, PromptDefine.ButtonStyle button, NGUIText.Alignment alignment, UILabel.Overflow overflow, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm
            ,bool hasLabelSpacingX = false,int labelSpacingX = 0)
        {
            if (m_listener != null)
            {
                PromptConfirmMessageInfo info = new PromptConfirmMessageInfo(content, subContent, title, button, param, listener, audioStyle);
                info.contentAlignment = alignment;
                info.contentOverflow = overflow;
                info.hasButtonLabelSpacingX = hasLabelSpacingX;
                info.buttonLabelSpacingX = labelSpacingX;
                m_listener.onAppendPromptInfo(info);
            }
        }

        /// <summary>
        /// Builds a confirm box with the default alignment and overflow. It never auto-disappears,
        /// because PromptConfirmMessageInfo passes false to its base.
        /// </summary>
        public void showPromptMessageBox(string content, string title, object param, PromptDefine.ButtonStyle button, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm)
        {
            if (m_listener != null)
            {
                m_listener.onAppendPromptInfo(new PromptConfirmMessageInfo(content, title, button, param, listener, audioStyle));
            }
        }

        public void showPromptMessageBox(string content,string subContent, string title, object param, PromptDefine.ButtonStyle button, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm)
        {
            if (m_listener != null)
            {
                m_listener.onAppendPromptInfo(new PromptConfirmMessageInfo(content, subContent, title, button, param, listener, audioStyle));
            }
        }

        /// <summary>
        /// The entries of items are copied into the info's own list, so later changes to the
        /// caller's list do not alter the box. This box does not auto-disappear.
        /// </summary>
        public void showPromptItemBox(List<KeyValueVO> items, object param, IPromptEventListener listener = null, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                m_listener.onAppendPromptInfo(new PromptItemInfo(items,
                    param,
                    listener,
                    false,
                    audioStyle));
            }
        }

        public void showPromptItemBoxFloatUp(KeyValueVO item, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                m_listener.onShowPromptFloatInfo(new PromptItemInfo(item,
                    null,
                    null,
                    true,
                    audioStyle));
            }
        }

        /// <summary>
        /// Unlike showPromptItemBox, each item becomes its own auto-disappearing float info instead
        /// of one info holding the whole list.
        /// </summary>
        public void showPromptItemBoxFloatUp(List<KeyValueVO> items, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                int itemCount = items.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    m_listener.onShowPromptFloatInfo(new PromptItemInfo(items[i],
                    null,
                    null,
                    true,
                    audioStyle));
                }
            }
        }

        public void showBottomPromptItemBox(KeyValueVO item, object param, IPromptEventListener listener = null, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                PromptItemInfo info = new PromptItemInfo(item,
                    param,
                    listener,
                    autoDisappear,
                     audioStyle);
                // Sets the y offset to minus (half the UI height less BOTTOM_PROMPT_OFFSET), where
                // BOTTOM_PROMPT_OFFSET is subtracted as a plain amount rather than multiplied by
                // the height. For example, with a UI height of 720: 720 * 0.5 - 100 = 260, so y
                // becomes -260. The int cast truncates any fraction toward zero.
                // BOTTOM_PROMPT_OFFSET is a mutable static, so changing it affects every bottom
                // box built afterwards.
                info.setOffset(0, -(int)(GameCommonInfo.GAME_UI_HEIGHT * 0.5f - BOTTOM_PROMPT_OFFSET));
                m_listener.onAppendPromptInfo(info);
            }
        }

        /// <summary>
        /// Builds an assist box tagged with a built-in icon type. It does not auto-disappear.
        /// </summary>
        public void showPromptAssistBox(string content, object param, IPromptEventListener listener, GameCommonRes.IconType iconType = GameCommonRes.IconType.None, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                m_listener.onAppendPromptInfo(new PromptIconMessageInfo(PromptDefine.DisplayDetails.Assist,
                    content,
                    param,
                    listener,
                    iconType,
                    false,
                    audioStyle));
            }
        }

        /// <summary>
        /// In this overload the icon comes from an atlas and a sprite name, and
        /// PromptIconMessageInfo marks it as IconType.Custom.
        /// </summary>
        public void showPromptAssistBox(string content, object param, IPromptEventListener listener, string atlas, string sprite, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                m_listener.onAppendPromptInfo(new PromptIconMessageInfo(PromptDefine.DisplayDetails.Assist,
                    content,
                    param,
                    listener,
                    atlas,
                    sprite,
                    false,
                    audioStyle));
            }
        }

        public void showBottomPromptAssistBox(string content, object param, IPromptEventListener listener, GameCommonRes.IconType iconType = GameCommonRes.IconType.None, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                PromptIconMessageInfo info = new PromptIconMessageInfo(PromptDefine.DisplayDetails.Assist,
                    content,
                    param,
                    listener,
                    iconType,
                    false,
                    audioStyle);
                // Uses the same bottom offset as showBottomPromptItemBox. This icon-type overload
                // always passes false for auto-disappear, while the atlas overload lets the caller
                // choose.
                info.setOffset(0, -(int)(GameCommonInfo.GAME_UI_HEIGHT * 0.5f - BOTTOM_PROMPT_OFFSET));
                m_listener.onAppendPromptInfo(info);
            }
        }

        public void showBottomPromptAssistBox(string content, object param, IPromptEventListener listener, string atlas, string sprite, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item)
        {
            if (m_listener != null)
            {
                PromptIconMessageInfo info = new PromptIconMessageInfo(PromptDefine.DisplayDetails.Assist,
                    content,
                    param,
                    listener,
                    atlas,
                    sprite,
                    autoDisappear,
                    audioStyle);
                info.setOffset(0, -(int)(GameCommonInfo.GAME_UI_HEIGHT * 0.5f - BOTTOM_PROMPT_OFFSET));
                m_listener.onAppendPromptInfo(info);
            }
        }

        public void showBottomPromptGuideBox(string content, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common)
        {
            if (m_listener != null)
            {
                PromptMessageInfo info = new PromptMessageInfo(PromptDefine.DisplayDetails.Guide,
                    content,
                    null,
                    null,
                    autoDisappear,
                    audioStyle);
                // Applies the same bottom offset to a Guide box that has no param or listener.
                info.setOffset(0, -(int)(GameCommonInfo.GAME_UI_HEIGHT * 0.5f - BOTTOM_PROMPT_OFFSET));
                m_listener.onAppendPromptInfo(info);
            }
        }

        public void showPromptGuideBox(string content, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common)
        {
            if (m_listener != null)
            {
                m_listener.onAppendPromptInfo(new PromptMessageInfo(PromptDefine.DisplayDetails.Guide,
                    content,
                    null,
                    null,
                    autoDisappear,
                    audioStyle));
            }
        }

        public void showPromptGuideBoxImmediately(string content, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common)
        {
            if (m_listener != null)
            {
                // Builds the same Guide info as showPromptGuideBox, but delivers it with
                // onShowPromptInfo instead of onAppendPromptInfo.
                m_listener.onShowPromptInfo(new PromptMessageInfo(PromptDefine.DisplayDetails.Guide,
                    content,
                    null,
                    null,
                    autoDisappear,
                    audioStyle));
            }
        }

        public void showPromptGuideBoxBlock(string content, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common)
        {
            if (m_listener != null)
            {
                PromptMessageInfo info = new PromptMessageInfo(PromptDefine.DisplayDetails.Guide,
                    content,
                    null,
                    null,
                    false,
                    audioStyle);
                // Marks the guide box as blocking and never lets it auto-disappear. Like the
                // immediate variant, it goes through onShowPromptInfo.
                info.setAsBlock();
                m_listener.onShowPromptInfo(info);
            }
        }

        public void showPrompMutiBox(List<string> contents,object param,IPromptEventListener listener=null,PromptDefine.AudioStyle audioStyle= PromptDefine.AudioStyle.Common)
        {
            if (m_listener != null)
            {
                // Uses the list constructor, so useMultiContent is set and content stays empty.
                // The list is stored rather than copied, so the caller's later edits to it show up
                // in the info.
                m_listener.onAppendPromptInfo(new PromptMessageInfo(PromptDefine.DisplayDetails.Guide,
                    contents,
                    param,
                    listener,
                    false,
                    audioStyle));
            }
        }

        public void showPromptCostBox(string content, KeyValueVO costvo, object param, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm)
        {
            if (m_listener != null)
            {
                // The title is empty and the buttons are chosen by PromptCostConfirmMessageInfo,
                // not by the caller.
                m_listener.onAppendPromptInfo(new PromptCostConfirmMessageInfo(content,
                    costvo,
                    param,
                    listener,
                    audioStyle));
            }
        }

        public void showPromptCostTwoLineBox(string content1, string content2, KeyValueVO costvo, object param, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm)
        {
            if (m_listener != null)
            {
                // content2 is stored as leftContent and sets needLeftContent. That is the only
                // difference from showPromptCostBox.
                m_listener.onAppendPromptInfo(new PromptCostConfirmMessageInfo(content1,content2,
                    costvo,
                    param,
                    listener,
                    audioStyle));
            }
        }

        ////////////////////////////////////////////////////////////////  内部
        private Dictionary<PromptDefine.ButtonStyle, string> m_buttonLabelMap;
        /// <summary>
        /// Set only by addPromptApplicationEventListener. The null check at the top of every show
        /// and clear method reads this field.
        /// </summary>
        private IPromptApplicationEventListener m_listener;
    }
}
