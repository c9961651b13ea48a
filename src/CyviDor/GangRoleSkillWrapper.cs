/*
 * Binds each placed skill item to the config record whose id is the item's GameObject name, and
 * turns upgrade clicks into notifications. onInitWrapper must run first: it stores each record as
 * the item's param and registers this wrapper as listener for the item's confirm button under key
 * "up". updateSkillInfo later reads that param back to refresh each item, after refreshing the
 * contribution label. A click sends either an open-attribute notification or an upgrade request,
 * depending on the value held by the button's image label.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.gang;
using UnityEngine;
using com.bridano.v2.enm;
namespace CyviDor
{
    public class GangRoleSkillWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
		public TextFieldWrapper m_myAttrTxt ;
		public List<GangRoleSkillItemWrapper> m_mySelectList;
		public UIImageButtonWrapper m_btnClose;
		public int PER_PAGE_COUNT = 7;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_myAttrTxt,false,destroy,true);
			m_myAttrTxt = null;
			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy,true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose<GangRoleSkillItemWrapper>(m_mySelectList,false,destroy,true);
			m_mySelectList = null;
		}

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            foreach (GangRoleSkillItemWrapper item in m_mySelectList)
            {
                // int.Parse throws if an item's name is not a plain integer, so every entry in
                // m_mySelectList must be named by its skill id; e.g. an item named "3" loads skill
                // record 3.
                int id = int.Parse(item.name);
                GangRoleSkillConfigData skillCfg = CDMC.instance.getData((int)ConfigDataType.GANG_ROLE_SKILL, id) as GangRoleSkillConfigData;
                // Items without a matching record get no param and no listener, so updateSkillInfo
                // skips them and their buttons are not handled here.
                if (skillCfg == null)
                    continue;
                item.setParam(skillCfg);
                item.m_btnSure.addListener(this);
                item.m_btnSure.buttonKey = "up";
            }
        }

		public void reset( ){
		
		 
		}

        public void resetScroll()
        {
           
        }

        public void updateMyAttr()
        {
             int myAttr = ConsumeUtility.getMyCountBy((int)kValueType.enmValueType_GangContribute,string.Empty);
             m_myAttrTxt.m_label.text = myAttr.ToString();
             
           
        }

        public void updateSkillInfo()
        {
            updateMyAttr();
            foreach (GangRoleSkillItemWrapper item in m_mySelectList)
            {
                GangRoleSkillConfigData skillCfg = (GangRoleSkillConfigData)item.getParam();
                if( skillCfg != null )
                { 
                    item.setDetails(skillCfg);
                }
               
            }
        }

      

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("up"))
            {
                UIImageButtonWrapper pWra = (UIImageButtonWrapper)wrapper;
                int cankao = (int)pWra.m_imageLabel.getParam();
                // A zero on the image label sends the notification with argument 9 instead of an
                // upgrade request, and the button stays enabled.
                if (cankao == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 9);
                    return;
                }
                // Disabled before the request goes out, so further clicks on this button are
                // ignored until it is enabled again.
                wrapper.isEnabled = false;
                int skillId = (int)((IUIParamWrapper)wrapper).getParam();
                ApplicationFacade.getInstance().SendNotification("UP_GANG_ROLE_SKILL_DO", skillId);
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}
