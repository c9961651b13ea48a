/*
 * Fills one row of a ranking list and also the pinned row for the local player. setDetails stores
 * the record as the row's param, then chooses between a rank sprite and a rank label and shows or
 * hides the look button. It also stores the player id on m_rankSP, and updateFriState reads that
 * id back to pick a status icon. rankType 1 hides the power display. rankType 2 shows it, taking
 * the local player's own power from live role data instead of the record.
 */
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;
using UnityEngine;

namespace CyviDor
{
	public class PKRankItemWrapper : UIParamWrapper
	{
		public UISpriteWrapper m_bgSP;

		public UILabelWrapper m_rankLB;

		public UILabelWrapper m_nameLB;

		public UILabelWrapper m_levelLB;

		public UIWrapper m_powerContainer;

		public AnimationNumberWrapper m_powerHooK;

		public UISpriteWrapper m_headMC;

		public UISpriteWrapper m_rankSP;

		public UISpriteWrapper m_stateSP;

		public UIImageButtonWrapper m_btnLook;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_stateSP, false, destroy, true);
			m_stateSP = null;
			UIWrapperHelper.instance.dispose(m_bgSP, false, destroy, true);
			m_bgSP = null;
			UIWrapperHelper.instance.dispose(m_rankLB, false, destroy, true);
			m_rankLB = null;
			UIWrapperHelper.instance.dispose(m_nameLB, false, destroy, true);
			m_nameLB = null;
			UIWrapperHelper.instance.dispose(m_levelLB, false, destroy, true);
			m_levelLB = null;
			UIWrapperHelper.instance.dispose(m_powerContainer, false, destroy, true);
			m_powerContainer = null;
			UIWrapperHelper.instance.dispose(m_powerHooK, false, destroy, true);
			m_powerHooK = null;
			UIWrapperHelper.instance.dispose(m_headMC, false, destroy, true);
			m_headMC = null;
			UIWrapperHelper.instance.dispose(m_rankSP, false, destroy, true);
			m_rankSP = null;
			UIWrapperHelper.instance.dispose(m_btnLook, false, destroy, true);
			m_btnLook = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}

		public void updateFriState()
		{
			// Rows without a state sprite skip the status update entirely.
			if (m_stateSP != null)
			{
				// The id comes from m_rankSP's param, which setDetails sets, so this only works
				// after setDetails has run once.
				int playerId = (int)m_rankSP.getParam();
				string nameIconSpriteName = RoleUtility.getNameIconSpriteName(playerId);
				// A non-empty sprite name shows the icon, and an empty one hides it.
				if (!nameIconSpriteName.Equals(string.Empty))
				{
					m_stateSP.spriteName = nameIconSpriteName;
					m_stateSP.show();
				}
				else
				{
					m_stateSP.hide();
				}
			}
		}

		public void setDetails(ClientPKMatchPlayerInfo playerInfo, int rankType)
		{
			setParam(playerInfo);
			m_rankLB.text = playerInfo.rank.ToString();
			m_rankSP.spriteName = StringUtils.combine("rank", playerInfo.rank);
			// Ranks 1 to 3 use a sprite whose name combines "rank" with the number. Higher ranks
			// hide the sprite and show the number as text. A rank of 0 or below also takes the
			// sprite branch.
			if (playerInfo.rank > 3)
			{
				m_rankSP.hide();
				m_rankLB.show();
			}
			else
			{
				m_rankSP.show();
				m_rankLB.hide();
			}
			if (m_btnLook != null)
			{
				if (playerInfo.playerid != GameCommonInfo.MY_UID)
				{
					m_btnLook.show();
				}
				else
				{
					m_btnLook.hide();
				}
				// This check runs after the local-player check, so an id of zero or below hides
				// the button even for another player. The button's param is set whether or not the
				// button is shown.
				if (playerInfo.playerid <= 0)
				{
					m_btnLook.hide();
				}
				m_btnLook.setParam(playerInfo.playerid);
			}
			m_rankSP.setParam(playerInfo.playerid);
			updateFriState();
			m_headMC.spriteName = RoleData.getCareerHeadStr(playerInfo.career);
			m_nameLB.text = GameFunction.getServerMergeName(playerInfo.name, playerInfo.playerid, -1);
			m_levelLB.text = LanguageConfig.instance.getCommonString(873, playerInfo.level);
			// rankType 1 returns before the power code. Any type other than 1 or 2 leaves the
			// power container as it was.
			if (rankType == 1)
			{
				m_powerContainer.hide();
				return;
			}
			if (rankType == 2)
			{
				m_powerContainer.show();
				int power = playerInfo.power;
				// The local player's row shows current role power, so it can differ from the power
				// in the server record.
				if (playerInfo.playerid == GameCommonInfo.MY_UID)
				{
					power = AppCC.instance.myPlayerController.getRoleData().getPKPower();
				}
				m_powerHooK.setNum(power, power, 0f, 0f, null);
			}
		}
	}
}
