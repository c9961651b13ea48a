/*
 * Shows one required ingredient: its icon and name, how many the player owns against how many are
 * needed, and up to one button per acquisition path whose system is open. setDetails rebuilds the
 * open-path list on every call, and a path button click sends TRY_FIND_PATH with the path ID
 * stored on that button.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public class FoodComItemWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public ButtonHookWrapper m_iconSP;

        public UILabelWrapper m_ownTxt;
        public List<UIImageButtonWrapper> m_pathList;
        public UILabelWrapper m_descTxt;
 

        /// <summary>
        /// Path IDs that passed both the config lookup and the system-open check, reused across
        /// setDetails calls.
        /// </summary>
        private List<int> m_openPathList;
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            foreach (UIImageButtonWrapper item in m_pathList)
            {
                item.addListener(this);
            }
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_pathList, false, destroy);
            m_pathList = null;

            UIWrapperHelper.instance.dispose(m_iconSP, false, destroy);
            m_iconSP = null;

            UIWrapperHelper.instance.dispose(m_ownTxt, false, destroy);
            m_ownTxt = null;

            UIWrapperHelper.instance.dispose(m_descTxt, false, destroy);
            m_descTxt = null;
        }

        public void setDetails(ItemConfigData config, int needCount)
        {
            UIUtility.hookLazyObjectWithWords(config.getID(), string.Empty, m_iconSP);
            m_iconSP.m_labelTxt.text = config.getName();

            int myCount = ConsumeUtility.getMyCountBy(config.getId());

            // The owned count is compared with needCount, and the two colour arguments style the
            // formatted text.
            UIUtility.setNeedAndOwnFormat(m_ownTxt, needCount, myCount, ColorUtils.getStringColorBy(70, 33, 0), ColorUtils.getStringColorBy(192, 52, 24));

            List<int> temp = config.getPathList();

            // The list is created on first use and cleared afterwards, so paths from a previous
            // item never remain.
            if (m_openPathList == null)
            {
                m_openPathList = new List<int>();
            }
            else
            {
                m_openPathList.Clear();
            }
            //显示并记录开启的途径
            foreach (int pathId in temp)
            {
                PathConfigData pathCon = ConfigDataManagerCenter.getInstance().getData(103, pathId) as PathConfigData;
                if (pathCon == null)
                {
                    continue;
                }

                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(pathCon.getSysID());
                if (isOpen)
                {
                    m_openPathList.Add(pathId);
                }
            }

            int index = 0;
            // Buttons are filled in order from the open paths, and any surplus is hidden. For
            // example, 3 buttons with 2 open paths show the first two and hide the third.
            foreach (UIImageButtonWrapper item in m_pathList)
            {
                if (index >= m_openPathList.Count)
                {
                    item.hide();
                }
                else
                {
                    PathConfigData pathCon = ConfigDataManagerCenter.getInstance().getData(103, m_openPathList[index]) as PathConfigData;
                    if (pathCon == null)
                    {
                        item.hide();
                    }
                    else
                    {
                        // The path ID stored here is what the click handler reads back.
                        item.setParam(pathCon.getId());
                        //显示获取途径名称
                        item.m_imageLabel.text = pathCon.getName();
                        item.show();

                    }
                }
                
                index++;
            }

            // The description depends only on whether at least one path is open.
            if (m_openPathList.Count > 0)
            {
                m_descTxt.text = LanguageConfig.instance.getCommonString(300);
            }
            else
            {
                m_descTxt.text = LanguageConfig.instance.getCommonString(301);
            }
        }

        /// <summary>
        /// Only path buttons register this listener, so every click carries a path ID set in
        /// setDetails.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            int pathId = (int)wrapper.getParam();
            ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH", PathVO.createVO(pathId));

        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
}
