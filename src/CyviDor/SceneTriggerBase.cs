/*
 * Base for scene triggers that counts how often they have fired, can cap that count, and
 * deactivates the object when the cap is reached. A triggerCount of 0 means no cap; otherwise
 * addTriggerCount, increaseTriggerCountTo and setTriggerCount update the internal counter and,
 * when disableIfFinished is set, call setDisable once none are left. Awake applies the movable
 * setting with a kinematic Rigidbody before subclasses run awakeInner. The GameObject name is
 * cached on first use for comparisons. Subclasses can keep one int and one bool as custom
 * parameters.
 */
using UnityEngine;
using System;

namespace CyviDor
{
    public abstract class SceneTriggerBase : MonoBehaviour
    {
        [HideInInspector]
        public int id = -1;

        [HideInInspector]
        public SceneConfigEnums.TriggerBase triggerBase;

        [HideInInspector]
        public bool canTriggerDuringAttack = true;

        /// <summary>
        /// Times fired so far, kept apart from the public triggerCount, which holds the configured
        /// cap.
        /// </summary>
        private int m_triggerCount = 0;

        [HideInInspector]
        public ShowTimeMonsterCondition monsterCondition;

        [HideInInspector]
        public MagicAssistBase magicAssist;

        [HideInInspector]
        public bool ignoreIdAutoSort = false;

        [HideInInspector]
        public int triggerCount = 0;

        [HideInInspector]
        public bool disableIfFinished = false;

        public Rigidbody m_rigidbody = null;

        [HideInInspector]
        public bool movable = false;

        [HideInInspector]
        public int achievementId = 0;

        /// <summary>
        /// setDisable sets it to false, and nothing in this class sets it back to true.
        /// </summary>
        protected bool m_enabled = true;

        private string m_cachedName = string.Empty;

        private int m_customParamInt = 0;
        private bool m_customParamBool = false;

        protected int m_initChangeCount = 0;
        protected bool m_initChanged = false;

        /// <summary>
        /// Unlike the area version, it caches no transform or collider, only the Rigidbody, before
        /// subclasses run doChildInitialize.
        /// </summary>
        public void doInitialize(bool forced = false)
        {
            updateMovable(forced);

            doChildInitialize(forced);

            if (m_initChangeCount > 0)
            {
                Debug.Log(string.Format("{0} ({1}) 的缓存有更新", name, GetType().ToString()));
            }
        }

        protected virtual void doChildInitialize(bool forced = false)
        {

        }

        /// <summary>
        /// Same Rigidbody rules as the area's updateMovable: when movable, it adds or reuses a
        /// kinematic body with no gravity; otherwise it destroys the cached one.
        /// </summary>
        public void updateMovable(bool forced = false)
        {
            if (movable == true)
            {
                if (forced || m_rigidbody == null)
                {
                    m_initChanged = m_rigidbody == null;
                    m_rigidbody = gameObject.GetComponent<Rigidbody>();

                    if (m_rigidbody == null)
                    {
                        m_rigidbody = gameObject.AddComponent<Rigidbody>();
                    }

                    m_rigidbody.useGravity = false;
                    m_rigidbody.isKinematic = true;

                    if(m_initChanged)
                    {
                        ++m_initChangeCount;
                    }
                }
            }
            else
            {
                if (m_rigidbody != null)
                {
                    UIWrapperHelper.instance.destroy(m_rigidbody, false);
                    m_rigidbody = null;
                    ++m_initChangeCount;
                }
            }
        }

