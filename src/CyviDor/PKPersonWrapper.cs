/*
 * Fills one opponent entry from a ClientPKMatchPlayerInfo, showing rank, power, career portrait
 * and a server-qualified name. The whole record becomes this wrapper's param and the player id
 * becomes the fight button's param, so a click handler can read either one back.
 */
using com.bridano.v2.pkmatch;
using UnityEngine;

namespace CyviDor
{
	public class PKPersonWrapper : UIParamWrapper
	{
		public UISpriteWrapper m_headSP;

		public UILabelWrapper m_rankLB;

		public UILabelWrapper m_powerLB;

		public UILabelWrapper m_nameLB;

		public UIImageButtonWrapper m_btnFight;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_headSP, false, destroy, true);
			m_headSP = null;
			UIWrapperHelper.instance.dispose(m_rankLB, false, destroy, true);
			m_rankLB = null;
			UIWrapperHelper.instance.dispose(m_powerLB, false, destroy, true);
			m_powerLB = null;
			UIWrapperHelper.instance.dispose(m_nameLB, false, destroy, true);
			m_nameLB = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}

		public void setDetails(ClientPKMatchPlayerInfo playerInfo)
		{
			// The record must not be null, because its fields are read straight after it is
			// stored.
			setParam(playerInfo);
			m_rankLB.text = playerInfo.rank.ToString();
			m_powerLB.text = playerInfo.power.ToString();
			// The fight button carries only the player id, not the full record.
			m_btnFight.setParam(playerInfo.playerid);
			m_headSP.spriteName = RoleData.getCareerHeadStr(playerInfo.career);
			m_nameLB.text = GameFunction.getServerMergeName(playerInfo.name, playerInfo.playerid, -1);
		}
	}
}
