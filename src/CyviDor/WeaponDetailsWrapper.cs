/*
 * Fills a details panel for the currently equipped weapon: a quality-framed name with its enhance
 * level, one attribute row per text field, and the description of its first buff. setDetails pulls
 * the weapon from the item controller and looks up its config. It then asks the controller for the
 * attribute lists and looks up buff level data for the buff. getWeaponBuffDesc is static, so the
 * same buff text can be built from a buff config, enhance level, quality and weapon id without an
 * instance. The button listener methods do nothing.
 */
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    public class WeaponDetailsWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public TextFieldWrapper m_weaponHookTxt;
        public UIWrapper m_enhanceContainer;
        public List<TextFieldWrapper> m_attriList;
        public UIWrapper m_buffContain;
        public TextFieldWrapper m_buffValueTxt; 
        [UnityEngine.HideInInspector]
        public WeaponView m_view;
        /// <summary>
        /// Attribute lists are kept between calls and cleared, so setDetails reuses them instead of
        /// allocating each time.
        /// </summary>
        private List<KeyValueVO> curLvAttrDic;
        private List<KeyValueVO> nextLvAttrDic;
        
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_buffContain, false, destroy, true);
            m_buffContain = null;
            UIWrapperHelper.instance.dispose(m_buffValueTxt, false, destroy, true);
            m_buffValueTxt = null;
            UIWrapperHelper.instance.dispose(m_attriList, false, destroy, true);
            m_attriList = null;
            UIWrapperHelper.instance.dispose(m_weaponHookTxt, false, destroy, true);
            m_weaponHookTxt = null;
            UIWrapperHelper.instance.dispose(m_enhanceContainer, false, destroy, true);
            m_enhanceContainer = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            
        }
        #region IUIButtonWrapperEventListener 接口
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
          
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }
        #endregion

        public void setDetails()
        {
             ClientWeapon clientWeapon = AppCC.instance.itemController.getCurEquipWeapon();
             WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON, clientWeapon.weaponid) as WeaponConfigData;
            
            setParam(clientWeapon);
           m_weaponHookTxt.m_SP.spriteName= StringUtils.combine("quality-", weaponConfig.getQuality());
           string qualityColor = QualityDefine.getQualityColorTap(weaponConfig.getQuality());
           int elv = clientWeapon.enhance_level;
           string wname = StringUtils.combine(weaponConfig.getName(), "+", elv);
           // The level suffix only appears when enhanced, e.g. level 3 shows Name+3 while level 0
           // shows just Name.
           if (elv <= 0)
           {
               wname = weaponConfig.getName();
           }
           string colorText = ConfigDataUtility.getColorText(wname, qualityColor);
           m_weaponHookTxt.m_content.text = colorText;


           if(curLvAttrDic==null){
             curLvAttrDic = new List<KeyValueVO>();
           }
           else{
              curLvAttrDic.Clear();
           }

           if(nextLvAttrDic==null){
             nextLvAttrDic = new List<KeyValueVO>();
           }
           else{
              nextLvAttrDic.Clear();
           }

          // The controller fills both lists by reference for the weapon's unique id; only the
          // current-level list is shown below.
          AppCC.instance.itemController.getWeaponSingleAttrList(clientWeapon.uniqueid, ref curLvAttrDic, ref nextLvAttrDic);

           // Hides all rows first so rows left over from a weapon with more attributes do not stay
           // visible.
           foreach (TextFieldWrapper all in m_attriList)
           {
               all.hide();
           }

           for (int i = 0; i < curLvAttrDic.Count; i++)
           {
               // Attributes beyond the number of text fields are dropped.
               if (i >= m_attriList.Count)
                   break;
               TextFieldWrapper itemhook = m_attriList[i];
               int attrtype = curLvAttrDic[i].m_key;
               int attrValue = curLvAttrDic[i].m_value;
               itemhook.m_label.text = ConfigDataManagerCenter.getPkAttriName(attrtype);
               itemhook.m_bgSP.spriteName = StringUtils.combine("icon_pkAttr_", attrtype);
               itemhook.m_content.text = StringUtils.combine(string.Empty, attrValue.ToString());
               itemhook.show();
           }


            int buffid = clientWeapon.buffs[0];
            if(buffid==0){
              m_buffContain.hide();
            }else    
            {
                WeaponBuffLvConfigData weaponBufflv = WeaponBuffLvConfigData.getWeaponBuffLvConfigBy(buffid,clientWeapon.enhance_level,weaponConfig.getQuality(),clientWeapon.weaponid);
                // With a buff id but no level row for this enhance level, quality and weapon, the
                // buff section stays hidden as if there were no buff.
                if(weaponBufflv==null){
                    m_buffContain.hide();
                }else{

                m_buffContain.show();
                WeaponBuffConfigData configBuff= ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON_BUFF, buffid) as WeaponBuffConfigData;
                string weaponBuffDesc = getWeaponBuffDesc( configBuff, clientWeapon.enhance_level, weaponConfig.getQuality(), weaponConfig.getId());
                m_buffValueTxt.m_content.text =  weaponBuffDesc;
                m_buffValueTxt.m_label.text = configBuff.getName();
                // The icon sprite name is the fixed prefix joined with the buff's icon value.
                string iconname = StringUtils.combine("weapon-buff", configBuff.getIcon());
                m_buffValueTxt.m_SP.spriteName = iconname;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when no level row matches, so callers can show nothing.
        /// </summary>
        public static string getWeaponBuffDesc(WeaponBuffConfigData configBuff,int enhancelv,int quality,int weapinid){
            WeaponBuffLvConfigData weaponBufflv = WeaponBuffLvConfigData.getWeaponBuffLvConfigBy(configBuff.getId(),enhancelv,quality,weapinid);
                if(weaponBufflv==null){
                  return string.Empty;
                }
                float buffTime = weaponBufflv.getTime();
                int buffvalueint = weaponBufflv.getBuffAttr().m_value;
                // Stored values are hundredths by default, e.g. 250 becomes 2.5; buff type 106
                // keeps the raw value, so 250 stays 250.
                float buffValuefloat = buffvalueint/100f;
                if(configBuff.getBuffType()==106){
                  buffValuefloat = buffvalueint;
                }
                string buffValueStr = buffValuefloat.ToString();
                string buffdesc = configBuff.getBuffDesc(buffValueStr, buffTime.ToString());
                // The filled buff text is wrapped by common string 965 before returning.
                string buffDesc = LanguageConfig.instance.getCommonString(965, buffdesc);
                return buffDesc;
        }
    }
}
