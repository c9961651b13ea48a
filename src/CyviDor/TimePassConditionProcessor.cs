/*
 * Base countdown for pass conditions. Entering a copy sets the limit from the copy config, or from
 * the tower or secret copy config for those copy types. update takes the frame delta off the
 * remaining time, pushes whole seconds to the UI and reports the remaining time to the listener.
 * When the time reaches zero it calls onTimeOut, which by default reports failure.
 */
namespace CyviDor
{
    using UnityEngine;

    /// <summary>
    /// 时间系统基类
    /// </summary>
    public class TimePassConditionProcessor : BasePassConditionProcessor
    {
        protected float m_totalHaveTime = 0f;

        protected float m_haveTime = 0f;

        /// <summary>
        /// 倒计时副本自动扣除时间
        /// </summary>
        protected bool m_calTimeCost = false;

        /// <summary>
        /// 限时精灵检出概率  每8到12秒 判定一次出现概率
        /// </summary>
        protected float m_timeCheck = 0f;

        /// <summary>
        /// 检测随机概率总时间
        /// </summary>
        protected float m_totalTimeCheck = 0f;

        protected ITimePassConditionProcessorEventListener m_timePassConditionEventListener;

        public TimePassConditionProcessor(CopyPartConfigData.PassCondition canProcessType)
            : base(canProcessType)
        {
            // Passes true to setSelfDeadEnd, which SecretPassConditionProcessor overrides with
            // false.
            setSelfDeadEnd(true);
        }

        public void setTimePassConditionProcessorEventListener(ITimePassConditionProcessorEventListener listener)
        {
            m_timePassConditionEventListener = listener;
        }

        protected override void enterCopyInner(BaseCopyConfigData config)
        {
            base.enterCopyInner(config);

            // The generic limit stands unless a tower or secret config is found. For a secret
            // copy, getNeedSecs replaces it even when it is zero.
            m_totalHaveTime = config.getCopyLimitTime();

            CopyConfigData copyConfigData = config as CopyConfigData;
            if (copyConfigData != null && copyConfigData.getCopyType() == (int)CopyDefine.COPY_TYPE_TOWER)
            {
                TowerCopyConfigData towerCopyConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.TOWERCOPY, copyConfigData.getCopyID()) as TowerCopyConfigData;
                if (towerCopyConfigData != null)
                {
                    m_totalHaveTime = towerCopyConfigData.getNeedTime();
                }
            }
            else if (copyConfigData != null && copyConfigData.getCopyType() == (int)CopyDefine.COPY_TYPE_SECRET)
            {
                SecretCopyConfigData secretCopyConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SECRETCOPY, copyConfigData.getCopyID()) as SecretCopyConfigData;
                if (secretCopyConfigData != null)
                {
                    m_totalHaveTime = secretCopyConfigData.getNeedSecs();
                }
            }

            m_haveTime = m_totalHaveTime;
        }

        protected override void startCopyInner()
        {
            base.startCopyInner();

            // Each start refills the time to the full limit set in enterCopyInner.
            m_haveTime = m_totalHaveTime;
            m_timeCheck = 0f;
            m_totalTimeCheck = UtilityFunction.rangeInt(8, 13);
        }


        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            // Clears its own time state, shows 0 in the UI and drops the listener before the base
            // release runs.
            m_calTimeCost = false;
            m_haveTime = 0f;
            ApplicationControllerCenter.getInstance().uiController.decodeCopySecs((int)m_haveTime);
            m_totalHaveTime = 0f;
            m_timePassConditionEventListener = null;

            base.releaseCopyPart(part);
        }

        public virtual float getHaveTime()
        {
            return m_haveTime;
        }

        public void setHaveTime(float time)
        {
            m_haveTime = time;
        }

        protected override void startTimeInner()
        {
            ApplicationControllerCenter.getInstance().uiController.decodeCopySecs((int)m_haveTime);
        }

        /// <summary>
        /// No cap is applied, and a negative value subtracts time.
        /// </summary>
        protected void addTime(float value)
        {
            m_haveTime += value;
            ApplicationControllerCenter.getInstance().uiController.decodeCopySecs((int)m_haveTime);
        }

        public void needCalTimeCost(bool value)
        {
            m_calTimeCost = value;
        }

        public bool isNeedCalTimeCost()
        {
            return m_calTimeCost;
        }

        /// <summary>
        /// 每帧更新倒计时
        /// </summary>
        public override void update(float deltaTime)
        {
            // The early return after timeout makes onTimeOut fire only once per crossing of zero.
            if (m_haveTime <= 0)
            {
                return;
            }

            ApplicationControllerCenter.getInstance().uiController.judgeCopySecsWrong((int)m_haveTime);
            m_haveTime -= deltaTime;
            ApplicationControllerCenter.getInstance().uiController.decodeCopySecs((int)m_haveTime);

            notifyTimeLeft();

            if (m_haveTime <= 0)
            {
                onTimeOut();
            }
        }

        public void updateCostTime(float time)
        {
            // Forwards the cost only after needCalTimeCost(true) has been called and a listener is
            // set.
            if (!m_calTimeCost)
            {
                return;
            }

            if (m_timePassConditionEventListener != null)
            {
                m_timePassConditionEventListener.onPassConditionTimeCost(time);
            }
        }

        /// <summary>
        /// Subclasses override this; SecretPassConditionProcessor defers the outcome to its
        /// listener.
        /// </summary>
        protected virtual void onTimeOut()
        {
            //倒计时结束,任务失败
            notiFailed();
        }

        /// <summary>
        /// 当前还剩余的时间
        /// </summary>
        protected void notifyTimeLeft()
        {
            if (m_timePassConditionEventListener != null)
            {
                // Reports the raw float time left after this frame's decrement.
                m_timePassConditionEventListener.onPassConditionTimeLeft(m_haveTime, true);
            }
        }
    }
}
