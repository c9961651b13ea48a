/*
 * Fills the wanted-copy window for one copy ID the server sent. setDetails clears the view and
 * records that ID with the task controller. It then looks up the wanted task and the copy actually
 * entered. From those it loads the boss art and name, fills the award slots from the task's drops,
 * and shows either the fight button or the kill mark according to the task status. The fight
 * button's param carries the entered copy ID, which the click handler sends as
 * ENTER_SINGLE_COPY_DO.
 */
namespace CyviDor
{
    using com.bridano.v2.quest;
    using System;
    using System.Collections.Generic;

    internal class WantedFightView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public UILabelWrapper m_nameTxt;
        public UISpriteWrapper m_bossSP;
        public UISpriteWrapper m_killSP;
        public List<ButtonHookWrapper> m_itemAwardList;
        public UIImageButtonWrapper m_btnFight;
        private int m_serverToldCopy;

        /// <summary>
        /// Each wrapper is released and its field nulled, so the view must not be used after
        /// disposal.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
            this.m_nameTxt = null;
            UIWrapperHelper.instance.dispose(this.m_bossSP, false, destroy, true);
            this.m_bossSP = null;
            UIWrapperHelper.instance.dispose(this.m_btnFight, false, destroy, true);
            this.m_btnFight = null;
            UIWrapperHelper.instance.dispose(this.m_killSP, false, destroy, true);
            this.m_killSP = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_itemAwardList, false, destroy, true);
            this.m_itemAwardList = null;
        }

        protected override void onInitWrapper()
        {
            // The view listens only to the fight button; the close button is wired by the
            // mediator.
            this.m_btnFight.addListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnFight))
            {
                // The fight button's param holds the real copy ID to enter, set at the end of
                // setDetails.
                int param = (int) ((IUIParamWrapper) wrapper).getParam();
                ApplicationFacade.getInstance().SendNotification("ENTER_SINGLE_COPY_DO", param);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Both the fight button and the kill mark are hidden here, so after setDetails at most one
        /// of them is visible.
        /// </summary>
        public void reset()
        {
            this.m_bossSP.spriteName = string.Empty;
            foreach (ButtonHookWrapper wrapper in this.m_itemAwardList)
            {
                wrapper.reset();
            }
            this.m_killSP.hide();
            this.m_nameTxt.text = string.Empty;
            this.m_btnFight.hide();
        }

        public bool setDetails(int serverToldCopyID)
        {
            // Resetting first means that a failed lookup leaves nothing from the previous copy on
            // screen.
            this.reset();
            this.m_serverToldCopy = serverToldCopyID;
            // The server copy ID is saved before the task lookup, so it is stored even when no
            // task matches.
            AppCC.instance.taskController.saveEnterServerCopy(this.m_serverToldCopy);
            WantedTaskTarget task = AppCC.instance.taskController.getWantedTaskBy(serverToldCopyID);
            if (task == null)
            {
                return false;
            }
            int taskid = task.taskid;
            // The copy that is entered may differ from the server-told ID; the name, boss and
            // fight param all come from the real copy.
            int copyID = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(serverToldCopyID);
            CopyConfigData data = ConfigDataManagerCenter.getInstance().getData(9, copyID) as CopyConfigData;
            string spriteNameOut = string.Empty;
            // The sprite name comes back through the ref argument together with the atlas ID.
            int atlasId = ApplicationControllerCenter.getInstance().copyApplicationController().getWantedBossAtlasID(data.getBossID(), ref spriteNameOut);
            // A negative atlas ID means no boss art, so the sprite is cleared.
            if (atlasId >= 0)
            {
                string path = ResourcePath.getWantedBossAtlasPath(atlasId);
                UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
                this.m_bossSP.atlas = atlas;
                this.m_bossSP.spriteName = spriteNameOut;
            }
            else
            {
                this.m_bossSP.atlas = null;
                this.m_bossSP.spriteName = string.Empty;
            }
            this.m_nameTxt.text = data.getCopyName();
            List<KeyValueVO> dropList = ConsumeUtility.getDropList(task.dropid, -1, -1);
            int awardIndex = 0;
            // Drops beyond the number of award slots are left out.
            foreach (KeyValueVO lightvo in dropList)
            {
                // Example: with 5 drops and 3 slots, slots 0 to 2 are filled and the loop stops.
                // With 2 drops, the third slot keeps its reset state.
                if (awardIndex >= this.m_itemAwardList.Count)
                {
                    break;
                }
                ButtonHookWrapper wrapper = this.m_itemAwardList[awardIndex];
                UIUtility.hookLazyObject(lightvo.m_key, lightvo.m_value, wrapper, false);
                awardIndex++;
            }
            QuestInfoBase taskInfo = AppCC.instance.taskController.getTask(taskid);
            // Status 2 shows the fight button; any other status shows the kill mark instead.
            if (taskInfo.status == 2)
            {
                this.m_btnFight.show();
            }
            else
            {
                this.m_killSP.show();
            }
            // The param is set even when the button stays hidden; it can only be clicked after
            // show.
            this.m_btnFight.setParam(copyID);
            return true;
        }
    }
}
