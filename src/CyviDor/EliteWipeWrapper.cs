/*
 * Drives an elite-stage sweep panel. setDetails resets the panel, fills the head slots with the
 * stage's drop items, stores the stage's energy cost on the wipe button and refreshes the energy
 * display through updateMyValue. The MessageStartWipeCopyExRequest built in onInitWrapper is
 * filled in as the player acts: copyid comes from setDetails and wipecount from the check button.
 * It is sent when wipe is clicked. onInitWrapper must run before reset or setDetails, since both
 * write to m_msg.
 */
using System;
using com.bridano.v2.item;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;
namespace CyviDor
{
	
	public class EliteWipeWrapper : UIParamWrapper,IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Item icon slots, filled in order by setDetails; slots left over keep the empty look that
		/// reset gives them.
		/// </summary>
		public List<ButtonHookWrapper> m_HeadList;
		public UIImageButtonWrapper m_btnCheck;
		public UIImageButtonWrapper m_btnWipe;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnBuyEnergy;
		public TextFieldWrapper m_energyTxt;
		/// <summary>
		/// One request object is reused for every stage, so copyid and wipecount keep their values
		/// until setDetails or the check button overwrites them.
		/// </summary>
		private MessageStartWipeCopyExRequest m_msg;
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_btnCheck,false,destroy);
			m_btnCheck = null;
			UIWrapperHelper.instance.dispose (m_btnClose,false,destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose (m_btnWipe,false,destroy);
			m_btnWipe = null;
			UIWrapperHelper.instance.dispose (m_btnBuyEnergy,false,destroy);
			m_btnBuyEnergy = null;
			UIWrapperHelper.instance.dispose (m_energyTxt,false,destroy);
			m_energyTxt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper> (m_HeadList,false,destroy);
			m_HeadList = null;
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			m_btnWipe.addListener(this);
			m_btnBuyEnergy.addListener(this);
			m_btnClose.addListener(this);
			m_btnCheck.addListener(this);
			// The check button's object name must parse as an integer, or int.Parse throws. That
			// number is the sweep count sent while the check mark is on.
			int totle = int.Parse(m_btnCheck.name);
			m_btnCheck.setParam(totle);
			m_msg = new MessageStartWipeCopyExRequest();
			m_btnWipe.setParam(0);
		}
		public void destoryAvatar(){
		}
		
		/// <summary>
		/// Each new stage starts as a single sweep with the check mark off. The wipe cost is 0
		/// until setDetails stores the real one.
		/// </summary>
		public void reset(){
			foreach(ButtonHookWrapper bw in m_HeadList){
				bw.reset();
				bw.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(0);
			}
			m_btnWipe.setParam(0);
			m_btnCheck.m_noticeSP.hide();
			m_msg.wipecount = 1;
			m_btnWipe.show();
		}
		/// <summary>
		/// Compares current energy with the cost kept on the wipe button: 8 energy against a cost
		/// of 10 disables the button and flashes the label, while 12 enables it.
		/// </summary>
		public void updateMyValue(){
			RoleData rd = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = rd.getLevel();
			RoleLevelConfigData lvConfig = ConfigDataManagerCenter.getInstance().getData(25,level)as RoleLevelConfigData;
			int curEnergy = rd.getEnergy();
			int maxEnergy = lvConfig.getMaxEnergy();
			m_energyTxt.m_label.text = curEnergy.ToString()+"/"+maxEnergy.ToString();
			int curEnergy2 = rd.getEnergy();
			int needEnergy = (int)m_btnWipe.getParam();
			m_btnWipe.m_userLabel.text = "x"+needEnergy;
			if(curEnergy2 < needEnergy){
				m_btnWipe.isEnabled = false;
				m_btnWipe.m_userLabel.startErrorFlash();
			}else{
				m_btnWipe.isEnabled = true;
				m_btnWipe.m_userLabel.setOrignalColor();
			}
		}
		public void setDetails(int copyid){
			reset();
			m_msg.copyid = copyid;
			CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9,copyid) as CopyConfigData;
			// Monster drops are counted first and the drop bags add onto the same keys: 2 of an
			// item from monsters plus 3 from a bag gives 5.
			Dictionary<int,int> dropCounts = ConsumeUtility.getDropDicBy(copyConfig.getAllMonsterDropList());
			List<int> dropBagIds = null;
			int star = AppCC.instance.copyController.getCopyStar(copyConfig.getId());
			// A stage that already has stars shows its regular drop bags; one with no stars yet
			// shows its first-clear bags.
			if(star > 0){
				dropBagIds = copyConfig.getShowDropBag();
			}else{
				dropBagIds = copyConfig.getFirstShowDropBag();
			}
			foreach(int id in dropBagIds){
				List<KeyValueVO> mlist = ConsumeUtility.getDropList(id,-1,-1);
				foreach(KeyValueVO item in mlist){
					int tempCount = 0;
					if(dropCounts.ContainsKey(item.m_key)){
						tempCount = dropCounts[item.m_key];
					}
					dropCounts[item.m_key] = tempCount + item.m_value;
				}
			}
			int count = 0;
			// Slots follow the dictionary's key order. Ids outside the item range are skipped, and
			// the loop stops once every slot is used. Counts are not shown here.
			foreach(int itemID in dropCounts.Keys){
				int itemCount = dropCounts[itemID];
				if(count >= m_HeadList.Count){
					break;
				}
				if(!ItemConfigData.isItemRange(itemID)){
					continue;
				}
				ButtonHookWrapper bw = m_HeadList[count];
				bw.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(itemID);
				UIUtility.hookLazyObjectWithWords(itemID,string.Empty,bw);
				count++;
			}
			int needEnergy = copyConfig.needEnergy();
			// The cost is kept on the button's param so updateMyValue can read it back.
			m_btnWipe.setParam(needEnergy);
			updateMyValue();
		}
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnWipe)){
				// Hiding the button stops a second send; reset shows it again.
				wrapper.hide();
				ApplicationFacade.instance.SendNotification("WIPE_COPY_DO",m_msg);
			}else if(wrapper.Equals(m_btnBuyEnergy)){
				ApplicationFacade.getInstance().SendNotification("TRY_BUY_ENERGY");
			}else if(wrapper.Equals(m_btnClose)){
				GameFunction.hideMediator("WIPE_MEDIATOR");
			}else if(wrapper.Equals(m_btnCheck)){
				// Each click toggles between one sweep and the count taken from the check button's
				// name.
				if(m_btnCheck.m_noticeSP.visible){
					m_btnCheck.m_noticeSP.hide();
					m_msg.wipecount = 1;
				}else{
					m_btnCheck.m_noticeSP.show();
					int count = (int)m_btnCheck.getParam();
					m_msg.wipecount = count;
				}
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
