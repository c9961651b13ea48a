/*
 * Shows one attribute row of pet entries: an attribute label and icon plus up to m_bagList.Count
 * pet slots. Each set*Details method stores the attribute type as the label's param and resets
 * every slot with param 0. It then walks its source list and fills the slots in order with entries
 * of that attribute whose pet type is not 2, stopping when the slots run out. A filled slot's
 * m_labelTxt param holds the id it was filled from, and unfilled slots keep 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;

namespace CyviDor
{
    public class NPetExchangeTemplete : UIWrapper
    {
        public TextFieldWrapper m_attrTxt;
        public List<ButtonHookWrapper> m_bagList;

        public NPetExchangeTemplete()
            : base()
        {


        }

        protected override void onInitWrapper()
        {

        }

        /// <summary>
        /// Disposes the base first, then the label and the slot list, and sets both fields to null.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_attrTxt, false, destroy);
            m_attrTxt = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_bagList, false, destroy);
            m_bagList = null;
        }

        #region 界面逻辑

        public void setAttrType(int setAttrType)
        {
            m_attrTxt.setParam(setAttrType);
        }

        /// <summary>
        /// Returns 0 when no type has been stored yet; otherwise the value set by setAttrType.
        /// </summary>
        public int getAttrType()
        {
            if (m_attrTxt.getParam() == null)
            {
                return 0;
            }
            return (int)m_attrTxt.getParam();
        }

        /// <summary>
        /// Slots are reset before filling so entries from an earlier call do not remain. The list
        /// is walked from its end, so [A, B, C] fills slots 0, 1 and 2 with C, B and A, skipping
        /// entries of pet type 2 or of another attribute.
        /// </summary>
        public void setPetStrongDetails(int attrType, List<NPetConfigData> list)
        {
            setAttrType(attrType);
            foreach (ButtonHookWrapper wrapper in m_bagList)
            {
                wrapper.m_labelTxt.setParam(0);
                wrapper.reset();
            }
            m_attrTxt.m_label.text = ConfigDataManagerCenter.getPkAttriName(attrType);
            m_attrTxt.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrType);
            int index = 0;

            // 按照强Npet排序的从大到小，但策划要求显示顺序是小到大
            for (int i = list.Count - 1; i >= 0; i--)

            {
                NPetConfigData data = list[i];
                if (data.getPetType() == 2)
                {
                    continue;
                }
                if (data.getAttrType() != attrType)
                {
                    continue;
                }
                // The slot limit is checked after the filters, so skipped entries never take up a
                // slot.
                if (index >= m_bagList.Count)
                {
                    break;
                }
                ButtonHookWrapper wrapper = m_bagList[index];
                wrapper.m_labelTxt.setParam(data.getId());
                UIUtility.hookPetData(data.getId(), string.Empty, wrapper, NPetRankNameConfigData.RANK_4);


                index++;

            }
        }
        /// <summary>
        /// Walks the list from its end like setPetStrongDetails. It keeps only item-range keys
        /// whose item config has func type 11, a row in table 194, pet type other than 2 and the
        /// matching attribute. The slot param is the item id.
        /// </summary>
        public void setPetShowDetails(int attrType, List<KeyValueVO> list)
        {
            setAttrType(attrType);
            foreach (ButtonHookWrapper wrapper in m_bagList)
            {
                wrapper.m_labelTxt.setParam(0);
                wrapper.reset();
            }
            m_attrTxt.m_label.text = ConfigDataManagerCenter.getPkAttriName(attrType);
            m_attrTxt.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrType);
            int index = 0;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                KeyValueVO vo = list[i];

                if (!ItemConfigData.isItemRange(vo.m_key))
                {
                    continue;
                }
                ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig( vo.m_key);
                // Once every slot is filled, the walk stops at the next item-range entry, before
                // that entry's remaining filters run.
                if (index >= m_bagList.Count)
                {
                    break;
                }
                if (itemConfigData.getFuncType() != 11)
                {
                    continue;
                }
                NPetConfigData data = CDMC.instance.getData(194, itemConfigData.getId()) as NPetConfigData;
                if (data == null)
                {
                    continue;
                }

                if (data.getPetType() == 2)
                {
                    continue;
                }
                if (data.getAttrType() != attrType)
                {
                    continue;
                }
                ButtonHookWrapper wrapper = m_bagList[index];
                wrapper.m_labelTxt.setParam(itemConfigData.getId());
                UIUtility.hookLazyObjectWithWords(itemConfigData.getId(), string.Empty, wrapper);


                index++;

            }
        }

        /// <summary>
        /// // 主界面合成主要属性用到
        /// </summary>
        public void setComposeDetails(int attrType, List<ItemConfigData> list)
        {
            // Unlike the two pet lists above, this item list is walked forward, so filled slots
            // follow the list order.
            setAttrType(attrType);
            foreach (ButtonHookWrapper wrapper in m_bagList)
            {
                wrapper.m_labelTxt.setParam(0);
                wrapper.reset();
            }
            m_attrTxt.m_label.text = ConfigDataManagerCenter.getPkAttriName(attrType);
            m_attrTxt.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrType);
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                ItemConfigData itemConfigData = list[i];

                if (index >= m_bagList.Count)
                {
                    break;
                }
                if (itemConfigData.getFuncType() != 11)
                {
                    continue;
                }
                NPetConfigData data = CDMC.instance.getData(194, itemConfigData.getId()) as NPetConfigData;
                if (data == null)
                {
                    continue;
                }

                if (data.getPetType() == 2)
                {
                    continue;
                }
                if (data.getAttrType() != attrType)
                {
                    continue;
                }
                ButtonHookWrapper wrapper = m_bagList[index];
                wrapper.m_labelTxt.setParam(itemConfigData.getId());
                UIUtility.hookLazyObjectWithWords(itemConfigData.getId(), string.Empty, wrapper);

                index++;

            }
        }


        //按类型展示Attrkeyvalue列表
        public void setDetails(int attrType, List<AttrKeyValue> list)
        {
            // Each entry's key is looked up in table 78 first. The item id from that row drives
            // the filters and the icon, while the slot param keeps the table 78 key rather than
            // the item id.
            setAttrType(attrType);
            foreach (ButtonHookWrapper wrapper in m_bagList)
            {
                wrapper.m_labelTxt.setParam(0);
                wrapper.reset();
            }
            m_attrTxt.m_label.text = ConfigDataManagerCenter.getPkAttriName(attrType);
            m_attrTxt.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrType);


            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                AttrKeyValue vo = list[i];


                if (index >= m_bagList.Count)
                {
                    break;
                }

                // 神秘商店特殊处理,所以先获取魔法商店物品id
                MagicShopItemInfoConfigData magicinfoConfig= ConfigDataManagerCenter.getInstance().getData(78,vo.key) as MagicShopItemInfoConfigData; 
                // Each key must have a table 78 row whose item id has an item config, since both
                // lookup results are used here without a null check.
                ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(magicinfoConfig.getItemID());


                if (itemConfigData.getFuncType() != 11)
                {
                    continue;
                }
                NPetConfigData data = CDMC.instance.getData(194, magicinfoConfig.getItemID()) as NPetConfigData;
                if (data == null)
                {
                    continue;
                }
               
                
                
                if (data.getPetType() == 2)
                {
                    continue;
                }
                if (data.getAttrType() != attrType)
                {
                    continue;
                }
                ButtonHookWrapper wrapper = m_bagList[index];
                wrapper.m_labelTxt.setParam(vo.key);
                
                // 根据魔法物品ID获取对应的道具配置ID=item表ID=NPET ID
                UIUtility.hookLazyObjectWithWords(magicinfoConfig.getItemID(), string.Empty, wrapper);
                
                index++;

            }
        }
        #endregion

    }
}
