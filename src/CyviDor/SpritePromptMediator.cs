/*
 * Shows a single prompt window whose content is picked by m_index: own or other pet details, a
 * queue of newly obtained pets, a newly opened system, a first pet award, item pet tips, or title
 * tips. Each handled notification stores its payload and index. If the window is already visible,
 * it resets the view and calls initData in place; otherwise it asks for the mediator to be shown,
 * and doPrepareWindow then doShowWindowInner run the same reset and fill. On hide, cleanup depends
 * on the index: it releases render textures, moves on to the next obtained pet, or starts a guide
 * step. The pet-tip buttons send foster or equip notifications and then close the window.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using com.bridano.v2.item;
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class SpritePromptMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Component fetched from the prefab in doInitUIs and set to null in doDestroyWindowInner,
        /// so each hide and destroy path checks it first.
        /// </summary>
        private SpritePromotView m_view;
        /// <summary>
        /// Picks which panel initData fills and which cleanup doHideWindowInner runs; compared
        /// against the INDEX_ constants below.
        /// </summary>
        protected int m_index;
        private int m_titleID;
        private int m_addPower;
        protected ClientItem m_item;
        /// <summary>
        /// When true, initData fills the pet tips from m_item rather than m_petUID, and hiding
        /// skips the HIDE_PET_TIPS notification.
        /// </summary>
        protected bool m_beOther;
        /// <summary>
        /// UID of the pet shown in the pet tips; the foster, equip and unequip buttons act on it.
        /// </summary>
        private string m_petUID = string.Empty;
        /// <summary>
        /// Queue of obtained pets: initData shows element 0, and each hide removes element 0 and
        /// re-sends the rest.
        /// </summary>
        private List<KeyValueVO> m_getPetUIDList;
        private MessageAwardDropNoti m_awardMsg;
        private int m_sysid;
        private int m_itemPetID;
        private MessageAwardDropNoti m_petFirstAward;
        public static int INDEX_AWARD_PET = 2;
        public static int INDEX_PET = 3;
        public static int INDEX_SYSOPEN = 4;
        public static int INDEX_PET_FIRST_AWARD = 5;
        public static int INDEX_PET_ITEM_TIPS = 6;
        public static int INDEX_TITLE_TIPS = 7;

        /// <summary>
        /// Registers under the name the handlers pass to GameFunction.showMediator, with the
        /// SpritePromptPF prefab at the Under prompt level.
        /// </summary>
        public SpritePromptMediator() : base("SPRITE_PROMPT_MEDIATOR", "SpritePromptPF", CommonEnumDefine.PromptLevel.Under, -1, false, false, false, false)
        {
        }

        /// <summary>
        /// Subscribes this mediator to the three pet-tip buttons; removeEvent unsubscribes the same
        /// three.
        /// </summary>
        protected override void addEvent()
        {
            this.m_view.m_petTips.m_btnFoster.addListener(this);
            this.m_view.m_petTips.m_btnUnEquip.addListener(this);
            this.m_view.m_petTips.m_btnXieXIa.addListener(this);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            if (this.m_view != null)
            {
                // Each avatar stores the model id of its render texture as its param; the null
                // check comes before the unboxing cast, and only a positive id is released.
                if (this.m_view.m_petTips.m_petAvatar.getParam() != null)
                {
                    int param = (int) this.m_view.m_petTips.m_petAvatar.getParam();
                    if (param > 0)
                    {
                        ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(param, this.m_view.m_petTips.m_petAvatar, false);
                    }
                }
                if (this.m_view.m_award_petTips.m_petAvatar.getParam() != null)
                {
                    int modelid = (int) this.m_view.m_award_petTips.m_petAvatar.getParam();
                    if (modelid > 0)
                    {
                        ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(modelid, this.m_view.m_award_petTips.m_petAvatar, false);
                        // Setting the param back to 0 leaves no stored id to release again.
                        this.m_view.m_award_petTips.m_petAvatar.setParam(0);
                    }
                }
                this.m_view.m_petWrapper.destory();
            }
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
            // Only the panel named by m_index gets cleaned up, so switching index while visible
            // leaves the earlier panel's resources to doDestroyWindowInner.
            if ((this.m_view != null) && (this.m_index == INDEX_PET))
            {
                int param = (int) this.m_view.m_petTips.m_petAvatar.getParam();
                if (param > 0)
                {
                    ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(param, this.m_view.m_petTips.m_petAvatar, false);
                    this.m_view.m_petTips.m_petAvatar.setParam(0);
                    // HIDE_PET_TIPS is sent only for the player's own pet, and only after a
                    // texture was actually released.
                    if (!this.m_beOther)
                    {
                        this.SendNotification("HIDE_PET_TIPS");
                    }
                }
            }
            else if ((this.m_view != null) && (this.m_index == INDEX_TITLE_TIPS))
            {
                this.m_view.m_titleWrapper.destory();
                this.m_view.m_titleWrapper.hideTitle();
            }
            else if ((this.m_view != null) && (this.m_index == INDEX_AWARD_PET))
            {
                // Drops the pet just shown; with three pets queued, the first hide leaves two and
                // re-sends SHOW_GET_NPET with the same list so the handler shows the new head.
                // Only after the last one is removed are the award avatar texture and window
                // released through HIDE_GET_NPET.
                this.m_getPetUIDList.RemoveAt(0);
                if (this.m_getPetUIDList.Count > 0)
                {
                    this.SendNotification("SHOW_GET_NPET", this.m_getPetUIDList);
                }
                else
                {
                    int modelid = (int) this.m_view.m_award_petTips.m_petAvatar.getParam();
                    ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(modelid, this.m_view.m_award_petTips.m_petAvatar, false);
                    this.m_view.m_award_petTips.m_petAvatar.setParam(0);
                    this.SendNotification("HIDE_GET_NPET");
                }
            }
            else if ((this.m_view != null) && (this.m_index == INDEX_PET_ITEM_TIPS))
            {
                this.m_view.m_petWrapper.destory();
            }
            else if ((this.m_view != null) && (this.m_index == INDEX_PET_FIRST_AWARD))
            {
                // Closing the first pet award panel is what starts the first-pet-award guide.
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(GameCommonInfo.FIRST_PET_AWARD_GUIDE_ID, false);
            }
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<SpritePromotView>();
            // The background is optional; when present, clicking it closes the window.
            if (this.m_view.m_background != null)
            {
                UIEventListener listener = UIEventListener.Get(this.m_view.m_background.gameObject);
                listener.onClick = new UIEventListener.VoidDelegate(this.onBackgroundClicked);
            }
        }

        protected void initData()
        {
            // Stays empty except for pet tips; the key travels through the tween queue and comes
            // back to onUITweenerWrapperQueueComplete as its param.
            string tweenkey = string.Empty;
            if (this.m_index == INDEX_PET)
            {
                if (this.m_beOther)
                {
                    this.m_view.m_petTips.setOtherDetails(this.m_item);
                }
                else
                {
                    this.m_view.m_petTips.setDetails(this.m_petUID);
                }
                tweenkey = "pet";
            }
            else if (this.m_index == INDEX_AWARD_PET)
            {
                this.m_view.m_award_petTips.setDetails(this.m_getPetUIDList[0]);
            }
            else if (this.m_index == INDEX_SYSOPEN)
            {
                this.m_view.setOpenSys(this.m_sysid);
            }
            else if (this.m_index == INDEX_PET_FIRST_AWARD)
            {
                // Only the first award entry of the stored message is displayed.
                this.m_view.setPetFirstGet(this.m_petFirstAward.awards[0]);
            }
            else if (this.m_index == INDEX_PET_ITEM_TIPS)
            {
                this.m_view.m_petWrapper.setDetails(this.m_itemPetID);
            }
            else if (this.m_index == INDEX_TITLE_TIPS)
            {
                // Reset, set and show must run in this order so the wrapper shows the newly set
                // title.
                this.m_view.m_titleWrapper.reset();
                this.m_view.m_titleWrapper.setTitle(this.m_titleID);
                this.m_view.m_titleWrapper.show();
            }
            // Plays the tween queue chosen by m_index for every panel.
            UITweenerWrapperManager.instance.playTweenerQueue(this.m_tweenKey, this.m_index, null, false, this, tweenkey, false, false);
        }

        protected override void doPrepareWindow()
        {
            // Called before the window becomes visible, so a freshly shown window starts from a
            // cleared view, just as the in-place refresh does.
            this.m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("SHOW_PET_TIPS"))
            {
                // Each branch stores its payload and index before showing, because initData reads
                // both during the show or refresh.
                this.m_petUID = (string) notification.Body;
                this.m_index = INDEX_PET;
                if (this.isWindowVisibled())
                {
                    this.m_view.reset();
                    this.initData();
                }
                else
                {
                    // m_beOther is cleared only when the window opens fresh; a refresh while
                    // visible keeps its previous value.
                    this.m_beOther = false;
                    GameFunction.showMediator("SPRITE_PROMPT_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("SHOW_TITLE_TIPS"))
            {
                this.m_titleID = (int) notification.Body;
                this.m_index = INDEX_TITLE_TIPS;
                if (this.isWindowVisibled())
                {
                    this.m_view.reset();
                    this.initData();
                }
                else
                {
                    GameFunction.showMediator("SPRITE_PROMPT_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("SHOW_ITEM_PET_TIPS"))
            {
                this.m_itemPetID = (int) notification.Body;
                this.m_index = INDEX_PET_ITEM_TIPS;
                if (this.isWindowVisibled())
                {
                    this.m_view.reset();
                    this.initData();
                }
                else
                {
                    GameFunction.showMediator("SPRITE_PROMPT_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("OPEN_PET_FIRST_AWARD"))
            {
                MessageAwardDropNoti body = notification.Body as MessageAwardDropNoti;
                // Award drops whose system code is not 0xe7 are ignored and leave the window
                // unchanged.
                if (body.system != 0xe7)
                {
                    return;
                }
                this.m_petFirstAward = body;
                this.m_index = INDEX_PET_FIRST_AWARD;
                if (this.isWindowVisibled())
                {
                    this.m_view.reset();
                    this.initData();
                }
                else
                {
                    GameFunction.showMediator("SPRITE_PROMPT_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("OPEN_NEW_SYSTEM_OPEN"))
            {
                this.m_sysid = (int) notification.Body;
                this.m_index = INDEX_SYSOPEN;
                if (this.isWindowVisibled())
                {
                    this.m_view.reset();
                    this.initData();
                }
                else
                {
                    GameFunction.showMediator("SPRITE_PROMPT_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("SHOW_GET_NPET"))
            {
                // The list object is kept by reference, and doHideWindowInner removes items from
                // it, so the sender's list shrinks as pets are shown.
                this.m_getPetUIDList = notification.Body as List<KeyValueVO>;
                this.m_index = INDEX_AWARD_PET;
                if (this.isWindowVisibled())
                {
                    this.m_view.reset();
                    this.initData();
                }
                else
                {
                    GameFunction.showMediator("SPRITE_PROMPT_MEDIATOR");
                }
            }
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("SHOW_ITEM_PET_TIPS");
            listInnerNotifies.Add("SHOW_PET_TIPS");
            listInnerNotifies.Add("SHOW_GET_NPET");
            listInnerNotifies.Add("OPEN_NEW_SYSTEM_OPEN");
            listInnerNotifies.Add("OPEN_PET_FIRST_AWARD");
            listInnerNotifies.Add("SHOW_TITLE_TIPS");
        }

        protected void onBackgroundClicked(GameObject go)
        {
            // Hiding here runs the index-specific cleanup in doHideWindowInner.
            this.hideWindow(false);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_petTips.m_btnFoster))
            {
                // Foster opens the pet panel for the same UID and then closes these tips.
                this.SendNotification("OPEN_NPET", this.m_petUID);
                this.hideWindow(false);
            }
            else if (wrapper.Equals(this.m_view.m_petTips.m_btnXieXIa))
            {
                // Looks up the slot holding this pet; a slot of 0 or more sends EQUIP_PET_DO with
                // that slot and an empty param string, and a negative slot sends nothing.
                int index = AppCC.instance.myPlayerController.getRoleData().getEquipPetSlot(this.m_petUID);
                if (index >= 0)
                {
                    KeyValueVO param = new KeyValueVO(0, 0);
                    param.m_key = index;
                    param.m_param = string.Empty;
                    this.SendNotification("EQUIP_PET_DO", param);
                }
                this.hideWindow(false);
            }
            else if (wrapper.Equals(this.m_view.m_petTips.m_btnUnEquip))
            {
                // An equipped pet, with a slot of 0 or more, opens pet selection for its slot;
                // otherwise the pet is passed to NPetView.tryEquip with slot -1.
                int petSlot = AppCC.instance.myPlayerController.getRoleData().getEquipPetSlot(this.m_petUID);
                if (petSlot >= 0)
                {
                    this.SendNotification("TRY_OPEN_SELECT_PET", petSlot);
                }
                else
                {
                    NPetView.tryEquip(this.m_petUID, -1);
                }
                this.hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // When the pet tips tween finishes, the guide gets its prepared signal and the base
            // handler is skipped; every other key goes to the base class.
            if (param is string)
            {
                string tweenKey = (string) param;
                if (tweenKey.Equals("pet"))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("PET_TIPS_PROMPT_UI_PREPARED");
                    return;
                }
            }
            base.onUITweenerWrapperQueueComplete(player, param);
        }

        protected override void removeEvent()
        {
            this.m_view.m_petTips.m_btnFoster.removeListener(this);
            this.m_view.m_petTips.m_btnUnEquip.removeListener(this);
            this.m_view.m_petTips.m_btnXieXIa.removeListener(this);
        }
    }
}
