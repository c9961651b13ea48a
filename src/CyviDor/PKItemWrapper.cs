/*
 * Fills one row of the PK ranking list from a ClientPKMatchPlayerInfo: name, power, rank, hourly
 * reputation, a fight button and an avatar. setDetails stores the info as the wrapper's param. If
 * the row is initialized later, onWrapperInitialized reads that param back to draw the avatar; if
 * the row is already initialized, setDetails draws it directly. setAvatar chooses between the role
 * render hook and the NPC model hook, and for a player whose role data is not cached it asks the
 * server for that player's public info.
 */
using UnityEngine;
using CyviDor;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	public class PKItemWrapper : UIParamWrapper
	{
		public TextFieldWrapper m_nameTxt;//名字
		public AnimationNumberWrapper m_powerHooK;//战力钩子
		public TextFieldWrapper m_rankTxt;//排名
		public TextFieldWrapper m_GetPointTxt;//领取声望
		public UIImageButtonWrapper m_btnFight;
		public UIRoleRenderHookWrapper m_avatar;
		public UIModelRenderHookWrapper m_npCAvatar;
		public PKItemWrapper () {}
		
		/// <summary>
		/// Runs the base disposal, then releases each child wrapper and clears its field.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
			m_nameTxt = null;
			UIWrapperHelper.instance.dispose(m_powerHooK, false, destroy);
			m_powerHooK = null;
			UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy);
			m_rankTxt = null;
			UIWrapperHelper.instance.dispose(m_GetPointTxt, false, destroy);
			m_GetPointTxt = null;
			UIWrapperHelper.instance.dispose(m_btnFight, false, destroy);
			m_btnFight = null;
			UIWrapperHelper.instance.dispose(m_avatar, false, destroy);
			m_avatar = null;
			UIWrapperHelper.instance.dispose(m_npCAvatar, false, destroy);
			m_npCAvatar = null;
		}
		
		protected override void onInitWrapper()
		{
			base.onInitWrapper ();
		}
		
		protected override void onWrapperInitialized()
		{
			base.onWrapperInitialized ();
			
			// This is the info stored by setDetails; when getParam gives null, no avatar is drawn.
			var playerInfo = (ClientPKMatchPlayerInfo)getParam ();
			if (playerInfo != null) {
				if (playerInfo.playertype == 2) {
					//是玩家
					setAvatar (playerInfo.playerid, playerInfo.career);
				} else {
					//是npc
					setAvatar (playerInfo.playerid, 0);
				}
			}
		}
		
		public void setDetails(ClientPKMatchPlayerInfo playerInfo, int myRank)
		{
			// 更新viewinfo
			setParam (playerInfo);
			//攻击按钮
			m_btnFight.setParam (playerInfo.playerid);
			
			//名字
			m_nameTxt.m_content.text = GameFunction.getServerMergeName(playerInfo.name, playerInfo.playerid);
			m_nameTxt.m_label.text = LanguageConfig.instance.getCommonString (873, playerInfo.rank);
			
			m_powerHooK.setNum(playerInfo.power, playerInfo.power);
			
			//排名
			m_rankTxt.m_content.text = playerInfo.rank.ToString ();
			
			//领取声望
			PkMatchRankConfigData conf=ConfigDataManagerCenter.getPkRankConfig(playerInfo.rank);
			m_GetPointTxt.m_content.text = LanguageConfig.instance.getCommonString (267,conf.getHourPoints() );
			
			
			//更新按钮状态
			/*
		    如果是自己
			按钮 h
			领取声望 s
		    其他人
			按钮 s
			领取声望 h
		    前3
			按钮 s
			声望 h
		    
		    */
			if (playerInfo.playerid == GameCommonInfo.MY_UID) {
				m_btnFight.hide ();
				m_GetPointTxt.show ();
			} else if (playerInfo.playerid != GameCommonInfo.MY_UID && playerInfo.rank <= 3) {
				m_btnFight.show ();
				PkMatchGapConfigData player_gapdata = ConfigDataManagerCenter.getPkGapConfig(myRank);
				//判断能否击败第三
				m_btnFight.isEnabled = player_gapdata.canFightTop3();
				m_GetPointTxt.hide ();
				
			} else {
				m_btnFight.show ();
				m_btnFight.isEnabled =true;
				m_GetPointTxt.hide ();
			}
			
			// Before initialization the hooks are not drawn here; onWrapperInitialized draws them
			// later from the stored param.
			if (isInitialized ()) {
				if (playerInfo.playertype == 2) {
					//是玩家
					setAvatar (playerInfo.playerid, playerInfo.career);
				} else {
					//是npc
					setAvatar (playerInfo.playerid, 0);
				}
			}
		}
		
		/// <summary>
		/// Branches are checked in order: own id, then any other positive id, then NPC model id.
		/// With charid 0 or less and npcModelid 0 or less, neither hook is shown, hidden or
		/// redrawn.
		/// </summary>
		public void setAvatar(int charid, int npcModelid = 0) {
			if (charid == GameCommonInfo.MY_UID) {
				
				m_avatar.show ();
				m_npCAvatar.hide ();
				// 设置主角形象
				AppCC.instance.textureRenderApplicationController ().trySetMyRenderTexture (m_avatar, 917, false);
				
			} else if (charid > 0 && charid != GameCommonInfo.MY_UID) {
				m_avatar.show ();
				m_npCAvatar.hide ();
				RoleData queryRole = AppCC.instance.roleDataController.getFirstRole (charid, 0);
				// Cached role data is rendered at once; otherwise a public-info request is sent
				// with the local player's zone id.
				if (queryRole != null) {
					AppCC.instance.textureRenderApplicationController ().trySetRenderTextureByRoleData (queryRole, m_avatar, 917);
					
				} else {
					// 先通过getOtherplayer发到服务器取得玩家信息. 取得后会重走该方法
					GetCharVO vo = new GetCharVO ();
					vo.charId = charid;
					vo.zoneId = AppCC.instance.myPlayerController.getMyZoneId ();
					ApplicationFacade.instance.SendNotification (ApplicationNotificationCenter.GET_CHAR_PUBLIC_INFO_DO, vo);
				}
			} else if (npcModelid > 0) {
				// NPC rows show the model hook and hide the role hook.
				m_avatar.hide ();
				m_npCAvatar.show ();
				AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(npcModelid, m_npCAvatar, 917);
			}
		}
	}
}
