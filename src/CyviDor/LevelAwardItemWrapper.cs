/*
 * One reward row, shared by LevelAwardWrapper, GrowFundWrapper and KaiFuWrapper. A panel stores a
 * config as the row's param, then calls the matching fill method: setAward, setGrowAward or
 * setKaiFu. The fill method writes the level number and hooks the drop icons. setState then shows
 * the row as locked, claimable or claimed. All three fill methods reset the icon slots and fetch
 * the drop list for the config's drop id. They then hook items into the slots in order until
 * either the drops or the slots run out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyviDor
{
    public class LevelAwardItemWrapper : UIParamWrapper
    {
        public UISpriteWrapper m_bgSP;
        public UISpriteWrapper m_jsdjdSP;
        public UISpriteWrapper m_jiSP;
        public UISpriteWrapper m_diSP;
        public UISpriteLabelWrapper m_lvSp;
        /// <summary>
        /// Icon slots; drops beyond this count are not shown.
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList;
        public UILabelWrapper m_accepTxt;
        public UIImageButtonWrapper m_btnFun;
        /// <summary>
        /// Runs only in the claimable state; every setState call first rewinds and stops it.
        /// </summary>
        public TweenRotation m_rotateTween;
        public UISpriteWrapper m_bgSP2;
        public UILabelWrapper m_titleTxt;
        public LevelAwardItemWrapper()
            : base()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_lvSp, false, destroy, true);
            m_lvSp = null;
            UIWrapperHelper.instance.dispose(m_jsdjdSP, false, destroy, true);
            m_jsdjdSP = null;
            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy, true);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose(m_jiSP, false, destroy, true);
            m_jiSP = null;
            UIWrapperHelper.instance.dispose(m_accepTxt, false, destroy, true);
            m_accepTxt = null;
            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_btnFun, false, destroy, true);
            m_btnFun = null;
            UIWrapperHelper.instance.dispose(m_bgSP2, false, destroy, true);
            m_bgSP2 = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Starting look applied by panels right after creating a row: empty slots, hidden accepted
        /// text and button, and a stopped tween.
        /// </summary>
        public void resest()
        {
            foreach (ButtonHookWrapper btn in m_HeadList)
            {
                btn.reset();
            }
            m_accepTxt.hide();
            m_btnFun.hide();
            m_rotateTween.ResetToBeginning();
            m_rotateTween.enabled = false;
        }

        public void resetList()
        {
            foreach (ButtonHookWrapper btn in m_HeadList)
            {
                btn.reset();
            }
        }

        /// <summary>
        /// Each call first restores normal colors, disables the button and stops the tween, so the
        /// result depends only on the state passed in. State 0 shows a disabled button, and state 1
        /// enables it and plays the tween. Any other value grays the sprites, hides the button and
        /// shows the accepted text and m_bgSP2.
        /// </summary>
        public void setState(int state)
        {
            UIUtility.recoverColorUISprite(m_bgSP);
            // m_jsdjdSP may be null, so it is checked; the other sprites are used without a check.
            if (m_jsdjdSP != null)
            {
                UIUtility.recoverColorUISprite(m_jsdjdSP);
            }
            UIUtility.recoverColorUISprite(m_jiSP);
            UIUtility.recoverColorUISprite(m_lvSp);
            UIUtility.recoverColorUISprite(m_diSP);
            UIUtility.recoverColorUISprite(m_bgSP2);
            m_btnFun.isEnabled = false;
          m_rotateTween.ResetToBeginning();
          m_rotateTween.enabled = false;
            if (state == 0)
            {
                m_btnFun.show();
                m_btnFun.isEnabled = false;
                m_accepTxt.hide();
                m_bgSP2.hide();
            }
            else if (state == 1)
            {
                m_btnFun.show();
                m_btnFun.isEnabled = true;
                m_accepTxt.hide();

                m_btnFun.isEnabled = true;
                m_rotateTween.PlayForward();
                m_bgSP2.hide();
            }
            else
            {
                UIUtility.grayColorUISprite(m_bgSP);
                if (m_jsdjdSP != null)
                {
                    UIUtility.grayColorUISprite(m_jsdjdSP);
                }
                UIUtility.grayColorUISprite(m_jiSP);
                UIUtility.grayColorUISprite(m_lvSp);
                UIUtility.grayColorUISprite(m_diSP);
                UIUtility.grayColorUISprite(m_bgSP2);
                m_btnFun.hide();
                m_btnFun.isEnabled = false;
                m_accepTxt.show();
                m_bgSP2.show();
            }
        }

        public void setKaiFu(KaiFuConfigData config)
        {
            // The level text comes from the entry's fun value and the icons from its first drop.
            int lv = config.getFunValue();
            m_lvSp.text = lv.ToString();
            int dropID = config.getFirstDrop();
            resetList();
            List<KeyValueVO> list = ConsumeUtility.getDropList(dropID);
            int count = 0;
            // Slots fill in drop-list order; for example, 5 drops and 4 slots show the first 4,
            // and slots past the drop count stay reset.
            foreach (KeyValueVO vo in list)
            {
                if (count >= m_HeadList.Count)
                {
                    break;
                }
                ButtonHookWrapper btn = m_HeadList[count];
                UIUtility.hookLazyObject(vo.m_key, vo.m_value, btn);
                count++;
            }
        }
        public void setGrowAward(GrowFundConfigData config)
        {
            // The fund id is shown as the level number, the same value that GrowFundWrapper
            // compares with the role level.
            m_lvSp.text = config.getId().ToString();
            int dropID = config.getDropID();
            resetList();
            List<KeyValueVO> list = ConsumeUtility.getDropList(dropID);
            int count = 0;
            foreach (KeyValueVO vo in list)
            {
                if (count >= m_HeadList.Count)
                {
                    break;
                }
                ButtonHookWrapper btn = m_HeadList[count];
                UIUtility.hookLazyObject(vo.m_key, vo.m_value, btn);
                count++;
            }
        }
        public void setAward(TaskConfigData config)
        {
            // The level comes from param1 of the task's first target. An empty target list throws
            // on index 0, and a missing target config turns the as-cast into null before getParam1
            // is called.
            TaskTargetConfigData tConfig = CDMC.instance.getData(54, config.getTargetList()[0]) as TaskTargetConfigData;
            int lv = tConfig.getParam1();
            m_lvSp.text = lv.ToString();
            int dropID = config.getDropID();
            resetList();
            List<KeyValueVO> list = ConsumeUtility.getDropList(dropID);
            int count = 0;
            foreach( KeyValueVO vo in list)
            {
                if (count >= m_HeadList.Count)
                {
                    break;
                }
                ButtonHookWrapper btn = m_HeadList[count];
                UIUtility.hookLazyObject(vo.m_key, vo.m_value, btn);
                count ++;
            }
        }
    }
}
