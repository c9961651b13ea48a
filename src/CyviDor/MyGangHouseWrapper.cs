/*
 * Shows the gang's houses as a scrolling grid, together with the gang fund. onInitWrapperCreate
 * creates the rows once, one per house config that passes isNeedShow. updateDetails later
 * refreshes every row and the fund text from the gang controller's current gang info.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class MyGangHouseWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public TextFieldWrapper m_fundTxt;
        public UIScrollItemGridWrapper m_MyGrid;
        protected List<GangHouseItemWrapper> m_mySelectList;
        public UIScrollViewWrapper m_ScrollWrapper;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_fundTxt, false, destroy, true);
            this.m_fundTxt = null;
            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
            this.m_MyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose<GangHouseItemWrapper>(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        protected override void onInitWrapperCreate()
        {
            // index counts only the houses that are shown, so grid slots stay contiguous when
            // configs are skipped. For example, with the second of three configs hidden, the other
            // two take slots 0 and 1.
            int index = 0;
            Dictionary<int, BaseConfigData> dataArray = CDMC.instance.getDataArray(0xd4);
            if (dataArray == null)
            {
            }
            else
            {
                // The row list is created only when the config table exists; with no table it
                // stays unset.
                this.m_mySelectList = new List<GangHouseItemWrapper>();
                foreach (GangHouseConfigData data in dataArray.Values)
                {
                    if (!data.isNeedShow())
                    {
                        continue;
                    }
                    GangHouseItemWrapper houseItem = null;
                    UnityEngine.GameObject itemObj = null;
                    itemObj = this.m_MyGrid.createItem();
                    houseItem = itemObj.GetComponent<GangHouseItemWrapper>();
                    houseItem.m_btnUpgrade.m_userLabel.initOrigianColor();
                    this.m_mySelectList.Add(houseItem);
                    // The row looks up its own data by this house id, so the id must be set before
                    // setDetails.
                    houseItem.m_houseid = data.getId();
                    houseItem.setDetails();
                    this.m_MyGrid.activeItemAt(index);
                    index++;
                }
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void reset()
        {
            this.resetScroll();
        }

        public void resetScroll()
        {
            this.m_ScrollWrapper.scrollToTop(true);
            this.m_MyGrid.deactiveItems();
        }

        /// <summary>
        /// Does nothing when there is no gang info, so the previous fund text and rows stay as they
        /// were.
        /// </summary>
        public void updateDetails()
        {
            com.bridano.v2.gang.ClientGangDetailInfo gangInfo = AppCC.instance.gangController.MyGangInfo();
            if (gangInfo != null)
            {
                // Each row refreshes itself from its stored house id. The fund is then shown as a
                // plain number.
                foreach (GangHouseItemWrapper wrapper in this.m_mySelectList)
                {
                    wrapper.updateDetails();
                }
                this.m_fundTxt.m_content.text = gangInfo.fund.ToString();
            }
        }
    }
}
