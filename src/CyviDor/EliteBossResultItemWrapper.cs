/*
 * Fills one elite boss result row with the boss sprite, copy name, title and award slots.
 * setDetails first resets every award button. It then loads the boss atlas through the copy and
 * load controllers and hooks the reward pairs into the award buttons in order. onDispose releases
 * the child wrappers and nulls them, so the award list is unusable after dispose. The button
 * listener callbacks do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.bridano.v2.character;

namespace CyviDor
{
    public class EliteBossResultItemWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public UILabelWrapper m_title;
        public UILabelWrapper m_nameTxt;
        public UISpriteWrapper m_killSP;
        public UISpriteWrapper m_bossSP;
        public List<ButtonHookWrapper> m_itemAwardList;

        /// <summary>
        /// Hidden from the inspector and not read or written by this class's shown code.
        /// </summary>
        [HideInInspector]
        public int m_copyid = 0;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Each disposed wrapper reference is nulled, so any later reset or setDetails call
            // would meet null fields.
            UIWrapperHelper.instance.dispose(m_itemAwardList, false, destroy);
            m_itemAwardList = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_bossSP, false, destroy);
            m_bossSP = null;
            UIWrapperHelper.instance.dispose(m_killSP, false, destroy);
            m_killSP = null;
        }

        protected override void onInitWrapper()
        {
        }
		
		 /// <summary>
		 /// Returns every award button to its reset state, so slots that setDetails leaves unfilled
		 /// show nothing from an earlier call.
		 /// </summary>
		 public void reset()
        {
            foreach (ButtonHookWrapper btn in m_itemAwardList)
            {
                btn.reset();
            }
        }

        public void setDetails(CopyConfigData config, List<AttrKeyValue> kvList)
        {
            reset();
            string fileName = string.Empty;
            // The call returns an atlas id and writes the sprite name into fileName through ref. A
            // negative id means no boss image, and then the sprite is cleared.
            int atlasID = ApplicationControllerCenter.getInstance().copyApplicationController().getWantedBossAtlasID(config.getBossID(), ref fileName);
            if (atlasID >= 0)
            {
                string bossAtlasPath = ResourcePath.getWantedBossAtlasPath(atlasID);
                UIAtlas topAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, bossAtlasPath, bossAtlasPath, false, false, false);
                m_bossSP.atlas = topAtlas;
                m_bossSP.spriteName = fileName;
            }
            else
            {
                m_bossSP.atlas = null;
                m_bossSP.spriteName = string.Empty;
            }

            m_nameTxt.text = config.getCopyName();
            m_title.text = config.getTitle();
            int idx = 0;

            // Pairs fill the slots in list order, and any extra pairs are dropped. For example, 5
            // pairs with 4 slots show only the first 4.
            foreach (AttrKeyValue value in kvList)
            {
                if (idx >= m_itemAwardList.Count)
                {
                    break;
                }
                ButtonHookWrapper temp2 = m_itemAwardList[idx];
                UIUtility.hookLazyObject(value.key, value.value, temp2);
                // The label shows only the pair's value, turned into text.
                temp2.m_labelTxt.text = StringUtils.combine(string.Empty, value.value.ToString());
                temp2.show();

                ++idx;
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}
