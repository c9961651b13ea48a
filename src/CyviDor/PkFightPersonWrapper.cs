/*
 * Fills a duel player card from a ClientPKMatchPlayerInfo. The head sprite comes from the player's
 * career, and the name is combined with server info. Level and power come from the local role data
 * when the entry is the local player, and from the info itself otherwise.
 */
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.pkmatch;


namespace CyviDor
{	
	/// <summary>
	/// Duel opponent card showing head, name with level, server and power.
	/// </summary>
	public class PkFightPersonWrapper : UIParamWrapper
	{
		
		public TextFieldWrapper m_nameLB;//name
		public AnimationNumberWrapper m_powerHooK;
		public UISpriteWrapper m_headSP;
		public TextFieldWrapper m_serverTxt;	//server
		
		protected override void onDispose(bool destroy)
		{
			
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_nameLB, false, destroy, true);
			m_nameLB = null;
			UIWrapperHelper.instance.dispose(m_powerHooK, false, destroy, true);
			m_powerHooK = null;
			UIWrapperHelper.instance.dispose(m_headSP, false, destroy, true);
			m_headSP = null;
			UIWrapperHelper.instance.dispose(m_serverTxt, false, destroy, true);
			m_serverTxt = null;
		}	
		
		/// <summary>
		/// 设置界面 
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}
		
		/// <summary>
		/// 无tab切换时候设置信息
		/// </summary>
		public void setDetails(ClientPKMatchPlayerInfo playerInfo)
		{
			// Stored first so listeners can read the player info through getParam.
			setParam(playerInfo);
			
			m_headSP.spriteName = RoleData.getCareerHalfHeadStr(playerInfo.career);
			
			m_headSP.snap();
		
			m_nameLB.m_content.text = GameFunction.getServerMergeName(playerInfo.name, playerInfo.playerid, -1);
			
			//myself
			if(playerInfo.playerid==GameCommonInfo.MY_UID)
			{
				// For the local player, the current role data is read instead of playerInfo, so
				// the card shows up-to-date power and level.
				RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
				int power = roleData.getPKPower();
				
				// Start and end are the same value, so the power is shown without a count-up.
				m_powerHooK.setNum(power,power,0,0,null,null,false);
				
				m_nameLB.m_label.text = LanguageConfig.instance.getCommonString(873, roleData.getLevel());
			}
			else  //enemy
			{
				
				m_nameLB.m_label.text = LanguageConfig.instance.getCommonString(873, playerInfo.level);
				
				m_powerHooK.setNum(playerInfo.power,playerInfo.power,0,0,null,null,false);
			}
			
			
		}
	}
}
