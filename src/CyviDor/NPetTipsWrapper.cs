/*
 * Fills a pet detail tooltip. setDetails takes a uid, looks up the owned item, and fills the
 * action buttons, avatar render, name, level, quality, type icon and rank stars. setOtherDetails
 * takes a ClientItem directly, hides the action buttons and fills only the details sub-panel,
 * avatar and name. onDispose releases the child wrappers.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
public class NPetTipsWrapper : UIWrapper
{
    public NPetTipsDetailsWrapper m_detailsWrapper;

    public UIWrapper m_btnCon;

    public UIImageButtonWrapper m_btnUnEquip;
    public UIImageButtonWrapper m_btnFoster;
    /// <summary>
    /// Toggle button whose buttonKey becomes "off" or "on" in setDetails, depending on the equip
    /// slot lookup.
    /// </summary>
    public UIImageButtonWrapper m_btnXieXIa;

    public UIRenderHookWrapper m_petAvatar;
    public UILabelWrapper m_petNameLabel;
    /// <summary>
    /// Star sprites in display order: the star at index i shows only when pet_rank is at least i +
    /// 2.
    /// </summary>
    public List<UISpriteWrapper> m_rankStarList;
    public TextFieldWrapper m_qualityTxt;
    public UISpriteWrapper m_typeTxt;
    
    public PlusNumWrapper m_levelTxt;


    protected override void onInitWrapper()
    {

    }

    /// <summary>
    /// Disposes each child wrapper through UIWrapperHelper, passing destroy along, then clears the
    /// field so the panel keeps no reference to it.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        UIWrapperHelper.instance.dispose(m_levelTxt,false, destroy, true);   
        m_levelTxt = null;
        UIWrapperHelper.instance.dispose(m_typeTxt, false, destroy, true);   
        m_typeTxt = null;

        UIWrapperHelper.instance.dispose(m_btnCon,false, destroy, true);   
        m_btnCon = null;
        UIWrapperHelper.instance.dispose(m_petAvatar,false, destroy, true);   
        m_petAvatar = null;
        UIWrapperHelper.instance.dispose(m_petNameLabel,false, destroy, true);   
        m_petNameLabel = null;
        UIWrapperHelper.instance.dispose(m_detailsWrapper,false, destroy, true);   
        m_detailsWrapper = null;
        UIWrapperHelper.instance.dispose(m_btnUnEquip, false, destroy, true);
        m_btnUnEquip = null;
        UIWrapperHelper.instance.dispose(m_btnFoster, false, destroy, true);
        m_btnFoster = null;
        UIWrapperHelper.instance.dispose(m_btnXieXIa, false, destroy, true);
        m_btnXieXIa = null;
    }

    /// <summary>
    /// Hides the three action buttons. It leaves m_btnCon, level, quality, type and stars as an
    /// earlier setDetails call left them.
    /// </summary>
    public void setOtherDetails(ClientItem item)
    {
        m_detailsWrapper.setDetails(item);

        m_btnFoster.hide();
        m_btnUnEquip.hide();

        m_btnXieXIa.hide();

        // Both config lookups are keyed by item.base_id. The NPET entry maps pet_rank to the model
        // ID that is rendered into the avatar.
        NPetConfigData npc = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET, item.base_id) as NPetConfigData;
        AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID
            (npc.getConfigID((int)item.pet_rank), m_petAvatar, 917);

        ItemConfigData icd = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ITEM, item.base_id) as ItemConfigData;
        m_petNameLabel.text = icd.getPetHtmlName((int)item.pet_rank);
        m_petAvatar.setParam(item.base_id);

    }


    /// <summary>
    /// Returns early with the panel unchanged when no item matches uid.
    /// </summary>
    public void setDetails(string uid)
    {
        ClientItem item = AppCC.instance.itemController.getItem(uid);
        if (null == item)
        {
            return;
        }
        
        m_btnFoster.show();
        m_btnUnEquip.show();
        m_btnXieXIa.show();

        // The extra button container is shown only while the NPet system is open for the player.
        bool hasCon = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_NPet);
        if (hasCon)
        {
            m_btnCon.show();
        }
        else 
        {
            m_btnCon.hide();
        }
    
        m_detailsWrapper.setDetails(item);
        // Each action button carries the uid as its parameter.
        m_btnFoster.setParam(uid);
        m_btnUnEquip.setParam(uid);
        m_btnXieXIa.setParam(uid);

        // A slot index of 0 or more sets key "off" with common string 944. A negative index sets
        // key "on" with common string 948.
        int idx = AppCC.instance.myPlayerController.getRoleData().getEquipPetSlot(uid);
        if (idx >= 0)
        {
            m_btnXieXIa.m_imageLabel.text = LanguageConfig.instance.getCommonString(944);
            m_btnXieXIa.buttonKey = "off";
        }
        else 
        {
            m_btnXieXIa.m_imageLabel.text = LanguageConfig.instance.getCommonString(948);
            m_btnXieXIa.buttonKey = "on";
        }

        // The unequip button's notice sprite follows hasBsetQualityNPet for this uid.
        bool hasNotice = AppCC.instance.uiController.hasBsetQualityNPet(uid);
        if (hasNotice)
        {
            m_btnUnEquip.m_noticeSP.show();
        }
        else
        {
            m_btnUnEquip.m_noticeSP.hide();
        }

        NPetConfigData npc = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET, item.base_id) as NPetConfigData;
        AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID
            (npc.getConfigID((int)item.pet_rank), m_petAvatar, 917);


        ItemConfigData icd = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ITEM, item.base_id) as ItemConfigData;
        m_petNameLabel.text = icd.getPetHtmlName((int)item.pet_rank);
        m_petAvatar.setParam(item.base_id);

        m_levelTxt.setPlusNum(item.pet_lv);
        m_qualityTxt.m_SP.spriteName = StringUtils.combine("pet_quality",icd.getQuality());
        m_qualityTxt.m_label.text = ConfigDataManagerCenter.getQualityName(icd.getQuality());
        m_typeTxt.spriteName = StringUtils.combine("peticon_", npc.getAttrType());

        // Rank is shifted down by one, so rank 1 shows no stars. With pet_rank 3, _petRankNum is
        // 2: indices 0 and 1 (stars 1 and 2) show and every later star hides.
        int _petRankNum = (int)item.pet_rank - 1;
        for ( int i = 0; m_rankStarList.Count > i; ++i )
        {
            int _starNum = i + 1;
            UISpriteWrapper _starSprite = m_rankStarList[i];

            if (_petRankNum >= _starNum)
            {
                _starSprite.show();
            }
            else 
            {
                _starSprite.hide();
            }
        }

    }


}
}
