/*
 * Drives the full-screen skill window. It caches the SkillView when the UI is built and rebuilds
 * the view's state each time the window is prepared. While the window is visible, it reacts to
 * game notifications. Most notifications either redraw the view or advance the rank-up animation
 * chain, where tween steps report back and the handler passes the star wrapper in the body to its
 * completion method. Power gains from ROLE_ATTR_CHANGE are held back until the matching animation
 * ends. A closed rank-up prompt can continue a guide through a tween queue whose completion comes
 * back to this mediator.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using com.bridano.v2.skill;
namespace CyviDor
{
    class SkillMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Registers under the skill mediator name with the SkillPF prefab on the full-screen
        /// layer; the tween queues started in SkillRankUpWrapper use the same SkillPF key.
        /// </summary>
        public SkillMediator()
            : base(WindowMediatorNameDefine.SKILL_MEDIATOR, "SkillPF", CommonEnumDefine.WindowLayerIndex.FullScreen, 105)
        {
        }

        protected override bool showPromptIfSystenClosed()
        {
            return true;
        }

        SkillView m_view;
        /// <summary>
        /// Runs when the prefab view is set up. Every notification handler below dereferences
        /// m_view, and the ROLE_ATTR_CHANGE branch clears m_attrvoList, so both must be assigned
        /// here.
        /// </summary>
        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<SkillView>();
            // Links the details wrapper and the view back to each other and to this mediator, so
            // they can call across without looking each other up.
            m_view.m_TotleDetailsWrapper.m_view = m_view;
            m_attrvoList = new List<KeyValueVO>();
            m_view.m_mediator = this;
        }

        /// <summary>
        /// Each of the 18 names added here has a branch in handleNotificationInner; a newly added
        /// name needs a branch too, or it falls through the else-if chain with no effect.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_LEVEL_UP_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.EQUIP_SKILL_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.NEW_SKILL_OPEN);
            listInnerNotifies.Add(ApplicationNotificationCenter.SET_SKILL_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_0_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_2_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_ALL_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_0_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_1_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_2_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_ALL_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_ALL_END_PRE);
            listInnerNotifies.Add(ApplicationNotificationCenter.SKILL_BIG_MOVE_IN);
            listInnerNotifies.Add(ApplicationNotificationCenter.RANK_UP_PROMPT_CLOSE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_ATTR_CHANGE);
        }
        /// <summary>
        /// Holds the attribute changes other than power from the latest ROLE_ATTR_CHANGE, for the
        /// float-up box. It is emptied only when the next such notification arrives, not by
        /// playPowerNum.
        /// </summary>
        List<KeyValueVO> m_attrvoList;
        /// <summary>
        /// Pending power gain; zero means nothing is waiting to be shown.
        /// </summary>
        int m_addPower = 0;
        /// <summary>
        /// Shows the buffered gain once: it sends ADD_PK_POWER with the amount, floats up the other
        /// attributes, then zeroes m_addPower. A second call, for example from both the small and
        /// big end handlers, therefore shows nothing. A zero amount also skips the attribute box,
        /// even when m_attrvoList has entries.
        /// </summary>
        void playPowerNum()
        {
            if (m_addPower == 0)
            {
                return;
            }
            SendNotification(ApplicationNotificationCenter.ADD_PK_POWER, m_addPower);
            AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList);
            m_addPower = 0;
        }
        /// <summary>
        /// Every branch first returns while the window is hidden, so notifications received then
        /// are dropped, not queued; doPrepareWindow rebuilds the view from data on the next open.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_INFO_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // While the rank-up panel is open, a skill update is treated as the reply to its
                // rank-up request and may start an animation; otherwise only the details are
                // redrawn.
                if (m_view.m_RankUpWrapper.visible)
                {
                    m_view.m_RankUpWrapper.onRankUpNoti();
                }
                else
                {
                    m_view.updateDetails();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ROLE_ATTR_CHANGE))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Splits the body: the power entry becomes m_addPower, with a later duplicate
                // overwriting an earlier one, and every other entry is kept for the float-up box.
                // Example: body [power 120, attack 15] gives m_addPower 120 and m_attrvoList
                // [attack 15].
                m_attrvoList.Clear();
                List<KeyValueVO> list = notification.Body as List<KeyValueVO>;
                foreach (KeyValueVO vo in list)
                {
                    if (vo.m_key == UserInfoProxy.POWER_KEY)
                    {
                        m_addPower = vo.m_value;
                    }
                    else
                    {
                        m_attrvoList.Add(vo);
                    }
                }
                // With the level-up panel visible, the gain is shown at once. Otherwise it waits
                // until SKILL_RANKUP_ANI_SMALL_ALL_END or SKILL_RANKUP_ANI_BIG_ALL_END calls
                // playPowerNum.
                if (m_view.m_LevelUpWrapper.visible)
                {
                    playPowerNum();
                }
            }
            else if (notification.Name == ApplicationNotificationCenter.EQUIP_SKILL_CHANGE)
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.onEquipSkillChange();
            }
            else if (notification.Name == ApplicationNotificationCenter.NEW_SKILL_OPEN)
            {//开启了新技能
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The cast requires a boxed int body; the stored id is set back to 0 in
                // doPrepareWindow.
                m_newGetSkillID = (int)notification.Body;
                m_view.m_TotleDetailsWrapper.judgeNewSkill();
                // Clearing this flag makes doHideWindowInner skip clearing the new-skill list on
                // close, unless the flag is set again before then.
                m_view.m_TotleDetailsWrapper.m_hasClickBtnOut = false;
            }
            else if (notification.Name == ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE || notification.Name == ApplicationNotificationCenter.ITEM_INFO_NOTI)
            {//花钱
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.updateDetails();
                BuyAttrMediator buyMedi = ApplicationFacade.getInstance().RetrieveMediator(WindowMediatorNameDefine.BUY_ATTR_MEDIATOR) as BuyAttrMediator;
                // The rank-up panel is refreshed here only while the BuyAttr window is also
                // visible; otherwise the updateDetails call above is the only redraw.
                if (!buyMedi.isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_RankUpWrapper.visible)
                {//如果是升阶状态，就不能跳动画，只能更新数据，
                    m_view.m_RankUpWrapper.updateDetails(false, true);//下面的进度需要播放动画
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SET_SKILL_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The request message is read from the body, and the slot animation plays only
                // while the left container is shown; with it hidden the notification has no
                // effect.
                if (m_view.m_leftContainer.visible)
                {
                    MessageChangeSlotSkillRequest msgReq = notification.Body as MessageChangeSlotSkillRequest;
                    m_view.playEquipAnimation(msgReq.slotid);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_LEVEL_UP_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Same rule as SET_SKILL_END, keyed by the skill id instead of the slot id.
                if (m_view.m_leftContainer.visible)
                {
                    MessageLevelUpSkillRequest msgReq = notification.Body as MessageLevelUpSkillRequest;
                    m_view.playLevelUpAnimation(msgReq.skillid);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_0_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The body is cast with as, and the call is skipped unless it is a
                // RankStarWrapper, the small star SkillRankUpWrapper attaches to step 0 of its
                // queues.
                RankStarWrapper star = notification.Body as RankStarWrapper;
                if (star != null)
                {
                    star.onSmallUpComplete();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_2_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // This step carries the big SkillStarWrapper, not a small star. Its small-step
                // completion applies the new scale that its setDetails held back during the
                // animation.
                SkillStarWrapper star = notification.Body as SkillStarWrapper;
                if (star != null)
                {
                    star.onSmallUpComplete();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_ALL_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Once the whole small step ends, the panel is redrawn without animation. This
                // fills in the texts, costs and submit state that the animated redraw skipped. The
                // buffered power gain is then shown.
                m_view.m_RankUpWrapper.updateDetails(false, true);
                m_view.judegeSkillCanDo();
                m_view.setMySKillStarLevel();
                playPowerNum();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_0_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The bodies match the step parameters of queue 10 in SkillRankUpWrapper: a
                // RankStarWrapper for step 0, and the big SkillStarWrapper for steps 1 and 2.
                RankStarWrapper star = notification.Body as RankStarWrapper;
                if (star != null)
                {
                    star.onBigUpComplete();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_1_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                SkillStarWrapper star = notification.Body as SkillStarWrapper;
                if (star != null)
                {
                    star.onBigUpStart();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_2_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                SkillStarWrapper star = notification.Body as SkillStarWrapper;
                if (star != null)
                {
                    star.onBigUpComplete();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_ALL_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                KeyValueVO vo = new KeyValueVO();
                // Both values were stored on the submit button when it was clicked: the skill id
                // as its param, and the rank level before the request on its image label. Example:
                // a click at rank level 3 opens the prompt with key 4 and the skill id as value.
                int id = (int)m_view.m_RankUpWrapper.m_btnSubmit.getParam();
                int oldRank = (int)m_view.m_RankUpWrapper.m_btnSubmit.m_imageLabel.getParam();
                vo.m_key = oldRank + 1;//等级是nextrank 
                vo.m_value = id;
                SendNotification(ApplicationNotificationCenter.OPEN_SKILL_RANK_UP_PROMPT, vo);
                GuideNotifications.notifyGuideStart(GuideNotifications.SKILL_RANK_UP_BIG_CHANGE_S);
                m_view.setMySKillStarLevel();
                playPowerNum();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RANK_UP_PROMPT_CLOSE))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The cast requires a boxed int body; prompts closed for anything other than
                // skills are ignored here.
                int eventCode = (int)notification.Body;
                if (eventCode != RankUpPromptMediator.TYPE_SKILL)
                {
                    return;
                }
                // When the guide accepts completion, queue 11 is played with this mediator and the
                // guide key attached, so onUITweenerWrapperQueueComplete can start the next guide
                // step. Otherwise the queue plays through the DX call with no guide key.
                if (GuideNotifications.notifyGuideComplete(GuideNotifications.SKILL_RANK_UP_BIG_END_E))
                {
                    UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 11, null, false, this, GuideNotifications.SKILL_RANK_UP_BIG_END_E);
                }
                else
                {
                    UITweenerWrapperManager.instance.playTweenerQueueDX(m_tweenKey, 11);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_ALL_END_PRE))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The big animation starts for the skill on the submit button. The panel is
                // redrawn with relayout false, which hides every small star; SKILL_BIG_MOVE_IN
                // later redraws with relayout true to show them again.
                int id = (int)m_view.m_RankUpWrapper.m_btnSubmit.getParam();
                m_view.playRankUpBigAnimation(id);
                m_view.m_RankUpWrapper.updateDetails(false, false);
                m_view.judegeSkillCanDo();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SKILL_BIG_MOVE_IN))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.m_RankUpWrapper.updateDetails(false, true);
            }
        }


        /// <summary>
        /// Id from the last NEW_SKILL_OPEN while the window is open; reset to 0 on each prepare.
        /// </summary>
        int m_newGetSkillID;
        protected override void doPrepareWindow()
        {
            // Runs on every open: the current guide id is copied into the view before initData
            // rebuilds it.
            m_view.m_curGuide = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getCurrentGuideID();
            m_newGetSkillID = 0;
            initData();
        }

        protected override void doShowWindowInner()
        {
        }

        /// <summary>
        /// Rebuilds the view in a fixed order: reset first, then the skill list, icons and default
        /// selection, then the can-do marks and the new-skill check over the rebuilt state.
        /// </summary>
        protected void initData()
        {
            m_view.reset();
            m_view.initToggleSkillList();
            m_view.setMySkillBtnIcon();
            m_view.defaultSelect();
            m_view.judegeSkillCanDo();
            m_view.m_TotleDetailsWrapper.judgeNewSkill();
        }

        protected override void addEvent()
        {
            // Paired with removeEvent. The close button is the only button this mediator
            // subscribes to, and onUIButtonWrapperClick acts on no other.
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
            // The new-skill list is cleared on close only when the details wrapper's flag is set;
            // NEW_SKILL_OPEN clears that flag, so the list is kept after a skill opens during the
            // session.
            if (m_view.m_TotleDetailsWrapper.m_hasClickBtnOut)
            {
                AppCC.instance.uiController.clearNewGetSkillList();
                SendNotification(ApplicationNotificationCenter.CLEAR_NEW_GET_SKILL);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
        }

        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // Only the queue started from RANK_UP_PROMPT_CLOSE passes the guide key string as its
            // param; any other completion goes to the base class.
            if (param is string && GuideNotifications.SKILL_RANK_UP_BIG_END_E.Equals(param as string))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(GuideNotifications.SKILL_RANK_UP_BIG_TWEEN_END_S);
            }
            else
            {
                base.onUITweenerWrapperQueueComplete(player, param);
            }
        }
    }
}
