/*
 * Shows where a given attribute can be obtained. setDetails looks up the attribute's language
 * config and fills the info text with a fixed label and description plus a message formatted with
 * the config's value. It then shows or hides the attribute sprite. Each path id from the config is
 * resolved to a path config, and one prefab path button is filled per resolved path while the rest
 * stay hidden. Clicking a filled button sends TRY_FIND_PATH with the path id stored on it. The two
 * working lists are reused across calls and cleared by reset, which setDetails always calls first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class AttrGetView : UIWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Attribute types for which setDetails hides the attribute sprite; every other type shows
        /// it.
        /// </summary>
        public static int ATTR_PET = 999;

        public static int ATTR_PET_PIECE = 1000;

        public UIImageButtonWrapper m_btnClose = null;
        public TextFieldWrapper m_infoTxt = null;
        public LayoutWrapper m_pathContainer = null;
        /// <summary>
        /// Prefab-assigned path buttons whose count caps how many paths can be shown; onInitWrapper
        /// makes this view the click listener of each one.
        /// </summary>
        public List<UIImageButtonWrapper> m_pathList = null;

        private List<int> m_realPathList = null;

        private List<string> m_realPathIconList = null;

        [HideInInspector]
        public int m_curAttrType = 0;



        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_infoTxt, false, destroy, true);
            m_infoTxt = null;
            UIWrapperHelper.instance.dispose(m_pathContainer, false, destroy, true);
            m_pathContainer = null;
            UIWrapperHelper.instance.dispose(m_pathList, false, destroy, true);
            m_pathList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            foreach (UIImageButtonWrapper btn in m_pathList)
            {
                btn.addListener(this);
            }
        }

        /// <summary>
        /// Empties the path lists, creating them on first use, and restores the fixed label and
        /// description texts; m_content2 and the sprite are left for setDetails to overwrite.
        /// </summary>
        public void reset()
        {
            if (m_realPathList == null)
            {
                m_realPathList = new List<int>();
            }
            else
            {
                m_realPathList.Clear();
            }

            if (m_realPathIconList == null)
            {
                m_realPathIconList = new List<string>();
            }
            else
            {
                m_realPathIconList.Clear();
            }

            m_infoTxt.m_label.text = LanguageConfig.instance.getCommonString(678);
            m_infoTxt.m_content.text = LanguageConfig.instance.getCommonString(677);
        }

        public void setDetails(int attrType)
        {
            reset();
            m_curAttrType = attrType;
            LanguageNumAttriConfigData attrConfig = ConfigDataManagerCenter.getInstance().getData(
                  ConfigDataType.LANGUAGE_NUM_ATTRI, attrType) as LanguageNumAttriConfigData;

            // A missing config gives an empty value in the message and adds no paths, so the view
            // still opens with every path button hidden.
            string valueStr = (attrConfig != null)? attrConfig.getValue() : string.Empty;
     
            string msg = LanguageConfig.instance.getCommonString(679, valueStr);
            
            m_infoTxt.m_content2.text = msg;

            m_infoTxt.m_SP.spriteName = StringUtils.combine("attr", attrType);
            if (attrType == ATTR_PET || attrType == ATTR_PET_PIECE)
            {
                m_infoTxt.m_SP.hide();
            }
            else
            {
                m_infoTxt.m_SP.show();
            }

            if (attrConfig != null)
            {
                m_realPathList.AddRange(attrConfig.getPaths());
            }
            

            if (attrConfig != null)
            {
                m_realPathIconList.AddRange(attrConfig.getIcons());
            }

            foreach (UIImageButtonWrapper ubw in m_pathList)
            {
                ubw.hide();
            }

            // j counts the buttons filled so far and indexes both the button list and the icon
            // list. A path without a PathConfigData is skipped without advancing j, so with paths
            // A, missing, C and three buttons, A fills button 0 with icon 0 and C fills button 1
            // with icon 1.
            int j = 0;
            foreach (int pathId in m_realPathList)
            {
                PathConfigData cfg = (ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PATH, pathId) as PathConfigData);
                if (j >= m_pathList.Count)
                {
                    break;
                }
                UIImageButtonWrapper ubw = m_pathList[j];
                string icon = m_realPathIconList[j];
                if (cfg == null)
                {
                    continue;
                }


                ubw.show();
                ubw.setParam(cfg.getId());
                ubw.m_imageLabel.text = cfg.getName();
                ubw.m_btnIconSP.spriteName = icon;
                ubw.m_btnIconSP.snap();

                j++;
            }

            // Runs only after every button's visibility is final, centring the buttons with a gap
            // of 30.
            m_pathContainer.relayoutByGapWidth(30, UIWidget.Pivot.Center);

        }







        #region IUIButtonWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            int targetId = (int)wrapper.getParam();

            // Only the path buttons have this view as listener, so the parameter is the int path
            // id set through setParam in setDetails.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(targetId, null));


        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }

        #endregion

    }
}
