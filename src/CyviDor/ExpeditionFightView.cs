/*
 * Fills an expedition challenge window with the player's own card and an opponent card, and lets
 * the player open the opponent's role info. setDetails is the entry point. It calls reset for the
 * player's side, clears the look button's parameter and reads the target character and zone from
 * the expedition info. It then sets the fight button from the spot state and fills the opponent
 * side from cached role data or simulated data for negative ids, or asks for the public info by
 * notification when nothing is cached. The look button's parameter carries the opponent id from
 * setCharDetails to the click handler.
 */
namespace CyviDor
{
	//远征挑战界面
	public class ExpeditionFightView: UIWindowWrapper, IUIButtonWrapperEventListener
	{
		//关闭按钮
		public UIImageButtonWrapper m_btnClose;		
		//挑战按钮
		public UIImageButtonWrapper m_btnFight;	
		//查看按钮
		public UIImageButtonWrapper m_btnLook;
		//我的战斗人物控件
		public PkFightPersonWrapper m_myWrapper;
		//敌方战斗人物
		public PkFightPersonWrapper m_otherWrapper;		
		
		public ExpeditionFightView()
		{
			
		}
		
		/// <summary>
		/// Each child wrapper is disposed through the helper and its field nulled, so a disposed
		/// view keeps no references to its controls.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			
			UIWrapperHelper.instance.dispose(m_btnLook, false, destroy);
			m_btnLook = null;
			
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			m_btnClose = null;
			
			UIWrapperHelper.instance.dispose(m_btnFight, false, destroy);
			m_btnFight = null;
			UIWrapperHelper.instance.dispose(m_myWrapper, false, destroy);
			m_myWrapper = null;
			UIWrapperHelper.instance.dispose(m_otherWrapper, false, destroy);
			m_otherWrapper = null;
		}
		
		/// <summary>
		/// The look button's parameter is null until setCharDetails stores an opponent id, so a
		/// click before the opponent is filled does nothing.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnLook))
			{
				object param = ((IUIParamWrapper)wrapper).getParam();
				if(param == null)
					return;
				int charid = (int)param;
				RoleUtility.lookInfo(charid, true);
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{}
		
		/// <summary>
		/// Only the look button is subscribed here; the close and fight buttons get no listener
		/// from this class.
		/// </summary>
		protected override void onInitWrapper()
		{
			m_btnLook.addListener(this);
		}
		//重置数值
		public void reset()
		{
			// Reads the local player's level, name, career, PK power and zone into m_myWrapper;
			// this side's level label goes through common string 873, while the opponent card uses
			// a plain "Lv." prefix.
			int myLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
			string myName= AppCC.instance.myPlayerController.getRoleData().getName();
			int myCareer = AppCC.instance.myPlayerController.getRoleData().getCareer();
			int myPkPower = AppCC.instance.myPlayerController.getRoleData().getPKPower();
			int myZoneId =  AppCC.instance.myPlayerController.getRoleData().getZoneId();
			
			m_myWrapper.m_nameLB.m_label.text = LanguageConfig.instance.getCommonString(873, myLevel);
			m_myWrapper.m_nameLB.m_content.text = myName;
			m_myWrapper.m_headSP.spriteName = RoleData.getCareerHalfHeadStr(myCareer);
			m_myWrapper.m_powerHooK.setNum(myPkPower, myPkPower);
			
			m_myWrapper.m_serverTxt.m_content.text = ConfigDataUtility.getZoneName(myZoneId);
		}
		//设置对手的数值
		public void setCharDetails(int charid, int zoneId)
		{
			// The lookup result is used without a null check, so this must only be called once a
			// role exists for this id and zone.
			RoleData roleData = AppCC.instance.roleDataController.getFirstRole(charid, zoneId);
			
			int level = roleData.getLevel();
			string name = roleData.getName();
			int career = roleData.getCareer();
			int pkPower = roleData.getPKPower();
			int userZone = roleData.getZoneId();
			
			m_otherWrapper.m_nameLB.m_label.text = StringUtils.combine("Lv.", level);
			m_otherWrapper.m_nameLB.m_content.text = name;
			m_otherWrapper.m_headSP.spriteName = RoleData.getCareerHalfHeadStr(career);
			m_otherWrapper.m_powerHooK.setNum(pkPower, pkPower);
			
			m_otherWrapper.m_serverTxt.m_content.text = ConfigDataUtility.getZoneName(userZone);		
			// Storing the id here is what later lets the look button open this opponent's info.
			m_btnLook.setParam(charid);
		}
		//远征战斗详情界面
		public void setDetails(int spotID)
		{
			reset();
			// Cleared before the opponent is known, so an id left from a previous spot cannot be
			// opened.
			m_btnLook.setParam(null);
			
			int charid = AppCC.instance.copyController.getExpeditionInfo().targetcharid;
			int zoneId = AppCC.instance.copyController.getExpeditionInfo().targetzoneid;

			ExpeditionConfigData configData = ConfigDataManagerCenter.getInstance().getData(91, spotID) as ExpeditionConfigData;	
			//第一关胜利才能挑战第二关
			int spotState = AppCC.instance.copyController.getExpeditionSpotState(spotID);
			// Only spot state 0 enables the fight button; any other state disables it.
			if(spotState == 0)
			{
				m_btnFight.isEnabled = true;
			}
			else
			{
				m_btnFight.isEnabled = false;
			}
			//服务器从1开始标记NPC
			if(charid < 0)
			{
				// For a negative id the simulated data is built from the positive value, e.g.
				// charid -3 builds with 3; when nothing comes back, the opponent card is not
				// refilled and only a debug log is written.
				RoleData roleData = ApplicationControllerCenter.getInstance().playerApplicationController().createSimulatePlayerSimpleData(charid, -charid, 1);
				if(roleData != null)
                    setCharDetails(charid, zoneId);
                else
                {
                    if(DebugInfo.DEBUG)
                        DebugInfo.LogError(string.Format("不存在的模拟NPC数据: {0}", charid));
                }
			}
			else
			{
				RoleData roleData = ApplicationControllerCenter.getInstance().roleDataApplicationController().getFirstRole(charid, zoneId);				
				if(roleData != null)
				{								
					setCharDetails(charid, zoneId);
				}
				else
				{
					// With no cached role, the view sends a request for the public info and leaves
					// the opponent card unfilled for now.
					GetCharVO vo = new GetCharVO();
					vo.charId = charid;
					vo.zoneId = zoneId;
					ApplicationFacade.getInstance().SendNotification("GET_CHAR_PUBLIC_INFO_DO", vo);
				}
			}
		}
	}
}
