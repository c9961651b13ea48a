/*
 * Shows a scrolling two-column log of center notices: a title label beside a content label, both
 * grown by appending text. setChatMsg formats chat messages and setSystemMsg formats system and
 * invite notices. Each text is measured on m_computeTxt, and the title gets one newline per extra
 * wrapped row so both columns stay in line. reset clears both columns and scrolls back to the top.
 */
namespace CyviDor
{
    using com.bridano.v2.chat;
    using System;
    using UnityEngine;

    public class ScrollChatWrapper : UIWrapper
    {
        public UIScrollViewWrapper m_ScrollWrapper;
        public UILabelWrapper m_titleTxt;
        public UILabelWrapper m_contentTxt;
        public UILabelWrapper m_computeTxt;
        /// <summary>
        /// The most recently added notice.
        /// </summary>
        protected CenterNoticeVO m_data;
        /// <summary>
        /// Height of one printed text row, in the same units as printedSize, used to count how many
        /// rows a message wraps to.
        /// </summary>
        public int oneHeight = 0x15;

        /// <summary>
        /// Routes by m_bChatMsg. It then scrolls to the top and then to the bottom, so the view
        /// ends at the newest line.
        /// </summary>
        public void addChatData(CenterNoticeVO centerVO)
        {
            if (centerVO.m_bChatMsg)
            {
                this.setChatMsg(centerVO);
            }
            else
            {
                this.setSystemMsg(centerVO);
            }
            this.m_ScrollWrapper.scrollToTop(true);
            this.m_ScrollWrapper.scrollToBottom(true);
        }

        /// <summary>
        /// Acts only on popup entries of type 1, handing them to RoleUtility; any other type is
        /// ignored.
        /// </summary>
        public void onClickPopUpMenu(PopbtnInfo info)
        {
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_titleTxt, false, destroy, true);
            this.m_titleTxt = null;
            UIWrapperHelper.instance.dispose(this.m_contentTxt, false, destroy, true);
            this.m_contentTxt = null;
            UIWrapperHelper.instance.dispose(this.m_computeTxt, false, destroy, true);
            this.m_computeTxt = null;
            this.m_data = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            this.m_ScrollWrapper.scrollToTop(true);
            this.m_titleTxt.clearText();
            this.m_contentTxt.clearText();
        }

        /// <summary>
        /// A separating newline goes into both columns only when content already exists, so the
        /// first entry starts with no blank line. Channel 1 and every other channel use different
        /// title and format strings.
        /// </summary>
        private void setChatMsg(CenterNoticeVO centerVO)
        {
            if (!((UILabel) this.m_contentTxt).text.Equals(string.Empty))
            {
                this.m_contentTxt.appendText("\n");
                this.m_titleTxt.appendText("\n");
            }
            this.m_data = centerVO;
            MessageChat chatMsg = centerVO.m_chatMsg;
            string title = string.Empty;
            string content = chatMsg.msg;
            string senderName = GameFunction.getServerMergeName(chatMsg.name, chatMsg.player_id, -1);
            if (chatMsg.channel == 1)
            {
                title = LanguageConfig.instance.getCommonString(0x8cc, new object[0]);
                content = LanguageConfig.instance.getCommonString(0x8d1, new object[] { senderName, chatMsg.msg });
                // For this inner channel, the content uses a format that takes only the sender
                // name, without msg.
                if (chatMsg.innerchannel == CenterNoticeVO.YU_YIN_INNER_CHANNEL)
                {
                    content = LanguageConfig.instance.getCommonString(0x98c, new object[] { senderName });
                }
            }
            else
            {
                title = LanguageConfig.instance.getCommonString(0x8cf, new object[0]);
                content = LanguageConfig.instance.getCommonString(0x8d3, new object[] { senderName, chatMsg.msg });
                if (chatMsg.innerchannel == CenterNoticeVO.YU_YIN_INNER_CHANNEL)
                {
                    content = LanguageConfig.instance.getCommonString(0x98d, new object[] { senderName });
                }
            }
            ((UILabel) this.m_computeTxt).text = content;
            // For example, a printed height of 50 with oneHeight 21 gives 50 / 21 = 2 rows, so one
            // newline is added to the title. A height under one row gives 0, which is raised to 1.
            int textHeight = (int) ((UILabel) this.m_computeTxt).printedSize.y;
            int rows = textHeight / this.oneHeight;
            if (rows == 0)
            {
                rows = 1;
            }
            for (int i = 1; i < rows; i++)
            {
                title = StringUtils.combine(title, new object[] { "\n" });
            }
            this.m_titleTxt.appendText(title);
            this.m_contentTxt.appendText(content);
        }

        /// <summary>
        /// Same layout steps as setChatMsg. Invite notices use a title and a format that include
        /// the sender's merged server name, and other notices show only contentChat.
        /// </summary>
        private void setSystemMsg(CenterNoticeVO centerVO)
        {
            if (!((UILabel) this.m_contentTxt).text.Equals(string.Empty))
            {
                this.m_contentTxt.appendText("\n");
                this.m_titleTxt.appendText("\n");
            }
            this.m_data = centerVO;
            MessageSysMsg msg = centerVO.m_msg;
            string title = string.Empty;
            string content = string.Empty;
            if (centerVO.m_bInvite)
            {
                int charid = msg.charid;
                string senderName = GameFunction.getServerMergeName(msg.name, charid, -1);
                title = LanguageConfig.instance.getCommonString(0x8ce, new object[0]);
                content = LanguageConfig.instance.getCommonString(0x8d2, new object[] { senderName, centerVO.contentChat });
            }
            else
            {
                title = LanguageConfig.instance.getCommonString(0x8cb, new object[0]);
                content = LanguageConfig.instance.getCommonString(0x8d0, new object[] { centerVO.contentChat });
            }
            ((UILabel) this.m_computeTxt).text = content;
            // Same row count as in setChatMsg: the printed height divided by oneHeight, at least
            // 1.
            int textHeight = (int) ((UILabel) this.m_computeTxt).printedSize.y;
            int rows = textHeight / this.oneHeight;
            if (rows == 0)
            {
                rows = 1;
            }
            for (int i = 1; i < rows; i++)
            {
                title = StringUtils.combine(title, new object[] { "\n" });
            }
            this.m_titleTxt.appendText(title);
            this.m_contentTxt.appendText(content);
        }
    }
}
