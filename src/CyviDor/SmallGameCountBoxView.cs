/*
 * Builds and drives a panel of ten numbered toggle buttons for a counting game.
 * onInitWrapperCreate clones ten background sprites and ten buttons from templates into two
 * columns, and onInitWrapper registers the view as each button's listener. updateShow labels the
 * buttons with ten consecutive numbers, and the flip animation swaps backgrounds for buttons one
 * at a time. Selecting a button disables all of them and passes its value to
 * CountBoxMediator.checkAnswer. updateResultNum shows a two-digit result, reset returns everything
 * to the covered, hidden state, and onDispose releases the wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor;
using UnityEngine;

namespace CyviDor
{
    internal class SmallGameCountBoxView : UIWindowWrapper, IUIToggleButtonWrapperEventListener
    {
        /// <summary>
        /// Sound played at each step of the flip animation.
        /// </summary>
        public string audioId_btn = string.Empty;
        public UISpriteWrapper m_resultShi;
        public UISpriteWrapper m_resultGe;
        public UISpriteWrapper m_btnBG;
        public SmallGameCountBoxBtn m_countNumBtn;

        private List<SmallGameCountBoxBtn> m_btnList;//10个按钮
        /// <summary>
        /// The background at index i sits behind button i, and the flip animation hides or shows
        /// the two by the same index.
        /// </summary>
        private List<UISpriteWrapper> m_btnBGList;//10个按钮

        public UIEffectHookWrapper m_fanpaiAnimation;
        public GameObject m_fanpaiAnimationGO;
        /// <summary>
        /// Chooses the forward flip sequence (index 0 up to 9) or the reverse one (9 down to 0).
        /// </summary>
        public bool isBgAnimationRightRotate;//从左往右翻转

        public UIWrapper m_container;

        protected override void onInitWrapperCreate()
        {
            base.onInitWrapperCreate();
            m_btnList = new List<SmallGameCountBoxBtn>();
            m_btnBGList = new List<UISpriteWrapper>();
            GameObject _temp_btn = null;
            for (int i = 0; i < 10; i++)
            {
                GameObject _temp_bg = UIWrapperHelper.instance.clone(m_btnBG.gameObject, m_container.gameObject);
                m_container.addChild(_temp_bg, true);
                UISpriteWrapper _wrapper = _temp_bg.GetComponent<UISpriteWrapper>();

                _temp_btn = UIWrapperHelper.instance.clone(m_countNumBtn.gameObject, m_container.gameObject);
                m_container.addChild(_temp_btn, true);
                SmallGameCountBoxBtn _widget = _temp_btn.GetComponent<SmallGameCountBoxBtn>();
                // Indices 0 to 4 form the left column at x 34 and 5 to 9 the right column at x
                // 109. Rows step 90 down from -120, so index 7 lands at (109, -300).
                if (i < 5)
                {
                    _widget.x = 34;
                    _wrapper.x = 34;
                }
                else
                {
                    _widget.x = 109;
                    _wrapper.x = 109;
                }
                _widget.y = -120 - (i % 5) * 90;
                _wrapper.y = -120 - (i % 5) * 90;
                m_btnList.Add(_widget);
                m_btnBGList.Add(_wrapper);
                // Buttons stay hidden until the flip animation reveals them.
                _widget.hide();
            }
            // The template is hidden so that only the clones appear.
            m_countNumBtn.hide();
        }

        protected override void onInitWrapper()
        {
            // Listeners are registered only after onInitWrapperCreate has filled m_btnList.
            for (int i = 0; i < m_btnList.Count; i++)
            {
                m_btnList[i].addListener(this);
            }
            base.onInitWrapper();
        }

        public void reset()
        {
            for (int i = 0; i < m_btnList.Count; i++)
            {
                m_btnList[i].imgShi.show();
                // Restores the two-digit layout, which updateBtnImage changes for single digits by
                // hiding imgShi and centring imgGe.
                m_btnList[i].imgShi.x = -13;
                m_btnList[i].imgShi.y = 0;

                m_btnList[i].imgGe.show();
                m_btnList[i].imgGe.x = 11;
                m_btnList[i].imgGe.y = 0;

                // Buttons do not respond to touch until updateAllListener(false) re-enables them.
                m_btnList[i].isCollideEnabled = false;

                m_btnList[i].hide();
                
                m_btnBGList[i].show();
            }

            m_resultGe.hide();
            m_resultShi.hide();
        }

        /// <summary>
        /// 重置结果显示
        /// </summary> 
        public void resetResultNum()
        {
            m_resultGe.hide();
            m_resultShi.hide();
        }

        public void updateShow(int min)
        {
            // Aligns the container's world x with the mediator's rightPart, then shifts it 20
            // units right in local space.
            if (CountBoxMediator.instance != null)
            {
                Vector3 _temp = CountBoxMediator.instance.rightPart.transform.position;
                Vector3 _temp1 = m_container.transform.position;
                _temp1.x = _temp.x;

                m_container.transform.position = _temp1;
                m_container.transform.localPosition += new Vector3(20f,0f,0f);
            }
            // Buttons get consecutive values; e.g. min 37 labels them 37 through 46.
            for (int i = 0; i < m_btnList.Count; i++)
            {
                updateBtnImage(m_btnList[i], min + i);
            }
        }

        public void onUIToggleButtonWrapperSelect(UIToggleImageButtonWrapper wrapper, bool selected)
        {
            // Selections are ignored when getLifeCount() returns zero or less.
            int _myFinalKili = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getLifeCount();
            if (_myFinalKili <= 0)
            {
                return;
            }
            for (int i = 0; i < m_btnList.Count; i++)
            {
                if (wrapper.Equals(m_btnList[i]))
                {
                    int _value = m_btnList[i].btnValue;
                    // All buttons are disabled before the answer is checked, so further taps are
                    // ignored until updateAllListener(false) re-enables them.
                    updateAllListener(true);
                    // Casts the shared BaseGameMediator.instance to CountBoxMediator to reach
                    // checkAnswer.
                    CountBoxMediator _class = BaseGameMediator.instance as CountBoxMediator;
                    _class.checkAnswer(_value);
                }
            }
        }

        private void updateBtnImage(SmallGameCountBoxBtn btn,int num)
        {
            btn.btnValue = num;
            // Single digits hide the tens sprite and centre the ones sprite at x 0. Otherwise,
            // e.g. 47 splits into tens 4 and ones 7, giving countbox_4 and countbox_7.
            if (num < 10)
            {
                btn.imgShi.hide();
                btn.imgGe.x = 0;
                btn.imgGe.spriteName = string.Format("countbox_{0}", num);
                btn.imgGe.snap();
            }
            else
            {
                int ones = num % 10;
                int tens = num / 10;
                btn.imgShi.spriteName = string.Format("countbox_{0}", tens);
                btn.imgGe.spriteName = string.Format("countbox_{0}", ones);
                btn.imgShi.snap();
                btn.imgGe.snap();
            }
        }

        public void updateResultNum(int num)
        {
            m_resultGe.show();
            m_resultShi.show();

            // Values below 10 show a zero in the tens slot; e.g. 7 sets Combo37 for the ones and
            // Combo30 for the tens.
            if (num < 10)
            {
                m_resultGe.spriteName = string.Format("Combo3{0}", num);
                m_resultShi.spriteName = string.Format("Combo3{0}",0);
            }
            else
            {
                int ones = num%10;
                int tens = num / 10;
                m_resultGe.spriteName = string.Format("Combo3{0}", ones);
                m_resultShi.spriteName = string.Format("Combo3{0}", tens);
            }
        }
        /// <summary>
        /// 设置所有按钮state
        /// </summary> 
        public void resetAllBtn()
        {
            for (int i = 0; i < m_btnList.Count; i++)
            {
                m_btnList[i].isSelected = false;
            }
        }

        /// <summary>
        /// 取消/恢复事件监听
        /// </summary> 
        public void updateAllListener(bool isClear)
        {
            // true disables touch on every button and false re-enables it.
            for (int i = 0; i < m_btnList.Count; i++)
            {
                if (isClear)
                {
                    m_btnList[i].isCollideEnabled = false;
                }
                else
                {
                    m_btnList[i].isCollideEnabled = true;
                }
            }
        }

        /// <summary>
        /// 开始游戏时，翻牌特效
        /// </summary> 
        private int animationPlayIndex = 0;
        /// <summary>
        /// Starts a chain that bgAnimationPlayComplete continues. Each step plays the flip effect
        /// over one background and advances animationPlayIndex. Going forward, background 0 is
        /// hidden now. Going in reverse, the effect plays backwards and button 9 is hidden now.
        /// </summary>
        public void playBtnFanpaiAnimation()
        {
            if (isBgAnimationRightRotate)
            {
                animationPlayIndex = 0;
                Vector3 _temp_GO = m_fanpaiAnimationGO.transform.position;
                m_fanpaiAnimationGO.transform.localPosition = new Vector3(m_btnBGList[0].x, m_btnBGList[0].y, _temp_GO.z);

                AppCC.instance.audioApplicationController().playUISound(audioId_btn);
                m_fanpaiAnimation.play("01", bgAnimationPlayComplete);
                m_btnBGList[animationPlayIndex].hide();
                animationPlayIndex++;
            }
            else
            {
                animationPlayIndex = m_btnList.Count - 1;
                Vector3 _temp_GO = m_fanpaiAnimationGO.transform.position;
                m_fanpaiAnimationGO.transform.localPosition = new Vector3(m_btnBGList[animationPlayIndex].x, m_btnBGList[animationPlayIndex].y, _temp_GO.z);

                AppCC.instance.audioApplicationController().playUISound(audioId_btn);
                m_fanpaiAnimation.playBack("01", bgAnimationPlayComplete);
                m_btnList[animationPlayIndex].hide();
                animationPlayIndex--;
            }
        }

        /// <summary>
        /// Forward trace: the index is 1 after the start. Callbacks at 1 through 9 hide background
        /// i and show button i-1, and the one at 10 steps back to 9 and shows button 9, so every
        /// button ends up shown. Reverse trace: the index starts at 8, and each callback shows
        /// background i+1 and hides button i down to 0. The call at -1 then shows background 0 and
        /// stops.
        /// </summary>
        private void bgAnimationPlayComplete(UIAbstractEffectHookWrapper wrapper)
        {
            if (isBgAnimationRightRotate)
            {
                if (animationPlayIndex >= m_btnList.Count)
                {
                    animationPlayIndex -= 1;
                    m_btnList[animationPlayIndex].show();
                    return;
                }
                m_btnBGList[animationPlayIndex].hide();
                m_btnList[animationPlayIndex - 1].show();
                m_btnList[animationPlayIndex - 1].isSelected = false;
                Vector3 _temp_GO = m_fanpaiAnimationGO.transform.position;
                m_fanpaiAnimationGO.transform.localPosition = new Vector3(m_btnBGList[animationPlayIndex].x, m_btnBGList[animationPlayIndex].y, _temp_GO.z);

                AppCC.instance.audioApplicationController().playUISound(audioId_btn);
                m_fanpaiAnimation.play("01", bgAnimationPlayComplete);
                animationPlayIndex++;
            }
            else
            {
                if (animationPlayIndex < 0)
                {
                    animationPlayIndex = 0;
                    m_btnBGList[animationPlayIndex].show();
                    return;
                }
                m_btnBGList[animationPlayIndex + 1].show();
                m_btnList[animationPlayIndex].hide();
                m_btnList[animationPlayIndex].isSelected = false;
                Vector3 _temp_GO = m_fanpaiAnimationGO.transform.position;
                m_fanpaiAnimationGO.transform.localPosition = new Vector3(m_btnBGList[animationPlayIndex].x, m_btnBGList[animationPlayIndex].y, _temp_GO.z);

                AppCC.instance.audioApplicationController().playUISound(audioId_btn);
                m_fanpaiAnimation.playBack("01", bgAnimationPlayComplete);
                animationPlayIndex--;
            }
        }

        //--------------------------------------
        // DISPOSE METHODS
        //--------------------------------------

        protected override void onDispose(bool destroy)
        {
            // The base dispose runs first. Each wrapper is then released through UIWrapperHelper
            // and its reference set to null, while the animation GameObject is only dropped, not
            // disposed.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_resultShi, false, destroy, true);
            m_resultShi = null;

            UIWrapperHelper.instance.dispose(m_resultGe, false, destroy, true);
            m_resultGe = null;

            UIWrapperHelper.instance.dispose(m_btnBG, false, destroy, true);
            m_btnBG = null;

            UIWrapperHelper.instance.dispose(m_countNumBtn, false, destroy, true);
            m_countNumBtn = null;

            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_btnBGList, false, destroy, true);
            m_btnBGList = null;

            UIWrapperHelper.instance.dispose<SmallGameCountBoxBtn>(m_btnList, false, destroy, true);
            m_btnList = null;

            UIWrapperHelper.instance.dispose(m_fanpaiAnimation, false, destroy, true);
            m_fanpaiAnimation = null;
            m_fanpaiAnimationGO = null;
        }
    }
}//namespace CyviDor
