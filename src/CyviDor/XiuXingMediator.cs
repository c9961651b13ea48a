/*
 * Drives a full-screen flow with three panels: a list of play types, a difficulty panel with a
 * reward multiplier, and a parts panel listing the sub-copies the server drew for the run. Copy
 * info from the server, the keys of cleared parts and the collected awards are kept in static
 * fields, so the static helpers can read them whether or not the window is open. Notifications
 * update that state and move play between parts; before each entry, check methods test bag space,
 * daily free fights and currency. Failed checks show prompts whose PromptParams route the player's
 * answer back through onPromptResponse. Requests register send listeners that unlock the panels
 * once the send succeeds or fails.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    using UnityEngine;
    using PureMVC.Interfaces;
    using com.bridano.v2.character;
    using com.bridano.v2.copy;
    using com.bridano.v2.mail;
        
    /// <summary>
    /// 修行界面中介器
    /// </summary>
    public class XiuXingMediator : BaseFullScreenApplicationViewMediator,
        IPromptEventListener, IMessageSendEventListener,IUIToggleButtonWrapperGroupEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// 是否正在创建队伍
        /// </summary>
        private bool m_isCreateTeam;
        /// <summary>
        /// 是否从队伍界面打开
        /// </summary>
        private bool m_isInTeamUI;
        /// <summary>
        /// 界面视图
        /// </summary>
        private XiuXingView m_view;
        /// <summary>
        /// 副本套装的心法列表
        /// </summary>
        private List<LemmaListWrapperAssist> m_lemmaAssists;
        /// <summary>
        /// 难度界面的掉落列表
        /// </summary>
        private ItemHookListWrapperAssist m_dropAssist;
        /// <summary>
        /// 当前倍数
        /// </summary>
        private int m_currentMultiple = 1;

        #region Copy info
        /// <summary>
        /// 当前修行玩法类型
        /// </summary>
        private static int m_currentMainType = 0;
        /// <summary>
        /// 修行副本信息
        /// </summary>
        private static MessageXiuXingCopyInfoNoti m_copyInfo = null;

        /// <summary>
        /// 已通关副本信息
        /// </summary>
        private static List<int> m_completeCopyKeys = new List<int>();

        /// <summary>
        /// 已通关奖励
        /// </summary>
        private static List<AttrKeyValue> m_completeAwards = new List<AttrKeyValue>();
        /// <summary>
        /// 修行多倍数据是否已初始化
        /// </summary>
        private static bool m_initMultipleInfos = false;
        /// <summary>
        /// 最大倍数
        /// </summary>
        private static int m_maxMultiple = 1;
        /// <summary>
        /// 需要vip等级
        /// </summary>
        private static int m_minMultipleVIP = 0;
        /// <summary>
        /// 获取修行副本信息
        /// </summary>
        public static MessageXiuXingCopyInfoNoti getXiuXingInfo()
        {
            // Stays null until XIUXING_COPY_INFO_NOTI delivers a message, and goes back to null on
            // RESET_GAME_NOTI or doResetCopyInfos, so callers must handle null.
            return m_copyInfo;
        }


        /// <summary>
        /// 获取当前修行副本信息
        /// </summary>
        public static bool getCurrentXiuXingCopyInfos(
            ref int copyLevel,
            ref int energyLevel,
            ref int monsterTotalCount,
            ref int bossShowCount,
            ref int bossCount,
            ref List<int> lemmas)
        {
            // With no copy info the method returns false and leaves every ref argument untouched,
            // so callers keep whatever defaults they passed in.
            if (m_copyInfo == null)
            {
                return false;
            }
            // The part index is the position in copy_list of the key held in XIUXING_COPY_KEY, or
            // -1 when that key is not listed.
            var partIndex = getCurrentXiuXingCopyPartIndex();
            // The config key joins the field id with the one-based part position: field 12 at part
            // index 2 gives 12 * 100 + 3 = 1203. A missing config entry makes the method return
            // false before any ref argument is written.
            int infoKey = m_copyInfo.field_id * 100 + partIndex + 1;
            CopyXiuXingConfigData info = ConfigDataManagerCenter.getInstance().getData(241, infoKey) as CopyXiuXingConfigData;
            if (info == null)
            {
                return false;
            }

            copyLevel = info.getCopyLevel();
            energyLevel = info.getEnergyLevel();
            // The monster, boss-show and boss counts are read at the same index as copy_list, so
            // each array needs an entry at that position.
            monsterTotalCount = m_copyInfo.monster_count[partIndex];
            bossShowCount = m_copyInfo.boss_show_count[partIndex];
            bossCount = m_copyInfo.boss_count[partIndex];
            // copy_lemmas keys are one-based part positions, so part index 0 matches key 1.
            // Matching values are appended to the caller's list without clearing it first, so
            // anything already in that list is kept.
            int count = m_copyInfo.copy_lemmas.Count;
            for (int i = 0; i < count; i++)
            {
                //只把当前阵营符合的心法添加进来
                if (m_copyInfo.copy_lemmas[i].key == partIndex + 1)
                {
                    lemmas.Add(m_copyInfo.copy_lemmas[i].value);
                }
            }

            return true;
        }

        /// <summary>
        /// 获取怪物随机种子列表
        /// </summary>
        public static void getCurrentXiuXingCopyRandomSeeds(
            ref List<int> randomSeeds)
        {
            if (m_copyInfo == null)
            {
                return;
            }
            // Assigns the message's own list to the caller's variable, so the caller reads and
            // writes m_copyInfo.random directly. With no copy info the caller's variable is left
            // as it was.
            randomSeeds = m_copyInfo.random;
        }

        /// <summary>
        /// 获取当前修行副本数据的固定显示副本及抽中的副本的索引号，从0开始
        /// </summary>
        public static int getCurrentXiuXingCopyPartIndex()
        {
            // XIUXING_COPY_KEY is global state. In the shown code it is set when a team entry
            // completes, and it is read again when a part is cleared or the player exits. The
            // search is linear and returns the first position whose key matches.
            int copykey = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.XIUXING_COPY_KEY);
            int count = m_copyInfo.copy_list.Count;
            for (int i = 0; i < count; i++)
            {
                if (m_copyInfo.copy_list[i].key == copykey)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// 根据副本id查找当前修行副本数据抽中的副本的索引号，从0开始
        /// </summary>
        public static int getCurrentXiuXingCopyKeyByValue(int value)
        {
            // Despite the name, this returns the key of the first copy_list entry whose value
            // (copy id) matches, not its position; -1 means no info or no match.
            if (m_copyInfo == null)
            {
                return -1;
            }
            int count = m_copyInfo.copy_list.Count;
            for (int i = 0; i < count; i++)
            {
                if (m_copyInfo.copy_list[i].value == value)
                {
                    return m_copyInfo.copy_list[i].key;
                }
            }

            return -1;
        }

        /// <summary>
        /// 通过副本获取指定副本心法列表
        /// </summary>
        public static List<int> getCurrentXiuXingCopyLemmasByIndex(int index)
        {
            // Builds a new list on each call with the same one-based key filter as
            // getCurrentXiuXingCopyInfos, so the caller may keep or change the result freely.
            List<int> result = new List<int>();
            int count = m_copyInfo.copy_lemmas.Count;
            for (int i = 0; i < count; i++)
            {
                if (m_copyInfo.copy_lemmas[i].key == index + 1)
                {
                    result.Add(m_copyInfo.copy_lemmas[i].value);
                }
            }

            return result;
        }

        /// <summary>
        /// 是否完成了当前修行全部副本
        /// </summary>
        public static bool isCurrentXiuXingCopyAllComplete()
        {
            if (m_copyInfo == null)
            {
                return false;
            }

            // Counts cleared keys against the number of drawn parts: with 3 parts and 3 recorded
            // keys it returns true. The only place in this class that adds keys checks Contains
            // first, so repeated pass events do not inflate the count.
            if (m_completeCopyKeys.Count >= m_copyInfo.copy_list.Count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 移动修行副本奖励列表数据
        /// </summary>
        public static void moveCurrentXiuXingAwards(List<AttrKeyValue> list)
        {
            // Clears the destination, merges each stored award into it by key, and then empties
            // the store, so a second call yields an empty list. Stored (coin,10), (coin,5),
            // (item,1) become (coin,15), (item,1).
            list.Clear();
            if (m_completeAwards.Count > 0)
            {
                int count = m_completeAwards.Count;
                for (int i = 0; i < count; i++)
                {
                    getCurrentXiuXingAwards(list, m_completeAwards[i]);
                }

                m_completeAwards.Clear();
            }
        }

        /// <summary>
        /// 获取修行副本奖励。
        /// 若已有重复奖励，则累加
        /// </summary>
        protected static void getCurrentXiuXingAwards(List<AttrKeyValue> destList, AttrKeyValue kv)
        {
            // Linear search by key: a match has the value added in place and the method stops.
            // Otherwise a new entry is created, so later additions never change the stored award
            // object that supplied the values.
            int count = destList.Count;
            for (int i = 0; i < count; i++)
            {
                if (destList[i].key == kv.key)
                {
                    destList[i].value += kv.value;
                    return;
                }
            }

            AttrKeyValue entry = new AttrKeyValue();
            entry.key = kv.key;
            entry.value = kv.value;
            destList.Add(entry);
        }
        #endregion

        #region Override Methods
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public XiuXingMediator()
            : base("XIUXING_MEDIATOR",
                "XiuXingPF",
                CommonEnumDefine.WindowLayerIndex.FullScreen,
                -1,
                true,
                0.5f,
                false,
                true,
                false)
        {

        }
        
        /// <summary>
        /// 初始化ui
        /// </summary>
        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            // Runs once per view instance; the assists built here live until doDestroyWindowInner
            // disposes them.
            base.doInitUIs(view);
            m_view = view.GetComponent<XiuXingView>();

            // One lemma assist is built per part wrapper, in child order, so m_lemmaAssists[i]
            // belongs to part wrapper i. doPreparePartsUIs depends on this pairing when it fills
            // lemma lists by index.
            m_lemmaAssists = new List<LemmaListWrapperAssist>();
            LemmaListWrapperAssist lemmaAssist = null;
            XiuXingCopyPartItemWrapper partItem = null;
            int infoCount = m_view.partsItemGroup.getChildrenCount();
            for (int i = 0; i < infoCount; i++)
            {
                partItem = m_view.partsItemGroup.getChildWrapperByIndex(i) as XiuXingCopyPartItemWrapper;
                lemmaAssist = new LemmaListWrapperAssist();
                lemmaAssist.bindWrappers(partItem.lemmas);
                m_lemmaAssists.Add(lemmaAssist);
            }

            m_dropAssist = new ItemHookListWrapperAssist();
            m_dropAssist.bindWrappers(m_view.diffDropList, true);

            //初始化多倍数据
            initMultipleInfos();
            m_view.diffMultiCondLabel.setText(LanguageConfig.instance.getCommonString(2232, m_minMultipleVIP));

            // The guide system can ask this mediator for a copy item by index. The same name is
            // unregistered in doDestroyWindowInner.
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("SELECT_XIUXING_COPY_BY_INDEX", onSelectXiuXingCopyItemByIndex);
        }
        
        /// <summary>
        /// 添加事件
        /// </summary>
        protected override void addEvent()
        {
            base.addEvent();
            // Only the window close button is bound here. Each panel binds its own buttons after
            // its show tween completes and unbinds them when it hides, so clicks during a tween
            // are ignored.
            m_view.closeButton.addListener(this);
        }
        
        /// <summary>
        /// 移除事件
        /// </summary>
        protected override void removeEvent()
        {
            base.removeEvent();
            m_view.closeButton.removeListener(this);
        }

        /// <summary>
        /// 界面资源加载将显示之前
        /// </summary>
        protected override void doPrepareWindow()
        {
            // The base preparation runs first; the panels are reset after it, while the window is
            // not yet shown.
            base.doPrepareWindow();
            //Notice:刷新数据会导致界面重新刷新

            //临时隐藏子界面。正确的子界面刷新会在显示主界面还原出来的
            doPrepareCopyUIs();
            doHideCopyUIs(true);
            doHideDifficultyUIs(true);
            doHidePartsUIs(true);
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();
            // In the city, a window opened from the team screen goes straight to the parts checks
            // and the type list is skipped. Outside the city, tryShowPartsUIs skips all checks and
            // shows the parts panel for the run in progress.
            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
            {
                if (m_isInTeamUI)
                {
                    tryShowPartsUIs(false);
                }
                else
                {
                    doShowCopyUIs();
                }
            }
            else
            {
                tryShowPartsUIs(false);
            }
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        protected override void doHideWindowInner()
        {
            base.doHideWindowInner();
            // m_view is null if the view was never created or was cleared by doDestroyWindowInner;
            // the unlock and drop clearing both need it.
            if (m_view != null)
            {
                unlockView();
                m_dropAssist.clearDatas();
            }
            // Both flags are cleared so the next opening starts in normal mode, unless
            // TRY_OPEN_XIUXING_MEDIATOR_IN_TEAM sets m_isInTeamUI again before showing.
            m_isCreateTeam = false;
            m_isInTeamUI = false;
            // Removes the send listeners that getXiuXingCopyInfos and doDrawCopyAward register, so
            // send results arriving while hidden are not delivered here.
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_GetXiuXingCopyReq_C, this);
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterXiuXingCopyReq_C, this);
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener((int)com.bridano.v2.mail.kMail.kMessageMail_ReadMail_C, this);
        }

        /// <summary>
        /// 界面销毁
        /// </summary>
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            // The handler name must match the one registered in doInitUIs.
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("SELECT_XIUXING_COPY_BY_INDEX");

            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_GetXiuXingCopyReq_C, this);
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterXiuXingCopyReq_C, this);
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener((int)com.bridano.v2.mail.kMail.kMessageMail_ReadMail_C, this);

            // After the assists and the view are cleared, callbacks that test m_view for null,
            // such as the send results and tween completion, do nothing.
            UIWrapperHelper.instance.dispose(m_lemmaAssists, false, false);
            m_lemmaAssists = null;

            UIWrapperHelper.instance.dispose(m_dropAssist, false, false);
            m_dropAssist = null;

            m_view = null;
        }
        
        /// <summary>
        /// 锁定视图
        /// </summary>
        protected void lockView()
        {
            // Disables the difficulty enter and close buttons and every parts item while a request
            // is in flight.
            lockDifficultyUIs();
            lockPartsUIs();
        }
        
        /// <summary>
        /// 解锁视图
        /// </summary>
        protected void unlockView()
        {
            // Re-enables the difficulty buttons and the parts items. Unlike lockPartsUIs,
            // unlockPartsUIs does not touch partsCloseButton.
            unlockDifficultyUIs();
            unlockPartsUIs();
        }

        /// <summary>
        /// 返回修行队伍列表
        /// </summary>
        protected void tryGoBackToTeamList()
        {
            // Does nothing while the window is hidden. Otherwise the parts panel is hidden at
            // once, without a tween, before the team screen is asked to come back.
            if (isWindowVisibled())
            {
                doHidePartsUIs(true);
                SendNotification(ApplicationNotificationCenter.BACK_TO_MY_TEAM);
            }
        }
        #endregion

        #region Notifications

        /// <summary>
        /// 获取消息通知列表
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            //修行副本信息更新通知
            listInnerNotifies.Add(ApplicationNotificationCenter.XIUXING_COPY_INFO_NOTI);

            //进入单人修行副本返回
            listInnerNotifies.Add(ApplicationNotificationCenter.ENTER_SINGLE_XIUXING_COPY_END);

            //进入组队修行副本返回
            listInnerNotifies.Add(ApplicationNotificationCenter.ENTER_TEAM_XIUXING_COPY_END);

            //当前修行副本通关成功事件
            listInnerNotifies.Add(ApplicationNotificationCenter.XIUXING_COPY_PASS_SUCCESS);

            //进入下一个修行副本
            listInnerNotifies.Add(ApplicationNotificationCenter.GOTO_NEXT_SINGLE_XIUXING_COPY);

            //重新开始修行副本
            listInnerNotifies.Add(ApplicationNotificationCenter.START_NEW_XIUXING_COPY);

            //保存修行副本奖励列表
            listInnerNotifies.Add(ApplicationNotificationCenter.SAVE_XIUXING_COPY_REWARD);

            //清除修行副本奖励列表
            listInnerNotifies.Add(ApplicationNotificationCenter.CLEAR_XIUXING_COPY_AWARDS);

            //清除完成修行副本记录
            listInnerNotifies.Add(ApplicationNotificationCenter.CLEAR_XIUXING_COPY_RECORDS);

            //读取邮件完成
            listInnerNotifies.Add(ApplicationNotificationCenter.READ_MAIL_END);

            //退出修行副本
            listInnerNotifies.Add(ApplicationNotificationCenter.EXIT_XIUXING_COPY);
            
            //尝试开启修行界面, 打开有队列表的
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_OPEN_XIUXING_MEDIATOR_IN_COPY);
            
            //尝试开启修行界面, 打开无队列表的
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_OPEN_XIUXING_MEDIATOR_IN_TEAM);

            //游戏重置
            listInnerNotifies.Add(ApplicationNotificationCenter.RESET_GAME_NOTI);
            
            //恢复在线
            listInnerNotifies.Add(ApplicationNotificationCenter.BACK_ONLINE_NOTI);
        }
        
        /// <summary>
        /// 处理消息通知
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            // Stores the body even when its type does not match, which sets the cached info to
            // null. A field_id of 0 is treated as a reset of the run and triggers a prompt in both
            // the city and copy branches.
            if (notification.Name.Equals(ApplicationNotificationCenter.XIUXING_COPY_INFO_NOTI))
            {
                m_copyInfo = notification.Body as MessageXiuXingCopyInfoNoti;
                if (m_copyInfo != null)
                {
                    if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                    {
                        if (isWindowVisibled())
                        {
                            
                            // The ResetInCity prompt carries m_isInTeamUI; onPromptResponse hides
                            // the window when Ok is pressed.
                            if (m_copyInfo.field_id == 0)
                            {
                                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                                    LanguageConfig.instance.getCommonString(2233),
                                    string.Empty,
                                    new PromptParams(PromptParams.ParamType.ResetInCity, m_isInTeamUI),
                                    PromptDefine.ButtonStyle.Ok,
                                    this,
                                    PromptDefine.AudioStyle.Confirm
                                );
                            }
                            else if (!m_isCreateTeam)
                            {
                                doShowPartsUIs();
                            }
                        }
                    }
                    else if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == CopyDefine.COPY_TYPE_XIUXING)
                    {
                        if (m_copyInfo.field_id == 0)
                        {
                            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                                LanguageConfig.instance.getCommonString(2234),
                                string.Empty,
                                new PromptParams(PromptParams.ParamType.ResetInCopy, m_isInTeamUI),
                                PromptDefine.ButtonStyle.Ok,
                                this,
                                PromptDefine.AudioStyle.Confirm
                            );
                        }
                        else
                        {
                            //Notice:刷新数据会导致界面重新刷新
                            if (isWindowVisibled())
                            {
                                // The visible parts panel is refilled before the restart so its
                                // costs and cleared marks match the new info.
                                doPreparePartsUIs();
                            }

                            // The restart checks currency for one part, closes the current battle
                            // and enters the next uncleared part.
                            tryRestartXiuXingCopy();
                        }
                    }
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ENTER_SINGLE_XIUXING_COPY_END))
            {
                // Copy lemmas and the revive count are reset before each entry, whether single or
                // team.
                ApplicationControllerCenter.getInstance().battleApplicationController().clearAllCopyLemma();
                ApplicationControllerCenter.getInstance().battleApplicationController().resetReviveCount();
                MessageEnterSingleXXCopyNoti msg = notification.Body as MessageEnterSingleXXCopyNoti;
                // Scene loading is requested only for the first part of a run or while still in
                // the city. Later parts are entered by moving within the loaded terrain to the new
                // gate.
                if (m_completeCopyKeys.Count <= 0 || GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.XIUXING_COPY_PART_ID, msg.current_gate);
                    
                    // When no copy config exists, the copy id itself is sent as the scene id.
                    CopyConfigData info = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_COPY, msg.copyid) as CopyConfigData;
                    if (info != null)
                    {
                        sendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, info.getSceneID(), string.Empty);
                    }
                    else
                    {
                        sendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, msg.copyid, string.Empty);
                    }
                }
                else
                {
                    // For a later part, the player's fighter and all summons are cleared and
                    // battle visuals are reset, so the next gate starts clean inside the same
                    // scene.
                    var player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    if (player!=null && player.getFighter()!=null)
                    {
                        player.getFighter().clearOnRemove();
                    }
                    ApplicationControllerCenter.getInstance().battleApplicationController().killAndRemoveAllSummons(true);
                    sendNotification(ApplicationNotificationCenter.RESET_BATTLE_VISUAL,null);
                    ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(msg.current_gate, true, true);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ENTER_TEAM_XIUXING_COPY_END))
            {
                ApplicationControllerCenter.getInstance().battleApplicationController().clearAllCopyLemma();
                ApplicationControllerCenter.getInstance().battleApplicationController().resetReviveCount();
                MessageEnterTeamXXCopyNoti msg = notification.Body as MessageEnterTeamXXCopyNoti;
                // The team flag and the current key are stored before branching, so
                // getCurrentXiuXingCopyPartIndex and the pass handling see this part in both
                // branches.
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.XIUXING_COPY_TEAM_FLAG, true);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.XIUXING_COPY_KEY, msg.current_key);
                // Unlike the single-player path, the first-part branch here only records the gate
                // id and does not request a scene.
                if (m_completeCopyKeys.Count <= 0 || GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.XIUXING_COPY_PART_ID, msg.current_gate);
                }
                else 
                {
                    // Only entities whose role type is TYPE_PLAYER are reset and marked in copy;
                    // other entities are cleared by killAndRemoveAllSummons.
                    var allPlayers = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();
                    for (int i = 0; i < allPlayers.Count; i++)
                    {
                        var p = allPlayers[i];
                        if (p.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER)
                        {
                            p.getFighter().clearOnRemove();
                            p.setInCopy();
                        }
                    }

                    ApplicationControllerCenter.getInstance().battleApplicationController().killAndRemoveAllSummons(true);
                    sendNotification(ApplicationNotificationCenter.RESET_BATTLE_VISUAL, null);
                    ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(msg.current_gate, true, true);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.XIUXING_COPY_PASS_SUCCESS))
            {
                // Records the cleared key once. This list drives the greyed-out parts, the "+N"
                // label, the skipping in gotoNextSingleXiuXingCopy and the exit handling.
                int key = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.XIUXING_COPY_KEY);
                if (!m_completeCopyKeys.Contains(key))
                {
                    m_completeCopyKeys.Add(key);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.GOTO_NEXT_SINGLE_XIUXING_COPY))
            {
                gotoNextSingleXiuXingCopy();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.START_NEW_XIUXING_COPY))
            {
                // Records and awards are cleared before any check, so a failed restart still
                // forgets the previous run. The checks run in order: bag not full, space for one
                // part, space for the whole run, currency for one part, then currency for the
                // whole run.
                m_completeCopyKeys.Clear();
                m_completeAwards.Clear();
                if (!checkXiuXingCopyPackFull())
                {
                    // The first two checks report failure here directly. Later checks show
                    // prompts, and onPromptResponse sends the failure notification, or carries on,
                    // once the player answers.
                    sendNotification(ApplicationNotificationCenter.START_NEW_XIUXING_COPY_FAILED);
                    return;
                }
                
                if (!checkXiuXingCopyPartPackRest(m_copyInfo.field_id, null, m_currentMultiple))
                {
                    sendNotification(ApplicationNotificationCenter.START_NEW_XIUXING_COPY_FAILED);
                    return;
                }

                // forRestart true makes the PackCheck prompt's Ok button request new info and its
                // Cancel button report failure.
                if (!checkXiuXingCopyPackRest(m_copyInfo.field_id, null, true, m_currentMultiple, m_isInTeamUI, this))
                {
                    return;
                }

                bool commonEnough = true;
                bool multiEnough = true;
                if (!checkXiuXingCopyPartConsume(m_copyInfo.field_id, null, true, ref commonEnough, ref multiEnough, m_currentMultiple, false))
                {
                    // A multiplier-currency shortage is reported first, so when both currencies
                    // are short only the gold prompt appears.
                    if (!multiEnough)
                    {
                        promptNoGold(true, m_isInTeamUI, this);
                    }
                    else if (!commonEnough)
                    {
                        promptNoCoin(true, m_isInTeamUI, this);
                    }
                    return;
                }
                
                // When the whole-run check passes, new info is requested for the same field;
                // getXiuXingCopyInfos also clears the cached info first.
                if (checkXiuXingCopyConsume(m_copyInfo.field_id, null, false, false, true, m_currentMultiple, m_isInTeamUI, this, false))
                {
                    getXiuXingCopyInfos(m_copyInfo.field_id);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SAVE_XIUXING_COPY_REWARD))
            {
                // Each reward is stored unmerged; merging by key happens later in
                // moveCurrentXiuXingAwards. A KeyValueVO copy feeds the floating item prompt.
                MessageCopyEndNoti msg = notification.Body as MessageCopyEndNoti;
                if (msg != null && msg.vattr != null && msg.vattr.Count > 0)
                {
                    KeyValueVO kv = null;
                    int count = msg.vattr.Count;
                    for (int i = 0; i < count; i++ )
                    {
                        m_completeAwards.Add(msg.vattr[i]);
                        
                        kv = new KeyValueVO();
                        kv.m_key = msg.vattr[i].key;
                        kv.m_value = msg.vattr[i].value;
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptItemBoxFloatUp(
                            kv,
                            PromptDefine.AudioStyle.Item);
                    }
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CLEAR_XIUXING_COPY_AWARDS))
            {
                m_completeAwards.Clear();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CLEAR_XIUXING_COPY_RECORDS))
            {
                m_completeCopyKeys.Clear();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.READ_MAIL_END))
            {
                // The award button lives in the view, so a mail read while the window is hidden is
                // ignored here; doPrepareCopyUIs refreshes it on the next opening.
                if (!isWindowVisibled())
                {
                    return;
                }
                doUpdateCopyAwards();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.EXIT_XIUXING_COPY))
            {
                // The exit flag is set before branching. A TEAM_SINGLE battle always exits
                // directly. Otherwise, if the current part was already cleared, a copy-end message
                // with sucess 0 and the current copy id is sent in place of a plain exit.
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.XIUXING_COPY_EXIT_FLAG, true);
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
                {
                    sendNotification(ApplicationNotificationCenter.EXIT_COPY);
                }
                else if (m_completeCopyKeys.Contains(GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.XIUXING_COPY_KEY)))
                {
                    var copyMsg = new MessageCopyEndNoti();
                    copyMsg.copyid = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyID();
                    copyMsg.sucess = 0;
                    sendNotification(ApplicationNotificationCenter.COPY_END_NOTI, copyMsg);
                }
                else
                {
                    sendNotification(ApplicationNotificationCenter.EXIT_COPY);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_OPEN_XIUXING_MEDIATOR_IN_COPY))
            {
                // Opening inside a copy does nothing if the window is already visible. It needs a
                // bag that is not full and cached info, and checks space and currency for one part
                // only; the whole-run checks are skipped.
                if (isWindowVisibled())
                {
                    return;
                }
                // The bag-full check runs before the info null check, so its hint can appear even
                // when there is no info.
                if (!checkXiuXingCopyPackFull())
                {
                    return;
                }

                if (m_copyInfo == null)
                {
                    return;
                }

                if (!checkXiuXingCopyPartPackRest(m_copyInfo.field_id, null, m_currentMultiple))
                {
                    return;
                }

                //Notice:checkXiuXingCopyPartPackRest 内部会显示提示
                bool commonEnough = true;
                bool multiEnough = true;
                if (!checkXiuXingCopyPartConsume(m_copyInfo.field_id, null, false, ref commonEnough, ref multiEnough, m_currentMultiple, false))
                {
                    if (!multiEnough)
                    {
                        promptNoGold(false, m_isInTeamUI, this);
                    }
                    else if (!commonEnough)
                    {
                        promptNoCoin(false, m_isInTeamUI, this);
                    }
                    return;
                }
                GameFunction.showMediator("XIUXING_MEDIATOR");
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_OPEN_XIUXING_MEDIATOR_IN_TEAM))
            {
                if (isWindowVisibled())
                {
                    return;
                }
                // Set before showing so doShowWindowInner takes the parts path; doHideWindowInner
                // clears it again.
                m_isInTeamUI = true;
                GameFunction.showMediator("XIUXING_MEDIATOR");
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RESET_GAME_NOTI))
            {
                // A game reset clears every static field. Clearing m_initMultipleInfos makes the
                // next initMultipleInfos call read the multiplier config again.
                m_currentMainType = 0;
                m_copyInfo = null;
                m_completeCopyKeys.Clear();
                m_completeAwards.Clear();
                m_initMultipleInfos = false;
                m_currentMultiple = 1;
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.BACK_ONLINE_NOTI))
            {
                // In the city with the window open, fresh info is requested only when some is
                // cached. In the city with the window closed, the cache is dropped so the next
                // opening requests it anew. Outside the city, info is requested in every case.
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                {
                    if (isWindowVisibled())
                    {
                        //副本信息为空时，只是在主界面上悬挂了奖励窗口，可以直接刷新就行。
                        //等抽退出副本时，显示主界面，会刷新副本信息，
                        //否则，副本信息不为空时，还需要刷新副本信息及心法列表
                        if (m_copyInfo != null)
                        {
                            sendNotification(ApplicationNotificationCenter.GET_XIUXING_COPY_INFO_DO);
                        }
                    }
                    else
                    {
                        //只处理，在城镇中请求修行副本信息的情况
                        doResetCopyInfos();
                    }
                }
                else
                {
                    //在其它场景时，尝试恢复显示属性
                    sendNotification(ApplicationNotificationCenter.GET_XIUXING_COPY_INFO_DO);   
                }
            }
        }
        #endregion

        #region UI领域: 主界面
        /// <summary>
        /// 进入本关卡
        /// </summary>
        protected void gotoNextSingleXiuXingCopy()
        {
            // Runs the same one-part checks as opening inside a copy before drawing the next part.
            if (!checkXiuXingCopyPackFull())
            {
                return;
            }

            if (!checkXiuXingCopyPartPackRest(m_copyInfo.field_id, null, m_currentMultiple))
            {
                return;
            }

            bool commonEnough = true;
            bool multiEnough = true;
            if (!checkXiuXingCopyPartConsume(m_copyInfo.field_id, null, false, ref commonEnough, ref multiEnough, m_currentMultiple, false))
            {
                if (!multiEnough)
                {
                    promptNoGold(false, m_isInTeamUI, this);
                }
                else if (!commonEnough)
                {
                    promptNoCoin(false, m_isInTeamUI, this);
                }
                return;
            }

            //策划配表的时候是按照进入顺序从大到小填写副本表。
            //进入顺序是从小到大的，此处需要从大到下开始遍历，
            List<AttrKeyValue> copyList = new List<AttrKeyValue>();
            // Walks copy_list backwards and skips cleared keys. With keys [1,2,3] and key 3
            // cleared, copyList becomes [2,1].
            int count = m_copyInfo.copy_list.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                if (m_completeCopyKeys.Count > 0 && m_completeCopyKeys.IndexOf(m_copyInfo.copy_list[i].key) != -1)
                {
                    continue;
                }
                copyList.Add(m_copyInfo.copy_list[i]);
            }

            // When every part is cleared, the method returns without sending anything.
            if (copyList.Count <= 0)
            {
                return;
            }
            if (copyList.Count == 1)
            {
                // m_key is the copy being played, m_value the drawn copy id and m_rate the part
                // key; the parts panel's enter buttons send the same shape.
                KeyValueVO kv = new KeyValueVO();
                kv.m_key = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyID();
                kv.m_value = copyList[0].value;
                kv.m_rate = copyList[0].key;
                sendNotification(ApplicationNotificationCenter.ENTER_SINGLE_XIUXING_COPY_DO, kv);
            }
            else
            {
                // The part is picked at random among the uncleared ones through
                // UtilityFunction.rangeInt between 0 and Count - 1.
                int index = UtilityFunction.rangeInt(0, copyList.Count - 1);
                KeyValueVO kv = new KeyValueVO();
                kv.m_key = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyID();
                kv.m_value = copyList[index].value;
                kv.m_rate = copyList[index].key;
                sendNotification(ApplicationNotificationCenter.ENTER_SINGLE_XIUXING_COPY_DO, kv);
            }
        }
        #endregion

        #region UI领域：修行玩法选择界面

        /// <summary>
        /// 首次刷新副本列表ui
        /// </summary>
        protected void doPrepareCopyUIs()
        {
            // When the grid's item count differs from the number of configured types, items are
            // reused or created, and new wrappers are added to copyItemGroup so that group order
            // matches config order. Otherwise only lock state and icons are refreshed; names and
            // params set earlier stay.
            if (m_view.copyScrollGrid.getChildCount()!=XiuXingInfoConfigData.typeMainInfoList.Count)
            {
                GameObject copyItem = null;
                XiuXingCopyTypeItemWrapper wrapper = null;
                int copyCount = XiuXingInfoConfigData.typeMainInfoList.Count;
                for (int i = 0; i < copyCount; i++)
                {
                    copyItem = m_view.copyScrollGrid.getItemAt(i);
                    if (copyItem == null)
                    {
                        copyItem = m_view.copyScrollGrid.createItem();
                        wrapper = copyItem.GetComponent<XiuXingCopyTypeItemWrapper>();
                        wrapper.initWrapperImmediate();
                        m_view.copyItemGroup.addChildWrapper(wrapper);
                    }
                    else
                    {
                        wrapper = copyItem.GetComponent<XiuXingCopyTypeItemWrapper>();
                    }

                    wrapper.label.setText(XiuXingInfoConfigData.typeMainInfoList[i].getName());
                    // Types above the player's level get collision disabled, so they cannot be
                    // clicked, and a label showing the required level.
                    if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLevel() >= XiuXingInfoConfigData.typeMainInfoList[i].getLevel())
                    {
                        wrapper.isCollideEnabled = true;
                        wrapper.m_userLabel.clearText();
                        wrapper.lockIcon.hide();
                    }
                    else {
                        wrapper.isCollideEnabled = false;
                        wrapper.m_userLabel.setText(LanguageConfig.instance.getCommonString(2006, LanguageConfig.instance.getCommonString(31, XiuXingInfoConfigData.typeMainInfoList[i].getLevel())));
                        wrapper.lockIcon.show();
                    }

                    // The config set as param is what onUIButtonWrapperClick reads to set
                    // m_currentMainType.
                    wrapper.setParam(XiuXingInfoConfigData.typeMainInfoList[i]);
                    wrapper.showIconAt(i);
                }
            }
            else
            {
                XiuXingCopyTypeItemWrapper wrapper = null;
                int copyCount = XiuXingInfoConfigData.typeMainInfoList.Count;
                for (int i = 0; i < copyCount; i++)
                {
                    // The refresh branch takes wrappers by group index and assumes they are in the
                    // same order as typeMainInfoList, as built in the first branch.
                    wrapper = m_view.copyItemGroup.getChildWrapperByIndex(i) as XiuXingCopyTypeItemWrapper;
                    if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLevel() >= XiuXingInfoConfigData.typeMainInfoList[i].getLevel())
                    {
                        wrapper.isCollideEnabled = true;
                        wrapper.m_userLabel.clearText();
                        wrapper.lockIcon.hide();
                    }
                    else
                    {
                        wrapper.isCollideEnabled = false;
                        wrapper.m_userLabel.setText(LanguageConfig.instance.getCommonString(2006, LanguageConfig.instance.getCommonString(31, XiuXingInfoConfigData.typeMainInfoList[i].getLevel())));
                        wrapper.lockIcon.show();
                    }
                    wrapper.showIconAt(i);
                }
            }
            // The award button is refreshed on every preparation, since mails may have arrived
            // while the window was closed.
            doUpdateCopyAwards();
        }

        /// <summary>
        /// 显示副本列表界面
        /// </summary>
        protected void doShowCopyUIs()
        {
            // With a show tween, the tween's id is passed as the completion param;
            // onUITweenerWrapperQueueComplete matches it and calls onShowCopyUIsComplete. Without
            // a tween, the panel is shown and completed at once.
            if (m_view.copyListTweenShowID > 0)
            {
                UITweenerWrapperManager.instance.playTweenerQueue(
                    m_tweenKey,
                    m_view.copyListTweenShowID,
                    null,
                    false,
                    this,
                    m_view.copyListTweenShowID
                );
                m_view.copyScrollView.scrollToTop(false);
            }
            else
            {
                m_view.copyContainer.show();
                m_view.copyScrollView.scrollToTop(true);
                onShowCopyUIsComplete();
            }
        }

        /// <summary>
        /// 显示副本列表界面动态效果播放完后
        /// </summary>
        protected void onShowCopyUIsComplete()
        {
            // Events are bound only after the panel is fully shown, and the guide is told the type
            // list is ready.
            addCopyUIEvents();
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("XIUXING_COPY_UI_PREPARED");
        }

        /// <summary>
        /// 隐藏副本列表界面
        /// </summary>
        protected void doHideCopyUIs(bool directly)
        {
            // Listeners are removed before hiding so no click reaches a hidden panel.
            removeCopyUIEvents();
            m_view.copyContainer.hide();
        }

        /// <summary>
        /// 添加副本列表界面的Ui事件
        /// </summary>
        protected void addCopyUIEvents()
        {
            m_view.copyItemGroup.addListener(this);
            m_view.copyAwardButton.addListener(this);
        }

        /// <summary>
        /// 清除副本列表界面的Ui事件
        /// </summary>
        protected void removeCopyUIEvents()
        {
            m_view.copyItemGroup.removeListener(this);
            m_view.copyAwardButton.removeListener(this);
        }

        /// <summary>
        /// 刷新副本奖励按钮
        /// </summary>
        protected void doUpdateCopyAwards()
        {
            // Counts 1 to 9 take their text from GameFunction.NumberStrings at that index; larger
            // counts print the number, so 3 mails use NumberStrings[3] and 12 mails show "12". The
            // first mail becomes the button param, so a click reads the oldest entry the
            // controller returned.
            List<ClientMailInfo> mails = ApplicationControllerCenter.getInstance().mailController.getMailListBy((int)com.bridano.v2.mail.kMailType.enmGiftType_XiuXingPassAward);
            if (mails!=null&&mails.Count > 0)
            {
                m_view.copyAwardButton.m_noticeSP.show();
                if (mails.Count <= 9)
                {
                    m_view.copyAwardButton.m_userLabel.setText(GameFunction.NumberStrings[mails.Count]);
                }
                else
                {
                    m_view.copyAwardButton.m_userLabel.setText(mails.Count.ToString());
                }
                m_view.copyAwardButton.setParam(mails[0]);
            }
            else
            {
                m_view.copyAwardButton.m_userLabel.clearText();
                m_view.copyAwardButton.m_noticeSP.hide();
                // With no mails, the "tips" string param makes a click show an info popup in
                // doDrawCopyAward.
                m_view.copyAwardButton.setParam("tips");
            }
            // Re-enabled on every refresh because doDrawCopyAward disables the button while a read
            // is in flight.
            m_view.copyAwardButton.isEnabled = true;
        }

        /// <summary>
        /// 执行读取邮件操作
        /// </summary>
        protected void doDrawCopyAward(object param)
        {
            if (param is ClientMailInfo)
            {
                // The button is disabled and its param cleared before the request, so repeated
                // clicks cannot read the same mail twice. The send result re-enables it, and
                // READ_MAIL_END refreshes the count.
                m_view.copyAwardButton.isEnabled = false;
                m_view.copyAwardButton.setParam(null);

                ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.mail.kMail.kMessageMail_ReadMail_C, this);
                sendNotification(ApplicationNotificationCenter.READ_MAIL_DO, (param as ClientMailInfo).mailid);
            }
            else if(param is string && "tips".Equals((string)param))
            {
                AppCC.instance.popUpController.showPopInfo(1, LanguageConfig.instance.getCommonString(2007));
            }
        }
        #endregion

        #region UI领域：副本难度选择界面
        /// <summary>
        /// 初始化副本难度界面
        /// </summary>
        protected bool doPrepareDifficultyUIs()
        {
            List<XiuXingInfoConfigData> copyInfos = null;
            // An unknown m_currentMainType returns false, and doShowDifficultyUIs then leaves the
            // panel closed.
            if (!XiuXingInfoConfigData.typeInfoMap.TryGetValue(m_currentMainType, out copyInfos))
            {
                return false;
            }


            initMultipleInfos();
            // The multiplier goes back to 1 each time the difficulty panel opens, so the
            // multiplier cost row starts hidden.
            m_currentMultiple = 1;
            if (canUseMultiple())
            {
                m_view.diffMultiContainer.show();
                m_view.diffMultiLabel.setText(LanguageConfig.instance.getCommonString(1532, m_currentMultiple));
                m_view.diffMultiCondLabel.hide();
            }
            else
            {
                m_view.diffMultiContainer.hide();
                m_view.diffMultiCondLabel.show();
            }
            m_view.diffMultiCostContainer.hide();

            
            XiuXingCopyItemWrapper wrapper = null;
            int infoCount = copyInfos.Count;
            for (int i = 0; i < infoCount; i++)
            {
                // The loop stops at the first missing wrapper, so configs beyond the number of
                // difficulty wrappers are not shown.
                wrapper = m_view.diffItemGroup.getChildWrapperByIndex(i) as XiuXingCopyItemWrapper;
                if (wrapper == null)
                {
                    break;
                }
                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLevel() >= copyInfos[i].getLevel())
                {
                    wrapper.isCollideEnabled = true;
                    wrapper.openLevelLabel.clearText();
                    wrapper.lockIcon.hide();
                }
                else
                {
                    wrapper.isCollideEnabled = false;
                    wrapper.openLevelLabel.setText(LanguageConfig.instance.getCommonString(2006, LanguageConfig.instance.getCommonString(31, copyInfos[i].getLevel())));
                    wrapper.lockIcon.show();
                }

                // The label text id is 1996 plus difficulty minus one (difficulty 1 uses 1996,
                // difficulty 3 uses 1998), and the icon index is the type minus one.
                wrapper.label.setText(LanguageConfig.instance.getCommonString(1996 + (copyInfos[i].getDifficulty() - 1)));
                wrapper.setParam(copyInfos[i]);
                wrapper.showIconAt(copyInfos[i].getType() - 1);

                // Details for the first entry are filled before onShowDifficultyUIsComplete
                // selects it, which fills them again through the group selection event.
                if (i == 0)
                {
                    //先显示值，再执行选中操作
                    updateDifficultyDetails(copyInfos[i]);
                }
            }

            return true;
        }

        /// <summary>
        /// 更新当前选中的副本详细信息
        /// </summary>
        protected void updateCurrentDifficultyDetails()
        {
            // Used after the multiplier changes to recompute costs for whichever difficulty is
            // selected.
            XiuXingCopyItemWrapper wrapper = m_view.diffItemGroup.getSelectedChild() as XiuXingCopyItemWrapper;
            if (wrapper == null)
            {
                return;
            }

            XiuXingInfoConfigData config = wrapper.getParam() as XiuXingInfoConfigData;
            if (config == null)
            {
                return;
            }

            updateDifficultyDetails(config);
        }

        /// <summary>
        /// 更新副本详细信息
        /// </summary>
        protected void updateDifficultyDetails(XiuXingInfoConfigData config)
        {
            if (m_view.diffCostNotEnoughContainer != null)
            {
                // The whole-run check runs with hints suppressed, so it only toggles the
                // not-enough marker and opens no prompt.
                if (checkXiuXingCopyConsume(config.getId(), config, true, false, false, m_currentMultiple, m_isInTeamUI, this, false))
                {
                    m_view.diffCostNotEnoughContainer.hide();
                }
                else
                {
                    m_view.diffCostNotEnoughContainer.show();
                }
            }
            // The real consume is cached on the config before it is read. The shown cost is value
            // × gate count × multiplier: 20 × 3 × 2 = 120.
            updateCopyRealConsumes(config);
            m_view.diffCostIcon.spriteName = StringUtils.combine("attr", config.getRealConsume().key);
            m_view.diffCostLabel.setText((config.getRealConsume().value * config.getGateCount() * m_currentMultiple).ToString());
            if (canUseMultiple())
            {
                if (m_currentMultiple > 1)
                {
                    m_view.diffMultiCostContainer.show();
                    m_view.diffMultiCostIcon.spriteName = StringUtils.combine("attr", config.getRealMultiConsume().key);
                    // The multiplier surcharge counts every gate for each multiplier step above 1:
                    // 50 × 3 × (2 − 1) = 150.
                    m_view.diffMultiCostLabel.setText((config.getRealMultiConsume().value * config.getGateCount() * (m_currentMultiple -  1)).ToString());
                    m_view.diffEnterButton.m_userLabel.hide();
                    m_view.diffEnterButton.m_userLabel2.show();
                }
                else
                {
                    m_view.diffMultiCostContainer.hide();
                    m_view.diffEnterButton.m_userLabel.show();
                    m_view.diffEnterButton.m_userLabel2.hide();
                }
            }
            else
            {
                m_view.diffMultiCostContainer.hide();
                m_view.diffEnterButton.m_userLabel.show();
                m_view.diffEnterButton.m_userLabel2.hide();
            }


            // Each shown drop id expands into career-level bag configs. Null bags are skipped, and
            // the item lists of all bags are concatenated in order for the drop assist.
            int count = 0;
            List<DropBagConfigData> bagList = new List<DropBagConfigData>();
            List<int> bagIdList = config.getShowDrops();
            if (bagIdList != null && bagIdList.Count > 0)
            {
                List<DropBagConfigData> tempBagList = null;
                count = bagIdList.Count;
                for (int i = 0; i < count; i++)
                {
                    tempBagList = ConsumeUtility.getCareerLevelDropBagConfig(bagIdList[i]);
                    UtilityFunction.insertList(bagList, tempBagList);
                }
            }
            List<KeyValueVO> dropList = new List<KeyValueVO>();
            if (bagList.Count > 0)
            {
                count = bagList.Count;
                for (int k = 0; k < count; k++)
                {
                    if (bagList[k] == null)
                    {
                        continue;
                    }
                    UtilityFunction.insertList(dropList, bagList[k].getDropList());

                }
            }
            m_dropAssist.setDatas(dropList);

            dropList.Clear();
        }
        /// <summary>
        /// 显示副本难度界面
        /// </summary>
        protected void doShowDifficultyUIs()
        {
            // The panel is shown only if preparation found configs for the current type.
            if (!doPrepareDifficultyUIs())
            {
                return;
            }
            m_view.diffContainer.show();
            if (m_view.difficultyTweenShowID > 0)
            {
                UITweenerWrapperManager.instance.playTweenerQueue(
                    m_tweenKey,
                    m_view.difficultyTweenShowID,
                    null,
                    false,
                    this,
                    m_view.difficultyTweenShowID
                );
            }
            else
            {
                onShowDifficultyUIsComplete();
            }
        }

        /// <summary>
        /// 显示副本难度界面后调用
        /// </summary>
        protected void onShowDifficultyUIsComplete()
        {
            //Note:此处会引发副本详细数据更新
            m_view.diffItemGroup.selectChildWrapperByIndex(0);
            // Selecting index 0 triggers updateDifficultyDetails through the group listener.
            // Events are bound only after the selection.
            addDifficultyUIEvents();
        }

        /// <summary>
        /// 隐藏副本难度界面
        /// </summary>
        protected void doHideDifficultyUIs(bool directly)
        {
            removeDifficultyUIEvents();
            // A direct hide, or a panel with no hide tween, hides the container at once. The tween
            // path passes no listener, so no completion callback comes back here.
            if (!directly && m_view.difficultyTweenHideID > 0)
            {
                UITweenerWrapperManager.instance.playTweenerQueue(
                    m_tweenKey,
                    m_view.difficultyTweenHideID,
                    null,
                    false,
                    null
                );
            }
            else
            {
                m_view.diffContainer.hide();
            }
        }

        /// <summary>
        /// 添加副本难度界面的Ui事件
        /// </summary>
        protected void addDifficultyUIEvents()
        {
            m_view.diffEnterButton.addListener(this);
            m_view.diffCloseButton.addListener(this);
            m_view.diffItemGroup.addListener(this);
            m_view.diffMultiPlusButton.addListener(this);
            m_view.diffMultiMinusButton.addListener(this);
            // The team button is optional in the view; when present it is bound and shown only if
            // the team system is open for the player.
            if (m_view.m_btnTeam != null)
            {
                m_view.m_btnTeam.addListener(this);
                var bEnable = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_XiuXingTeam);
                if (bEnable)
                {
                    m_view.m_btnTeam.show();
                }
                else
                {
                    m_view.m_btnTeam.hide();
                }
            }
        }

        /// <summary>
        /// 移除副本难度界面的Ui事件
        /// </summary>
        protected void removeDifficultyUIEvents()
        {
            m_view.diffEnterButton.removeListener(this);
            m_view.diffCloseButton.removeListener(this);
            m_view.diffItemGroup.removeListener(this);
            m_view.diffMultiPlusButton.removeListener(this);
            m_view.diffMultiMinusButton.removeListener(this);
            if (m_view.m_btnTeam != null)
            {
                m_view.m_btnTeam.removeListener(this);
            }
        }
        
        /// <summary>
        /// 锁定副本难度界面，禁用点击
        ///
        /// 用于领域一：副本难度选择界面
        /// </summary>
        protected void lockDifficultyUIs()
        {
            // Only the enter and close buttons are disabled; the difficulty items stay selectable.
            m_view.diffEnterButton.isEnabled = false;
            m_view.diffCloseButton.isEnabled = false;
        }

        /// <summary>
        /// 解锁副本难度界面，启用点击
        ///
        /// 用于领域一：副本难度选择界面
        /// </summary>
        protected void unlockDifficultyUIs()
        {
            m_view.diffEnterButton.isEnabled = true;
            m_view.diffCloseButton.isEnabled = true;
        }
        #endregion

        #region UI领域：副本套装界面
        /// <summary>
        /// 显示副本套装界面
        /// </summary>
        protected void doShowPartsUIs()
        {
            // When preparation fails (no info or no config for the field), the panel stays hidden.
            if (!doPreparePartsUIs())
            {
                return;
            }

            m_view.partsContainer.show();
            // As with the other panels, the tween id comes back in
            // onUITweenerWrapperQueueComplete, and events are bound only once the tween ends.
            if (m_view.copyPartsTweenShowID > 0)
            {
                UITweenerWrapperManager.instance.playTweenerQueue(
                    m_tweenKey,
                    m_view.copyPartsTweenShowID,
                    null,
                    false,
                    this,
                    m_view.copyPartsTweenShowID
                );
            }
            else
            {
                onShowPartsUIsComplete();
            }
        }

        /// <summary>
        /// 显示副本套装界面动态效果播放完后
        /// </summary>
        protected void onShowPartsUIsComplete()
        {
            addPartsUIEvents();
        }

        /// <summary>
        /// 隐藏副本套装界面
        /// </summary>
        protected void doHidePartsUIs(bool directly)
        {
            removePartsUIEvents();
            // A direct hide skips the tween even when one is configured; tryGoBackToTeamList and
            // window preparation use this.
            if (!directly && m_view.copyPartsTweenHideID > 0)
            {
                UITweenerWrapperManager.instance.playTweenerQueue(
                    m_tweenKey,
                    m_view.copyPartsTweenHideID,
                    null,
                    false,
                    null
                );
            }
            else
            {
                m_view.partsContainer.hide();
            }
        }

        /// <summary>
        /// 添加副本套装界面的Ui事件
        /// </summary>
        protected void addPartsUIEvents()
        {
            m_view.partsTipsButton.addListener(this);
            m_view.partsCloseButton.addListener(this);
            XiuXingCopyPartItemWrapper wrapper = null;
            // Each part's enter button carries a KeyValueVO, which onUIButtonWrapperClick checks
            // before any other button.
            int wrapperCount = m_view.partsItemGroup.getChildrenCount();
            for (int i = 0; i < wrapperCount; i++)
            {
                wrapper = m_view.partsItemGroup.getChildWrapperByIndex(i) as XiuXingCopyPartItemWrapper;
                if (wrapper == null)
                {
                    continue;
                }
                wrapper.enterButton.addListener(this);
            }
        }

        /// <summary>
        /// 移除副本套装界面的Ui事件
        /// </summary>
        protected void removePartsUIEvents()
        {
            m_view.partsTipsButton.removeListener(this);
            m_view.partsCloseButton.removeListener(this);
            XiuXingCopyPartItemWrapper wrapper = null;
            int wrapperCount = m_view.partsItemGroup.getChildrenCount();
            for (int i = 0; i < wrapperCount; i++)
            {
                wrapper = m_view.partsItemGroup.getChildWrapperByIndex(i) as XiuXingCopyPartItemWrapper;
                if (wrapper == null)
                {
                    continue;
                }
                wrapper.enterButton.removeListener(this);
            }
        }

        /// <summary>
        /// 锁定副本名称界面，禁用点击
        /// </summary>
        protected void lockPartsUIs()
        {
            // The close button is disabled here, but unlockPartsUIs leaves it unchanged.
            m_view.partsCloseButton.isEnabled = false;
            UIImageButtonWrapper wrapper = null;
            int wrapperCount = m_view.partsItemGroup.getChildrenCount();
            for (int i = 0; i < wrapperCount; i++)
            {
                wrapper = m_view.partsItemGroup.getChildWrapperByIndex(i);
                if (wrapper == null)
                {
                    continue;
                }
                wrapper.isEnabled = false;
            }
        }

        /// <summary>
        /// 解锁修行副本名称界面，启用点击
        /// </summary>
        protected void unlockPartsUIs()
        {
            UIImageButtonWrapper wrapper = null;
            int wrapperCount = m_view.partsItemGroup.getChildrenCount();
            for (int i = 0; i < wrapperCount; i++)
            {
                wrapper = m_view.partsItemGroup.getChildWrapperByIndex(i);
                if (wrapper == null)
                {
                    continue;
                }
                wrapper.isEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// 首次刷新副本套装界面ui
        /// </summary>
        /// <returns></returns>
        protected bool doPreparePartsUIs()
        {
            // Needs both cached info and the config of its field; otherwise it returns false and
            // callers leave the panel as it was.
            if (m_copyInfo == null)
            {
                return false;
            }
            XiuXingInfoConfigData info = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_XIUXINGS_INFO, m_copyInfo.field_id) as XiuXingInfoConfigData;
            if (info == null)
            {
                return false;
            }
            updateCopyRealConsumes(info);
            m_view.partsCostIcon.spriteName = StringUtils.combine("attr", info.getRealConsume().key);
            // The per-part cost has no gate factor: value 20 at multiplier 3 shows 60.
            m_view.partsCostNumLabel.setText((info.getRealConsume().value * m_currentMultiple).ToString());
            
            bool commonEnough = true;
            bool multiEnough = true;
            // A failed check only turns the numbers red; its result, canEnter, is applied later to
            // the enter buttons.
            bool canEnter = checkXiuXingCopyPartConsume(info.getId(), info, true, ref commonEnough, ref multiEnough, m_currentMultiple, false);
            if (!commonEnough)
            {
                m_view.partsCostNumLabel.color = Color.red;
            }
            else
            {
                m_view.partsCostNumLabel.color = Color.white;
            }
            if (canUseMultiple())
            {
                if (m_currentMultiple > 1)
                {
                    m_view.partsMultiCostContainer.show();
                    m_view.partsMultiCostIcon.spriteName = StringUtils.combine("attr", info.getRealMultiConsume().key);
                    // The surcharge for one part is value × (multiplier − 1): 50 × (3 − 1) = 100.
                    m_view.partsMultiCostNumLabel.setText((info.getRealMultiConsume().value * (m_currentMultiple - 1)).ToString());
                    if (!multiEnough)
                    {
                        m_view.partsMultiCostNumLabel.color = Color.red;
                    }
                    else
                    {
                        m_view.partsMultiCostNumLabel.color = Color.white;
                    }
                }
                else
                {
                    m_view.partsMultiCostContainer.hide();
                }
            }
            else
            {
                m_view.partsMultiCostContainer.hide();
            }

            // Hints are suppressed because this only decides whether the enter buttons are
            // enabled.
            bool packEnough = checkXiuXingCopyPackFull(true);
            LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)LIMIT_ACTIVITY.COPY_REVIVE);
            // Remaining free revives are total minus done, clamped at 0: total 5 with 7 done gives
            // 0. Values below 9 take their text from NumberStrings.
            int leftCount = 0;
            if (limitInfo != null) {
                leftCount = limitInfo.totleCount - limitInfo.doneCount;
            }
            if (leftCount < 0) {
                leftCount = 0;
            }
            if (leftCount < 9)
            {
                m_view.partsFreeReviveNumLabel.setText(GameFunction.NumberStrings[leftCount]);
            }
            else {
                m_view.partsFreeReviveNumLabel.setText(leftCount.ToString());
            }
            
            // Free revives are hidden while the player is in a team.
            if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0)
            {
                m_view.partsFreeReviveContainer.hide();
            }
            else
            {
                m_view.partsFreeReviveContainer.show();
            }

            limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)LIMIT_ACTIVITY.COPY_JINGXIU);
            leftCount = 0;
            if (limitInfo != null) {
                leftCount = limitInfo.totleCount - limitInfo.doneCount;
            }
            if (leftCount < 0) {
                leftCount = 0;
            }
            if (leftCount < 9)
            {
                m_view.partsFreeFightNumLabel.setText(GameFunction.NumberStrings[leftCount]);
            }
            else {
                m_view.partsFreeFightNumLabel.setText(leftCount.ToString());
            }

            KeyValueVO kv = null;
            XiuXingCopyPartItemWrapper wrapper = null;
			// The loop bound is the larger of wrapper and part counts, but it stops at the first
			// missing wrapper. Wrappers past the drawn parts are hidden.
			int infoCount = Mathf.Max(m_view.partsItemGroup.getChildrenCount(), m_copyInfo.copy_list.Count);
            for (int i = 0; i < infoCount; i++)
            {
                wrapper = m_view.partsItemGroup.getChildWrapperByIndex(i) as XiuXingCopyPartItemWrapper;
                if (wrapper == null)
                {
                    break;
                }
                if (i < m_copyInfo.copy_list.Count)
                {
                    wrapper.show();
                    kv = new KeyValueVO();
                    kv.m_key = info.getCopy();
                    kv.m_value = m_copyInfo.copy_list[i].value;
                    kv.m_rate = m_copyInfo.copy_list[i].key;
                    wrapper.setParam(kv);
                    wrapper.enterButton.setParam(kv);
                    // Cleared parts are disabled with a notice shown and no enter button. Open
                    // parts can be entered only when the bag is not full and the player can afford
                    // one part.
                    if (m_completeCopyKeys.Contains(m_copyInfo.copy_list[i].key))
                    {
                        wrapper.isEnabled = false;
                        wrapper.m_noticeSP.show();
                        wrapper.enterButton.isEnabled = false;
                        wrapper.enterButton.hide();
                    }
                    else
                    {
                        wrapper.isEnabled = true;
                        wrapper.m_noticeSP.hide();
                        wrapper.enterButton.isEnabled = packEnough && canEnter;
                        wrapper.enterButton.show();
                    }
                }
                else if (wrapper != null)
                {
                    wrapper.hide();
                }
            }
   
            // Shows the number of the upcoming part: with 2 parts cleared the label reads "+3".
            m_view.partDiffLabel.setText(StringUtils.combine("+",(m_completeCopyKeys.Count + 1)));

            infoCount = m_view.partsItemGroup.getChildrenCount();
            for (int i = 0; i < infoCount; i++)
            {
                wrapper = m_view.partsItemGroup.getChildWrapperByIndex(i) as XiuXingCopyPartItemWrapper;
                if (wrapper.visible)
                {
                    // Lemma lists are filled only for visible wrappers, using the index pairing
                    // set up in doInitUIs.
                    m_lemmaAssists[i].setDatas(getCurrentXiuXingCopyLemmasByIndex(i));
                }
            }
            return true;
        }

        /// <summary>
        /// 提示副本描述信息
        /// </summary>
        protected void doShowPartsTips()
        {
            if (m_copyInfo == null)
            {
                return;
            }
            XiuXingInfoConfigData info = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_XIUXINGS_INFO, m_copyInfo.field_id) as XiuXingInfoConfigData;
            if (info == null)
            {
                return;
            }
            // Configs without a positive award item id show nothing.
            if (info.getShowAwardItemID() <= 0)
            {
                return;
            }
            AppCC.instance.popUpController.showPopInfo(2, info.getShowAwardItemID());
        }

        /// <summary>
        /// 进入副本尝试
        /// </summary>
        protected void tryRestartXiuXingCopy()
        {
            if (m_copyInfo == null)
            {
                return;
            }
            bool commonEnough = true;
            bool multiEnough = true;
            // Only the one-part currency check runs here; gotoNextSingleXiuXingCopy then repeats
            // it together with the bag checks.
            if (!checkXiuXingCopyPartConsume(m_copyInfo.field_id, null, false, ref commonEnough, ref multiEnough, m_currentMultiple, false))
            {
                if (!multiEnough)
                {
                    promptNoGold(true, m_isInTeamUI, this);
                }
                else if (!commonEnough)
                {
                    promptNoCoin(true, m_isInTeamUI, this);
                }
                return;
            }
            // The current battle is closed before the next part is chosen and requested.
            sendNotification(ApplicationNotificationCenter.CLOSE_BATTLE_NOW);
            gotoNextSingleXiuXingCopy();
        }

        /// <summary>
        /// 获取需要的背包数量
        /// </summary>
        protected static int getWeaponPackNeedRestCount(int multiple)
        {
            // For multipliers above 1, the constant's entry chosen by multiple − 1 is used when
            // positive, otherwise its first value. Without the constant, one free slot is
            // required.
            ConstConfigData constConfigData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.COPY_REEXIT_OR_REVIVE_PACK_CHECK);

            if (constConfigData != null) {
                if (multiple > 1) {
                    int result = constConfigData.getValueBy(multiple - 1);
                    if (result > 0) {
                        return result;
                    }
                }
                return constConfigData.getFirstIntValue();
            }
            return 1;
        }
        /// <summary>
        /// 多倍修行是否开启
        /// </summary>
        protected static bool canUseMultiple()
        {
            // Without role data the multiplier is unavailable. Otherwise the VIP level is compared
            // with the configured minimum, which falls back to 5 when not configured.
            RoleData myRoleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            if (myRoleData != null)
            {
                initMultipleInfos();
                return myRoleData.getVipLevel() >= m_minMultipleVIP;
            }
            return false;
        }
        /// <summary>
        /// 初始化多倍系统
        /// </summary>
        protected static void initMultipleInfos()
        {
            // Runs once until RESET_GAME_NOTI clears the flag. The flag is set before the reads,
            // and each missing constant falls back to 5.
            if (m_initMultipleInfos)
            {
                return;
            }
            m_initMultipleInfos = true;
            ConstConfigData constConfigData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.MAX_BATTLE_MULTIPLE);
            if (constConfigData != null)
            {
                m_maxMultiple = constConfigData.getFirstIntValue();
            }
            else
            {
                m_maxMultiple = 5;
            }
            constConfigData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.MIN_VIP_LEVEL_OF_BATTLE_MULTIPLE_OPEN);
            if (constConfigData != null)
            {
                m_minMultipleVIP = constConfigData.getFirstIntValue();
            }
            else
            {
                m_minMultipleVIP = 5;
            }
        }

        /// <summary>
        /// 更新副本的实际消耗数据
        /// </summary>
        protected static void updateCopyRealConsumes(XiuXingInfoConfigData config)
        {
            if (config == null)
            {
                return;
            }

            // The real consume is computed once and cached on the config object. If the consume
            // key names a consume config with assets, the first asset's key is used and the values
            // are multiplied: a consume of 2 with a first asset of 10 coins becomes 20 coins.
            // Otherwise the raw pair is kept.
            if (config.getRealConsume() == null)
            {
                KeyValuePair kv = new KeyValuePair();
                kv.key = config.getConsume().key;
                kv.value = config.getConsume().value;
                ConsumeConfigData consumeConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_CONSUME, config.getConsume().key) as ConsumeConfigData;
                if (consumeConfigData != null && consumeConfigData.getAssetList().Count > 0)
                {
                    kv.key = consumeConfigData.getAssetList()[0].m_key;
                    kv.value = kv.value * consumeConfigData.getAssetList()[0].m_value;
                }
                config.setRealConsume(kv);
            }

            if (config.getRealMultiConsume() == null)
            {
                KeyValuePair kv = new KeyValuePair();
                kv.key = config.getMultiConsume().key;
                kv.value = config.getMultiConsume().value;
                ConsumeConfigData consumeConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_CONSUME, config.getMultiConsume().key) as ConsumeConfigData;
                if (consumeConfigData != null && consumeConfigData.getAssetList().Count > 0)
                {
                    kv.key = consumeConfigData.getAssetList()[0].m_key;
                    kv.value = kv.value * consumeConfigData.getAssetList()[0].m_value;
                }
                config.setRealMultiConsume(kv);
            }
        }

        /// <summary>
        /// 能否加入副本
        /// </summary>
        public static bool canJoinXiuXingCopy(XiuXingInfoConfigData config, int multiple, IPromptEventListener listener, bool ignoreCopyPackCheck)
        {
            // Joining passes ignoreMultiGold true, so the multiplier currency is never checked for
            // a player who joins.
            return canCreateXiuXingCopy(config, multiple, listener, ignoreCopyPackCheck, true);
        }

        /// <summary>
        /// 能否创建副本
        /// </summary>
        public static bool canCreateXiuXingCopy(XiuXingInfoConfigData config, int multiple, IPromptEventListener listener, bool ignoreCopyPackCheck, bool ignoreMultiGold)
        {
            // Prompts raised by these checks are marked as team prompts and are answered by the
            // given listener.
            if (!checkXiuXingCopyPackFull())
            {
                return false;
            }

            if (!checkXiuXingCopyPartPackRest(config.getId(), config, multiple))
            {
                return false;
            }

            //ignoreCopyPackCheck是组队需要用的，组队中不会检查背包是否足够
            if (!ignoreCopyPackCheck && !checkXiuXingCopyPackRest(config.getId(), config, false, multiple, true, listener))
            {
                return false;
            }
            
            bool commonEnough = true;
            bool multiEnough = true;
            if (!checkXiuXingCopyPartConsume(config.getId(), config, true, ref commonEnough, ref multiEnough, multiple, ignoreMultiGold))
            {
                if (!multiEnough)
                {
                    promptNoGold(false, true, listener);
                }
                else if (!commonEnough)
                {
                    promptNoCoin(false, true, listener);
                }
                return false;
            }
            

            if (!checkXiuXingCopyConsume(config.getId(), config, false, false, false, multiple, true, listener, ignoreMultiGold))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Clears the cached info, cleared keys and awards; the multiplier and the panel flags are
        /// kept.
        /// </summary>
        protected void doResetCopyInfos()
        {
            m_copyInfo = null;
            m_completeCopyKeys.Clear();
            m_completeAwards.Clear();
        }

        #region Coins And Gold Functions

        /// <summary>
        /// 创建队伍：队伍创建者的背包空间检查
        /// </summary>
        public static bool checkXiuXingCopyPackFull(bool ignoreHint = false)
        {
            // The hint is a guide box with no PromptParams, so no answer comes back to
            // onPromptResponse.
            if (ApplicationControllerCenter.getInstance().itemController.isWeaponListFull())
            {
                if (!ignoreHint)
                {
                    string hint = LanguageConfig.instance.getCommonString(2067);
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(hint, false, PromptDefine.AudioStyle.Common);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 重新进入副本时：队伍创建者的背包空间检查
        /// </summary>
        public static bool checkXiuXingCopyPackRest(int fieldID, XiuXingInfoConfigData config, bool forRestart, int multiple, bool bInTeam, IPromptEventListener listener)
        {
            // The required free slots are the per-part need times the gate count: a need of 2 with
            // 4 gates needs 8. If no config is found, one part's need is used.
            int clearCount = getWeaponPackNeedRestCount(multiple);
            if (config == null)
            {
                config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_XIUXINGS_INFO, fieldID) as XiuXingInfoConfigData;
            }
            int restCount = clearCount;
            if (config != null)
            {
                restCount = clearCount * config.getGateCount();
            }
            if (ApplicationControllerCenter.getInstance().itemController.getWeaponListRestCount() < restCount)
            {
                string hint = LanguageConfig.instance.getCommonString(2068);
                // The PackCheck prompt carries forRestart and team mode, so onPromptResponse can
                // either carry on (Ok) or back out.
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                        hint,
                        string.Empty,
                        new PromptParams(PromptParams.ParamType.PackCheck, forRestart, bInTeam),
                        PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,
                        listener,
                        PromptDefine.AudioStyle.Confirm
                    );
                return false;
            }
            return true;
        }

        /// <summary>
        /// 副本套装时：修行副本背包空间检查
        /// </summary>
        public static bool checkXiuXingCopyPartPackRest(int fieldID, XiuXingInfoConfigData config, int multiple)
        {
            int clearCount = getWeaponPackNeedRestCount(multiple);
            // Compares free slots with one part's need only, without the gate factor.
            if (ApplicationControllerCenter.getInstance().itemController.getWeaponListRestCount() < clearCount)
            {
                string hint = LanguageConfig.instance.getCommonString(2069);
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(hint, false, PromptDefine.AudioStyle.Common);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 检查修行副本消耗
        /// </summary>
        /// <param name="fieldID">副本ID</param>
        /// <param name="config">修行详情表</param>
        /// <param name="ignoreHint">是否忽略提示</param>
        /// <param name="ignoreMulti">是否忽略倍数为1时无法计算修行</param>
        /// <param name="forRestart">是否为重新开始挑战的消耗</param>
        /// <returns></returns>
        public static bool checkXiuXingCopyConsume(int fieldID, XiuXingInfoConfigData config, bool ignoreHint, bool ignoreMulti, bool forRestart, int multiple, bool bInTeam, IPromptEventListener listener, bool ignoreMultiGold)
        {
            // Free fights left are clamped at 0 and reduce the number of gates that must be paid
            // for. With 5 gates, 2 free fights and multiplier 3, the paid count is (5 − 2) + 5 × 2
            // = 13. When free fights are at least the gate count at multiplier 1, the requirement
            // is zero or less.
            int dayCheckCount = 0;
            LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WeaponCopyFreeFightCount);
            if (limitInfo != null)
            {
                dayCheckCount = limitInfo.totleCount - limitInfo.doneCount;
            }
            if (dayCheckCount < 0)
            {
                dayCheckCount = 0;
            }
            if (config == null)
            {
                config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_XIUXINGS_INFO, fieldID) as XiuXingInfoConfigData;
            }
            if (config != null)
            {
                updateCopyRealConsumes(config);
                int multiCount = config.getGateCount() - dayCheckCount;
                int asset = 0;
                bool commonEnough = true;
                bool multiEnough = true;
                string str = string.Empty;
                // The multiplier surcharge is checked only when the player may use it and the
                // multiplier is above 1: here 5 gates × 2 steps × the multiplier value.
                // ignoreMulti true keeps multiEnough true, which lets the CannotFullMultiFight
                // answer carry on to the common check.
                if (canUseMultiple() && multiple > 1)
                {
                    multiCount += config.getGateCount() * (multiple - 1);
                    if (!ignoreMultiGold)
                    {
                        asset = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy((com.bridano.v2.enm.kValueType)config.getRealMultiConsume().key);
                        if (asset < config.getRealMultiConsume().value * config.getGateCount() * (multiple - 1))
                        {
                            multiEnough = ignoreMulti;
                            if (!ignoreMulti && !ignoreHint)
                            {
                                str = LanguageConfig.instance.getCommonString(2235, ConfigDataManagerCenter.getNumAttriName(config.getRealMultiConsume().key));
                            }
                        }
                    }
                }
                asset = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy((com.bridano.v2.enm.kValueType)config.getRealConsume().key);
                if (asset < config.getRealConsume().value * multiCount)
                {
                    // The common-shortage text is written only when the multiplier check did not
                    // fail, so a multiplier failure keeps its own message.
                    if (multiEnough && !ignoreHint)
                    {
                        str = LanguageConfig.instance.getCommonString(2065, ConfigDataManagerCenter.getNumAttriName(config.getRealConsume().key));
                    }
                    commonEnough = false;
                }

                // A multiplier shortage is reported before a common shortage. Each prompt carries
                // fieldID so onPromptResponse can request info for the same field.
                if (!multiEnough)
                {
                    if (!ignoreHint)
                    {
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                                str,
                                string.Empty,
                                new PromptParams(PromptParams.ParamType.CannotFullMultiFight, fieldID, forRestart, bInTeam),
                                PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,
                                listener,
                                PromptDefine.AudioStyle.Confirm
                            );
                    }
                    return false;
                }
                if (!commonEnough)
                {
                    if (!ignoreHint)
                    {
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                                str,
                                string.Empty,
                                new PromptParams(PromptParams.ParamType.CannotFullCommonFight, fieldID, forRestart, bInTeam),
                                PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,
                                listener,
                                PromptDefine.AudioStyle.Confirm
                            );
                    }
                    return false;
                }
            }
            // An unknown field with no config passes this check.
            return true;
        }

        /// <summary>
        /// 检查修行副本，找到任意一个副本
        /// </summary>
        public static bool checkXiuXingCopyPartConsume(int fieldID, XiuXingInfoConfigData config, bool donotExit, ref bool commonEnough, ref bool multiEnough, int multiple, bool ignoreMultiGold)
        {
            // Both out flags are reset first, so callers see true for any check that was skipped.
            commonEnough = true;
            multiEnough = true;
            int dayCheckCount = 0;
            LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WeaponCopyFreeFightCount);
            if (limitInfo != null)
            {
                dayCheckCount = limitInfo.totleCount - limitInfo.doneCount;
            }
            // Currency is checked only when no free fights are left. Otherwise the method returns
            // true at once.
            if (dayCheckCount <= 0)
            {
                if (config == null)
                {
                    config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_XIUXINGS_INFO, fieldID) as XiuXingInfoConfigData;
                }
                if (config != null)
                {
                    updateCopyRealConsumes(config);
                    int asset = 0;
                    if (canUseMultiple() && multiple > 1 && !ignoreMultiGold)
                    {
                        asset = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy((com.bridano.v2.enm.kValueType)config.getRealMultiConsume().key);
                        // Per part, the surcharge is value × (multiplier − 1) and the common cost
                        // is value × multiplier, without the gate factor used by
                        // checkXiuXingCopyConsume.
                        if (asset < config.getRealMultiConsume().value * (multiple - 1))
                        {
                            multiEnough = false;
                        }
                    }
                    asset = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy((com.bridano.v2.enm.kValueType)config.getRealConsume().key);
                    if (asset < config.getRealConsume().value * multiple)
                    {
                        commonEnough = false;
                    }

                    if (!commonEnough || !multiEnough)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Exposes the instance multiplier, which is reset to 1 when the difficulty panel opens or
        /// the game resets.
        /// </summary>
        public  int  getCurrentMultiple()
        {
            return m_currentMultiple;
        }
        #endregion

        #region Misc Functions

        /// <summary>
        /// 向服务器请求进入副本
        /// </summary>
        protected void getXiuXingCopyInfos(int fieldID)
        {
            //先清除，以防返回时已然有了数据
            doResetCopyInfos();

            //Note:存储有时发会apply controller会刷新界面锁定，会自动解锁
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_GetXiuXingCopyReq_C, this);

            // The request sends the field id with the multiplier, clamped to at least 1. The reply
            // arrives as XIUXING_COPY_INFO_NOTI, which stores the info and may open the parts
            // panel.
            KeyValuePair kv = new KeyValuePair();
            kv.key = fieldID;
            kv.value = m_currentMultiple>1 ? m_currentMultiple:1;
            sendNotification(ApplicationNotificationCenter.ENTER_XIUXING_COPY_DO, kv);
        }

        /// <summary>
        /// 尝试显示副本套装界面
        /// </summary>
        protected void tryShowPartsUIs(bool ignoreCopyPackCheck = false)
        {
            // In the city the selected difficulty item supplies the config, and the checks run in
            // the same order as a restart. Outside the city no check runs and the parts panel is
            // shown directly.
            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
            {
                XiuXingCopyItemWrapper wrapper = m_view.diffItemGroup.getSelectedChild() as XiuXingCopyItemWrapper;
                if (wrapper == null)
                {
                    return;
                }

                XiuXingInfoConfigData config = wrapper.getParam() as XiuXingInfoConfigData;
                if (config == null)
                {
                    return;
                }
                //尝试进入副本流程开始
                //明确进入副本检查背包容量
                if (!checkXiuXingCopyPackFull())
                {
                    // In team mode a full bag also sends the player back to the team list.
                    if (m_isInTeamUI)
                    {
                        tryGoBackToTeamList();
                    }
                    return;
                }
                
                //备注：因为这里副本创建者没有进入副本，所以提前检查需要扣除的道具，其他队员的不知道，不处理

                //判断副本创建者有多少个物品可清理
                if (!checkXiuXingCopyPartPackRest(config.getId(), config, m_currentMultiple))
                {
                    return;
                }

                // ignoreCopyPackCheck is true only when the player answered Ok to the PackCheck
                // prompt, so the same prompt does not come back.
                if (!ignoreCopyPackCheck && !checkXiuXingCopyPackRest(config.getId(), config, false, m_currentMultiple, m_isInTeamUI, this))
                {
                    return;
                }
                
                bool commonEnough = true;
                bool multiEnough = true;
                if (!checkXiuXingCopyPartConsume(config.getId(), config, true, ref commonEnough, ref multiEnough, m_currentMultiple, false))
                {
                    if (!multiEnough)
                    {
                        promptNoGold(false, m_isInTeamUI, this);
                    }
                    else if (!commonEnough)
                    {
                        promptNoCoin(false, m_isInTeamUI, this);
                    }
                    return;
                }

                if (!checkXiuXingCopyConsume(config.getId(), config, false, false, false, m_currentMultiple, m_isInTeamUI, this, false))
                {
                    return;
                }
                
                // In normal mode, or when no info is cached, the difficulty buttons are locked and
                // info is requested. The parts panel then opens from XIUXING_COPY_INFO_NOTI, and
                // the send result unlocks the buttons.
                if (!m_isInTeamUI || m_copyInfo == null)
                {
                    //为了第一次请求副本详细
                    lockDifficultyUIs();
                    getXiuXingCopyInfos(config.getId());
                    return;
                }
            }
            doShowPartsUIs();
        }

        /// <summary>
        /// 用于prompt回调函数
        /// </summary>
        protected static void promptNoGold(bool forRestart, bool bInTeam, IPromptEventListener listener)
        {
            // forRestart and team mode travel with the prompt, so onPromptResponse can report a
            // failed restart or go back to the team list.
            string hint = LanguageConfig.instance.getCommonString(1594);
            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                    hint,
                    string.Empty,
                    new PromptParams(PromptParams.ParamType.NoGold, forRestart, bInTeam),
                    PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,
                    listener,
                    PromptDefine.AudioStyle.Confirm
                );
        }

        /// <summary>
        /// 用于prompt回调函数
        /// </summary>
        protected static void promptNoCoin(bool forRestart, bool bInTeam, IPromptEventListener listener)
        {
            string hint = LanguageConfig.instance.getCommonString(2071);
            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                    hint,
                    string.Empty,
                    new PromptParams(PromptParams.ParamType.NoCoin, forRestart, bInTeam),
                    PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,
                    listener,
                    PromptDefine.AudioStyle.Confirm
                );
        }
        #endregion

        #region BaseFullScreenApplicationViewMediator Members

        /// <summary>
        /// 通过改变选择项更新界面
        /// </summary>
        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // The param is the tween id passed when the show tween started; it is matched against
            // the three show ids, and any other completion goes to the base class.
            if (m_view != null && param is int)
            {
                if ((int)param == m_view.copyListTweenShowID)
                {
                    onShowCopyUIsComplete();
                    return;
                }
                else if ((int)param == m_view.difficultyTweenShowID)
                {
                    onShowDifficultyUIsComplete();
                    return;
                }
                else if ((int)param == m_view.copyPartsTweenShowID)
                {
                    onShowPartsUIsComplete();
                    return;
                }
            }
            base.onUITweenerWrapperQueueComplete(player, param);
        }
        #endregion

        #region IUIWindowWrapperEventListener Members
        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        public void onUIWindowWrapperCloseClick(UIWindowWrapper wrapper)
        {
            hideWindow();
        }

        /// <summary>
        /// 帮助按钮点击事件
        /// </summary>
        public void onUIWindowWrapperHelpClick(UIWindowWrapper wrapper)
        {
            //Default do nothing
        }
        #endregion

        #region IUIButtonWrapperEventListener Members
        /// <summary>
        /// 按钮点击事件
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Any button whose param is a KeyValueVO is treated as a part entry and sent as a
            // single entry request, before the named buttons are compared.
            object param = wrapper.getParam();
            if (param is KeyValueVO)
            {
                var tmpKV = param as KeyValueVO;
                if (tmpKV != null)
                {
                    sendNotification(ApplicationNotificationCenter.ENTER_SINGLE_XIUXING_COPY_DO,tmpKV);
                }
            }
            else if (wrapper.Equals(m_view.closeButton))
            {
                hideWindow();
            }
            else if (wrapper.Equals(m_view.copyAwardButton))
            {
                doDrawCopyAward(m_view.copyAwardButton.getParam());
            }
            else if (wrapper.Equals(m_view.diffCloseButton))
            {
                doHideDifficultyUIs(false);
            }
            else if (wrapper.Equals(m_view.diffEnterButton))
            {
                // Clearing m_isCreateTeam lets the info reply open the parts panel for a solo
                // entry.
                m_isCreateTeam = false;
                tryShowPartsUIs();
            }
            else if (wrapper.Equals(m_view.m_btnTeam))
            {
                XiuXingCopyItemWrapper itemWrapper = m_view.diffItemGroup.getSelectedChild() as XiuXingCopyItemWrapper;
                if (itemWrapper == null)
                {
                    return;
                }

                XiuXingInfoConfigData config = itemWrapper.getParam() as XiuXingInfoConfigData;
                if (config == null)
                {
                    return;
                }

                // The flag is set before the request so the info reply does not open the parts
                // panel; the team flow goes on through TRY_WEAPON_TEAM_COPY.
                m_isCreateTeam = true;
                getXiuXingCopyInfos(config.getId());

                SendNotification(ApplicationNotificationCenter.TRY_WEAPON_TEAM_COPY, config.getId());
            }
            else if (wrapper.Equals(m_view.diffMultiPlusButton))
            {
                // The multiplier stays between 1 and m_maxMultiple: at the default maximum of 5,
                // further presses of plus do nothing.
                if (m_currentMultiple < m_maxMultiple)
                {
                    m_currentMultiple += 1;
                    m_view.diffMultiLabel.setText(LanguageConfig.instance.getCommonString(1532, m_currentMultiple));
                    updateCurrentDifficultyDetails();
                }
            }
            else if (wrapper.Equals(m_view.diffMultiMinusButton))
            {
                if (m_currentMultiple > 1)
                {
                    m_currentMultiple -= 1;
                    m_view.diffMultiLabel.setText(LanguageConfig.instance.getCommonString(1532, m_currentMultiple));
                    updateCurrentDifficultyDetails();
                }
            }
            else if (wrapper.Equals(m_view.partsCloseButton))
            {
                // In the city, closing the parts panel goes back to the team screen or back to the
                // difficulty panel with a tween. Outside the city it closes the window.
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
                {
                    if (m_isInTeamUI)
                    {
                        doHidePartsUIs(true);
                        SendNotification(ApplicationNotificationCenter.BACK_TO_MY_TEAM);
                    }
                    else
                    {
                        doHidePartsUIs(false);
                    }
                }
                else
                {
                    hideWindow();
                }
            }
            else if (wrapper.Equals(m_view.partsTipsButton))
            {
                doShowPartsTips();
            }
            else
            {
                // Any other button is looked up among the type list items; a match sets the play
                // type and opens its difficulty panel.
                int index = m_view.copyItemGroup.getChildren().IndexOf(wrapper as UIImageButtonWrapper);
                if (index != -1)
                {
                    XiuXingInfoConfigData config = wrapper.getParam() as XiuXingInfoConfigData;
                    if (config != null)
                    {
                        m_currentMainType = config.getType();
                        doShowDifficultyUIs();
                    }
                }
            }
        }

        /// <summary>
        /// 按钮双击事件
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            //Default do nothing
        }

        /// <summary>
        /// 按钮按下事件
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            //Default do nothing
        }
        #endregion

        #region  IUIToggleButtonWrapperGroupEventListener Members
        /// <summary>
        /// 添加选中事件：选中表项
        /// </summary>
        public void onGroupSelectUIToggleButtonWrapper(UIToggleButtonWrapperGroup group, UIToggleImageButtonWrapper wrapper)
        {
            // Each selection recomputes costs, the not-enough marker and drops for the chosen
            // difficulty.
            XiuXingInfoConfigData config = wrapper.getParam() as XiuXingInfoConfigData;
            if (config != null)
            {
                updateDifficultyDetails(config);
            }
        }
        #endregion

        #region IPromptEventListener Members


        /// <summary>
        /// Travels with each prompt so onPromptResponse knows which check failed and in what
        /// context. Fields that a constructor does not set keep their defaults of 0 or false.
        /// </summary>
        public class PromptParams
        {
            /// <summary>
            /// Each value selects one branch in onPromptResponse.
            /// </summary>
            public enum ParamType
            {
                PackCheck,
                NoCoinOnce,
                NoGoldOnce,
                NoCoin,
                NoGold,
                CannotFullMultiFight,
                CannotFullCommonFight,
                ResetInCity,
                ResetInCopy
            }
            public ParamType type;
            public int fieldID;
            public bool forRestart;
            public bool isInTeam;

            /// <summary>
            /// Calls with two bools bind to the overload that sets forRestart, and calls with an
            /// int and a bool bind to the one that sets fieldID.
            /// </summary>
            public PromptParams(ParamType vType, bool vInTeam)
            {
                type = vType;
                isInTeam = vInTeam;
            }
            public PromptParams(ParamType vType, int vFieldID, bool vInTeam)
            {
                type = vType;
                fieldID = vFieldID;
                isInTeam = vInTeam;
            }
            public PromptParams(ParamType vType, bool vForRestart, bool vInTeam)
            {
                type = vType;
                forRestart = vForRestart;
                isInTeam = vInTeam;
            }
            public PromptParams(ParamType vType, int vFieldID, bool vForRestart, bool vInTeam)
            {
                type = vType;
                fieldID = vFieldID;
                forRestart = vForRestart;
                isInTeam = vInTeam;
            }
        }

        /// <summary>
        /// 提示返回事件
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // Params of any other type are ignored, so only prompts opened with PromptParams are
            // handled here.
            PromptParams promptParam = param as PromptParams;
            if (promptParam != null)
            {
                if (promptParam.type == PromptParams.ParamType.PackCheck)
                {
                    if (promptParam.forRestart)
                    {
                        if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                        {
                            // On a restart, Ok requests info for the cached field, or for
                            // m_currentMainType when nothing is cached; Cancel reports the failed
                            // restart.
                            int fieldID = m_currentMainType;
                            if (m_copyInfo != null)
                            {
                                fieldID = m_copyInfo.field_id;
                            }
                            getXiuXingCopyInfos(fieldID);
                        }
                        else
                        {
                            sendNotification(ApplicationNotificationCenter.START_NEW_XIUXING_COPY_FAILED);
                        }
                    }
                    else
                    {
                        if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                        {
                            // Outside a restart, Ok repeats the entry with the whole-run bag check
                            // skipped, since the player has accepted it.
                            tryShowPartsUIs(true);
                        }
                        else if (promptParam.isInTeam)
                        {
                            tryGoBackToTeamList();
                        }
                    }
                }
                else if (promptParam.type == PromptParams.ParamType.NoCoinOnce)
                {
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {
                        sendNotification(ApplicationNotificationCenter.OPEN_BUY_ATTRI, (int)com.bridano.v2.enm.kValueType.enmValueType_Coin);
                    }
                    else if (promptParam.isInTeam)
                    {
                        tryGoBackToTeamList();
                    }
                }
                else if (promptParam.type == PromptParams.ParamType.NoGoldOnce)
                {
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {
                        sendNotification(ApplicationNotificationCenter.OPEN_BUY_ATTRI, (int)com.bridano.v2.enm.kValueType.enmValueType_Gold);
                    }
                    else if (promptParam.isInTeam)
                    {
                        tryGoBackToTeamList();
                    }
                }
                else if (promptParam.type == PromptParams.ParamType.NoGold)
                {
                    // Ok opens the gold purchase. For a restart the failure is reported whichever
                    // button was pressed, because the run cannot start without the gold.
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {
                        sendNotification(ApplicationNotificationCenter.OPEN_BUY_ATTRI, (int)com.bridano.v2.enm.kValueType.enmValueType_Gold);
                    }
                    else if(!promptParam.forRestart && promptParam.isInTeam)
                    {
                        tryGoBackToTeamList();
                    }

                    if (promptParam.forRestart)
                    {
                        sendNotification(ApplicationNotificationCenter.START_NEW_XIUXING_COPY_FAILED);
                    }
                    
                }
                else if (promptParam.type == PromptParams.ParamType.NoCoin)
                {
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {
                        sendNotification(ApplicationNotificationCenter.OPEN_BUY_ATTRI, (int)com.bridano.v2.enm.kValueType.enmValueType_Coin);
                    }
                    else if (!promptParam.forRestart && promptParam.isInTeam)
                    {
                        tryGoBackToTeamList();
                    }

                    if (promptParam.forRestart)
                    {
                        sendNotification(ApplicationNotificationCenter.START_NEW_XIUXING_COPY_FAILED);
                    }
                }
                else if (promptParam.type == PromptParams.ParamType.ResetInCity)
                {
                    // Ok on a city reset closes the window and sets the base class's m_showOnHiden
                    // flag.
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {
                        hideWindow();
                        m_showOnHiden = true;
                    }
                }
                else if (promptParam.type == PromptParams.ParamType.ResetInCopy)
                {
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {
                        sendNotification(ApplicationNotificationCenter.PROCESS_END_XIUXING_COPY);
                    }
                }
                else if (promptParam.type == PromptParams.ParamType.CannotFullCommonFight)
                {
                    // Ok accepts the shortage and requests the run anyway; Cancel in team mode
                    // goes back to the team list.
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {
                        getXiuXingCopyInfos(promptParam.fieldID);
                    }
                    else if (!promptParam.forRestart && promptParam.isInTeam)
                    {
                        tryGoBackToTeamList();
                    }

                    if (promptParam.forRestart)
                    {
                        sendNotification(ApplicationNotificationCenter.START_NEW_XIUXING_COPY_FAILED);
                    }
                }
                else if (promptParam.type == XiuXingMediator.PromptParams.ParamType.CannotFullMultiFight)
                {
                    if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                    {

                        // Ok repeats the whole-run check with ignoreMulti true, so the multiplier
                        // shortage no longer blocks. A common shortage can still raise a
                        // CannotFullCommonFight prompt before any request is made.
                        if (checkXiuXingCopyConsume(promptParam.fieldID, null, false, true, false, m_currentMultiple, m_isInTeamUI, this, false))
                        {
                            getXiuXingCopyInfos(promptParam.fieldID);
                        }
                    }
                    else if (!promptParam.forRestart && promptParam.isInTeam)
                    {
                        tryGoBackToTeamList();
                    }

                    if (promptParam.forRestart)
                    {
                        sendNotification(ApplicationNotificationCenter.START_NEW_XIUXING_COPY_FAILED);
                    }

                }
            }
        }
        #endregion

        #region IMessageSendEventListener Members

        public void onMessageSendSuccess(int msgId)
        {
            // Success and failure unlock the same controls, so a failed send does not leave the
            // panels locked. Nothing happens once the window is hidden or the view destroyed.
            if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_GetXiuXingCopyReq_C)
            {
                if (this.isWindowVisibled() && m_view != null)
                {
                    unlockDifficultyUIs();
                }
            }
            else if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterXiuXingCopyReq_C)
            {
                if (this.isWindowVisibled() && m_view != null)
                {
                    unlockPartsUIs();
                }
            }
            else if (msgId == (int)com.bridano.v2.mail.kMail.kMessageMail_ReadMail_C)
            {
                if (this.isWindowVisibled() && m_view != null)
                {
                    m_view.copyAwardButton.isEnabled = true;
                }
            }
        }

        public void onMessageSendFailed(int msgId)
        {
            // Mirrors onMessageSendSuccess, so the controls are unlocked whichever way the send
            // ends.
            if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_GetXiuXingCopyReq_C)
            {
                if (this.isWindowVisibled() && m_view != null)
                {
                    unlockDifficultyUIs();
                }
            }
            else if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterXiuXingCopyReq_C)
            {
                if (this.isWindowVisibled() && m_view != null)
                {
                    unlockPartsUIs();
                }
            }
            else if (msgId == (int)com.bridano.v2.mail.kMail.kMessageMail_ReadMail_C)
            {
                if (this.isWindowVisibled() && m_view != null)
                {
                    m_view.copyAwardButton.isEnabled = true;
                }
            }
        }

        #endregion


        #region GuideTarget Handler

        /// <summary>
        /// 引导处理事件：选中一个当前可以进入的副本
        /// </summary>
        protected GuideTarget onSelectXiuXingCopyItemByIndex(string targetName)
        {
            int index = 0;
            // The target name must parse as an item index: "2" targets the third type item. A
            // non-numeric name or a missing item returns null.
            if (m_view != null && int.TryParse(targetName, out index))
            {
                GameObject item = m_view.copyScrollGrid.getItemAt(index);
                if (item != null)
                {
                    GuideTarget target = item.GetComponent<GuideTarget>();
                    if (target == null)
                    {
                        // A GuideTarget is added on demand and then reused by later calls.
                        target = item.AddComponent<GuideTarget>();
                    }
                    //引导管理器默认会按GuideTarget.TargetType.Button处理
                    target.targetType = GuideTarget.TargetType.Button;
                    // Set on every call so the guide follows the item even while the list scrolls.
                    target.updatePositionAlways = true;
                    return target;
                }
            }

            return null;
        }
        #endregion
    }
}
