/*
 * Routes notifications from elsewhere in the game to the counting game view, matching each by
 * name. An init notification either stores the round's minimum number and asks for this window to
 * be shown, or, when the window is already visible, resets the view and relabels it from the
 * stored minimum. Preparing the window resets the view and showing it relabels the buttons, so
 * both paths draw the same state. All other notifications are dropped while the window is hidden.
 */
using System.Collections.Generic;
using CyviDor;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Drives the counting game window from notifications; the view does the drawing.
	/// </summary>
	internal class SmallGameCountBoxMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Set in doInitUIs and cleared in doDestroyWindowInner; every handler below uses it
		/// without a null check.
		/// </summary>
		private SmallGameCountBoxView m_view;
        private int m_minNum = 0;//本轮游戏最小数字
	
	// constructors
	public SmallGameCountBoxMediator():base("CAMPUS_COUNTBOX_MEDIATOR", "SmallGameCountBoxPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
        {
			
		}
	
	//--------------------------------------
	// PROTECTED METHODS
	//--------------------------------------
	
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<SmallGameCountBoxView>();
		}

        //添加消息响应
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            //初始化按钮状态
            listInnerNotifies.Add("CAMPUS_COUNTBOX_INIT_BTN");

            //更新结果
            listInnerNotifies.Add("CAMPUS_COUNTBOX_COUNT_NUM");

            //开始游戏，重置结果显示
            listInnerNotifies.Add("LOOP_START_GAME_NOTI");

            //重置选择器状态
            listInnerNotifies.Add("CAMPUS_COUNTBOX_RESET_BTN");

            //取消/恢复按钮点击事件
            listInnerNotifies.Add("CAMPUS_COUNTBOX_UPDATE_BTN_LISTENER");

            //数万，开始动画
            listInnerNotifies.Add("CAMPUS_COUNTBOX_START_ANIMATION_DO");

            //耐力不够，cancel动画
            listInnerNotifies.Add("CAMPUS_COUNTBOX_NOLIFE_NOTI");
        }

        /// <summary>
        /// Each name gets its own if rather than else-if; a hidden-window guard returns from the
        /// whole method, which is safe because a notification carries one name.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == "CAMPUS_COUNTBOX_INIT_BTN")
            {
                if (!isWindowVisibled())
                {
                    // The minimum number only comes with the first init while the window is
                    // hidden; later inits keep the old value.
                    m_minNum = (int)notification.Body;
                    GameFunction.showMediator("CAMPUS_COUNTBOX_MEDIATOR");
                }
                else
                {
                    // reset hides the number buttons and shows the card backs; updateShow then
                    // relabels them from the stored minimum.
                    m_view.reset();
                    m_view.updateShow(m_minNum);
                }
            }

            if (notification.Name == "CAMPUS_COUNTBOX_COUNT_NUM")
            {
                // The body must be a boxed int, or unboxing throws InvalidCastException.
                int _v = (int)notification.Body;
                m_view.updateResultNum(_v);
            }

            if (notification.Name == "LOOP_START_GAME_NOTI")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.resetResultNum();
            }

            if (notification.Name == "CAMPUS_COUNTBOX_RESET_BTN")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.resetAllBtn();
            }

            if (notification.Name == "CAMPUS_COUNTBOX_UPDATE_BTN_LISTENER")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The body must be a boxed bool: true turns collision off on every button, and
                // false turns it back on.
                bool _v = (bool)notification.Body;
                m_view.updateAllListener(_v);
            }

            if (notification.Name == "CAMPUS_COUNTBOX_START_ANIMATION_DO")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Sets the flip direction before playing: true flips forward and shows the
                // buttons, false flips back and hides them.
                m_view.isBgAnimationRightRotate = true;
                m_view.playBtnFanpaiAnimation();
            }

            if (notification.Name == "CAMPUS_COUNTBOX_NOLIFE_NOTI")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // False makes the flip run backward from the last card to the first, hiding the
                // buttons.
                m_view.isBgAnimationRightRotate = false;
                m_view.playBtnFanpaiAnimation();
            }
        }
		
        //初始化窗口状态
		protected override void doPrepareWindow()
		{
            m_view.reset();
		}

        //正式展现
		protected override void doShowWindowInner()
		{
            initData();
		}

        protected void initData()
        {
            // Buttons are labelled from m_minNum up, e.g. 5 gives 5 through 14.
            m_view.updateShow(m_minNum);
        }
	
		//--------------------------------------
		// PUBLIC METHODS
		//--------------------------------------
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{

		}
		
		/// <summary>
		/// Left empty like the click handler; the view reports number picks through its own toggle
		/// listener.
		/// </summary>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			
			// Dropped only after the base teardown has run.
			m_view = null;
		}
	}
}//namespace CyviDor