        protected void checkMovable()
        {
            if (movable == true)
            {
                if (m_rigidbody == null)
                {
                    bool isNew = false;
                    m_rigidbody = gameObject.GetComponent<Rigidbody>();

                    if (m_rigidbody == null)
                    {
                        m_rigidbody = gameObject.AddComponent<Rigidbody>();
                        isNew = true;
                    }

                    m_rigidbody.useGravity = false;
                    m_rigidbody.isKinematic = true;

                    // As in the area, adding a new Rigidbody to an object with a collider leads to
                    // a deactivate and reactivate cycle.
                    if(isNew && collider!=null)
                    {
                        gameObject.SetActive(false);
                        gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (m_rigidbody != null)
                {
                    UIWrapperHelper.instance.destroy(m_rigidbody, false);
                    m_rigidbody = null;
                }
            }
        }

        /// <summary>
        /// checkMovable runs first, so subclasses find the Rigidbody already settled when
        /// awakeInner runs.
        /// </summary>
        void Awake()
        {
            checkMovable();
            awakeInner();
        }

        void OnDestroy()
        {
            onDestroyInner();
        }

        protected virtual void awakeInner()
        {

        }

        protected virtual void onDestroyInner()
        {

        }

        public void setDisable()
        {
            m_enabled = false;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 累计触发次数
        /// </summary>
        public void addTriggerCount()
        {
            // The hook runs before the cap check, so a subclass sees the new count even on the
            // firing that disables the object. Example: with triggerCount 2 and disableIfFinished
            // set, the second call leaves 0 and deactivates the object.
            ++m_triggerCount;
            onTriggerCountIncreased();

            if (disableIfFinished && getLeftTriggerCount() == 0)
            {
                setDisable();
            }
        }

        /// <summary>
        /// 增加触发次数直到等于某数量
        /// </summary>
        /// <param name="value"></param>
        public void increaseTriggerCountTo(int value)
        {
            // Each step goes through addTriggerCount, so the hook fires once per increment and the
            // loop goes on even after the object is disabled; a value at or below the current
            // count does nothing.
            while (m_triggerCount < value)
            {
                addTriggerCount();
            }
        }

        protected virtual void onTriggerCountIncreased()
        {

        }

        /// <summary>
        /// 获取剩下来的触发次数
        /// </summary>
        /// <returns></returns>
        public int getLeftTriggerCount()
        {
            // -1 marks a trigger with no cap. Otherwise the result is clamped at 0: a cap of 3
            // with 5 firings gives 0, not -2.
            if (triggerCount == 0)
            {
                return -1;
            }
            else
            {
                int count = triggerCount - m_triggerCount;

                if (count < 0)
                {
                    count = 0;
                }

                return count;
            }
        }

        /// <summary>
        /// 获取操作的次数
        /// </summary>
        /// <returns></returns>
        public int getTriggerCount()
        {
            return m_triggerCount;
        }

        /// <summary>
        /// 设置触发次数（如果是使用addTriggerCount会自动调用onTriggerCountIncreased代理方法，使用setTriggerCount则不会调用onTriggerCountIncreased方法）
        /// </summary>
        /// <param name="value"></param>
        public void setTriggerCount(int value)
        {
            // Can also lower the count; it disables the object only when the new value reaches the
            // cap, and lowering the count never reactivates a disabled object.
            m_triggerCount = value;

            if (disableIfFinished && getLeftTriggerCount() == 0)
            {
                setDisable();
            }
        }

        /// <summary>
        /// 设置自定义参数（int）
        /// </summary>
        /// <param name="param"></param>
        public void setCustomParamInt(int param)
        {
            m_customParamInt = param;
        }

        /// <summary>
        /// 获取自定义参数（int）
        /// </summary>
        public int getCustomParamInt()
        {
            return m_customParamInt;
        }

        /// <summary>
        /// 设置自定义参数（bool）
        /// </summary>
        /// <param name="param"></param>
        public void setCustomParamBool(bool param)
        {
            m_customParamBool = param;
        }

        /// <summary>
        /// 获取自定义参数（bool）
        /// </summary>
        public bool getCustomParamBool()
        {
            return m_customParamBool;
        }

        private bool m_nameAlreadyCached = false;

        /// <summary>
        /// Captures name only once, so a later rename of the GameObject is not seen by compareName
        /// or getPointName.
        /// </summary>
        protected void doCacheName()
        {
            if(!m_nameAlreadyCached)
            {
                m_nameAlreadyCached = true;
                m_cachedName = name;
            }
        }

        /// <summary>
        /// 与缓存名称对比
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool compareName(string value)
        {
            doCacheName();
            // Case-sensitive ordinal comparison; a null value returns false.
            return m_cachedName.Equals(value);
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns></returns>
        public String getPointName()
        {
            doCacheName();
            return m_cachedName;
        }
    }
}
