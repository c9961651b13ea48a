/*
 * Mediates a full-screen role window. It binds a RoleView, sends each game notification to
 * whichever tab the view is showing, and chains talent animations, prompts and tweener queues into
 * guide triggers. doInitUIs registers five guide-target lookups, and doDestroyWindowInner
 * unregisters them. doPrepareWindow fills the view and attaches the avatar render texture, which
 * the hide and destroy paths release again. Attribute deltas are held in m_addPower and
 * m_attrvoList until playPowerNum shows them, and a global timer drives avatar behavior while
 * events are added.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.skill;
using com.bridano.v2.item;
using System;
namespace CyviDor
{
	class RoleMediator : BaseFullScreenApplicationViewMediator,
        IPromptEventListener,
				IUIButtonWrapperEventListener,
                        IGlobalTimerLocalListener
	{
        /// <summary>
        /// Set in doInitUIs and cleared in doDestroyWindowInner, so the timer and hide paths check
        /// it for null before touching the avatar.
        /// </summary>
        private RoleView m_view;
        /// <summary>
        /// Counts up to one second after addEvent resets it; the random-duration cycle in
        /// onGlobalTimerLocal only starts after that.
        /// </summary>
        private float m_avaterTime;
        private float m_avatarRandomTime;
        /// <summary>
        /// Zero or less means no duration is picked yet; onGlobalTimerLocal picks a new one on the
        /// next tick after the old one runs out.
        /// </summary>
        private float m_avatarRandomDuration;
        /// <summary>
        /// Non-power attribute deltas from the last ROLE_ATTR_CHANGE, passed to the float-up prompt
        /// by playPowerNum.
        /// </summary>
        private List<KeyValueVO> m_attrvoList;
        /// <summary>
        /// Pending power delta; zero means nothing to show, and playPowerNum resets it after
        /// showing so later calls do not repeat it.
        /// </summary>
        private int m_addPower;            
        /// <summary>
        /// The "RolePF" name passed here is the same one later used to find tweener queues 11 and
        /// 17.
        /// </summary>
        public RoleMediator() :
			base ("ROLE_MEDIATOR", "RolePF",
				CommonEnumDefine.WindowLayerIndex.FullScreen) {
		}

        protected override bool showPromptIfSystenClosed()
        {
			return true;
		}

		/// <summary>
		/// Runs once per view instance; the handler keys registered here must match the ones
		/// removed in doDestroyWindowInner, or stale handlers would keep pointing at a destroyed
		/// view.
		/// </summary>
		protected override void doInitUIs (GameObject view) {
			m_view = view.GetComponent<RoleView>();
            m_attrvoList = new List<KeyValueVO>();
            m_addPower = 0;
            m_view.m_mediator = this;

            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("EQUIPED_NPET_BY_INDEX", onGetEquipedNPetByIndex);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("BACK_NPET_BY_INDEX", onGetBackNPetByIndex);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("BACK_UNEQUIPED_NPET_BY_INDEX", onGetBackUnEquipedNPetByIndex);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("FIRST_EMPTY_NPET_SLOT", onGetFirstEmptyNPetSlot);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("SELECT_SKILL_BY_INDEX", onSelectSkillByIndex);
		}

		protected override void listNotificationInterestsInner (List<string> listInnerNotifies) {
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("CHAR_TALANT_VALUE_CHANGE");
            listInnerNotifies.Add("HOST_ATTRI_CHANGE");
            listInnerNotifies.Add("EQUIP_PET_CHANCE_NOTI");
            listInnerNotifies.Add("ON_SELECT_PET");
            listInnerNotifies.Add("TALANT_UNLOCK_ANiMATION_END");
            listInnerNotifies.Add("TALANT_LEVEL_UP_ANiMATION_END");
 			listInnerNotifies.Add("TALANT_LEVEL_UP_ANiMATION_END_WITH_UNLOCK");
			listInnerNotifies.Add("TALANT_XIAN_ANiMATION_END");
            listInnerNotifies.Add("TALANT_11_START");
            listInnerNotifies.Add("TALANT_11_END");
            listInnerNotifies.Add("ROLE_TALAN_MOVE_CENTER");
            listInnerNotifies.Add("TRY_OPEN_SELECT_PET");
            listInnerNotifies.Add("ROLE_ATTR_CHANGE");
            listInnerNotifies.Add("SKILL_INFO_NOTI");
            listInnerNotifies.Add("SKILL_LEVEL_UP_END");
            listInnerNotifies.Add("EQUIP_SKILL_CHANGE");
            listInnerNotifies.Add("SET_SKILL_END");
        }

       /// <summary>
       /// Called after ROLE_ATTR_CHANGE and again after the talent page refresh notifications. Only
       /// the first call after a delta arrives shows anything, because m_addPower is zeroed at the
       /// end. If the power delta was zero, the other attribute deltas in m_attrvoList are not
       /// shown either.
       /// </summary>
       private void playPowerNum()
        {           
            if (m_addPower == 0)
            {
                return;
            }
            SendNotification("ADD_PK_POWER", m_addPower);
            AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList,PromptDefine.AudioStyle.Item);
            m_addPower = 0;
        }
        /// <summary>
        /// Every branch first returns if the window is hidden, so updates that arrive while hidden
        /// are dropped rather than queued. m_view.m_curShowType picks which sub-wrapper gets
        /// refreshed.
        /// </summary>
        protected override void handleNotificationInner (PureMVC.Interfaces.INotification notification) {
            if (notification.Name == "CHAR_NUM_VALUE_CHANGE")
            {
                if (isWindowVisibled() == false)
                    return;
                if (m_view.m_curShowType == 1)
                {
                    m_view.m_TotleDetailsWrapper.setDetails(
                      );
                }
                else if (m_view.m_curShowType == 2)
                {
                    m_view.m_sklillsWrapper.updateDetails();
                }
                else   if (m_view.m_curShowType == 5)
                {
                    m_view.m_mgWrapper.refreshList();
                }
                    // Runs for every tab, including tabs with no branch above.
                    m_view.judgeCanDoSomeThing();
            }
            else if (notification.Name.Equals("SKILL_INFO_NOTI"))
            {
                if (isWindowVisibled() == false)
                    return;
                if (m_view.m_curShowType == 2)
                {
                    m_view.m_sklillsWrapper.updateDetails();
                    m_view.m_sklillsWrapper.setMySkillBtnIcon();
                }
                else if (m_view.m_curShowType == 5)
                {
                    m_view.m_mgWrapper.refreshList();
                }
                m_view.judgeCanDoSomeThing();
            }
            else if (notification.Name == "EQUIP_SKILL_CHANGE")
            {
                if (isWindowVisibled() == false)
                    return;
                if (m_view.m_curShowType == 2)
                {
                    m_view.m_sklillsWrapper.onEquipSkillChange();
                }
            }
            else if (notification.Name.Equals("SET_SKILL_END"))
            {
                if (isWindowVisibled() == false)
                    return;
                if (m_view.m_curShowType == 2)
                {
                    // The body is expected to be the slot-change request; only its slotid is used,
                    // to pick which slot animates.
                    MessageChangeSlotSkillRequest request = notification.Body as MessageChangeSlotSkillRequest;
                    m_view.m_sklillsWrapper.playEquipAnimation(request.slotid);
                }
            }
            else if (notification.Name.Equals("SKILL_LEVEL_UP_END"))
            {
                if (isWindowVisibled() == false)
                    return;
                if (m_view.m_curShowType == 2)
                {
                    MessageLevelUpSkillRequest request = notification.Body as MessageLevelUpSkillRequest;
                    m_view.m_sklillsWrapper.playLevelUpAnimation(request.skillid);
                }
            }
            else if (notification.Name.Equals("ROLE_ATTR_CHANGE"))
            {
                if (isWindowVisibled() == false)
                    return;
                // Cleared before refilling, so only the latest set of deltas is prompted.
                m_attrvoList.Clear();
                List<KeyValueVO> attrDeltas = (List<KeyValueVO>)notification.Body;
                foreach (KeyValueVO vo in attrDeltas)
                {
                    // The power entry is kept apart from the rest; if the list held several power
                    // entries, the last one would win. For example, deltas {power: 120, hp: 30}
                    // give m_addPower = 120 and a one-entry list with hp.
                    if (vo.m_key == UserInfoProxy.POWER_KEY)
                    {
                        m_addPower = vo.m_value;
                    }
                    else
                    {
                        m_attrvoList.Add(vo);
                    }
                }
                playPowerNum();
            }
            else if (notification.Name.Equals("TRY_OPEN_SELECT_PET"))
            {
                if (isWindowVisibled() == false)
                    return;
                int pos = (int)notification.Body;
                m_view.tryOpenSelectPet(pos);
            }
            else if (notification.Name == "ON_SELECT_PET")
            {
                if (isWindowVisibled() == false)
                    return;
                // A pet pick is applied only while the pet selection panel is open.
                if (m_view.m_petSelectWrapper.visible)
                {
                    ClientItem item = (ClientItem)notification.Body;
                    m_view.onSelectPet(item.item_id);
                }

            }

            else if (notification.Name == "EQUIP_PET_CHANCE_NOTI")
            {
                if (isWindowVisibled() == false)
                    return;
                // The body is the equipped position; the view updates that slot, then the whole
                // equip state, then the open selection list, so the list reflects the new equip
                // state.
                int pos = (int)notification.Body;
                m_view.onEquipPet(pos);
                m_view.updatePetEquipState();
                if (m_view.m_petSelectWrapper.visible)
                {
                    m_view.m_petSelectWrapper.updatePetList();
                    m_view.updatePetListSelectState();
                }
                m_view.judgeCanDoSomeThing();

				// Fires after the view has been refreshed, so a guide step pointing at pet items
				// finds the updated objects.
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("NPET_EQUIP_COMPLETE");
            }
            else if (notification.Name == "TALANT_XIAN_ANiMATION_END")
            {
                if (isWindowVisibled() == false)
                    return;
                m_view.m_talantWrapper.hideUnlockImage();
            }
            else if (notification.Name == "TALANT_LEVEL_UP_ANiMATION_END")
            {
                if (isWindowVisibled() == false)
                    return;             
                // Two paths. If the current page is full, the all-full animation plays, then
                // talentPlayCallback opens a prompt, onPromptResponse plays queue 11, and its
                // completion starts the guide step. Otherwise the guide step starts at once, and
                // TALANT_11_START is sent to this same mediator to refresh the page and show
                // power.
                bool isFull = m_view.m_talantWrapper.iscurPageAllFull();
                if(isFull)
                    m_view.m_talantWrapper.playAllFullAnimation(talentPlayCallback);
                else
                {
                    GuideNotifications.notifyGuideStart("ROLE_TALENT_TWEEN_END_S", 1007);
                    sendNotification("TALANT_11_START",null,string.Empty);
                    m_view.m_talantWrapper.playTalentNoticeAnimation();
                }
            }
            else if (notification.Name == "TALANT_LEVEL_UP_ANiMATION_END_WITH_UNLOCK")
            {
                if (isWindowVisibled() == false)
                    return;             
                // Queue 17 reports completion with the same key as queue 11, so
                // onUITweenerWrapperQueueComplete starts the same guide step.
                UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 17, null, false, this, "ROLE_TALENT_TWEEN_END_S");
            }
            else if (notification.Name == "TALANT_11_START")
            {
                if (isWindowVisibled() == false)
                    return;             
                // The page is refreshed before playPowerNum, so the float-up prompt appears over
                // the updated talent details.
                m_view.m_talantWrapper.updateCurPage();
                m_view.m_talantWrapper.updateTalantDetails();
                playPowerNum();
            }
            else if (notification.Name == "TALANT_11_END")
            {
                if (isWindowVisibled() == false)
                    return;             
                m_view.m_talantWrapper.m_pagebtn.show();
                m_view.m_talantWrapper.playTalentNoticeAnimation();
            }
            else if (notification.Name == "ROLE_TALAN_MOVE_CENTER")
            {
                if (isWindowVisibled() == false)
                    return;
            }
            else if (notification.Name == "TALANT_UNLOCK_ANiMATION_END")
            {
                if (isWindowVisibled() == false)
                    return;             
                m_view.m_talantWrapper.updateCurPage();
                m_view.m_talantWrapper.updateTalantDetails();
                playPowerNum();
            }
            else if (notification.Name == "CHAR_TALANT_VALUE_CHANGE")
            {
                if (isWindowVisibled() == false)
                    return;
                if (m_view.m_curShowType == 1)
                {
                    m_view.m_TotleDetailsWrapper.setDetails();
                }
                else if (m_view.m_curShowType == 3)
                {
                    // On the talent tab the body is read as the unlock id to animate; on other
                    // tabs it is not read.
                    int unlockid = (int)notification.Body;
                    m_view.m_talantWrapper.playLevelUpAnimation(unlockid);                  
                }
                m_view.judgeCanDoSomeThing();
            }           
            else if (notification.Name == "HOST_ATTRI_CHANGE")
            {
                if (isWindowVisibled() == false)
                    return;
                m_view.updateData();
            }
          
            
        }

		/// <summary>
		/// initData must run before the render texture is set, because it resets and refills the
		/// view whose avatar is used here.
		/// </summary>
		protected override void doPrepareWindow () {
			initData();
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetMyRenderTexture(m_view.m_avatar, 917, false);
		}

        protected override void doShowWindowInner()
        {
		}

		protected  void initData(){
            // Resets the view before updating it, then sets the totals panel and the action state,
            // whichever tab ends up shown.
            m_view.reset();
            m_view.updateData();
            m_view.m_TotleDetailsWrapper.setDetails();
            m_view.judgeCanDoSomeThing();
		}

		protected override void addEvent () {
            // Restarting this counter makes each open wait one second before the random cycle in
            // onGlobalTimerLocal resumes; m_avatarRandomTime and m_avatarRandomDuration are not
            // reset here.
            m_avaterTime = 0.0f;
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			m_view.m_btnClose.addListener (this);
		}

		/// <summary>
		/// Must mirror addEvent so the timer and close-button listeners are not left attached to a
		/// hidden window.
		/// </summary>
		protected override void removeEvent () {
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
			m_view.m_btnClose.removeListener (this);
		}

		protected override void doHideWindowInner () {
            if (m_view != null)
            {
                // Behavior 917 is set on the avatar before its texture is released, with true here
                // and false in doDestroyWindowInner.
                m_view.m_avatar.playRoleBehavior(917, true);
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(m_view.m_avatar, true);
            }
            // The new-skill list is cleared locally and other listeners are told through
            // CLEAR_NEW_GET_SKILL each time the window hides.
            AppCC.instance.uiController.clearNewGetSkillList();
            SendNotification("CLEAR_NEW_GET_SKILL");
		}

		protected override void doDestroyWindowInner () {
			// The base cleanup runs first; the guide handlers and render texture are released
			// after it, while m_view is still set.
			base.doDestroyWindowInner();
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("EQUIPED_NPET_BY_INDEX");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("BACK_NPET_BY_INDEX");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("BACK_UNEQUIPED_NPET_BY_INDEX");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("FIRST_EMPTY_NPET_SLOT");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("SELECT_SKILL_BY_INDEX");
            if (m_view != null)
            {
                m_view.m_avatar.playRoleBehavior(917, true);
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(m_view.m_avatar, false);
            }
            // After this the timer callback and the hide path skip avatar work because of their
            // null checks.
            m_view = null;
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper) {
			// Only the close button has a click action; other wrappers passed in are ignored.
			if (wrapper.Equals (m_view.m_btnClose)) {
                hideWindow(false);
			}
		}

		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper) {
		}

		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed) {
		}

        /// <summary>
        /// Last step before the prompt in the all-full chain; the "talentPlayCallback" key passed
        /// here comes back as param in onPromptResponse.
        /// </summary>
        protected void talentPlayCallback(UIAbstractEffectHookWrapper wrapper)
        {
            string promptStr = LanguageConfig.instance.getCommonString(2718);  //!全满
            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(promptStr, "talentPlayCallback", this);
        }

        /// <summary>
        /// Each tick first puts the avatar back into behavior 917 once another behavior has reached
        /// full progress. The timing then moves through three states: warm-up until m_avaterTime
        /// reaches 1, picking a duration, and counting toward it. For example, with a picked
        /// duration of 2 and ticks of 0.5, four ticks reach 2.0, both values reset to 0, and the
        /// next tick picks a new duration.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            
            if (m_view != null)
            {
                if (m_view.m_avatar.getRoleBehavior() != 917 && m_view.m_avatar.getRoleBehaviorProgress() >= 1)
                {
                    m_view.m_avatar.playRoleBehavior(917, true);
                }
                if (m_avaterTime < 1f)
                {
                    m_avaterTime += param.deltaTime;
                }
                else if (m_avatarRandomDuration <= 0.0f)
                {
                    // Bounds 1 and 3 are passed to the project's rangeNumber helper.
                    m_avatarRandomDuration = UtilityFunction.rangeNumber(1f, 3f);
                }
                else
                {
                    m_avatarRandomTime += param.deltaTime;
                    if (m_avatarRandomTime >= m_avatarRandomDuration)
                    {
                        m_avatarRandomTime = 0;
                        m_avatarRandomDuration = 0;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The button that was pressed does not change the outcome; only the callback key decides
        /// whether queue 11 plays.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (param != null)
            {
                string callbackKey = (string)param;
                if (callbackKey.Equals("talentPlayCallback"))
                {

                    UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 11, null, false, this, "ROLE_TALENT_TWEEN_END_S");
                }
            }
        }

        // 动画回调
        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // The talent key is handled here and stops, so the base class never sees it; any other
            // param, including non-strings, goes to the base handler.
            if (param is string)
            {
                if ("ROLE_TALENT_TWEEN_END_S".Equals((string)param))
                {
                    GuideNotifications.notifyGuideStart("ROLE_TALENT_TWEEN_END_S", 1007);
                    return;
                }
            }
            base.onUITweenerWrapperQueueComplete(player, param);
        }

        /// <summary>
        /// 已装备的n宠(目标)
        /// </summary>
        /// <param name="targetName"></param>
        /// <returns></returns>
        protected GuideTarget onGetEquipedNPetByIndex(string targetName)
        {
            // Each handler reads targetName as a whole-number index and returns null if it does
            // not parse or if the view has no object there. Otherwise it reuses or adds a
            // GuideTarget on that object. For example, "2" looks up item index 2, while "two"
            // returns null.
            int index = 0;

            if (int.TryParse(targetName, out index))
            {
                GameObject go = m_view.getEquipedNPetItemByIndex(index);

                if (go != null)
                {
                    GuideTarget guideTarget = go.GetComponent<GuideTarget>();

                    if (guideTarget == null)
                    {
                        guideTarget = go.AddComponent<GuideTarget>();
                    }

                    guideTarget.targetType = GuideTarget.TargetType.Button;
                    // updatePositionAlways is set on every lookup, including reused components, so
                    // a component set up elsewhere is forced into button mode each time.
                    guideTarget.updatePositionAlways = true;

                    return guideTarget;
                }
            }
            return null;
        }

        /// <summary>
        /// 合体宠(生效)
        /// </summary>
        /// <param name="targetName"></param>
        /// <returns></returns>
        protected GuideTarget onGetBackNPetByIndex(string targetName)
        {
            // Same lookup as onGetEquipedNPetByIndex, but it takes the object from the view's
            // getBackNPetItemByIndex.
            int index = 0;

            if (int.TryParse(targetName, out index))
            {
                GameObject go = m_view.getBackNPetItemByIndex(index);

                if (go != null)
                {
                    GuideTarget guideTarget = go.GetComponent<GuideTarget>();

                    if (guideTarget == null)
                    {
                        guideTarget = go.AddComponent<GuideTarget>();
                    }

                    guideTarget.targetType = GuideTarget.TargetType.Button;
                    guideTarget.updatePositionAlways = true;

                    return guideTarget;
                }
            }
            return null;
        }

        /// <summary>
        /// 没装备的n宠
        /// </summary>
        /// <param name="targetName"></param>
        /// <returns></returns>
        protected GuideTarget onGetBackUnEquipedNPetByIndex(string targetName)
        {
            // Same lookup, taking the object from the view's getBackUnEquipedNPetItemByIndex.
            int index = 0;

            if (int.TryParse(targetName, out index))
            {
                GameObject go = m_view.getBackUnEquipedNPetItemByIndex(index);

                if (go != null)
                {
                    GuideTarget guideTarget = go.GetComponent<GuideTarget>();

                    if (guideTarget == null)
                    {
                        guideTarget = go.AddComponent<GuideTarget>();
                    }

                    guideTarget.targetType = GuideTarget.TargetType.Button;
                    guideTarget.updatePositionAlways = true;

                    return guideTarget;
                }
            }
            return null;
        }

        /// <summary>
        /// 第一个空的n宠
        /// </summary>
        /// <param name="targetName"></param>
        /// <returns></returns>
        protected GuideTarget onGetFirstEmptyNPetSlot(string targetName)
        {
            int index = 0;

			if (int.TryParse(targetName, out index))
            {
                // The parsed number is passed as an argument to getFirstEmptyNPetItem rather than
                // used as a direct slot index.
                GameObject go = m_view.getFirstEmptyNPetItem(index);

				if (go != null)
				{
					GuideTarget guideTarget = go.GetComponent<GuideTarget>();

					if (guideTarget == null)
					{
						guideTarget = go.AddComponent<GuideTarget>();
					}

					guideTarget.targetType = GuideTarget.TargetType.Button;
					guideTarget.updatePositionAlways = true;

					return guideTarget;
				}
            }
            return null;
        }

        /// <summary>
        /// 技能列表中的技能(目标)
        /// </summary>
        /// <param name="targetName"></param>
        /// <returns></returns>
        protected GuideTarget onSelectSkillByIndex(string targetName)
        {
            int index = 0;

            if (int.TryParse(targetName, out index))
            {
                // The skill item comes from the skills wrapper, not from the view itself, so the
                // lookup depends on that wrapper's current list.
                GameObject go = m_view.m_sklillsWrapper.getSkillItemByIndex(index);

                if (go != null)
                {
                    GuideTarget guideTarget = go.GetComponent<GuideTarget>();

                    if (guideTarget == null)
                    {
                        guideTarget = go.AddComponent<GuideTarget>();
                    }

                    guideTarget.targetType = GuideTarget.TargetType.Button;
                    guideTarget.updatePositionAlways = true;

                    return guideTarget;
                }
            }
            return null;
        }
        
        
	}
}
