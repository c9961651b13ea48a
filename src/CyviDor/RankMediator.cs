/*
 * Shows a full-screen ranking window and decides which ranking it loads, based on the open
 * notification it receives. An ordinary rank type, a rank message that already holds rows, or an
 * activity id is stored in m_rankType, m_msg and m_activityid. The window then opens through
 * GameFunction.showMediator. On prepare, the view is reset and initData uses those fields to
 * request data, render the preloaded message, or ask for an activity ranking. Reply notifications
 * such as RANK_NOTI and ACT_RANK_DATA_NOTI are passed to RankView only while the window is
 * visible. The close button either hides the window or returns to the activity it came from.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.copy;
using com.bridano.v2.social;

namespace CyviDor
{
    public class RankMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// NAME is both the name given to the base mediator and the key passed to
        /// GameFunction.showMediator, so every show request in this class opens this same mediator.
        /// </summary>
        public const string NAME = "RANK_MEDIATOR";

        private RankView m_view;

        /// <summary>
        /// Set by whichever open notification came last, then read by initData and passed to the
        /// view's setCheck and setActiveRankList.
        /// </summary>
        protected int m_rankType;

        /// <summary>
        /// A non-null message at prepare time is rendered directly with no server request;
        /// OPEN_RANK clears it, while OPEN_RANK_BY_RANK_LIST and RANK_NOTI set it.
        /// </summary>
        protected MessageRankNoti m_msg;

        /// <summary>
        /// While nonzero, initData takes the activity path and the close button goes back to the
        /// activity; only the close button sets it back to 0.
        /// </summary>
        private int m_activityid = 0;//排行是不是从活动进入的排行
       

        /// <summary>
        /// "RankPF" is the prefab name passed to the base, and initData also uses it as the key of
        /// the tweener queue it plays.
        /// </summary>
        public RankMediator()
            : base(NAME, "RankPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1)
        {
        }

        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<RankView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_RANK);
            listInnerNotifies.Add("OPEN_RANK_BY_RANK_LIST");
            listInnerNotifies.Add("OPEN_ACTIVE_RANK");
            listInnerNotifies.Add(ApplicationNotificationCenter.RANK_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.FRIEND_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_PUBLIC_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ZAN_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ACT_RANK_DATA_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ACT_MY_DATA_NOTI); 
        }

        protected override void handleNotificationInner(INotification notification)
        {
            // The body is cast to int, so anything other than a boxed int throws
            // InvalidCastException. Rank types outside this list are dropped without any message.
            // Clearing m_msg makes initData request fresh data instead of reusing an older list.
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_RANK))
            {
                m_msg = null;
                m_rankType = (int)notification.Body;

                if (m_rankType == RankDefine.TYPE_LEVEL 
                    || m_rankType == RankDefine.TYPE_HERO
                    || m_rankType == RankDefine.TYPE_HERO_HIDDEN
                    || m_rankType == RankDefine.TYPE_ARENA
                    || m_rankType == RankDefine.TYPE_SUPER_ARENA
                    || m_rankType == RankDefine.TYPE_THUNDER)
                {
                    GameFunction.showMediator(NAME);
                }
            }
            else if(notification.Name.Equals(ApplicationNotificationCenter.DAY_LIMIT_NOTI) || notification.Name.Equals(ApplicationNotificationCenter.ZAN_NOTI))
            {
                // Update notifications are ignored while the window is hidden; the next prepare
                // resets the view and loads its data again anyway.
                if (isWindowVisibled() == false)
                {
                    return;
                }
                m_view.updateZanState();
            }
            else if (notification.Name.Equals("OPEN_ACTIVE_RANK"))
            {
                // The activity id comes from the body, and the fixed rank type 1000 is what
                // setCheck and setActiveRankList then receive.
                m_activityid = (int)notification.Body;
                m_rankType = 1000;
                GameFunction.showMediator(NAME);
            }
            else if(notification.Name.Equals(ApplicationNotificationCenter.ACT_RANK_DATA_NOTI))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // The body is cast directly, so a body of any other type throws
                // InvalidCastException instead of being skipped.
                MessageActivityCopyAllDataInfoNoti allinfo = (MessageActivityCopyAllDataInfoNoti)notification.Body;
                m_view.setActiveRankList(allinfo, m_rankType);

            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ACT_MY_DATA_NOTI))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_PUBLIC_INFO_NOTI))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // This arrives as the reply to GET_CHAR_PUBLIC_INFO_DO, which the view's
                // tryShowRole sends when a role is not cached; the role is then read back from
                // roleDataController by char id.
                GetCharVO info = notification.Body as GetCharVO;
                RoleData data = AppCC.instance.roleDataController.getFirstRole(info.charId, 0);
                m_view.setCharDetails(data, data.getUID());
            }
            else if (notification.Name.Equals("OPEN_RANK_BY_RANK_LIST"))
            {
                // The message already holds the rows, so initData renders it without asking the
                // server. TYPE_THUNDER, which OPEN_RANK accepts, is not in this list and reaches
                // the prompt branch.
                m_msg = (MessageRankNoti)notification.Body;
                m_rankType = m_msg.rankType;

                if (m_rankType == RankDefine.TYPE_LEVEL
                    || m_rankType == RankDefine.TYPE_HERO
                    || m_rankType == RankDefine.TYPE_ARENA
                    || m_rankType == RankDefine.TYPE_SUPER_ARENA
                    || m_rankType == RankDefine.TYPE_HERO_HIDDEN)
                {
                    GameFunction.showMediator(NAME);
                }
                else
                {
                    AppCC.instance.promptController.showBottomPromptGuideBox("不存在此榜", true);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RANK_NOTI))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                // Kept in m_msg as well as rendered, so the field always matches the list on
                // screen.
                m_msg = (MessageRankNoti)notification.Body;
                m_view.setRankList(m_msg);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.FRIEND_INFO_NOTI))
            {
                if (isWindowVisibled() == false)
                {
                    return;
                }
                m_view.updateFriState();
            }
        }

        protected override void doPrepareWindow()
        {
            // reset runs before initData so rows, labels and the avatar from the previous opening
            // are cleared before new data is shown.
            m_view.reset();
            initData();
        }

        protected override void doShowWindowInner()
        {
           
        }

        protected override void doHideWindowInner()
        {
            // Hiding only releases the avatar's render texture; the view object stays for the next
            // opening.
            m_view.destory();
        }

        protected override void doDestroyWindowInner()
        {
            // The base teardown runs first; the null check covers the case where doInitUIs never
            // set m_view.
            base.doDestroyWindowInner();
            if (m_view != null)
            {
                m_view.destory();
            }
            m_view = null;
        }

        protected void initData()
        {
            // setCheck runs before the branch, so the toggle highlight and title are set on all
            // three paths.
            m_view.setCheck(m_rankType);
            if(m_activityid != 0)
            {
                m_view.getActRank(m_activityid);
            }
            else
            { 
                if (m_msg == null)
                {
                    // The tweener queue plays only on the request path, not when a preloaded
                    // message or an activity ranking is shown.
                    UITweenerWrapperManager.instance.playTweenerQueue("RankPF", 2);
                    m_view.getRankData(m_rankType);
                }
                else
                {
                    m_view.setRankList(m_msg);
                }

            }

           
        }

        protected override void addEvent()
        {
            // The close button is the only button this mediator listens to; removeEvent must
            // detach that same one.
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }


        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                // When the window was opened from an activity, closing sends TRY_OPEN_ACTIVITY
                // with its id and clears it, and hideWindow is not called in this branch.
                if(m_activityid > 0)
                {
                    SendNotification("TRY_OPEN_ACTIVITY", m_activityid);
                    m_activityid = 0;
 
                }
                else
                {
                    hideWindow();
                }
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
