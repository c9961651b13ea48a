/*
 * Shows one server entry as a clickable button in one of two layouts. The role layout shows the
 * role level, server name and id, and the server layout shows the server name and id. A recommend
 * or hot badge and a tab movie-clip frame come from the server data. setDetails stores the
 * ServerItemData as the button param, hides both layouts and both badges through reset, fills
 * every label, then shows the matching badge and layout.
 */
namespace CyviDor
{
    public class ServerItemWrapper:UIImageButtonWrapper
    {
        public UIWrapper m_roleContain;
        public UILabelWrapper m_roleCountTxt;
        public UILabelWrapper m_roleServerLabel;
        public UILabelWrapper m_roleServerUID;

        public UIWrapper m_serverCon;
        public UILabelWrapper m_serverNameLabel;
        public UILabelWrapper m_serverUID;

        public UISpriteWrapper m_recommondSP;
        public UISpriteWrapper m_hotSP;
        public UIMovieClipWrapper m_tapMC;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_roleContain, false, destroy);
            m_roleContain = null;
            UIWrapperHelper.instance.dispose(m_roleServerLabel, false, destroy);
            m_roleServerLabel = null;
            UIWrapperHelper.instance.dispose(m_roleServerUID, false, destroy);
            m_roleServerUID = null;
            UIWrapperHelper.instance.dispose(m_serverCon, false, destroy);
            m_serverCon = null;
            UIWrapperHelper.instance.dispose(m_serverNameLabel, false, destroy);
            m_serverNameLabel = null;
            UIWrapperHelper.instance.dispose(m_serverUID, false, destroy);
            m_serverUID = null;
            UIWrapperHelper.instance.dispose(m_serverNameLabel, false, destroy);
            m_serverNameLabel = null;
            UIWrapperHelper.instance.dispose(m_recommondSP, false, destroy);
            m_recommondSP = null;
            UIWrapperHelper.instance.dispose(m_hotSP, false, destroy);
            m_hotSP = null;
            UIWrapperHelper.instance.dispose(m_roleCountTxt, false, destroy);
            m_roleCountTxt = null;
            UIWrapperHelper.instance.dispose(m_roleServerLabel, false, destroy);
            m_roleServerLabel = null;
            UIWrapperHelper.instance.dispose(m_serverNameLabel, false, destroy);
            m_serverNameLabel = null;
            UIWrapperHelper.instance.dispose(m_tapMC,false, destroy);
            m_tapMC = null;

        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Hides both layouts and both badges so setDetails can show just the parts the new data
        /// needs.
        /// </summary>
        public void reset()
        {
            m_roleContain.hide();
            m_serverCon.hide();
            m_hotSP.hide();
            m_recommondSP.hide();
        }
        public void setDetails(ServerItemData serverData,bool showRoleLv)
        {
            setParam(serverData);
            reset();
            // Both label sets are filled on every call, whichever layout ends up visible. Level
            // and id are formatted through localized common strings.
            m_roleCountTxt.text = LanguageConfig.instance.getCommonString(873, serverData.roleLevel);

            m_roleServerLabel.text = serverData.serverName;
            m_serverNameLabel.text = serverData.serverName;
            m_roleServerUID.text = LanguageConfig.instance.getCommonString(1809, serverData.showServerid);
            m_serverUID.text = LanguageConfig.instance.getCommonString(1809, serverData.showServerid);
            m_serverNameLabel.text = serverData.serverName;
            // The tab movie clip is stopped on the frame given by serverTap.
            m_tapMC.gotoAndStop(serverData.serverTap);

            // The recommend badge takes priority. The hot badge is shown only for servers that are
            // not recommended and have serverTap 2.
            if (serverData.recommand > 0)
            {
                m_recommondSP.show();
            }
            else if (serverData.serverTap == 2)
            {
                m_hotSP.show();
            }
            // The role layout needs both a role on the server and a caller that asks for it, and
            // it hides the hot badge. For example, recommand 1, roleLevel 30 and showRoleLv true
            // show the recommend badge with the role layout.
            if (serverData.roleLevel > 0 && showRoleLv)
            {
                m_roleContain.show();
                m_hotSP.hide();
            }
            else
            {
                m_serverCon.show();
            }
        }
    }
}
