/*
 * Drives the resource update panel by choosing which progress, button, label and sprite wrappers
 * are visible and by filling the award area. init and reset put the panel into a starting state;
 * they differ only in whether the update button is shown, and both reset every head hook. setAward
 * checks whether the player holds a configured item and shows either that item's drop contents in
 * the head hooks or an accept prompt. onDispose releases every child wrapper.
 */
using System.Collections.Generic;

using UnityEngine;





namespace CyviDor
{
    using com.bridano.v2.item;

    public class ResourceUpdateView : UIWrapper
    {

        /// <summary>
        /// Each public wrapper below is released through UIWrapperHelper and set to null in
        /// onDispose, so none of them may be used after the panel is disposed.
        /// </summary>
        public UILabelWrapper m_labelTitle = null;

        public UIProgressBarWrapper progressBar = null;
        public UILabelWrapper updateLabel = null;
        public UIImageButtonWrapper pauseButton = null;
        public UIImageButtonWrapper resumeButton = null;
        public UIButtonWrapper retryButton = null;
        public UIImageButtonWrapper closeButton = null;
        public UISpriteWrapper loadingSpt = null;
        public UISpriteWrapper zipSpt = null;
        public UIWrapper m_awardContain = null;
        public List<ButtonHookWrapper> m_HeadList = null;
        public UIHookWrapper talkNpcHookSp;
        public UILabelWrapper m_acceptLabel = null;
        public UIImageButtonWrapper m_btnUpdate = null;
        public TweenRotation m_rotateTweenBG = null;
        public TweenRotation m_rotateTweenBig = null;
        public TweenRotation m_rotateTweenSmalll = null;

        public UIEffectHookWrapper m_updateEffect = null;
        /// <summary>
        /// Runs base disposal first, then passes each child to UIWrapperHelper with destroy
        /// forwarded unchanged and clears the field; m_HeadList is handed over as a whole list.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_labelTitle, false, destroy);
            m_labelTitle = null;

            UIWrapperHelper.instance.dispose(progressBar, false, destroy);
            progressBar = null;

            UIWrapperHelper.instance.dispose(updateLabel, false, destroy);
            updateLabel = null;


            UIWrapperHelper.instance.dispose(pauseButton, false, destroy);
            pauseButton = null;

            UIWrapperHelper.instance.dispose(resumeButton, false, destroy);
            resumeButton = null;

            UIWrapperHelper.instance.dispose(retryButton, false, destroy);
            retryButton = null;

            UIWrapperHelper.instance.dispose(closeButton, false, destroy);
            closeButton = null;

            UIWrapperHelper.instance.dispose(loadingSpt, false, destroy);
            loadingSpt = null;

            UIWrapperHelper.instance.dispose(zipSpt, false, destroy);
            zipSpt = null;

            UIWrapperHelper.instance.dispose(m_btnUpdate, false, destroy);
            m_btnUpdate = null;

            UIWrapperHelper.instance.dispose(m_acceptLabel, false, destroy);
            m_acceptLabel = null;

            UIWrapperHelper.instance.dispose(talkNpcHookSp, false, destroy);
            talkNpcHookSp = null;

            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy);
            m_HeadList = null;

            UIWrapperHelper.instance.dispose(m_awardContain, false, destroy);
            m_awardContain = null;

            UIWrapperHelper.instance.dispose(m_rotateTweenBG, false, destroy);
            m_rotateTweenBG = null;

            UIWrapperHelper.instance.dispose(m_rotateTweenBig, false, destroy);
            m_rotateTweenBig = null;

            UIWrapperHelper.instance.dispose(m_rotateTweenSmalll, false, destroy);
            m_rotateTweenSmalll = null;


            UIWrapperHelper.instance.dispose(m_updateEffect, false, destroy);
            m_updateEffect = null;
        }

        /// <summary>
        /// Starting state: the update button is shown, every other control, the effect and the
        /// award area are hidden, and the progress bar stays visible but emptied.
        /// </summary>
        public void init()
        {
            progressBar.show();

            progressBar.clearValue();
            updateLabel.hide();

            zipSpt.hide();
            retryButton.hide();
            resumeButton.hide();
            closeButton.hide();
            pauseButton.hide();
            loadingSpt.hide();

            m_btnUpdate.show();

            m_updateEffect.hide();

            m_awardContain.hide();
            m_acceptLabel.hide();
            m_labelTitle.hide();

            // Resetting the head hooks clears icons left by an earlier setAward, because setAward
            // only overwrites the slots it has drops for.
            foreach (ButtonHookWrapper item in m_HeadList)
            {
                item.reset();
            }
        }

        /// <summary>
        /// Same as init except that the update button is hidden too, so only the emptied progress
        /// bar stays visible.
        /// </summary>
        public void reset()
        {
            progressBar.show();

            progressBar.clearValue();
            updateLabel.hide();

            zipSpt.hide();

            pauseButton.hide();
            closeButton.hide();
            retryButton.hide();
            resumeButton.hide();

            loadingSpt.hide();

            m_btnUpdate.hide();

            m_awardContain.hide();
            m_acceptLabel.hide();
            m_labelTitle.hide();
            foreach (ButtonHookWrapper item in m_HeadList)
            {
                item.reset();
            }
            m_updateEffect.hide();
        }

        /// <summary>
        /// Only shows the update effect; none of the rotation tweens is started here.
        /// </summary>
        public void startRotate()
        {
            m_updateEffect.show();
        }

        /// <summary>
        /// The NPC hook is shown first, so it stays visible when a lookup below fails and the
        /// method returns early, leaving the title, accept label and award area as they were.
        /// </summary>
        public void setAward()
        {
            string _npcUrl = ResourcePath.getUINpcTalkPath("1");
            talkNpcHookSp.setHookData(_npcUrl, "1", 1);
            talkNpcHookSp.show();

            ConstConfigData _cData = ConfigDataManagerCenter.getConstConfig(85);
            if (_cData == null)
            {
                return;
            }

            int _itemId = _cData.getFirstIntValue();
            ItemConfigData _itemConfig = ConfigDataManagerCenter.getItemConfig(_itemId);
            if (_itemConfig == null)
            {
                return;
            }
            // Looks the item up in the pack type named by its own config; a count above zero takes
            // the award branch.
            List<ClientItem> _itemList = AppCC.instance.itemController.getItemListBy((kPackageType)_itemConfig.getPackType(), _itemId);
            if (_itemList.Count > 0)
            {
                //已领取显示  领取奖励+拥有所有物品图标
                m_labelTitle.show();

                m_acceptLabel.hide();
                m_awardContain.show();

                // Assumes the item's function value list is not empty; its first entry is the drop
                // id whose entries become the icons.
                int _dropId = _itemConfig.getFunValueList()[0];
                List<KeyValueVO> _dropList = ConsumeUtility.getDropList(_dropId, -1, -1);
                int _index = 0;
                // With five drops and four hooks, the first four drops are hooked and the loop
                // stops at index 4; with two drops, hooks 2 and 3 keep the state that init or
                // reset left.
                foreach (KeyValueVO vo in _dropList)
                {
                    if (_index >= m_HeadList.Count)
                    {
                        break;
                    }
                    ButtonHookWrapper _hook = m_HeadList[_index];
                    UIUtility.hookLazyObject(vo.m_key, vo.m_value, _hook, false);
                    _index += 1;
                }
            }
            else
            {
                //没有领取显示  点击接受获得奖励，随机获得
                m_labelTitle.hide();

                m_acceptLabel.show();
                m_awardContain.hide();
            }

        }
    }
}
