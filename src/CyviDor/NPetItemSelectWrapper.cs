/*
 * One selectable pet slot button. setConfigDetails fills it from a pet config, using the player's
 * first owned pet with that id or, when none is owned, a grayed placeholder item built from the
 * config's initial values. The chosen item is stored as the wrapper param and its config id in
 * m_baseid. The pet icon hook is drawn at once if the wrapper is initialized; otherwise
 * onWrapperInitialized draws it later from those two values. Sprites mark quality, equipped state
 * and whether the pet has an action available.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
	public class NPetItemSelectWrapper : UIImageButtonWrapper
    {
        //------------------------------
       //Inspect参数          begin
       //------------------------------
        public ButtonHookWrapper m_hookWrapper;
        public UISpriteWrapper m_equipSp;
        public UISpriteWrapper m_canDOSP;
        public UISpriteWrapper m_qualitySP;
    
        /// <summary>
        /// Config id of the pet shown; 0 means empty, and onWrapperInitialized then skips drawing
        /// the hook.
        /// </summary>
        [HideInInspector]
        public int m_baseid;
       //------------------------------
       //Inspect参数          end
       //------------------------------
       protected override void onDispose(bool destroy)
       {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_equipSp, false, destroy);
            UIWrapperHelper.instance.dispose(m_qualitySP, false, destroy);
            UIWrapperHelper.instance.dispose(m_hookWrapper, false, destroy);
            UIWrapperHelper.instance.dispose(m_canDOSP, false, destroy);
       }
       protected override void onInitWrapper()
       {
           base.onInitWrapper();
           //设置不统一缩放
           enableDefaultScale = false;
       }
       public void reset()
       {
           // Returns the slot to blank: clears the id, hides all markers and undoes any graying
           // left by a placeholder, so a reused slot doesn't stay gray.
           m_baseid = 0;
           m_hookWrapper.reset();
           m_userWrapper.hide();
           m_canDOSP.hide();
           m_equipSp.hide();
           m_qualitySP.hide();
           if (m_hookWrapper.m_dragHookWrapper.sprite != null)
           {
               UIUtility.recoverColorUISprite(m_hookWrapper.m_dragHookWrapper.sprite);
               UIUtility.recoverColorUISprite(m_qualitySP);
           }
       }
       protected override void onWrapperInitialized()
       {
           base.onWrapperInitialized();
           // Deferred path for a setConfigDetails call made before initialization; the param set
           // there supplies pet_rank.
           if (m_baseid != 0)
            {
                ClientItem item = (ClientItem)getParam();  
                setHookData(m_baseid,item.pet_rank);
           }
       }
       public void setCanDoState()
       {
           if (m_canDOSP == null)
            {
                return;
            }
           // The marker starts hidden and is shown only when a check below passes; a null param
           // leaves it hidden.
           m_canDOSP.hide();
          ClientItem item = (ClientItem)getParam();
          if (item == null)
           {
               return;
           }
           RoleData data = AppCC.instance.myPlayerController.getRoleData();
           int index = data.getEquipPetSlot(item.item_id);

           //用于按更新的时候检测是否有道具装备需要替换
           if (index >= 0)
            {
                bool b = AppCC.instance.uiController.canNPetDoSomeThingBy(item.item_id);
                if (b)
                {
                    m_canDOSP.show();   
                }
            }
            else
            {
                //升级
                bool b = AppCC.instance.uiController.canNPetComposeBy(item.base_id);
                if (b)
                {
                    m_canDOSP.show();
                }
                //升阶
                bool c = AppCC.instance.uiController.canNPetRankUpBy(item.item_id);
                if (c)
                {
                    m_canDOSP.show();
                }
            }
        }
        //这个函数是为了保证有部分道具是变色的
        public void setHookData(int key, int pet_rank)
       {
            UIUtility.hookPetData(key, string.Empty,m_hookWrapper, pet_rank);
       }
       public void setConfigDetails(NPetConfigData config)
       {
           // Reset first so markers and gray tint from an earlier config never carry over; a null
           // config leaves the slot blank.
           reset();
           if (config == null)
           {
               return;
           }
           List<ClientItem> sendList = AppCC.instance.itemController.getItemListBy(kPackageType.kPackageType_Pet, config.getId());
           ClientItem data = null;
           if (sendList.Count>0)
           {
               data = sendList[0];
           }
           // Not owned: build a display-only item at level 1 with zero luck and the config's
           // initial exp, rank and star, and gray the icon and quality frame.
           if (data == null)
           {
               data = new ClientItem();
               data.item_id = string.Empty;
               data.base_id = config.getId();
               data.pet_exp = config.getInitEnhanceExp();
               data.pet_lv = 1;
               data.pet_rank = config.getInitRank();
               data.pet_star = config.getInitStar();
               data.pet_luck = 0;
               UIUtility.grayColorUISprite(m_hookWrapper.m_dragHookWrapper.sprite);
               UIUtility.grayColorUISprite(m_qualitySP);
           }
           RoleData myData = AppCC.instance.myPlayerController.getRoleData();
           setParam(data);
           m_baseid = config.getId();
           ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(data.base_id);      
           m_qualitySP.show();
           // The frame sprite name is "bg_npet" followed by the item's quality value.
           m_qualitySP.spriteName = StringUtils.combine("bg_npet",itemConfig.getQuality());
           // Before initialization the hook isn't drawn here; onWrapperInitialized draws it from
           // m_baseid and the stored param.
           if (isInitialized())
           {
               setHookData(m_baseid,data.pet_rank);
           } 
           int index = myData.getEquipPetSlot(data.item_id);
           if (index >= 0)
           {
               m_equipSp.show();
           }
           else
           {
               m_equipSp.hide();
           }
           // Runs last because it reads the param set above.
           setCanDoState();
       }
	}
}
