/*
 * Shows the local player and one chosen opponent from the current PK match list side by side.
 * setDetails finds both in the PkMatchProxy player list. If the opponent is missing, it shows a
 * prompt and closes the window; otherwise it fills both panels and stores the opponent's playerid
 * on the fight and look buttons. Only the look button is listened to here, and its click reads
 * that id back to open the player's info.
 */
using UnityEngine;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	class PkMatchFightView : UIWindowWrapper,IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose = null;
		public UIImageButtonWrapper m_btnFight = null;
        public UIImageButtonWrapper m_btnLook = null;

        public PkFightPersonWrapper m_myWrapper = null;
		public PkFightPersonWrapper m_otherWrapper = null;
		

		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);

            UIWrapperHelper.instance.dispose(m_btnLook, false, destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);

			UIWrapperHelper.instance.dispose (m_btnFight, false, destroy);

			UIWrapperHelper.instance.dispose (m_myWrapper, false, destroy);
			UIWrapperHelper.instance.dispose (m_otherWrapper, false, destroy);
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();

            m_btnLook.addListener(this);
		}



        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnLook))
            {
                // The param is the opponent's playerid stored by setDetails, unboxed as an int.
                int targetCharid = (int)((IUIParamWrapper)wrapper).getParam();
                RoleUtility.lookInfo(targetCharid, true);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void setDetails(int charid)
        {

            PkMatchProxy pkmatchProxy = ApplicationFacade.getInstance().
                RetrieveProxy(ProxyNameDefine.PKMATCH_PROXY) as PkMatchProxy;
            ClientPKMatchPlayerInfo myInfo = null;
            ClientPKMatchPlayerInfo otherInfo = null;
            MessagePKMatchListNoti info = pkmatchProxy.getPkMatchInfo();
            // A single pass finds both entries; if charid equals the local UID, both references
            // end up on the same entry.
            foreach (var item in info.players)
            {
                if (item.playerid == GameCommonInfo.MY_UID)
                {
                    myInfo = item;
                }
                if (item.playerid == charid)
                {
                    otherInfo = item;
                }
            }

            // An opponent missing from the list ends setup early: a guide prompt is shown and the
            // fight window is hidden before either panel is filled.
            if (otherInfo == null)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(880), true);
                GameFunction.hideMediator(WindowMediatorNameDefine.PK_MATCH_FIGHT_MEDIATOR);
                return;
            }

            m_myWrapper.setDetails(myInfo);
            m_otherWrapper.setDetails(otherInfo);

            m_btnFight.setParam(otherInfo.playerid);
            m_btnLook.setParam(otherInfo.playerid);

            // The look button appears only for a positive playerid; zero or negative ids keep it
            // hidden.
            if (otherInfo.playerid > 0)
            {
                m_btnLook.show();
            }
            else
            {
                m_btnLook.hide();
            }
        }
	}
}
