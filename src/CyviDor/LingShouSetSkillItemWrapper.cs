/*
 * Shows one pet slot in a skill-set panel. updateDetails shows one of three states: a lock with
 * open-level text when the player's level is too low, an empty slot when no pet is equipped, or
 * the pet's name and rendered model. The pet id, or 0, is stored on the click button's param.
 * m_petAvatar's param holds the id of the model being rendered. This lets the render texture be
 * requested again only when the model changes, and lets destroyAvatar release it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	
	public class LingShouSetSkillItemWrapper : UIParamWrapper
	{
		public UILabelWrapper m_nameTxt;
		public UILabelWrapper m_notOpenTxt;
		public UISpriteWrapper m_lockSP;
		public UISpriteWrapper m_slotSp;
		public UIEffectHookWrapper m_effect;
		public UIImageButtonWrapper m_btnClick;
		public UIModelRenderHookWrapper m_petAvatar;
		[HideInInspector]
		public int m_slot;
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_nameTxt,false,destroy);
			m_nameTxt = null;
			UIWrapperHelper.instance.dispose (m_notOpenTxt,false,destroy);
			m_notOpenTxt = null;
			UIWrapperHelper.instance.dispose (m_lockSP,false,destroy);
			m_lockSP = null;
			UIWrapperHelper.instance.dispose (m_slotSp,false,destroy);
			m_slotSp = null;
			UIWrapperHelper.instance.dispose (m_effect,false,destroy);
			m_effect = null;
			UIWrapperHelper.instance.dispose (m_btnClick,false,destroy);
			m_btnClick = null;
			UIWrapperHelper.instance.dispose (m_petAvatar,false,destroy);
			m_petAvatar = null;
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
		}
		
		public void reset(){
			m_lockSP.hide();
			// The sprite is numbered from 1, so slot 0 gets "set_1".
			int slot = m_slot + 1;
			m_slotSp.spriteName = StringUtils.combine("set_",slot);
			m_petAvatar.hide();
			m_nameTxt.hide();
			m_btnClick.isEnabled = false;
		}
		
		protected override void onWrapperInitialized ()
		{
			base.onWrapperInitialized ();
		}
		
		public void updateDetails(List<int> equipIDs){
			reset();
			RoleData rd = AppCC.instance.myPlayerController.getRoleData();
			NPetSlotConfigData slotConfig = CDMC.instance.getData(198,m_slot) as NPetSlotConfigData;
			// While the player is below the open level, the slot stays locked, its button param is
			// 0 and any held model is released.
			if(rd.getLevel() < slotConfig.getShouSkillSetOpenLv()){
				m_lockSP.show();
				m_notOpenTxt.text =  LanguageConfig.instance.getCommonString(605,slotConfig.getShouSkillSetOpenLv());
				m_btnClick.setParam(0);
				destroyAvatar(true);
				return;
			}
			// equipIDs needs more than m_slot entries. An id of 0 or less means the slot is empty.
			int petID = equipIDs[m_slot];
			if(petID <= 0){
				m_btnClick.setParam(0);
				destroyAvatar(true);
				return;
			}
			LingShouConfigData lsConfig = CDMC.instance.getData(237,petID) as LingShouConfigData;
			// A null param reads as 0, meaning no model is held.
			int destEquipID = m_petAvatar.getParam() != null?(int)m_petAvatar.getParam():0;
			// A model is rendered only when none is held or the held one differs. The old texture
			// is released first, so the same pet keeps its current texture.
			if(destEquipID == 0 || destEquipID != lsConfig.getConfigID()){
				if(destEquipID != 0){
					destroyAvatar(true);
				}
				AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(lsConfig.getConfigID(),m_petAvatar,917);
				destEquipID = lsConfig.getConfigID();
				m_petAvatar.setParam(destEquipID);
			}
			m_nameTxt.text = lsConfig.getNameHtm();
			m_nameTxt.show();
			m_petAvatar.show();
			m_btnClick.setParam(petID);
			m_btnClick.isEnabled = true;
		}
		
		public void destroyAvatar(bool recycle){
			// Releases the texture using the stored model id, then sets the param to 0.
			if(m_petAvatar != null && m_petAvatar.getParam() != null){
				int modelID = (int) m_petAvatar.getParam();
				AppCC.instance.textureRenderApplicationController().tryReleaseRenderTextureByModelID(modelID,m_petAvatar,recycle);
				m_petAvatar.setParam(0);
			}
		}
	}
}
