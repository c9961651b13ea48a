/*
 * Shows the grade-up popup when a level-up notification arrives carrying the new grade as an int.
 * The grade is stored first. A hidden window is then shown and picks the grade up in
 * doShowWindowInner, while a window that is already visible is updated at once. The OK button
 * listener is added and removed along with the window's events. Pressing OK makes the player's
 * maximum grade the current one, asks the server to enter that grade's scene, and only then hides
 * the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace CyviDor
{
    class SmallGameGradeUpMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private SmallGameGradeUpView m_view;
        /// <summary>
        /// Last grade from the notification; the view reads it when the window is shown.
        /// </summary>
        private int m_grade;

        public SmallGameGradeUpMediator():
            base(WindowMediatorNameDefine.CAMPUS_GRADEUP_MEDIATOR, "SmallGameGradeUpPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<SmallGameGradeUpView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == ApplicationNotificationCenter.CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI)
            {
                // The body must be a boxed int, or the cast throws.
                m_grade = (int)notification.Body;
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator(WindowMediatorNameDefine.CAMPUS_GRADEUP_MEDIATOR);
                }
                else
                {
                    m_view.updateGrade(m_grade);
                }
            }
        }

        protected override void doPrepareWindow()
        {
            m_view.reset();
        }

        protected override void addEvent()
        {
            base.addEvent();
            // Paired with the removal in removeEvent, so the button keeps no listener after the
            // window's events are torn down.
            m_view.m_btnOk.addListener(this);

        }

        protected override void removeEvent()
        {
            base.removeEvent();
            m_view.m_btnOk.removeListener(this);
        }

        protected override void doShowWindowInner()
        {
            initData();
        }


        protected void initData()
        {
            m_view.updateGrade(m_grade);
        }


        protected override void doHideWindowInner()
        {
            
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnOk))
            {
                //升级后 设置当前游戏等级为用户最大等级
                int maxPlayerGrade = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getMaxPlayerGradeId();
                ApplicationControllerCenter.getInstance().campusApplicationcontroller().setCurGradeId(maxPlayerGrade);

                //服务器预记录升级事件,一定要在关闭窗口之前因为 窗口关闭再发升级请求 则会回调到其他导致 预请求失败
                int levelupSceneId = GameCommonInfo.CAMPUS_SCENE_BASE + ApplicationControllerCenter.getInstance().campusApplicationcontroller().getCurGradeId();
                ApplicationFacade.instance.SendNotification("REQ_SERVER_ENTER_SCENE_DO", levelupSceneId);

                this.hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
        }

    }
}
