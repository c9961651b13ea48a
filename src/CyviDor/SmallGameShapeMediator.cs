/*
 * Runs the shape-quiz popup. A title notification stores the title and opens the window if it is
 * hidden; once shown, initData writes the title. A question notification is handled only while the
 * window is visible. It looks up GameShapeConfigData by the level in the message and scrolls the
 * question text over that round's seconds. An answer is always stored but reaches the view only
 * while the window is visible. The button listener methods do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace CyviDor
{
    class SmallGameShapeMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private SmallGameShapeView m_view;
        private string m_question = string.Empty;
        private string m_tilte = string.Empty;
        private string m_answer = string.Empty;

        public SmallGameShapeMediator()
            : base(WindowMediatorNameDefine.CAMPUS_SHAPE_MEDIATOR,
                    "SmallGameShapePF",
                    UIWidget.Pivot.Center,
                    CommonEnumDefine.WindowLayerIndex.Popup)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<SmallGameShapeView>();
        }

        //所有关心的消息
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_SHAPE_TITLE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_SHAPE_QUESTION_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_SHAPE_ANSWER_NOTI);
        }

        //消息处理
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == ApplicationNotificationCenter.CAMPUS_SHAPE_TITLE_NOTI)
            {
                // A direct cast, so the body must be a string.
                m_tilte = (string)notification.Body;
                if (isWindowVisibled() == false)
                {
                    // Returns after opening because the show path runs initData, which writes the
                    // stored title.
                    GameFunction.showMediator(WindowMediatorNameDefine.CAMPUS_SHAPE_MEDIATOR);
                    return;
                }
                m_view.updateShowTitle(m_tilte);
            }
            else if (notification.Name == ApplicationNotificationCenter.CAMPUS_SHAPE_QUESTION_NOTI)
            {
                // A question that arrives while the window is hidden is dropped, not stored for
                // later.
                if (isWindowVisibled() == false)
                    return;
                // m_param holds the question text and m_value the config level. m_key is passed on
                // as num.
                KeyValueVO keyValue = (KeyValueVO)notification.Body;
                m_question = keyValue.m_param;
                int level = keyValue.m_value;
                GameShapeConfigData shapeConfig = (GameShapeConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GAME_SHAPE, level);

                m_view.updateShow(m_question, keyValue.m_key, shapeConfig);
            }
            if (notification.Name == ApplicationNotificationCenter.CAMPUS_SHAPE_ANSWER_NOTI)
            {
                // Stored even while hidden, but written to the label only when visible; initData
                // does not apply it.
                m_answer = (string)notification.Body;
                if (isWindowVisibled() == false)
                    return;
                m_view.updateAnswer(m_answer);
            }
        }

        protected override void doPrepareWindow()
        {
            // Clears both labels and hides the scroller before each show.
            m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected void initData()
        {
            m_view.updateShowTitle(m_tilte);
        }

        

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) { }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }
    }

    class SmallGameShapeView : UIWindowWrapper, IScrollTextEventListener
    {
        public UILabelWrapper m_labelQuestion;
        public UILabelWrapper m_labelAnswer;         
        public ScrollTextFieldWrapper m_scrollTextWrapper;

        public SmallGameShapeView()
            : base() { }

        public void onFinshiScrollText(ScrollTextFieldWrapper wrapper)
        {

        }

        public void reset()
        {
            m_labelQuestion.text = string.Empty;
            m_labelAnswer.text = string.Empty;
            m_scrollTextWrapper.hide();
        }

        //只更新标题
        public void updateShowTitle(string question)
        {
            // The title goes into the question label and the scroller is hidden; updateShow does
            // the reverse, so only one of the two is shown at a time.
            m_labelQuestion.text = question;
            m_scrollTextWrapper.hide();
        }

        public void updateShow(string question, int num, GameShapeConfigData shapeConfig)
        {
            m_labelQuestion.text = string.Empty;
            // The round length from the config is set on the scroller before the target text, so
            // the scroll uses the new duration.
            int needTime = shapeConfig.getRoundSecs();
            m_scrollTextWrapper.m_needSec = needTime;
            m_scrollTextWrapper.show();
            m_scrollTextWrapper.setTargetText(question);
        }

        public void updateAnswer(string answer)
        {
            m_labelAnswer.text = answer;
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }


        
    }
}
