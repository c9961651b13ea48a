/*
 * Shows one row of a damage ranking. The top three ranks appear as a rank sprite and the others as
 * a number. The row also shows the player's name, career head icon, damage and share of total
 * damage. setDetails stores the player id on m_rankSP and m_btnLook and then calls updateState,
 * which reads that id back to show or hide a status icon.
 */
using System;

using UnityEngine;
using com.bridano.v2.copy;

namespace CyviDor
{
	public class WorldBossRankItemWrapper : UIParamWrapper
	{
		public UISpriteWrapper m_rankSP;
        public UILabelWrapper m_rankLB;
        public UILabelWrapper m_nameTxt;
        public UILabelWrapper m_percentTxt;
        public UILabelWrapper m_demageTxt;
        public UISpriteWrapper m_headMC;
        public UIImageButtonWrapper m_btnLook;
        public UISpriteWrapper m_stateSP;
        public UIWrapper m_gangContain;
		
		protected override void onDispose(bool destroy)
		{
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_gangContain, false, destroy, true);
            m_gangContain = null;
			 
			UIWrapperHelper.instance.dispose(m_stateSP, false, destroy, true);
            m_stateSP = null;
			
            UIWrapperHelper.instance.dispose(m_btnLook, false, destroy, true);
            m_btnLook = null;
			
            UIWrapperHelper.instance.dispose(m_headMC, false, destroy, true);
            m_headMC = null;
			
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;
			
            UIWrapperHelper.instance.dispose(m_demageTxt, false, destroy, true);
            m_demageTxt = null;
			
            UIWrapperHelper.instance.dispose(m_percentTxt, false, destroy, true);
            m_percentTxt = null;
			
            UIWrapperHelper.instance.dispose(m_rankLB, false, destroy, true);
            m_rankLB = null;
			
            UIWrapperHelper.instance.dispose(m_rankSP, false, destroy, true);
            m_rankSP = null;


		}

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
		}


		protected override void onInitWrapperCreate()
		{
			base.onInitWrapperCreate();
		}

		
		public void updateState()
		{
			// The player id is read from m_rankSP's param, which setDetails sets first, so
			// updateState must not run before setDetails.
			int playerid = (int)m_rankSP.getParam();
			
			if (m_stateSP != null)
			{
				string spriteName = RoleUtility.getNameIconSpriteName(playerid);
				// An empty sprite name from RoleUtility means the player has no status icon, and
				// the icon is hidden.
				if (spriteName.Equals(string.Empty) == false)
				{
					m_stateSP.spriteName = spriteName;
					m_stateSP.show();
				}
				else
				{
					m_stateSP.hide();
				}
			}
		}
		
		public void setDetails(ClientBattleFightPlayerInfo playerInfo, int rank)
		{

           
            setParam(playerInfo);
            m_rankLB.text = rank.ToString();
            m_rankSP.spriteName = "rank" + rank;
            // Rank 2 shows sprite "rank2" with the label hidden, while rank 5 hides the sprite and
            // shows the label "5".
            if (rank > 3)
            {
                m_rankSP.hide();
                m_rankLB.show();
            }
            else
            {
                m_rankSP.show();
                m_rankLB.hide();
            }

            m_rankSP.setParam(playerInfo.playerid);
            updateState();
            m_btnLook.setParam(playerInfo.playerid);
            m_headMC.spriteName = RoleData.getCareerHeadStr(playerInfo.career);

            string name = GameFunction.getServerMergeName(playerInfo.name, playerInfo.playerid, -1);

            m_nameTxt.text = name;

            // all_hurt stays 1 when there is no fight info or its total is not positive, so
            // getPercentStr always gets a positive total.
            int all_hurt = 1;
            MessageBattleFightInfoNoti info = AppCC.instance.teamController.getBattleFightInfo();
            if (info != null && info.total_hurt > 0)
            {
                all_hurt = info.total_hurt;
            }
            int hurt = playerInfo.hurt;

            // With a total of 2000 and a player damage of 500, this calls getPercentStr(2000, 500)
            // and shows 500 as the damage text.
            string rate = ConfigDataUtility.getPercentStr(all_hurt, hurt);
            m_percentTxt.text = rate;
            m_demageTxt.text = hurt.ToString();


		}
	}
}
