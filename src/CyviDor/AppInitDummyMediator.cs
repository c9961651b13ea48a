/*
 * Runs the data-loading step after a character logs in. preEnterScene sets the global loading
 * state and builds two lists: a FIFO queue of request names, and preEnterList, which pairs tracked
 * end notifications with labels and ends with the current city. Other requests are sent straight
 * away. Once LOADING_ACTIVATED arrives, fetchInfos sends the head of the queue. Each listed end
 * notification then reports progress with PRE_ENTER_SCENE_BACK_NOTI and sends the next name, so
 * queued requests go out one at a time. The two fields are the shared state, and preEnterScene
 * must run before anything reads the queue.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
namespace CyviDor
{
    /// <summary>
    /// Drives the login-to-scene step: after character login it queues data requests and sends them
    /// one at a time.
    /// </summary>
    public class AppInitDummyMediator : BaseApplicationViewMediator
    {
        /// <summary>
        /// FIFO of request names. preEnterScene and onNewSystemOpen append to it, and fetchInfos
        /// removes the head. It is null until the first CHAR_LOGIN_SUCCESS creates it, so
        /// fetchInfos and onNewSystemOpen depend on a login having happened first.
        /// </summary>
        private List<string> m_initNotificationList;
        /// <summary>
        /// One-shot flag. preEnterScene sets it, and the first LOADING_ACTIVATED after that clears
        /// it, so each login starts the chain once.
        /// </summary>
        private bool m_needFetchInfos;
        /// <summary>
        /// Registers the mediator under the name APP_INIT_MEDIATOR.
        /// </summary>
        public AppInitDummyMediator() : base("APP_INIT_MEDIATOR") { }

        public override bool doInitialize()
        {
            return base.doInitialize();
        }

        /// <summary>
        /// Sends the next queued request; each matching end notification calls this again, so
        /// requests run one after another. An empty queue ends the chain.
        /// </summary>
        protected void fetchInfos()
        {
            if (0 == m_initNotificationList.Count)
            {
                return;
            }

            string notifyName = m_initNotificationList[0];
            // Removing before sending keeps the order correct if the send leads straight back
            // here.
            m_initNotificationList.RemoveAt(0);

            // Only the name is sent, with no body. The matching end notification that comes back
            // later is what calls this method again.
            SendNotification(notifyName);
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // This subscription list decides which names reach HandleNotification. The login and
            // loading names start the work, and the *_END names advance the queue.
            listInnerNotifies.Add("CHAR_LOGIN_SUCCESS");

            // Each *_END name here lets its reply reach the fallback branch of HandleNotification,
            // which is the only caller of fetchInfos in this class besides LOADING_ACTIVATED. A
            // queued request whose end name is missing from this list would leave the chain
            // waiting.
            listInnerNotifies.Add("FETCH_TASK_LIST_END");
            listInnerNotifies.Add("GET_WANTED_TASK_END");
            listInnerNotifies.Add("GET_SKILL_LIST_END");
            listInnerNotifies.Add("GET_OPEN_SKILL_END");
            listInnerNotifies.Add("GET_KNOWLEDGE_END");
            listInnerNotifies.Add("GET_WEAPON_END");
            listInnerNotifies.Add("GET_DAY_LIMIT_END");
            listInnerNotifies.Add("GET_ELITE_COPY_END");
            listInnerNotifies.Add("GET_CD_INFO_END");
            listInnerNotifies.Add("GET_FRIEND_END");
            listInnerNotifies.Add("GET_ACITIVITY_END");
            listInnerNotifies.Add("GET_MY_SEND_LIST_END");
            listInnerNotifies.Add("GET_MAIL_END");
            listInnerNotifies.Add("GET_TITLE_END");
            listInnerNotifies.Add("GET_ROLE_BUFF_END");
            listInnerNotifies.Add("GET_MAGIC_USE_TIMES_END");
            listInnerNotifies.Add("GET_MAGIC_BOX_LIST_END");
            listInnerNotifies.Add("GET_CITY_REFRESH_NPC_END");
            // These three names have their own branches and do not go through the queue-advancing
            // fallback.
            listInnerNotifies.Add("SKIP_DAY_NOTI");
            listInnerNotifies.Add("NEW_SYS_OPEN_END");
            listInnerNotifies.Add("FETCH_SERVER_ZONEINFO_SUCCESS");
            listInnerNotifies.Add("FETCH_SERVER_ZONE_GROUP_SUCCESS");

            listInnerNotifies.Add("LOADING_ACTIVATED");
        }

        public override void HandleNotification(INotification notification)
        {
            // Names are compared with string.Equals, which is ordinal and case-sensitive, so the
            // exact constant text matters.
            if (notification.Name.Equals("CHAR_LOGIN_SUCCESS"))
            {
                // The global flag and player volumes are set before preEnterScene runs, so both
                // are ready by the time requests start going out.
                GameCommonInfo.bLoginSuccess = true;
                ApplicationControllerCenter.getInstance().audioApplicationController().initPlayerVolumes();
                preEnterScene();
            }
            else if (notification.Name.Equals("LOADING_ACTIVATED"))
            {
                // The chain starts only once per login, when the loading screen reports it is
                // active.
                if (m_needFetchInfos)
                {
                    // Cleared before fetchInfos so that a repeated LOADING_ACTIVATED in the same
                    // login cannot start a second chain. A second chain would put two requests in
                    // flight at once and make each end notification advance the queue twice.
                    m_needFetchInfos = false;
                    fetchInfos();
                }
            }
            else if (notification.Name.Equals("SKIP_DAY_NOTI"))
            {
                // Day rollover only triggers refreshes and does not touch m_needFetchInfos or the
                // queue directly.
                onSkipDay();
            }
            else if (notification.Name.Equals("NEW_SYS_OPEN_END"))
            {
                // The body must be a boxed Int32 system id, or the cast throws.
                int sysID = (System.Int32)(notification.Body);
                onNewSystemOpen(sysID);
            }
            else if (notification.Name.Equals("FETCH_SERVER_ZONEINFO_SUCCESS"))
            {
                // Zone info is answered with its own notification and does not advance the request
                // queue.
                sendNotification("ALREADY_GET_SERVER_LIST", null, string.Empty);
            }
            else if ( !notification.Name.Equals("FETCH_SERVER_ZONE_GROUP_SUCCESS") )
            {
                // Reaching this branch means the name is one of the *_END entries, because
                // FETCH_SERVER_ZONE_GROUP_SUCCESS is excluded and every other subscribed name has
                // its own branch. The end name is passed as the body so the receiver can tell
                // which step finished. Untracked ends such as GET_ROLE_BUFF_END also report here.
                sendNotification("PRE_ENTER_SCENE_BACK_NOTI", notification.Name, string.Empty);
                fetchInfos();                
            }
        }

        private void onSkipDay()
        {
            // GET_DAY_LIMIT_DO goes out directly, not through the queue. Its GET_DAY_LIMIT_END
            // reply still hits the fallback branch and calls fetchInfos, which sends the next
            // queued name if any remain.
            sendNotification("GET_DAY_LIMIT_DO", null, string.Empty);
            SendNotification("GET_PRAY_DO");
        }

        /// <summary>
        /// A newly opened system queues its data fetch; it is sent only when a later end
        /// notification advances the queue.
        /// </summary>
        private void onNewSystemOpen(int sysID)
        {
            // These IDs are the same values preEnterScene passes to isSysOpen for the same
            // requests; for example, 8 gates GET_SKILL_LIST_DO in both places. Unlisted IDs add
            // nothing.
            if (8 == sysID)
            {
                m_initNotificationList.Add("GET_SKILL_LIST_DO");
            }
            else if (5 == sysID)
            {
                m_initNotificationList.Add("GET_WEAPON_DO");
            }
            else if (138 == sysID)
            {
                m_initNotificationList.Add("GET_KNOWLEDGE_DO");
            }
            else if ( 21 == sysID )
            {
                m_initNotificationList.Add("GET_TITLE_DO");
            }
            else if (179 == sysID)
            {
                // Two entries are added, so they go out on two successive advances of the queue,
                // not together.
                m_initNotificationList.Add("GET_LING_SHOU_DO");
                m_initNotificationList.Add("GET_LINGQI_DO");
            }
            else if (13 == sysID)
            {
                m_initNotificationList.Add("GET_PVE_COUNT_DO");
            }
            else if (11 == sysID)
            {
                m_initNotificationList.Add("GET_FRIEND_DO");
            }
            else if (25 == sysID)
            {
                m_initNotificationList.Add("GET_MY_SEND_LIST_DO");
            }
            else if (12 == sysID)
            {
            }
            else if ( 31 == sysID )
            {
                m_initNotificationList.Add("GET_ELITE_COPY_DO");
            }
            else if ( 60 == sysID )
            {
                m_initNotificationList.Add("GET_MAGIC_USE_TIMES_DO");
            }
            else if ( 41 == sysID )
            {
                m_initNotificationList.Add("GET_MAGIC_BOX_LIST_DO");
            }
            else if (114 == sysID)
            {
                m_initNotificationList.Add("GET_WANTED_TASK_DO");
            }
            else if (113 == sysID)
            {
                m_initNotificationList.Add("GET_MY_GANG_DO");
            }
            else if ( 196 == sysID )
            {
                // This one is sent at once rather than queued.
                SendNotification("GET_TEAM_SECRET_DO");
            }
        }

        /// <summary>
        /// Each queued request normally has a matching entry in preEnterList, and its end
        /// notification is listed in listNotificationInterestsInner so the queue keeps advancing.
        /// </summary>
        private void preEnterScene()
        {
            // The global loading state is set before any request goes out.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOADING, true);
            // A fresh queue per login drops anything left over from an earlier session.
            m_initNotificationList = new List<string>();

            // This single flag is reused for every check. Where it is simply set to true, the
            // entry is unconditional.
            bool bNeedPreEnter = false;
            List<PreEnterSceneVO> preEnterList = new List<PreEnterSceneVO>();

            // Each PreEnterSceneVO pairs the end-notification name to wait for with a localized
            // label from getCommonString. Tracked entries go into preEnterList in the same order
            // as their requests in the queue.
            PreEnterSceneVO preEnter = new PreEnterSceneVO("FETCH_TASK_LIST_END", LanguageConfig.instance.getCommonString(177));
            preEnterList.Add(preEnter);
            // The task list is queued first and without any condition, so the queue always has at
            // least one request when the chain starts.
            m_initNotificationList.Add("FETCH_TASK_LIST_DO");

            // Optional steps are added only when isSysOpen reports that system open for this
            // player. A closed system adds neither a tracked entry nor a queued request.
            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(114);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_WANTED_TASK_END", LanguageConfig.instance.getCommonString(860));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_WANTED_TASK_DO");
            }

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(8);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_SKILL_LIST_END", LanguageConfig.instance.getCommonString(178));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_SKILL_LIST_DO");
            }

            bNeedPreEnter = true;
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_OPEN_SKILL_END", LanguageConfig.instance.getCommonString(366));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_OPEN_SKILL_DO");
            }

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(138);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_KNOWLEDGE_END", LanguageConfig.instance.getCommonString(694));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_KNOWLEDGE_DO");
            }

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(5);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_WEAPON_END", LanguageConfig.instance.getCommonString(179));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_WEAPON_DO");
            }

            bNeedPreEnter = true;
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_DAY_LIMIT_END", LanguageConfig.instance.getCommonString(180));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_DAY_LIMIT_DO");
            }

            bNeedPreEnter = true;
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_CD_INFO_END", LanguageConfig.instance.getCommonString(181));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_CD_INFO_DO");
            }

            // Added without a condition, like the task list, activity and mail steps.
            preEnter = new PreEnterSceneVO("GET_CITY_REFRESH_NPC_END", LanguageConfig.instance.getCommonString(318));
            preEnterList.Add(preEnter);
            m_initNotificationList.Add("GET_CITY_REFRESH_NPC_DO");

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(11);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_FRIEND_END", LanguageConfig.instance.getCommonString(182));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_FRIEND_DO");
            }

            preEnter = new PreEnterSceneVO("GET_ACITIVITY_END", LanguageConfig.instance.getCommonString(816));
            preEnterList.Add(preEnter);
            m_initNotificationList.Add("GET_ACITIVITY_DO");

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(31);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_ELITE_COPY_END", LanguageConfig.instance.getCommonString(183));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_ELITE_COPY_DO");
            }

            preEnter = new PreEnterSceneVO("GET_MAIL_END", LanguageConfig.instance.getCommonString(185));
            preEnterList.Add(preEnter);
            m_initNotificationList.Add("GET_MAIL_DO");

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(21);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_TITLE_END", LanguageConfig.instance.getCommonString(1568));
                preEnterList.Add(preEnter);
                m_initNotificationList.Add("GET_TITLE_DO");
            }

            // Requests from here down are sent straight away and are not tracked by the loading
            // screen.
            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(13);
            if (bNeedPreEnter)
            {
                SendNotification("GET_PVE_COUNT_DO");
            }

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(179);
            SendNotification("GET_LING_SHOU_DO");
            SendNotification("GET_LINGQI_DO");
            SendNotification("GET_TRANSPORT_DO");
            // The band request goes out only for a positive band ID. Zero or a negative value
            // skips it.
            int playBandId = AppCC.instance.myPlayerApplicationController().getRoleData().getBandID();
            if (playBandId > 0)
            {
                SendNotification("GET_MY_BAND_DO");
            }
            // These two static helpers run during preEnterScene, alongside the untracked requests.
            EffectMediator.getAwardEnergy();
            EffectMediator.getMyGangInfo();
            bool sign = AppCC.instance.myPlayerController.isSysOpen(22);
            if (sign)
                SendNotification("GET_SIGN_DO"); //签到请求
            SendNotification("GET_TEAM_SECRET_DO"); //组队心法
            SendNotification("GET_ONLINE_AWARD_DO"); //在线奖励
            SendNotification("GET_LOGIN_AWARD_DO"); //7日登陆
            SendNotification("GET_READ_MAIL_DO"); //读取主界面邮件图标信息
            SendNotification("GET_MONTH_CARD_DO");
            SendNotification("GET_PAY_LIMIT_DO");  //获取充值限时礼包
            SendNotification("GET_ROTATE_DO"); //幸运转盘状态
            SendNotification("GET_ACT_DO"); //活动领取状态
            SendNotification("GET_PRAY_DO"); //祈愿状态
            // The world chat channel enum is cast to int and sent as the notification body.
            SendNotification("GET_LAST_50_CHAT_LIST_DO", (int)com.bridano.v2.chat.kChatChannel.kChatChannel_World);
            // The value is passed as the body of the shop request.
            SendNotification("GET_MG_SHOP_DO", (int)0x0B); //开服冲钻

            SendNotification("GET_LOOP_PAY_DO");//充值回馈
            SendNotification("GET_GROW_FUND_DO");//获取成长基金
            
            // These entries are queued but never added to preEnterList, so the loading screen does
            // not wait for them.
            preEnter = new PreEnterSceneVO("GET_ROLE_BUFF_END", LanguageConfig.instance.getCommonString(861));
            m_initNotificationList.Add("GET_ROLE_BUFF_DO");

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(60);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_MAGIC_USE_TIMES_END", LanguageConfig.instance.getCommonString(862));
                m_initNotificationList.Add("GET_MAGIC_USE_TIMES_DO");
            }

            bNeedPreEnter = AppCC.instance.myPlayerController.isSysOpen(41);
            if (bNeedPreEnter)
            {
                preEnter = new PreEnterSceneVO("GET_MAGIC_BOX_LIST_END", LanguageConfig.instance.getCommonString(863));
                m_initNotificationList.Add("GET_MAGIC_BOX_LIST_DO");
            }

            // Role data is read after all requests are built, so the city is whatever is current
            // when the list is sent.
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            // The city entry is added last so the scene loads after every tracked data step.
            preEnter = new PreEnterSceneVO(roleData.getCurrentCity(), true);
            // Worked count with every optional system closed: preEnterList holds 8 entries, seven
            // data steps plus this city. The queue also holds 8 names, the same seven plus
            // GET_ROLE_BUFF_DO.
            preEnterList.Add(preEnter);

            // Set before the notification so the LOADING_ACTIVATED response can start the chain.
            m_needFetchInfos = true;
            // preEnterList is passed as the body. The queue itself is not sent anywhere; it waits
            // in this mediator until LOADING_ACTIVATED arrives.
            SendNotification("PRE_ENTER_SCENE_NOTI", preEnterList);
        }
    }
}
