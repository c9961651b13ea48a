/*
 * Drives a popup window that shows one of four panels (rank, level, stone or skill), chosen by the
 * notifications it receives. Each OPEN_ notification stores the panel index and, for rank, level
 * and stone, a pet id, plus a slot id for the stone panel. If the window is hidden, it is shown by
 * mediator name; otherwise the view is reset and initData runs directly, the same pair of steps
 * that doPrepareWindow and doShowWindowInner perform. initData shows the chosen panel and starts a
 * tween queue, whose completion raises guide events for the stone and level panels. Item and value
 * notifications act only while the window is visible, and most of them only on the stone panel.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace CyviDor
{
    public class LingShouWindowMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set in doInitUIs and cleared in doDestroyWindowInner; the hide and destroy hooks check
        /// it for null before touching the skill panel.
        /// </summary>
        private LingShouWindowView m_view;
        /// <summary>
        /// Last award message whose system field was 76, kept so showAward can pass its awards to
        /// the common award tips.
        /// </summary>
        private com.bridano.v2.item.MessageAwardDropNoti m_msg;
        /// <summary>
        /// Registers under the same name that the OPEN_ handlers and the view's background click
        /// use, with the prefab name that initData also passes to the tween manager.
        /// </summary>
        public LingShouWindowMediator()
            :base("LING_SHOU_WINDOW_MEDIATOR", "LingShouWindowPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1)
        {
            
        }
        /// <summary>
        /// Panel indices stored in m_index; initData passes the same number to playTweenerQueue, so
        /// one value selects both the panel and the tween queue.
        /// </summary>
        public static int INDEX_RANK = 2;
        public static int INDEX_LEVEL = 3;
        public static int INDEX_STONE = 4;
        public static int INDEX_SKILL = 5;

        /// <summary>
        /// 0 matches none of the INDEX_ values, so initData run before any OPEN_ notification shows
        /// no panel and plays queue 0 with an empty key.
        /// </summary>
        protected int m_index = 0;
        /// <summary>
        /// Set by the stone, level and rank notifications; OPEN_SET_LS_SKILL leaves it unchanged,
        /// since the skill panel does not read it.
        /// </summary>
        private int m_petid;
        /// <summary>
        /// Only the stone panel reads it, and it keeps its last value when other panels are opened.
        /// </summary>
        protected int m_slotID = 0;

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<LingShouWindowView>();

            
            // Paired with the unregister in doDestroyWindowInner; the guide passes a numeric
            // string, which onEquipLingShouByIndex turns into a skill item target.
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("EQUIP_LINGSHOU_BY_INDEX", onEquipLingShouByIndex);
        }
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // The four OPEN_ names select a panel; the remaining names only refresh the window or
            // react while it is visible.
            listInnerNotifies.Add("OPEN_EQUIP_LS_SLOT");
            listInnerNotifies.Add("OPEN_SET_LS_SKILL");
            listInnerNotifies.Add("OPEN_LS_LEVELUP");
            listInnerNotifies.Add("OPEN_LS_RANK_UP");

            listInnerNotifies.Add("ITEM_INFO_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("ITEM_COMPOSE_END");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
            listInnerNotifies.Add("HIDE_WIPE_WINDOW");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_EQUIP_LS_SLOT"))
            {
                // Key is the pet id and value is the slot id; for example, key 12 and value 3 open
                // slot 3 of pet 12 on the stone panel.
                KeyValueVO kv = (KeyValueVO)notification.Body;
                m_index = INDEX_STONE;
                m_slotID = kv.m_value;
                m_petid = kv.m_key;

                if (false == isWindowVisibled())
                {
                    GameFunction.showMediator("LING_SHOU_WINDOW_MEDIATOR");
                }
                else
                {
                    // reset hides every panel before initData shows the new one, so switching
                    // panels while the window is open leaves no other panel showing.
                    m_view.reset();
                    initData();
                }
            }
            else if (notification.Name.Equals("OPEN_SET_LS_SKILL"))
            {
                m_index = INDEX_SKILL;
                if (false == isWindowVisibled())
                {
                    GameFunction.showMediator("LING_SHOU_WINDOW_MEDIATOR");
                }
                else
                {
                    m_view.reset();
                    initData();
                }
            }
            else if (notification.Name.Equals("OPEN_LS_LEVELUP"))
            {
                m_index = INDEX_LEVEL;
                // Body must be a boxed int pet id; any other body type throws at this cast.
                m_petid = (int)notification.Body;
                if (false == isWindowVisibled())
                {
                    GameFunction.showMediator("LING_SHOU_WINDOW_MEDIATOR");
                }
                else
                {
                    m_view.reset();
                    initData();
                }
            }
            else if (notification.Name.Equals("OPEN_LS_RANK_UP"))
            {
                m_index = INDEX_RANK;
                m_petid = (int)notification.Body;

                if (false == isWindowVisibled())
                {
                    GameFunction.showMediator("LING_SHOU_WINDOW_MEDIATOR");
                }
                else
                {
                    m_view.reset();
                    initData();
                }
            }
            else if (notification.Name.Equals("ITEM_INFO_NOTI") || notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                // Only the stone panel refreshes its details; the other panels ignore item and
                // value changes.
                if (false == isWindowVisibled())
                {
                    return;
                }

                if (INDEX_STONE == m_index)
                {
                    m_view.m_stoneWrapper.updateDetails();
                }
            }
            else if (notification.Name.Equals("ITEM_COMPOSE_END"))
            {
                if (false == isWindowVisibled())
                {
                    return;
                }

                if (INDEX_STONE == m_index)
                {
                    m_view.m_stoneWrapper.playComposeEffect();
                }
            }
            else if (notification.Name.Equals("ITEM_CHANGE_SHOW_NOTI"))
            {
                if (false == isWindowVisibled())
                {
                    return;
                }

                com.bridano.v2.item.MessageAwardDropNoti msg = (com.bridano.v2.item.MessageAwardDropNoti)notification.Body;
                // Drops whose system field is not 76 are ignored.
                if (76 != msg.system)
                {
                    return;
                }

                // Stored before showing so that showAward's null check passes.
                m_msg = msg;

                showAward();
            }
            else if (notification.Name.Equals("HIDE_WIPE_WINDOW"))
            {
                if (false == isWindowVisibled())
                {
                    return;
                }

                if (INDEX_STONE == m_index)
                {
                    m_view.m_stoneWrapper.m_getWrapper.backToMainTarget();
                }
            }
        }

        /// <summary>
        /// Does nothing until an award message has been stored; the message remains stored after it
        /// is shown.
        /// </summary>
        private void showAward()
        {
            if(null == m_msg)
            {
                return;
            }

            EffectMediator.showAwardCommonTips(m_msg.awards, null, null);
        }

        protected override void doPrepareWindow()
        {
            // Hides all panels so that initData, run in the show step, starts from a view with no
            // panel showing.
            m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected override void doHideWindowInner()
        {
            // Avatars are destroyed with true here and with false on destroy, so hiding and
            // destroying the window handle the skill panel's avatars differently.
            AppCC.instance.audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiBtnCancel,false,false);
            if (null != m_view)
                m_view.m_skillWrapper.destroyAvatars(true);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            

            

            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("EQUIP_LINGSHOU_BY_INDEX");

            if (null != m_view)
                m_view.m_skillWrapper.destroyAvatars(false);
            m_view = null;
        }

        protected void initData()
        {
            // Stays empty for the rank and skill panels, so their tween completion falls through
            // to the base handler.
            string tweenerKey = string.Empty;
            if (m_index == INDEX_RANK)
            {
                m_view.m_rankWrapper.show();
                m_view.m_rankWrapper.reset();
                m_view.m_rankWrapper.setDetails(m_petid);
            }
            else if (m_index == INDEX_LEVEL)
            {
                m_view.m_levelWrapper.show();
                m_view.m_levelWrapper.reset();
                m_view.m_levelWrapper.setDetails(m_petid);
                tweenerKey = "level_up";
            }
            else if (m_index == INDEX_STONE)
            {
                m_view.m_stoneWrapper.show();
                m_view.m_stoneWrapper.reset();            
                m_view.m_stoneWrapper.setDetails(m_petid, m_slotID, true);
                tweenerKey = "stone";
            }
            else if (m_index == INDEX_SKILL)
            {
                m_view.m_skillWrapper.show();
                m_view.m_skillWrapper.reset();                
                m_view.m_skillWrapper.updateBagState();
                m_view.m_skillWrapper.updateEquipState();
            }

            // The keys "stone" and "level_up" set above are the ones
            // onUITweenerWrapperQueueComplete checks before raising guide events.
            UITweenerWrapperManager.instance.playTweenerQueue("LingShouWindowPF", m_index, null, false, this, tweenerKey, false, false);
        }

        #region Event Handler

        /// <summary>
        /// Only the rank and level close buttons are wired to this listener.
        /// </summary>
        protected override void addEvent()
        {
            m_view.m_rankWrapper.m_btnClose.addListener(this);
            m_view.m_levelWrapper.m_btnClose.addListener(this);
        }
        protected override void removeEvent()
        {
            m_view.m_rankWrapper.m_btnClose.removeListener(this);
            m_view.m_levelWrapper.m_btnClose.removeListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Hides without checking which button fired, since only the two close buttons are
            // registered.
            hideWindow(false);
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {            
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // Returns early for the two guide keys, so the base completion handler does not run
            // for the stone and level panels.
            if (param is string)
            {
                string key = (string)param;
                if (key.Equals("stone"))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("LINGSHOU_WINDOW_STONE_UI_PREPARED");
                    return;
                }
                else if (key.Equals("level_up"))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("LINGSHOU_WINDOW_LEVELUP_UI_PREPARED");
                    return;
                }
            }

            base.onUITweenerWrapperQueueComplete(player, param);
        }

        /// <summary>
        /// Parses the guide target name as an index, for example "2" selects skill item 2; a
        /// non-numeric name or a missing item returns null. A GuideTarget is added on first use and
        /// reused afterwards, and it is set as a button that tracks the item's position.
        /// </summary>
        public GuideTarget onEquipLingShouByIndex(string targetName)
        {
            int index = 0;
            if (int.TryParse(targetName, out index))
            {
                GameObject go = m_view.m_skillWrapper.getSkillItemByIndex(index);
                if (null != go)
                {
                    GuideTarget target = go.GetComponent<GuideTarget>();
                    if (null == target)
                    {
                        target = go.AddComponent<GuideTarget>();
                    }

                    target.targetType = GuideTarget.TargetType.Button;
                    target.updatePositionAlways = true;

                    return target;
                }
            }

            return null;
        }

        #endregion
    }
}
