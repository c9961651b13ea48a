/*
 * Holds two pop-up info panels. The first offers one button per gang job: initData reads each
 * button's job id from its name, labels it from config table 153 and keeps the id as its param.
 * setContent disables the button for the member's current job, and a click sends a position-change
 * request and closes every pop-up. The second panel shows a plain string and resizes its
 * background and hit box to fit the printed text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    class PopSetGangJobView : PopInfoBaseWrapper, IUIButtonWrapperEventListener
    {
        public List<UIImageButtonWrapper> m_btnList;
        /// <summary>
        /// Member whose job is being changed; set by setContent and read by the click handler.
        /// </summary>
        int m_curCharid = 0;

        public PopSetGangJobView()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnList, false, destroy);
            m_btnList = null;
        }

        public override void initData()
        {
            base.initData();
            foreach(UIImageButtonWrapper btnwrapper in m_btnList)
            {
                // Button names must be "btn" followed by an integer, so "btn3" gives job 3; any
                // other form makes int.Parse throw.
                string index = btnwrapper.name.Substring("btn".Length);
                int gangjobid = int.Parse(index);
                CabinJobDescConfigData data = ConfigDataManagerCenter.getInstance().getData(
                    153, gangjobid) as CabinJobDescConfigData;
                btnwrapper.m_imageLabel.text = data.getName();

                btnwrapper.setParam(gangjobid);
                btnwrapper.addListener(this);
            }
        }

        /**显示希望收到实例的弹窗数据内容*/
        public override void setContent(object content)
        {
            this.m_curCharid = (int)content;
            var member = AppCC.instance.gangController.getGangMember(m_curCharid);
            int myGangjob = (int)member.job;

            foreach (UIImageButtonWrapper btnwrapper in m_btnList)
            {
                int gangjobid = (int)btnwrapper.getParam();
                // Only the member's current job is disabled; every other button is re-enabled, so
                // a button disabled for a previous member becomes usable again.
                if (gangjobid == myGangjob)
                {
                    btnwrapper.isEnabled = false;
                }
                else
                {
                    btnwrapper.isEnabled = true;
                }
            }

        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            int jobtype = (int)wrapper.getParam();

            com.bridano.v2.gang.MessageChangePostionRequest data = new com.bridano.v2.gang.MessageChangePostionRequest();
            data.char_id = m_curCharid;
            data.job = jobtype;
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CHANGE_CABIN_ROLE_DO, data);
            // Closes every pop-up, not only this one, once the request is sent.
            ApplicationControllerCenter.getInstance().popUpController.hideAllPopUp();
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }

    class PopStaitcView : PopInfoBaseWrapper
    {
        public UILabelWrapper m_contentWrapper;// set resize to this

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_contentWrapper, false, destroy);
            m_contentWrapper = null;
        }

        protected void adjustBg()
        {
            // Debug output only; it has no effect on layout.
            if (DebugInfo.DEBUG)
                DebugInfo.Log(UIRoot.GetPixelSizeAdjustment(this.gameObject));
            if (DebugInfo.DEBUG)
                DebugInfo.Log(m_contentWrapper.printedSize);
            if(DebugInfo.DEBUG)
                DebugInfo.Log(new Vector2(m_contentWrapper.printedSize.x / UIRoot.GetPixelSizeAdjustment(this.gameObject)
                                                                        , m_contentWrapper.printedSize.y / UIRoot.GetPixelSizeAdjustment(this.gameObject)));

            float lenth = m_contentWrapper.printedSize.x;
            float height = m_contentWrapper.printedSize.y;

            // Adds 10 to each dimension of the printed size, so text of 180 × 40 gives a 190 × 50
            // background.
            m_bgSP.width = (int)lenth + 10;
            m_bgSP.height = (int)height + 10;

            // The hit box follows the resized background, anchored at its top-left.
            this.setBoxColliderSize(UIWidget.Pivot.TopLeft, m_bgSP.width, m_bgSP.height, m_bgSP.x, m_bgSP.y);
          
        }

        public override void initData()
        {
            base.initData();
            // Cleared before the first resize, so no text left on the label drives the size.
            m_contentWrapper.text = string.Empty;

            adjustBg();
        }

        /**显示希望收到实例的弹窗数据内容*/
        public override void setContent(object content)
        {
            base.setContent(content);

            string stext = (string)content;
            m_contentWrapper.text = stext;

            adjustBg();
        }

    }

   


}
