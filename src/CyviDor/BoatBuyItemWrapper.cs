/*
 * Fills one boat entry with its icon and a status display that depends on the boat's transport
 * status. setDetails is the entry point: it clears the entry through resetWrapper, stores the
 * config, resolves the item id for the icon, then reads the status from the item controller and
 * sets the open text, the equipped marker and m_SP to match. The icon is also hooked when the
 * wrapper finishes initializing if m_itemID is already set. onDispose releases the text and
 * animation child wrappers after the base class.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;

namespace CyviDor
{
public class BoatBuyItemWrapper : ButtonHookWrapper
{
	public TextFieldWrapper m_openTxt = null;
	public UIEffectHookWrapper m_equipAnimation = null;
    public UISpriteWrapper m_equipSP = null;

    [HideInInspector]
    public int m_itemID = 0;

    [HideInInspector]
    public string m_uid;

    [HideInInspector]
    public kTransportStatus m_status = kTransportStatus.kTransportStatus_CanActive;
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        // Each child wrapper is disposed and its field nulled, so later calls that use them are
        // made before disposal.
        UIWrapperHelper.instance.dispose(m_openTxt,false,destroy,true);
        m_openTxt = null;
        UIWrapperHelper.instance.dispose(m_equipAnimation, false, destroy, true);
        m_equipAnimation = null;
    }

    protected override void onInitWrapper()
    {
        base.onInitWrapper();
	}

    /// <summary>
    /// Hooks the icon once the wrapper is ready, using whatever m_itemID was set beforehand.
    /// </summary>
    protected override void onWrapperInitialized()
    {
        base.onWrapperInitialized();
        hookItemIcon();
    }

    // 播放装备动画
    public void playEquipAnimation()
    {
        m_equipAnimation.play(
          string.Empty,
         null,
         false,
         0);
    }

    private void hookItemIcon()
    {
        if (m_itemID > 0)
        {
            // The icon is looked up in this folder by the item id as text.
            string path = "Icon/boat/BoatType";
            setHookData(path, m_itemID.ToString(), 1);
        }
        
    }
    public void resetWrapper()
    {
        // Sets the entry back to blank, hiding the text, the equipped marker and m_SP and
        // restoring uid and status, so setDetails shows nothing left from a previous boat.
        reset();
        m_openTxt.hide();
        m_equipSP.hide();
        m_uid = string.Empty;
        m_status = kTransportStatus.kTransportStatus_CanActive;

        m_SP.hide();
    }

    /// <summary>
    /// 设置详细信息
    /// </summary>
    /// <param name="config">是boatModelConfigData数据</param>
    public void setDetails(BoatModelConfigData config)
    {
        resetWrapper();
        setParam(config);

        // The icon uses the id from the item config, not the boat config's own id.
        ItemConfigData item = ConfigDataManagerCenter.getItemConfig(config.getItemID());
        m_itemID = item.getId();
        hookItemIcon();

        // Optional activation requirement; while it is null the placeholder text stays.
        BoatActiveConfigData boatActiveConfigData = CDMC.instance.getData(244,config.getBoatActiveID()) as BoatActiveConfigData;
        // Transport info is keyed by the boat config id.
        ClientTransportInfo info = AppCC.instance.itemController.getTransport(config.getId());
        if(info != null)
        {
            m_status = info.status;
        }

        // Shows a requirement text built from the required boat's name and level.
        if (m_status == kTransportStatus.kTransportStatus_CanActive)
        {
            
            string txt = "none can get";
            if (boatActiveConfigData != null)
            {
                BoatModelConfigData boatModelConfigData = CDMC.instance.getData(133, boatActiveConfigData.getBoatID()) as BoatModelConfigData;
                txt = LanguageConfig.instance.getCommonString(1942,
                    boatModelConfigData.getName(), boatActiveConfigData.getLevel());
            }
            m_openTxt.m_content2.text = string.Empty;
            m_openTxt.m_content.text = txt;
            m_openTxt.m_label.text = string.Empty;
            m_openTxt.show();
        }
        else if (m_status == kTransportStatus.kTransportStatus_Active)
        {
            // Active status shows only the label text and m_SP.
            m_openTxt.show();
            m_openTxt.m_content2.text = string.Empty;
            m_openTxt.m_content.text = string.Empty;
            m_openTxt.m_label.text = LanguageConfig.instance.getCommonString(1943);
            m_SP.show();
        }
        else 
        {
            // Every other status marks the boat as equipped if its first item is on the avatar,
            // shows a level line, and shows m_SP only when the UI controller allows an action for
            // this boat.
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            List<ClientItem> equipItems = AppCC.instance.itemController.getItemListBy((kPackageType)PackageConfigData.PackageTypeBoatConfigData, m_itemID);
            if (equipItems.Count > 0)
            {
                m_uid = equipItems[0].item_id;
            }

            bool b = roleData.isAvatarEquip(m_uid);
            if (b)
            {
                //已经装备了这个船。
                m_equipSP.show();

            }
            else
            {
                m_equipSP.hide();
            }

            m_openTxt.m_content2.text = LanguageConfig.instance.getCommonString(873, info.level);
            m_openTxt.m_content.text = string.Empty;
            m_openTxt.m_label.text = string.Empty;
            m_openTxt.show();
            bool isShow = AppCC.instance.uiController.canBoatDoSomeThingBy(config.getId());
            if (isShow)
            {
                m_SP.show();
            }
          
            
        }

        
    }
}
}
