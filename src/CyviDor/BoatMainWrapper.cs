/*
 * Holds the main menu's row of category buttons and their count labels. On init it tags each
 * button and text with a number parsed from its GameObject name, so click handling and count
 * updates can tell them apart without a lookup table. Each button gets its index and the shared
 * key "boat". Each text gets an avatar type id, and the text's inner label gets the system id that
 * gates that type. Dispose releases the container and both lists and clears the references.
 */
using System.Collections.Generic;
using UnityEngine;
using CyviDor;


namespace CyviDor
{
    //船
    class BoatMainWrapper : UIWrapper
    {

        public UIWrapper m_btnContainer;
        /// <summary>
        /// Paired by position with m_btnTextList. onInitWrapper reads both lists at the same index,
        /// so the text list must be at least as long as this one or indexing throws.
        /// </summary>
        public List<UIImageButtonWrapper> m_btnList;
        public List<TextFieldWrapper> m_btnTextList;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnContainer, false, destroy, true);
            m_btnContainer = null;

            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_btnList, false, destroy, true);
            m_btnList = null;

            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_btnTextList, false, destroy, true);
            m_btnTextList = null;

            UIWrapperHelper.instance.dispose(m_btnContainer, false, destroy, true);
            m_btnContainer = null;

        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            UIImageButtonWrapper button = null;
            TextFieldWrapper text = null;
            for (int i = 0, j = m_btnList.Count; i < j; ++i)
            {
                button = m_btnList[i];
                text = m_btnTextList[i];

                //绑定类型标签
                string numStr = text.name.Substring("numText".Length);
                // The id is the part of the name after "numText", so "numText3" gives 3. A
                // non-numeric suffix makes int.Parse throw, and the remaining buttons are not
                // initialized.
                int id = int.Parse(numStr);
                text.setParam(id);

                //备菜单按钮绑定标签 
                string indexStr = button.name.Substring("btn".Length);
                // Uses the same naming scheme with the "btn" prefix. BoatView compares this
                // parameter with the avatar type values, so a button's name suffix must equal its
                // type's value.
                int index = int.Parse(indexStr);
                button.setParam(index);
                button.buttonKey = "boat";

                //功能开放ID
                int nameTextId = 0;
                if (id == (int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Boat)
                {
                    nameTextId = (int)global::com.bridano.v2.enm.kSysID.enmSystemID_BoatBuy;
                }
                else if (id == (int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Car)
                {
                    nameTextId = (int)global::com.bridano.v2.enm.kSysID.enmSystemID_CarBuy;
                }   
                else if (id == (int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Fly)
                {
                    nameTextId = (int)global::com.bridano.v2.enm.kSysID.enmSystemID_FlyBuy;
                } 
                text.m_label.setParam(nameTextId);
            
            }



        }
    }

}
