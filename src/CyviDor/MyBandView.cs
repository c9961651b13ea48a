/*
 * Window view for the band screen. reset chooses between the create panel and the band container,
 * depending on whether gangController returns band info, and records the chosen page in
 * m_showType. Each toggle button in m_toggleList carries a page number parsed from its GameObject
 * name in onInitWrapper. A click goes through onUIButtonWrapperClick to setCheck, which marks the
 * matching toggle and hides every page in m_WrapperList before the chosen page is shown.
 * updateDetails and updateMember only refresh while TOTLE is the current page, so mediators can
 * call them at any time.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gang;

namespace CyviDor
{
    class MyBandView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Current page. It holds CREATE when there is no band info, otherwise a toggle value, and
        /// it gates updateDetails, updateMember and the repeat-click check.
        /// </summary>
        [HideInInspector]
        public int m_showType;

        /// <summary>
        /// Page id for the create panel, set only by reset. The other three are compared with
        /// toggle params parsed from GameObject names, so toggle names must be these numbers.
        /// </summary>
        public static int CREATE = 99;
        public static int TOTLE = 1;
        public static int ACTIVE = 2;
        public static int LOG = 3;

        

        public UIImageButtonWrapper m_btnClose;

        public CreateBandWrapper m_createBand;

        public UIWrapper m_myBandCon;

        /// <summary>
        /// Page containers that setCheck hides all together before any page is shown.
        /// </summary>
        public List<UIWrapper> m_WrapperList;

        public BandTotleWrapper m_TotleWrapper;

        public List<UIImageButtonWrapper> m_toggleList;

        /// <summary>
        /// The base class disposes first. Then each child wrapper is released through
        /// UIWrapperHelper and its field is nulled, so none of them can be used afterwards.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_createBand, false, destroy, true);
            m_createBand = null;

            UIWrapperHelper.instance.dispose(m_myBandCon, false, destroy, true);
            m_myBandCon = null;

            UIWrapperHelper.instance.dispose(m_WrapperList, false, destroy, true);
            m_WrapperList = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_TotleWrapper, false, destroy, true);
            m_TotleWrapper = null;

            UIWrapperHelper.instance.dispose(m_toggleList, false, destroy, true);
            m_toggleList = null;
        }

        protected override void onInitWrapper()
        {

            base.onInitWrapper();
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                string uiname = wrapper.name;

                // A toggle's GameObject name must be an integer page id such as "2". Any other
                // name makes int.Parse throw and stops the loop before the remaining toggles are
                // set up.
                int type = int.Parse(uiname);

                wrapper.setParam(type);
                wrapper.addListener(this);
                // onUIButtonWrapperClick checks for this key to recognise these buttons.
                wrapper.buttonKey = "toggle";
            }

        }

        #region public
        public void reset()
        {
            // All panels are hidden first, so afterwards only the panels of one branch are
            // visible.
            m_myBandCon.hide();
            m_TotleWrapper.hide();
            m_createBand.hide();

            ClientGangDetailInfo info = AppCC.instance.gangController.getMyBandInfo();

            if (info == null)
            {
                m_showType = CREATE;
                m_createBand.show();
                m_createBand.reset();
                
            }
            else
            {
                m_myBandCon.show();
                m_showType = TOTLE;
                // setCheck hides every page in m_WrapperList, so m_TotleWrapper has to be shown
                // after it, as it is here.
                setCheck(m_showType);
                m_TotleWrapper.show();
                m_TotleWrapper.reset();
                m_TotleWrapper.setDetails();
            }
        }

        public void updateDetails()
        {
            if (m_showType == TOTLE)
            {
                setTotleDetails();
            }
        }

        public void setTotleDetails()
        {
            m_TotleWrapper.reset();
            m_TotleWrapper.setDetails();
            m_TotleWrapper.setMemberInfo();
        }

        public void updateMember()
        {
            if (m_showType == TOTLE)
            {
                m_TotleWrapper.setMemberInfo();
            }
        }

        public void setCheck(int type)
        {
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                // onInitWrapper stored the parsed int as the param, so the cast back to int holds
                // for each toggle.
                int key = (int)wrapper.getParam();
                if (key.Equals(type))
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }
                
            }
            foreach (UIWrapper wrapper in m_WrapperList)
            {
                wrapper.hide();
            }
        }

        #endregion

        #region IUIImageButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("toggle"))
            {
                int type = (int)wrapper.getParam();
                // Clicking the toggle of the current page returns at once, so the page is not
                // reloaded.
                if (type == m_showType)
                {
                    return;
                }

                setCheck(type);

                m_showType = type;

                // Returning to TOTLE shows and fills m_TotleWrapper through setDetails without
                // calling its reset, unlike reset().
                if(m_showType == TOTLE)
                {
                    m_TotleWrapper.show();
                    m_TotleWrapper.setDetails();
                }
                else if (m_showType == LOG)
                {

                }
                else if(m_showType == ACTIVE)
                {

                }
                



            }
            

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
