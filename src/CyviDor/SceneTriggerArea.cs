/*
 * Tracks which fighters are inside a scene zone and passes enter and exit events to registered
 * listeners. Fighters join the cache through addClosePlayer, or through Awake's configured ids,
 * and leave through removeClosePlayer. While the zone is locked the cache still changes but
 * listeners are not told, and show, hide, lockArea and unlockArea replay exit or enter events for
 * every cached fighter. A listener removal requested during a notification is queued and applied
 * by processRemoveListeners after the loop. The class also caches its transform, its collider and
 * an optional kinematic Rigidbody, and works out the box collider's left and right x edges in
 * Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class SceneTriggerArea : MonoBehaviour
    {
        [HideInInspector]
        public List<RoleSpriteConfig> initPlayers = new List<RoleSpriteConfig>();

        [HideInInspector]
        public List<int> initPlayerIds = new List<int>();

        [HideInInspector]
        public bool movable = false;

        /// <summary>
        /// When true, adding and removing fighters still updates m_cachedPlayer but sends no
        /// listener events; lockArea and unlockArea toggle it and replay exits or enters.
        /// </summary>
        private bool m_locked = false;

        private BetterList<ISceneTriggerAreaEventListener> m_listeners = new BetterList<ISceneTriggerAreaEventListener>();

        /// <summary>
        /// True only while notifyTriggerEnter or notifyTriggerExit is looping, so removeListener
        /// knows it must defer.
        /// </summary>
        private bool m_isNotifying = false;

        /// <summary>
        /// Listeners whose removal was requested during a notification; processRemoveListeners
        /// drains them afterwards.
        /// </summary>
        private List<ISceneTriggerAreaEventListener> m_removeListeners = new List<ISceneTriggerAreaEventListener>();

        /// <summary>
        /// Serialized though hidden, so a transform cached by doInitialize is stored with the
        /// object instead of being looked up again at runtime.
        /// </summary>
        [SerializeField, HideInInspector]
        private Transform m_transform;

        /// <summary>
        /// initColliders fills only one of the pair: the BoxCollider if there is one, otherwise any
        /// other Collider.
        /// </summary>
        public BoxCollider m_boxCollider;

        public Collider m_otherCollider;

        /// <summary>
        /// X distances from transform.position.x to the box's left and right edges, set once in
        /// Start; they stay 0 without a BoxCollider.
        /// </summary>
        private float m_leftOffset = 0.0f;
        private float m_rightOffset = 0.0f;

        public Rigidbody m_rigidbody;

        /// <summary>
        /// Fighters currently counted as inside the zone, with no duplicates; every replayed enter
        /// or exit is sent for each entry here.
        /// </summary>
        private List<IFightPlayer> m_cachedPlayer = new List<IFightPlayer>();

        /// <summary>
        /// Counts cache fields that doInitialize found unset and filled, or a Rigidbody it removed;
        /// any count above zero produces the log line.
        /// </summary>
        protected int m_initChangeCount = 0;
        protected bool m_initChanged = false;

        /// <summary>
        /// Fills the cached transform, collider and Rigidbody, or re-reads them when forced, then
        /// lets subclasses do the same. m_initChanged is recomputed before each step, and only a
        /// field that was null counts as a change, so a forced refresh of fields already set logs
        /// nothing. Example: a first call on a non-movable area with nothing cached counts the
        /// transform and the collider, giving 2 and one log line.
        /// </summary>
        public void doInitialize(bool forced = false)
        {
            m_initChangeCount = 0;

            if(forced || m_transform==null)
            {
                m_initChanged = m_transform == null;
                m_transform = transform;

                if(m_initChanged)
                {
                    ++m_initChangeCount;
                }
            }

            // The collider lookup runs only when both fields are null, so one set field alone
            // skips it unless forced.
            if(forced || (m_boxCollider == null && m_otherCollider == null))
            {
                m_initChanged = m_boxCollider == null && m_otherCollider == null;
                m_boxCollider = GetComponent<BoxCollider>();

                // A BoxCollider takes precedence; when one is found, m_otherCollider is left as it
                // was, even on a forced refresh.
                if (m_boxCollider == null)
                {
                    m_otherCollider = GetComponent<Collider>();
                }

                if (m_initChanged)
                {
                    ++m_initChangeCount;
                }
            }

            updateMovable(forced);

            doChildInitialize(forced);

            if(m_initChangeCount>0)
            {
                Debug.Log(string.Format("{0} ({1}) 的缓存有更新", name, GetType().ToString()));
            }
        }

        protected virtual void doChildInitialize(bool forced = false)
        {

        }

        /// <summary>
        /// Makes the Rigidbody match the movable flag. When movable, it reuses or adds one and
        /// makes it kinematic with no gravity, so only code moves it. When not movable, it destroys
        /// the cached one and counts that as a change.
        /// </summary>
        public void updateMovable(bool forced = false)
        {
            if (movable)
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

        /// <summary>
        /// Seeds the zone with preconfigured fighters and then applies the movable setting. Id -1
        /// selects the local player, and other ids are looked up in the battle controller. Ids that
        /// resolve to no player are skipped.
        /// </summary>
        void Awake()
        {
            if (m_transform == null)
            {
                m_transform = transform;
            }

            if (initPlayerIds.Count > 0)
            {
                int cnt = initPlayerIds.Count;
                IPlayer player = null;

                for (int i = 0; i < cnt; ++i)
                {
                    if(initPlayerIds[i] == -1)
                    {
                        //主角色需要在配置阶段就设置其位置
                        player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    }
                    else
                    {
                        player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(initPlayerIds[i]);
                    }

                    if (player == null)
                    {
                        continue;
                    }

                    // addOnly is false, so any listener already registered is told at once; a null
                    // fighter or an inactive GameObject makes addClosePlayer return without
                    // caching.
                    addClosePlayer(player.getFighter(), false);
                }
            }

            checkMovable();
        }

        /// <summary>
        /// Looks the colliders up only when neither is cached; unlike doInitialize, it never
        /// refreshes one that is already set.
        /// </summary>
        protected void initColliders()
        {
            if (m_boxCollider == null && m_otherCollider == null)
            {
                m_boxCollider = GetComponent<BoxCollider>();

                if (m_boxCollider == null)
                {
                    m_otherCollider = GetComponent<Collider>();
                }
            }
        }

        /// <summary>
        /// Runtime counterpart of updateMovable with the same Rigidbody rules, but it counts no
        /// changes.
        /// </summary>
        protected void checkMovable()
        {
            if (movable)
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

                    // When a Rigidbody was just added to an object that has a collider, the object
                    // is deactivated and reactivated, so its components run OnDisable and OnEnable
                    // with the Rigidbody present.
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
        /// The edge offsets are computed only here, so later changes made through setSize,
        /// setCenter or the scale do not show in getSidesLeft or getSidesRight.
        /// </summary>
        void Start()
        {
            if (m_transform == null)
            {
                m_transform = transform;
            }

            initColliders();

            if(m_boxCollider!=null)
            {
                // Offsets use the box's local x scaled by localScale.x, with no rotation or parent
                // scale. Example: center.x 1, size.x 4 and localScale.x 2 give left (1 - 2) * 2 =
                // -2 and right (1 + 2) * 2 = 6.
                m_leftOffset = (m_boxCollider.center.x - m_boxCollider.size.x*0.5f)*m_transform.localScale.x;
                m_rightOffset = (m_boxCollider.center.x + m_boxCollider.size.x * 0.5f)*m_transform.localScale.x;
            }
               
            onStartInner();
        }

        protected virtual void onStartInner()
        {

        }

        /// <summary>
        /// Unlike updateMovable, it always re-applies the kinematic, no-gravity settings, even to a
        /// Rigidbody already cached, and it does no collider toggle.
        /// </summary>
        public void activeMovable()
        {
            movable = true;

            if (m_rigidbody == null)
            {
                m_rigidbody = gameObject.GetComponent<Rigidbody>();

                if (m_rigidbody == null)
                {
                    m_rigidbody = gameObject.AddComponent<Rigidbody>();
                }
            }

            m_rigidbody.useGravity = false;
            m_rigidbody.isKinematic = true;
        }

        /// <summary>
        /// Clears the flag and destroys the cached Rigidbody if there is one; a Rigidbody on the
        /// object that was never cached is left in place.
        /// </summary>
        public void deactiveMovable()
        {
            movable = false;

            if (m_rigidbody != null)
            {
                if (m_rigidbody == null)
                {
                    m_rigidbody = gameObject.GetComponent<Rigidbody>();
                }

                if (m_rigidbody != null)
                {
                    UIWrapperHelper.instance.destroy(m_rigidbody, false);
                    m_rigidbody = null;
                }
            }
        }

        /// <summary>
        /// World x of the left edge; for example, position.x 10 with an offset of -2 gives 8.
        /// </summary>
        public float getSidesLeft()
        {
            return transform.position.x + m_leftOffset;
        }

        public float getSidesRight()
        {
            return transform.position.x + m_rightOffset;
        }

        /// <summary>
        /// The collider is enabled even if the object is already active, but enter events are
        /// replayed only when it was inactive, and they are sent before SetActive(true).
        /// </summary>
        public void show()
        {
            if (collider != null)
            {
                collider.enabled = true;
            }

            if(gameObject.activeSelf)
            {
                return;
            }

            doEnter();
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Exits are sent and the cache is cleared on every call, even for an object already
        /// inactive and regardless of the lock, so a later show has no fighters to replay.
        /// </summary>
        public void hide()
        {
            if (collider != null)
            {
                collider.enabled = false;
            }

            doLeave(true);

            if(!gameObject.activeSelf)
            {
                return;
            }

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns early only when the object is active and its collider is missing or already
        /// enabled; an active object whose collider is disabled, as hideWith leaves it when called
        /// with itself, gets the collider back and a fresh round of enter events.
        /// </summary>
        public void showWith(GameObject go)
        {
            if (gameObject.activeSelf)
            {
                if (collider == null || collider.enabled)
                {
                    return;
                }
            }

            if (collider != null)
            {
                collider.enabled = true;
            }

            doEnter();
            gameObject.SetActive(true);
        }

        /// <summary>
        /// When go is this area's own GameObject, the object stays active with its collider
        /// disabled, so exits are sent but the cache is kept for a later showWith; otherwise the
        /// object is deactivated and the cache is cleared.
        /// </summary>
        public void hideWith(GameObject go)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }

            if (collider != null)
            {
                collider.enabled = false;
            }

            if (!gameObject.Equals(go))
            {
                gameObject.SetActive(false);
            }
                    
            doLeave(!gameObject.activeSelf);
        }

        /// <summary>
        /// Replays an enter for every cached fighter, ignoring the lock, then applies any removals
        /// queued during the loop.
        /// </summary>
        protected void doEnter()
        {
            if (m_cachedPlayer.Count > 0)
            {
                for (int i = 0, cnt = m_cachedPlayer.Count; i < cnt; ++i)
                {
                    notifyTriggerEnter(m_cachedPlayer[i]);
                }

                processRemoveListeners();
            }
        }

        /// <summary>
        /// Replays an exit for every cached fighter; clear then empties the cache so those fighters
        /// are forgotten.
        /// </summary>
        protected void doLeave(bool clear = false)
        {
            if (m_cachedPlayer.Count > 0)
            {
                for (int i = 0, cnt = m_cachedPlayer.Count; i < cnt; ++i)
                {
                    notifyTriggerExit(m_cachedPlayer[i]);
                }

                if (clear)
                {
                    m_cachedPlayer.Clear();
                }

                processRemoveListeners();
            }
        }

        /// <summary>
        /// Sends exits without clearing the cache, so fighters that stay or arrive while locked get
        /// an enter when unlockArea calls doEnter. Example: A is inside, the area locks, B is
        /// added; unlocking sends an enter for both A and B.
        /// </summary>
        public void lockArea()
        {
            if (m_locked)
            {
                return;
            }

            m_locked = true;

            doLeave();
        }

        public void unlockArea()
        {
            if(!m_locked)
            {
                return;
            }

            m_locked = false;

            doEnter();
        }

        /// <summary>
        /// Only a BoxCollider can be resized or re-centered; with any other collider, this method
        /// and setCenter do nothing.
        /// </summary>
        public void setSize(Vector3 size)
        {
            initColliders();

            if(m_boxCollider!=null)
            {
                m_boxCollider.size = size;
            }
        }

        public void setCenter(Vector3 center)
        {
            initColliders();

            if(m_boxCollider!=null)
            {
                m_boxCollider.center = center;
            }
        }

        public void setPosition(Vector3 pos)
        {
            position = pos;
        }

        /// <summary>
        /// Caches the transform lazily, so it works even if Awake has not run yet, as on an
        /// inactive object.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if(m_transform == null)
                {
                    m_transform = transform;
                }

                return m_transform.position;
            }

            set
            {
                if (m_transform == null)
                {
                    m_transform = transform;
                }

                m_transform.position = value;
            }
        }

        /// <summary>
        /// Tests only x and z: y is set to the bounds' own center, so height never rules a point
        /// out. The bounds are the collider's world-space axis-aligned box, so a rotated zone is
        /// tested by the box that encloses it.
        /// </summary>
        public bool containsPoint(float px, float pz)
        {
            if (collider != null)
            {
                Bounds box = collider.bounds;                

                return box.Contains(new Vector3(px, box.center.y, pz));
            }

            return false;
        }

        /// <summary>
        /// Full 3D test against the same world-space box; returns false when there is no collider.
        /// </summary>
        public bool containsPoint(Vector3 pos)
        {
            if (collider != null)
            {
                return collider.bounds.Contains(pos);
            }

            return false;
        }

        /// <summary>
        /// New listeners get an enter call right away for every fighter already inside, unless the
        /// zone is locked. A listener
        /// is added only once.
        /// </summary>
        public void addListener(ISceneTriggerAreaEventListener listener)
        {
            if(!m_listeners.Contains(listener))
            {
                m_listeners.Add(listener);

                //由于此时可能trigger已经重用了
                //此处不应该直接根据是否有被创建的玩家
                //直接通知原触发区域的对象直接进入trigger
                //应该只记录有被触发区域的对象列表 
                //等到添加监听时自动调用其onEnter方法
                if (!m_locked && m_cachedPlayer.Count > 0)
                {
                    for (int i = 0, cnt = m_cachedPlayer.Count; i < cnt; ++i)
                    {
                        // Only the new listener receives these replayed enters; listeners already
                        // registered are not told again.
                        listener.onSceneTriggerEnter(this, m_cachedPlayer[i]);
                    }
                }
            }
        }

        /// <summary>
        /// During a notify loop the removal is queued instead, because the loops walk m_listeners
        /// by index up to a count taken before they start; processRemoveListeners removes the entry
        /// after the loop.
        /// </summary>
        public void removeListener(ISceneTriggerAreaEventListener listener)
        {
            if (m_isNotifying)
            {
                m_removeListeners.Add(listener);
            }
            else
            {
                if (m_listeners.Contains(listener))
                {
                    m_listeners.Remove(listener);
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; changing it directly bypasses the deferred-removal
        /// handling.
        /// </summary>
        public BetterList<ISceneTriggerAreaEventListener> getListeners()
        {
            return m_listeners;
        }

        /// <summary>
        /// 添加有人进入区域
        /// </summary>
        /// <param name="player"></param>
        /// <param name="addOnly">如果为false，且区域未锁定，则会同时通知其TriggerListener</param>
        /// <returns></returns>
        public bool addClosePlayer(IFightPlayer player, bool addOnly=false)
        {
            if(player==null)
            {
                return false;
            }

            // An inactive area rejects new fighters without caching them or notifying anyone.
            if(!gameObject.activeSelf)
            {
                return false;
            }

            // changed is false for a fighter already cached, yet listeners are still notified, so
            // calling again sends a second enter.
            bool changed = addCachedPlayer(player);

            if (!m_locked && !addOnly)
            {
                notifyTriggerEnter(player);
                processRemoveListeners();
            }

            return changed;
        }

        /// <summary>
        /// 有人退出区域
        /// </summary>
        /// <param name="player"></param>
        /// <param name="removeOnly">如果为false，且区域未锁定，则会同时通知其TriggerListener</param>
        /// <returns></returns>
        public bool removeClosePlayer(IFightPlayer player, bool removeOnly=false)
        {
            if(player==null)
            {
                return false;
            }

            // Unlike adding, removing works while the area is inactive, and an exit is sent even
            // if the fighter was never cached.
            bool changed = removeCachedPlayer(player);

            if (!m_locked && !removeOnly)
            {
                notifyTriggerExit(player);
                processRemoveListeners();
            }

            return changed;
        }

        public bool containsClosePlayer(IFightPlayer player)
        {
            if(player==null)
            {
                return false;
            }

            return m_cachedPlayer.Contains(player);
        }

        /// <summary>
        /// Keeps m_isNotifying true during the loop so removeListener defers; the caller must run
        /// processRemoveListeners afterwards to apply what was deferred.
        /// </summary>
        protected void notifyTriggerEnter(IFightPlayer player)
        {
            m_isNotifying = true;

            if (m_listeners.size > 0)
            {
                for (int i = 0, cnt = m_listeners.size; i < cnt; ++i)
                {
                    m_listeners[i].onSceneTriggerEnter(this, player);
                }
            }

            m_isNotifying = false;
        }

        /// <summary>
        /// Same deferral contract as notifyTriggerEnter, for exits.
        /// </summary>
        protected void notifyTriggerExit(IFightPlayer player)
        {
            m_isNotifying = true;

            for (int i = 0, cnt = m_listeners.size; i < cnt; ++i)
            {
                m_listeners[i].onSceneTriggerExit(this, player);
            }

            m_isNotifying = false;
        }

        /// <summary>
        /// 添加缓存玩家
        /// </summary>
        /// <param name="player"></param>
        /// <returns>是否有添加成功</returns>
        protected bool addCachedPlayer(IFightPlayer player)
        {
            if (!m_cachedPlayer.Contains(player))
            {
                m_cachedPlayer.Add(player);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 移除缓存玩家
        /// </summary>
        /// <param name="player"></param>
        /// <returns>是否有移除成功</returns>
        protected bool removeCachedPlayer(IFightPlayer player)
        {
            if (m_cachedPlayer.Contains(player))
            {
                m_cachedPlayer.Remove(player);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called after notification has ended, so each removeListener call takes its direct
        /// branch; only the first size entries are then dropped from the queue.
        /// </summary>
        protected void processRemoveListeners()
        {
            if (m_removeListeners.Count > 0)
            {
                int size = m_removeListeners.Count;

                for (int i = 0; i < size; ++i)
                {
                    removeListener(m_removeListeners[i]);
                }

                m_removeListeners.RemoveRange(0, size);
            }
        }

        /// <summary>
        /// Drops all listener and fighter references held by the destroyed area.
        /// </summary>
        void OnDestroy()
        {
            m_removeListeners.Clear();
            m_listeners.Clear();
            m_cachedPlayer.Clear();
        }
    }
}
