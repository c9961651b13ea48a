/*
 * Shows reward rows grouped by tab, where each tab button's GameObject name parses to a fun type.
 * onInitWrapper sorts the entries of data array 221 into one list per type. It creates as many
 * reusable rows as the longest list has entries. setAward refills those rows with one type's
 * entries, and updateAwardState then sets each row's state from activity mails. A row click sends
 * a read-mail request for the row's mail id; a tab click switches type through setAward.
 * setToggleState separately shows or hides each tab's indicator, based on whether the UI
 * controller reports something to gain for that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyviDor
{
    public class KaiFuWrapper : UIWrapper , IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Each name must parse as an integer, which becomes both the type key and the button
        /// param; select falls back to m_btnList[0].
        /// </summary>
        public List<UIImageButtonWrapper> m_btnList;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
		protected List<LevelAwardItemWrapper> m_mySelectList;


        /// <summary>
        /// Only types named by a tab get a key; each list keeps the entries in data-array order.
        /// </summary>
        private Dictionary<int, List<KaiFuConfigData>> m_typeDic;
        private int m_curType = 0;

        public KaiFuWrapper()
            : base()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_btnList, false, destroy, true);
            m_btnList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_mySelectList = new List<LevelAwardItemWrapper>();
            m_typeDic = new Dictionary<int, List<KaiFuConfigData>>();
            foreach (var v in m_btnList)
            {
                // int.Parse throws on a non-numeric name; two tabs with the same name end up
                // sharing the one list that was assigned last.
                int type = int.Parse(v.name);
                List<KaiFuConfigData> list = new List<KaiFuConfigData>();
                m_typeDic[type] = list;
                v.addListener(this);
                v.buttonKey = "toggle";
                v.setParam(type);
            }
            int count = 0;
            Dictionary<int, BaseConfigData> dic = CDMC.instance.getDataArray(221);
            if (dic == null)
            {
                return;
            }

            // The foreach casts each value to KaiFuConfigData, so a value of another type throws
            // InvalidCastException.
            foreach (KaiFuConfigData kConfig in dic.Values)
            {
                int fType = kConfig.getFunType();
                // Entries whose fun type has no tab are dropped.
                if( m_typeDic.ContainsKey(fType) == false)
                {
                    continue;
                }
               List<KaiFuConfigData> list = m_typeDic[fType];
                list.Add(kConfig);
            }

            // Row count is the longest list; for example, lists of 3, 7 and 5 entries give 7 rows.
            foreach( List<KaiFuConfigData> list in m_typeDic.Values)
            {
                if (list.Count > count)
                {
                    count = list.Count;
                }
            }
            for (int i = 0; i < count; i++)
            {
                LevelAwardItemWrapper uiWra = null;
                GameObject go = null;

                // These rows get no config here; setAward assigns one when a type is shown.
                go = m_MyGrid.createItem();
                uiWra = go.GetComponent<LevelAwardItemWrapper>();
                uiWra.m_btnFun.addListener(this);
                uiWra.m_btnFun.buttonKey = string.Format("award");
                m_mySelectList.Add(uiWra);
            }
            m_MyGrid.resetPosition();
        }
        /// <summary>
        /// 是否领取箭头
        /// </summary>
        public void setToggleState()
        {
            foreach (var v in m_btnList)
            {
                int type = (int)v.getParam();

                // The indicator on the tab's user wrapper is visible only while the UI controller
                // says that type can gain.
                bool isCan = AppCC.instance.uiController.canKaiFuTypeCanGain(type);
                if( isCan)
                {
                    v.m_userWrapper.show();
                }
                else
                {
                    v.m_userWrapper.hide();
                }
            }
        }
        /// <summary>
        /// A positive rushType opens that tab, and zero or below opens the first tab's type. The
        /// type must be a key of m_typeDic, or setAward's lookup throws.
        /// </summary>
        public void select(int rushType)
        {
            var firstBtn = m_btnList[0];
            int firstType = (int)firstBtn.getParam();
            if (rushType > 0)
            {
                setAward(rushType);
            }
            else
            {
                setAward(firstType);
            }
            
        }
        private void resetList()
        {
            // Every grid item is deactivated so that setAward can reactivate only as many as the
            // chosen type has entries.
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop();
        }
        /// <summary>
        /// 标题
        /// </summary>
        public void setTilte(int titleID)
        {
        }
        /// <summary>
        /// 设置物品
        /// </summary>
        public void setAward(int funType)
        {
           
            // Only the tab whose type matches funType shows its notice sprite.
            foreach (var v in m_btnList)
            {
                int type = (int)v.getParam();
               if( type == funType)
               {
                   v.m_noticeSP.show();
               }
               else
               {
                   v.m_noticeSP.hide();
               }
            }
            resetList();

            m_curType = funType;

            // Throws KeyNotFoundException when no tab was named funType.
            List<KaiFuConfigData> list = m_typeDic[funType];
            int count = list.Count;
            int titleID = 0;
            for (int i = 0;i< count; i ++ )
            {
                KaiFuConfigData kConfig = list[i];
                // Guards against a list longer than the row pool, although onInitWrapper sizes the
                // pool to the longest list.
                if (i >= m_mySelectList.Count)
                {
                    break;
                }
				LevelAwardItemWrapper uiWra = m_mySelectList[i];
                uiWra.m_titleTxt.text = kConfig.getName();
                uiWra.setKaiFu(kConfig);
                // Rows past this type's count keep the config from an earlier type.
                // updateAwardState still processes those rows, though they stay inactive.
                uiWra.setParam(kConfig);
                m_MyGrid.activeItemAt(i);
                // titleID takes the first positive param1 in list order; for example, params 0, 12
                // and 15 give 12.
                if (titleID == 0 && kConfig.getParam1() > 0)
                {
                    titleID = kConfig.getParam1();
                }
            }

            setTilte(titleID);
            m_ScrollWrapper.scrollToTop();
            updateAwardState();
        }
        /// <summary>
        /// 选中
        /// </summary>
        public void updateAwardState()
        {
            foreach (LevelAwardItemWrapper uiWra in m_mySelectList)
            {
                // Cleared first so that only rows with a pending mail carry a mail id.
                uiWra.m_btnFun.setParam(0);
                KaiFuConfigData config = (KaiFuConfigData)uiWra.getParam();
                if (config == null)
                {
                    continue;
                }
                int state = 0;
                // Both lookups are keyed by the entry's mail type and id. A pending mail makes the
                // row claimable (1) and puts the mail id on its button. With no pending mail, a
                // read mail marks it claimed (2), and with neither it stays locked (0).
                bool isGain = AppCC.instance.mailController.isActMailRead(config.getMailType(), config.getId());

                com.bridano.v2.mail.ClientMailInfo mInfo = AppCC.instance.mailController.getActMailBy(config.getMailType(), config.getId());
                if (mInfo != null)
                {
                    state = 1;
                    uiWra.m_btnFun.setParam(mInfo.mailid);
                }
                else if( isGain)
                {
                    state = 2;
                }
                uiWra.setState(state);
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals(string.Format("award")))
            {
                // The mail id from updateAwardState; 0 is ignored, and a sent request leaves the
                // button disabled until the next state refresh.
                int mailID = (int)wrapper.getParam();

                if (mailID == 0)
                {
                    return;
                }

                ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO", mailID);
                wrapper.isEnabled = false;
                return;
            }
            if (wrapper.buttonKey.Equals(string.Format("toggle")))
            {
                // The tab's param is the type parsed from its name in onInitWrapper.
                int type = (int)wrapper.getParam();

                setAward(type);
                return;
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}
