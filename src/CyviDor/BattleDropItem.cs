/*
 * Tracks one pooled drop on the field: its group, type, value and an optional lifetime, and hands
 * itself back through a one-shot callback when recycled. Update counts time only while a positive
 * drop time is set, and calls recycle once that time is reached. recycle deactivates the object
 * and then fires the callback. The trigger collider is created on demand and sized from a stored
 * value. While the global pet drop guide mode is on, initGuide registers a guide target, which
 * recycle and OnDestroy unregister.
 */
namespace CyviDor
{
    using UnityEngine;

    /// <summary>
    /// 角色掉落项
    /// </summary>
    public class BattleDropItem : MonoBehaviour
    {
        public const string PET_DROP_GUIDE_CONTAINER_NAME = "PetDropGuide";
        public const string PET_DROP_GUIDE_TARGET_NAME = "PetDropTarget";

        /// <summary>
        /// Categories that BattleDropDataBag uses to choose a path list.
        /// </summary>
        public enum DropConfigCategory
        {
            Common = 0,
            Throw,
            ThrowS,
            PickUp,
            Item
        }

        public enum DropType
        {
            Coin = 0,
            Point,
            Item,
            Treasure,
            HP,
            MP,
            SP,
            ThrowHP,
            ThrowMP,
            ThrowSP,
            ItemCustom          // 自定义技能掉落
        }

        private int m_dropGroup;                                //分组
        private float m_dropTime;
        private float m_dropTimeCount;
        /// <summary>
        /// Defaults to ThrowHP, which reset also restores.
        /// </summary>
        private DropType m_dropType = DropType.ThrowHP;
        private int m_dropValue;
        private UIStatic.UIDelegate<BattleDropItem> m_recycleCallback;

        private BoxCollider m_box;
        private Vector3 m_colliderSize = Vector3.zero;

        private GuideTarget m_guideTarget;

        /// <summary>
        /// A drop time of 0 or less means no lifetime. Example: after setDropTime(2), recycle runs
        /// on the first frame at which at least 2 seconds have been added up.
        /// </summary>
        void Update()
        {
            if (m_dropTime > 0)
            {
                if (m_dropTimeCount < m_dropTime)
                {
                    m_dropTimeCount += Time.deltaTime;
                }
                else
                {
                    // recycle deactivates the object, so Unity stops calling Update; the timer
                    // values remain until reset or setDropTime clears them.
                    this.recycle();
                }
            }
        }

        /// <summary>
        /// Unregisters the target without destroying it; the guide target is a component on this
        /// same object and is destroyed with it.
        /// </summary>
        void OnDestroy()
        {
            if (m_guideTarget != null)
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTarget(PET_DROP_GUIDE_CONTAINER_NAME, m_guideTarget);
                m_guideTarget = null;
            }
        }
        #region
        /// <summary>
        /// Returns the pooled state to its defaults; the collider size and any guide target are
        /// kept.
        /// </summary>
        public void reset()
        {
            m_dropGroup = 0;
            m_dropType = DropType.ThrowHP;
            m_dropValue = 0;
            m_dropTime = 0;
            m_dropTimeCount = 0;
            m_recycleCallback = null;

            this.deactiveCollider();
        }
        /// <summary>
        /// Reuses an existing BoxCollider or adds one, then makes it an enabled trigger with the
        /// size last passed to setColliderSize (zero until set).
        /// </summary>
        public void activeCollider()
        {
            if (m_box == null)
            {
                m_box = this.gameObject.GetComponent<BoxCollider>();
            }
            if (m_box == null)
            {
                m_box = this.gameObject.AddComponent<BoxCollider>();
            }
            m_box.isTrigger = true;
            m_box.enabled = true;
            m_box.size = m_colliderSize;
        }
        public void deactiveCollider()
        {
            if (m_box != null)
            {
                m_box.enabled = false;
            }
        }
        /// <summary>
        /// The size is stored so that a collider created later by activeCollider picks it up.
        /// </summary>
        public void setColliderSize(Vector3 value)
        {
            m_colliderSize = value;
            if (m_box != null)
            {
                m_box.size = value;
            }
        }
        public void setDropGroup(int value)
        {
            m_dropGroup = value;
        }
        /// <summary>
        /// 设置掉落类型
        /// </summary>
        /// <param name="value"></param>
        public void setDropType(DropType value)
        {
            m_dropType = value;
        }
        public void setDropValue(int value)
        {
            m_dropValue = value;
        }
        /// <summary>
        /// Restarts the countdown from zero.
        /// </summary>
        public void setDropTime(float value)
        {
            m_dropTime = value;
            m_dropTimeCount = 0;
        }
        public void setRecycleCallback(UIStatic.UIDelegate<BattleDropItem> callback)
        {
            m_recycleCallback = callback;
        }
        public int getDropGroup()
        {
            return m_dropGroup;
        }
        public DropType getDropType()
        {
            return m_dropType;
        }
        public int getDropValue()
        {
            return m_dropValue;
        }

        /// <summary>
        /// The guide target is removed first, then the value is cleared and the object deactivated,
        /// and only after that does the callback run.
        /// </summary>
        public void recycle()
        {
            if (m_guideTarget != null)
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTarget(PET_DROP_GUIDE_CONTAINER_NAME, m_guideTarget);
                UIWrapperHelper.instance.destroy(m_guideTarget, false, true);
                m_guideTarget = null;
            }

            m_dropValue = 0;
            this.gameObject.SetActive(false);
            if (m_recycleCallback != null)
            {
                // The field is cleared before the call, so the callback fires once per
                // setRecycleCallback, and a callback that sets a new one is not wiped.
                var tempCallback = m_recycleCallback;
                m_recycleCallback = null;
                tempCallback(this);
            }
        }

        public void initGuide()
        {
            // Registers only while the global pet drop guide mode flag is true; otherwise this
            // does nothing.
            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.PET_DROP_GUIDE_MODE))
            {
                if (m_guideTarget == null)
                {
                    m_guideTarget = this.gameObject.GetComponent<GuideTarget>();
                }
                if (m_guideTarget == null)
                {
                    m_guideTarget = this.gameObject.AddComponent<GuideTarget>();
                }
                // Every drop uses the same target name and container name, both taken from the
                // constants above.
                m_guideTarget.targetName = PET_DROP_GUIDE_TARGET_NAME;
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTarget(PET_DROP_GUIDE_CONTAINER_NAME, m_guideTarget);
            }
        }
        #endregion
    }
}
