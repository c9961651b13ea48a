/*
 * One row of a special-attribute list, made of a title naming the attribute and a row of level
 * sprites. setDetails fills the title from config and lights as many sprites as the attribute's
 * level. reset hides every sprite, and dispose releases all the child wrappers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CyviDor;


namespace CyviDor
{
    //排行前三属性列表单个Item对应的内容
    public class BoatSpeAttrWrapper : UIParamWrapper
    {
        //特殊属性icon
        public UISpriteWrapper m_sp;
        //特殊属性名
        public UILabelWrapper m_titleTxt;
        //特殊属性值
        public UILabelWrapper m_contentTxt;
        //特殊属性等级
        public List<UISpriteWrapper> m_spList;

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

        }

        public void reset()
        {
            foreach(UISpriteWrapper item in m_spList)
            {
                item.hide();
            }
            
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_sp, false, destroy, true);
            m_sp = null;

            UIWrapperHelper.instance.dispose(m_contentTxt, false, destroy, true);
            m_contentTxt = null;

            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_spList, false, destroy, true);
            m_spList = null;
        }


        public void setDetails(int spetype, BoatModelConfigData config)
        {
            string name = ConfigDataManagerCenter.getSpeBoatAttrName(spetype);
            // The title is optional, but the sprite list is not, since the loop below reads
            // m_spList without a null check.
            if (m_titleTxt != null)
            {
                m_titleTxt.text = name;
            }


            // m_value2 of the attribute entry is the level shown. A null entry from getSpeAttrBy
            // makes this line throw.
            int count = config.getSpeAttrBy(spetype).m_value2;
            for (int i = 0; i < m_spList.Count; i++)
            {
                // Sprite i is shown when the level is at least i+1. A level of 2 with four sprites
                // shows the first two and hides the last two. A level of 0 or below hides all, and
                // a level above the count shows all.
                int course = i + 1;
                if (count >= course)
                {
                    m_spList[i].show();
                }
                else
                {
                    m_spList[i].hide();
                }
            }  




        }




    }

}
