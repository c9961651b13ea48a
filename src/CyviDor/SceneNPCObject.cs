/*
 * Drives one NPC placed in a scene and the enter and leave trigger areas attached to it. It keeps
 * those areas in step with the NPC's visibility, position and movable flag. When the local player
 * crosses the areas, it shows or fades a pooled prompt and posts NPC_EVENT_START or NPC_EVENT_END
 * notifications. On the first show it loads the extra visuals listed in the NPC config, with a
 * placeholder dummy in place until every load returns. Each frame it works out from a PreRender
 * timestamp whether the NPC was drawn, moves or hides the prompt, counts down a single magic
 * effect and moves a battle locate icon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
    /// <summary>
    /// Scene NPC that listens to its own trigger areas. onAwakeInner and onStartInner register it
    /// with those areas and hook its render and animation callbacks, and show starts the one-time
    /// load of its config visuals.
    /// </summary>
    public class SceneNPCObject : SceneObject
        , ISceneNPCObject
        , ISceneTriggerAreaEventListener
    {
        /// <summary>
        /// A value of -1 means no NPC; the trigger handlers return at once for it, and getNPCConfig
        /// only looks up ids above zero.
        /// </summary>
        [HideInInspector]
        public int npcId = -1;
        [HideInInspector]
        public int npcParam = -1;
        [HideInInspector]
        public int partIndex = 0;
        [HideInInspector]
        public int buildingType = 0;
        [HideInInspector]
        public int islandId = 0;
        [HideInInspector]
        public string showCondition = string.Empty;
        [HideInInspector]
        public string activeCondition = string.Empty;
        [HideInInspector]
        public bool allowClick = false;
        /// <summary>
        /// When true, entering the enter area calls hideSelf, and every later show or
        /// showWithoutArea call then returns without doing anything.
        /// </summary>
        [HideInInspector]
        public bool collideHide = false;
        /// <summary>
        /// Offset used for effect and icon anchors: the full height for head effects, half for body
        /// effects and 0.7 of it for the locate icon.
        /// </summary>
        [HideInInspector]
        public float npcHeight = 0;
        /// <summary>
        /// Copied into both trigger areas by updateMovable, activeMovable, deactiveMovable and
        /// onAwakeInner.
        /// </summary>
        [HideInInspector]
        public bool movable = false;
        
        /// <summary>
        /// Only positive values are handed to the guide controller when the local player enters.
        /// </summary>
        [HideInInspector]
        public int triggetID = -1;

        /// <summary>
        /// When set, the prompt is anchored above this role, and it takes priority over
        /// promptLocation; with neither set, showPrompt does nothing.
        /// </summary>
        [HideInInspector]
        public RoleSpriteConfig promptRole;
        [HideInInspector]
        public Transform promptLocation;
        [HideInInspector]
        public Vector3 promptRoleOffset = Vector3.zero;
        /// <summary>
        /// When true, Update moves the prompt to its anchor every frame while any user still holds
        /// it.
        /// </summary>
        [HideInInspector]
        public bool promptMovable = false;
        /// <summary>
        /// The enter and leave areas may be one and the same object; the movable code skips
        /// leaveArea in that case so a shared area is only processed once.
        /// </summary>
        [HideInInspector]
        public SceneTriggerArea enterArea;
        [HideInInspector]
        public SceneTriggerArea leaveArea;
        [HideInInspector]
        public Transform autoFindLocation;
        [HideInInspector]
        public Transform leaveLocation;
        /// <summary>
        /// Activated and deactivated together with this NPC's own game object.
        /// </summary>
        [HideInInspector]
        public GameObject connectRole;

        /// <summary>
        /// Filled lazily by getNPCConfig and initVisualObject, and cleared on destroy.
        /// </summary>
        protected NPCConfigData m_npcConfig = null;
        private bool m_isDisabled = false;
        private SceneObject m_promptObject = null;
        /// <summary>
        /// Collects the users that requested the prompt, so it only fades once the last of them has
        /// released it.
        /// </summary>
        private UserManager<object> m_promptUsers = new UserManager<object>();
        protected Vector3 m_promptPosition = Vector3.zero;
        protected int m_npcState = -1;
        /// <summary>
        /// Prompt type of m_promptObject; it stays -1 until the first prompt is shown.
        /// </summary>
        protected int m_currentPromptType = -1;

        /// <summary>
        /// Returned by checkNeedUpdate, which gates Update and decides whether the renderer and
        /// PreRender are kept.
        /// </summary>
        public bool m_needUpdate = true;

        /// <summary>
        /// Set by Update when the PreRender timestamp has moved since the previous frame;
        /// EffectFrame only plays effects while it is true.
        /// </summary>
        protected bool m_bIsRnedering;
        /// <summary>
        /// When set, showPrompt forwards every request to this player's fighter and ignores its own
        /// prompt object.
        /// </summary>
        protected IPlayer m_promptPlayer = null;

        /// <summary>
        /// Stays null until initVisualObject runs; once it is not null (even when empty), the load
        /// is never started again.
        /// </summary>
        protected List<GameObject> m_dynamicVisuals = null;
        /// <summary>
        /// Config resource entries whose load has been requested and has not yet returned.
        /// </summary>
        protected List<NPCConfigData.NPCResData> m_dynamicWaitList = null;

        /// <summary>
        /// Caches the AnimationFrame and main Renderer and sets the m_dontNeed flags when none is
        /// found, so later calls skip the search. m_initChangeCount goes up each time cached state
        /// really changes. Passing forced repeats every lookup.
        /// </summary>
        protected override void doChildInitialize(bool forced = false)
        {
            base.doChildInitialize(forced);
            if (!gameObject.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_NPC))
            {
                Debug.LogWarning(string.Format("NPC {0} 的Tag没有标记为NPC, 是否是正确的？", name));
            }

            // m_initChanged is worked out before the lookup, so a forced pass over an object that
            // is already set up does not count as a change.
            if (forced || (null == m_animationFrame && !m_dontNeedAnimationFrame))
            {
                m_initChanged = (null == m_animationFrame && !m_dontNeedAnimationFrame);
                AnimationFrame[] frame = gameObject.GetComponentsInChildren<AnimationFrame>(true);
                if (frame != null && frame.Length > 0)
                {
                    this.m_animationFrame = frame[0];
                }
                // Recording that no frame exists keeps later calls from repeating the
                // GetComponentsInChildren search.
                m_dontNeedAnimationFrame = (null == this.m_animationFrame);
                if (m_initChanged) m_initChangeCount++;
            }

            // With updates enabled, the renderer and its PreRender are made sure to exist; with
            // them disabled, both are dropped.
            if (checkNeedUpdate())
            {
                if (forced || (null == m_mainRenderer && !m_dontNeedMainRenderer))
                {
                    m_initChanged = (null == m_mainRenderer && !m_dontNeedMainRenderer);
                    m_mainRenderer = gameObject.GetComponentInChildren<Renderer>();
                    if (null != m_mainRenderer)
                    {
                        PreRender pr = UtilityFunction.AddComponent<PreRender>(m_mainRenderer.gameObject);
                    }
                    m_dontNeedMainRenderer = (null == m_mainRenderer);
                    if (m_initChanged) m_initChangeCount++;
                }

                // Adds a PreRender to the renderer's object whenever a renderer exists and either
                // none is cached or forced is set.
                if (!m_dontNeedMainRenderer && (forced || null == m_preRender))
                {
                    m_initChanged = (null == m_preRender && !m_dontNeedMainRenderer);
                    m_preRender = UtilityFunction.AddComponent<PreRender>(m_mainRenderer.gameObject);
                    if (m_initChanged) m_initChangeCount++;
                }
                else if (m_dontNeedMainRenderer && null != m_preRender)
                {
                    // The renderer is gone, so its leftover PreRender is destroyed and the change
                    // is counted.
                    UIWrapperHelper.instance.destroy(m_preRender,false,true);
                    m_preRender = null;
                    m_initChangeCount++;
                }
            }
            else if(forced || null != m_preRender || null != m_mainRenderer || !m_dontNeedMainRenderer)
            {
                // Updates are disabled, so the renderer references are dropped and the renderer is
                // marked as not needed; this counts as a change only if something had been cached.
                m_initChanged = (null != m_preRender || null != m_mainRenderer || !m_dontNeedMainRenderer);
                if (null != m_preRender)
                {
                    UIWrapperHelper.instance.destroy(m_preRender, false, true);
                }
                m_preRender = null;
                m_mainRenderer = null;
                m_dontNeedMainRenderer = true;
                if (m_initChanged) m_initChangeCount++;
            }

            // Runs last so that a forced initialize also pushes the movable flag into the areas.
            updateMovable(forced);
        }

        /// <summary>
        /// Copies movable into each area only when the area's flag differs or forced is set.
        /// m_initChanged is true only on a real mismatch, so a forced call with matching flags
        /// re-runs the area's updateMovable without counting a change.
        /// </summary>
        public void updateMovable(bool forced = false)
        {
            if (null != enterArea)
            {
                if (forced || enterArea.movable != movable)
                {
                    m_initChanged = !(enterArea.movable == movable);
                    enterArea.movable = movable;
                    enterArea.updateMovable(forced);
                    if (m_initChanged) m_initChangeCount++;
                }
            }

            if (null != leaveArea && leaveArea != enterArea)
            {
                if (forced || leaveArea.movable != movable)
                {
                    m_initChanged = !(leaveArea.movable == movable);
                    leaveArea.movable = movable;
                    leaveArea.updateMovable(forced);
                    if (m_initChanged) m_initChangeCount++;
                }
            }
        }

        /// <summary>
        /// Subclasses can override this to turn per-frame work and renderer setup on or off.
        /// </summary>
        protected virtual bool checkNeedUpdate()
        {
            return m_needUpdate;
        }

        /// <summary>
        /// Registers this NPC as a listener with each area and puts each area into the state given
        /// by the current movable flag.
        /// </summary>
        protected override void onAwakeInner()
        {
            base.onAwakeInner();
            if (null != enterArea)
            {
                enterArea.addListener(this);
                if (movable)
                {
                    enterArea.activeMovable();
                }
                else
                {
                    enterArea.deactiveMovable();
                }
            }

            if (null != leaveArea && leaveArea != enterArea)
            {
                leaveArea.addListener(this);
                if (movable)
                {
                    leaveArea.activeMovable();
                }
                else
                {
                    leaveArea.deactiveMovable();
                }
            }
        }

        /// <summary>
        /// Registers with the areas and finishes the render hookup. The animation callbacks are
        /// assigned here, and OnPreRenderObject is attached to the PreRender so that Update can
        /// detect drawing.
        /// </summary>
        protected override void onStartInner()
        {
            base.onStartInner();
            if (null != enterArea)
            {
                enterArea.addListener(this);
            }

            if (null != leaveArea)
            {
                leaveArea.addListener(this);
            }

            if(!m_dontNeedAnimationFrame)
            {
                if (m_animationFrame == null)
                {
                    AnimationFrame[] frame = gameObject.GetComponentsInChildren<AnimationFrame>(true);
                    if (frame != null && frame.Length > 0)
                    {
                        this.m_animationFrame = frame[0];
                    }
                }

                if (m_animationFrame != null)
                {
                    // Of the handlers assigned here, only EffectFrame has a body in this class.
                    m_animationFrame.m_attackFun = AttackFrame;
                    m_animationFrame.m_moveFun = MoveFrame;
                    m_animationFrame.m_gravityFun = SkyFrame;
                    m_animationFrame.m_timeFun = TimeFrme;
                    m_animationFrame.m_shakeFun = ShakeFrame;
                    m_animationFrame.m_effectFun = EffectFrame;
                    m_animationFrame.m_bodyFun = BodyEffectFrame;
                }
            }

            if (!m_dontNeedMainRenderer)
            {
                if (m_mainRenderer == null)
                {
                    m_mainRenderer = gameObject.GetComponentInChildren<Renderer>();
                    if (null != m_mainRenderer)
                    {
                        m_preRender = UtilityFunction.AddComponent<PreRender>(m_mainRenderer.gameObject);
                        // Without this callback currentUpdateTime stays 0, and Update never
                        // changes m_bIsRnedering.
                        m_preRender.m_onPreRender = OnPreRenderObject;
                    }
                }
                else if (m_preRender != null)
                {
                    m_preRender.m_onPreRender = OnPreRenderObject;
                }
            }
        }

        /// <summary>
        /// Unregisters the distance viewer, destroys any placeholder dummy, hides the areas and
        /// stops listening to them, then drops the cached config and icon references.
        /// </summary>
        protected override void onDestroyInner()
        {
            base.onDestroyInner();
            deactiveDistanceViewer();
            hideLoadDummy();

            if (null != enterArea)
            {
                enterArea.hide();
                enterArea.removeListener(this);
            }

            if (null != leaveArea)
            {
                leaveArea.hide();
                leaveArea.removeListener(this);
            }

            m_npcConfig = null;
            m_locateIcon = null;
        }

        /// <summary>
        /// Sets the flag and pushes it straight to the areas; a shared leave area is not touched a
        /// second time.
        /// </summary>
        public void activeMovable()
        {
            movable = true;
            if (null != enterArea)
            {
                enterArea.activeMovable();
            }

            if (null != leaveArea && leaveArea != enterArea)
            {
                leaveArea.activeMovable();
            }
        }

        public void deactiveMovable()
        {
            movable = false;
            if (null != enterArea)
            {
                enterArea.deactiveMovable();
            }

            if (null != leaveArea && leaveArea != enterArea)
            {
                leaveArea.deactiveMovable();
            }
        }

        /// <summary>
        /// Returns without doing anything after hideSelf. Otherwise it shows the areas, activates
        /// the NPC and its connected role, starts the visual load on the first call through
        /// showVisualObject, and ends with onShow.
        /// </summary>
        public override void show()
        {
            if (m_hideSelf)
            {
                return;
            }
            if (null != enterArea)
            {
                enterArea.show();
            }

            if (null != leaveArea)
            {
                leaveArea.show();
            }

            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            
            if (null != connectRole && !connectRole.activeSelf)
            {
                connectRole.SetActive(true);
            }
            showVisualObject();
            onShow();
        }

        public bool isRendering()
        {
            return m_bIsRnedering;
        }

        /// <summary>
        /// Reports activeSelf only, so an NPC under an inactive parent still counts as visible.
        /// </summary>
        public bool isVisible()
        {
            return gameObject.activeSelf;
        }

        /// <summary>
        /// Unlike hideSelf, this leaves m_hideSelf unset, so a later show still works. Dynamic
        /// visuals are children of this transform, so they go inactive along with it.
        /// </summary>
        public override void hide()
        {
            if (null != enterArea)
            {
                enterArea.hide();
            }

            if (null != leaveArea)
            {
                leaveArea.hide();
            }

            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }

            if (null != connectRole && connectRole.activeSelf)
            {
                connectRole.SetActive(false);
            }
            onHide();
        }

        /// <summary>
        /// Activates the NPC and its connected role, but leaves the areas hidden and skips onShow
        /// and the visual load.
        /// </summary>
        public void showWithoutArea()
        {
            if (m_hideSelf)
            {
                return;
            }
            gameObject.SetActive(true);

            if (null != connectRole)
            {
                connectRole.SetActive(true);
            }
        }

        /// <summary>
        /// Only hideSelf sets this, and nothing in this class resets it.
        /// </summary>
        private bool m_hideSelf = false;

        /// <summary>
        /// Hides the areas, the NPC and its connected role, and locks out show and showWithoutArea
        /// through m_hideSelf.
        /// </summary>
        public override void hideSelf()
        {
            m_hideSelf = true;
            if (null != enterArea)
            {
                enterArea.hide();
            }

            if (null != leaveArea)
            {
                leaveArea.hide();
            }

            gameObject.SetActive(false);

            if (null != connectRole)
            {
                connectRole.SetActive(false);
            }
        }

        public void showAreas()
        {
            if (null != enterArea)
            {
                enterArea.show();
            }

            if (null != leaveArea)
            {
                leaveArea.show();
            }
        }

        /// <summary>
        /// Calls hideWith and passes this NPC, unlike hide and hideSelf, which call the areas'
        /// plain hide.
        /// </summary>
        public void hideAreas()
        {
            if (null != enterArea)
            {
                enterArea.hideWith(gameObject);
            }

            if (null != leaveArea)
            {
                leaveArea.hideWith(gameObject);
            }
        }

        public void lockAreas()
        {
            if (null != enterArea)
            {
                enterArea.lockArea();
            }

            if (null != leaveArea)
            {
                leaveArea.lockArea();
            }
        }

        public void unlockAreas()
        {
            if (null != enterArea)
            {
                enterArea.unlockArea();
            }

            if (null != leaveArea)
            {
                leaveArea.unlockArea();
            }
        }

        /// <summary>
        /// Giving back the current area does nothing. A new area gets this NPC as a listener; the
        /// previous area is left as it was.
        /// </summary>
        public void setEnterArea(SceneTriggerArea area)
        {
            if (enterArea == area)
            {
                return;
            }

            enterArea = area;
            if (null != enterArea)
            {
                enterArea.addListener(this);
            }
        }

        public void setLeaveArea(SceneTriggerArea area)
        {
            if (leaveArea == area)
            {
                return;
            }

            leaveArea = area;
            if (null != leaveArea)
            {
                leaveArea.addListener(this);
            }
        }

        /// <summary>
        /// Does nothing when there is no enter area; the size is applied before the center.
        /// </summary>
        public void setEnterAreaSize(Vector3 size,Vector3 center)
        {
            if (enterArea == null)
            {
                return;
            }
            enterArea.setSize(size);
            enterArea.setCenter(center);
        }

        public void setLeaveAreaSize(Vector3 size, Vector3 center)
        {
            if (leaveArea == null)
            {
                return;
            }
            leaveArea.setSize(size);
            leaveArea.setCenter(center);
        }

        /// <summary>
        /// The setter only calls updateDisableState when the value actually changes.
        /// </summary>
        public bool isDisabled
        {
            get
            {
                return m_isDisabled;
            }
            set
            {
                if (m_isDisabled == value)
                {
                    return;
                }

                m_isDisabled = value;
                updateDisableState();
            }
        }

        public void setNPCID(int value)
        {
            npcId = value;
        }

        public int getNPCID()
        {
            return npcId;
        }

        public int getNPCParam()
        {
            return npcParam;
        }
       
        /// <summary>
        /// Returns -1 when no config can be found for npcId.
        /// </summary>
        public int getNPCType()
        {
            return getNPCConfig()==null?-1:getNPCConfig().getType();
        }

        /// <summary>
        /// The config is fetched lazily, and only for positive ids. A failed lookup is not cached,
        /// so the next call tries again.
        /// </summary>
        public NPCConfigData getNPCConfig()
        {
            if (npcId>0 && m_npcConfig == null)
            {
                m_npcConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_NPC, npcId) as NPCConfigData;
            }
            return m_npcConfig;
        }

        public int getBuildingType()
        {
            return buildingType;
        }

        public int getIslandID()
        {
            return islandId;
        }

        public void setIslandID(int id)
        {
            islandId = id;
        }

        public string getShowCondition()
        {
            return showCondition;
        }

        public string getActiveCondition()
        {
            return activeCondition;
        }

        public GameObject getVisualObject()
        {
            return gameObject;
        }

        protected void updateDisableState()
        {
        }

        /// <summary>
        /// Only the state is stored here; param is for overriding classes.
        /// </summary>
        public virtual void setNPCState(int state,object param)
        {
            m_npcState = state;
        }

        public virtual int getNPCState()
        {
            return m_npcState;
        }

        /// <summary>
        /// Moves the NPC and both areas to the same world position; setRotation, by contrast,
        /// leaves the areas unrotated.
        /// </summary>
        public void setPosition(Vector3 position)
        {
            transform.position = position;
            if (null != enterArea)
            {
                enterArea.setPosition(position);
            }

            if (null != leaveArea)
            {
                leaveArea.setPosition(position);
            }
        }

        public void setRotation(Vector3 rotation)
        {
            transform.localEulerAngles = rotation;
        }

        public Vector3 getPosition()
        {
            return transform.position;
        }

        /// <summary>
        /// Uses autoFindLocation's world position when it is set, and the NPC's own position
        /// otherwise.
        /// </summary>
        public Vector3 getAutoFindPosition()
        {
            if (null != autoFindLocation)
            {
                return autoFindLocation.transform.position;
            }
            return getPosition();
        }

        /// <summary>
        /// Tries leaveLocation first, then autoFindLocation, then the NPC's position.
        /// </summary>
        public Vector3 getLeavePosition()
        {
            if (null != leaveLocation)
            {
                return leaveLocation.transform.position;
            }
            return getAutoFindPosition();
        }

        /// <summary>
        /// Returns leaveLocation's local Euler angles, or zero when there is none.
        /// </summary>
        public Vector3 getLeaveRotation()
        {
            if (null != leaveLocation)
            {
                return leaveLocation.transform.localEulerAngles;
            }
            return Vector3.zero;
        }

        public float getHeight()
        {
            return npcHeight;
        }

        /// <summary>
        /// False when there is no enter area; otherwise the enter area decides whether the player
        /// counts as close.
        /// </summary>
        public bool isInEnterArea(IFightPlayer player)
        {
            if (null != enterArea)
            {
                return enterArea.containsClosePlayer(player);
            }
            return false;
        }

        /// <summary>
        /// Placed getHeight above the NPC's feet; with npcHeight 2 it appears 2 units up.
        /// </summary>
        public void showHeadMagicEffect(GameObject effect,float duration,bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
            showMagicEffect(getPosition() + new Vector3(0.0f, getHeight(), 0.0f), effect, duration, follow, callback, param, autoDispose);
        }

        /// <summary>
        /// Placed at half the height; with npcHeight 2 it appears 1 unit up.
        /// </summary>
        public void showBodyMagicEffect(GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
            showMagicEffect(getPosition() + new Vector3(0.0f, getHeight() * 0.5f, 0.0f), effect, duration, follow, callback, param, autoDispose);
        }

        public void showFootMagicEffect(GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
            showMagicEffect(getPosition(), effect, duration, follow, callback, param, autoDispose);
        }

        /// <summary>
        /// Holds only one effect at a time. A different effect first completes the current one,
        /// which fires its callback and then disposes or deactivates it. Passing the same object
        /// deactivates it and then reactivates it with the new callback, parameter and duration,
        /// and the old callback is dropped without being called. Update counts the duration down.
        /// </summary>
        protected void showMagicEffect(Vector3 pos,GameObject effect,float duration,bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
            if (m_magicEffectGo != effect)
            {
                onMagicEffectComplete();
            }
            else
            {
                m_magicEffectGo.SetActive(false);
            }

            m_magicEffectGo = effect;
            // Parenting to the visual object makes the effect move with the NPC.
            m_magicEffectGo.transform.parent = getVisualObject().transform;
            m_magicEffectGo.transform.position = pos;
            m_magicEffectDuration = duration;

            m_magicEffectCallback = callback;
            m_magicParam = param;
            m_magicAutoDispose = autoDispose;
            m_magicEffectGo.SetActive(true);
        }

        /// <summary>
        /// The callback is cleared before it is called, so a callback that starts or completes
        /// another effect cannot fire this one a second time.
        /// </summary>
        protected void onMagicEffectComplete()
        {
            if (m_magicEffectCallback != null)
            {
                var handler = m_magicEffectCallback;
                m_magicEffectCallback = null;
                handler(m_magicEffectGo, m_magicParam);
            }

            if (m_magicEffectGo != null)
            {
                if (m_magicAutoDispose)
                {
                    // With auto-dispose the effect object is destroyed; otherwise it is only
                    // deactivated so the caller can reuse it.
                    UIWrapperHelper.instance.destroy(m_magicEffectGo,true,true);
                }
                else
                {
                    m_magicEffectGo.SetActive(false);
                }
                m_magicEffectGo = null;
            }
        }

        /// <summary>
        /// Clears the prompt forwarding and every prompt user, destroys the dummy, and then gives
        /// subclasses a hook through disposeInner.
        /// </summary>
        public void dispose()
        {
            m_promptPlayer = null;
            m_promptUsers.clearUsers();
            hideLoadDummy();
            disposeInner();
        }

        protected virtual void disposeInner()
        {
        }

        /// <summary>
        /// Does nothing in the editor, and forwards to m_promptPlayer when one is set. With no
        /// anchor it returns before touching the user set. Showing adds the user, stops any running
        /// motion, swaps the pooled prompt if the type changed, then places it and restarts its
        /// motion. Hiding removes the user, and once none are left it plays the motion in reverse
        /// and hides the prompt when that completes.
        /// </summary>
        public void showPrompt(int type,bool show = true,object user = null)
        {
            if (GameCommonInfo.bGameEditor)
            {
                return;
            }
            
            if (m_promptPlayer != null)
            {
                m_promptPlayer.getFighter().showPrompt(type, show, user);
                return ;
            }

            if (null != promptRole)
            {
                // With getCenter().y of 1 and a height of 2, the prompt sits 1 + 1 + 0.2 = 2.2
                // above the role, plus promptRoleOffset.
                m_promptPosition = promptRole.transform.position + new Vector3(0.0f,promptRole.getCenter().y + promptRole.getHeight() * 0.5f + 0.2f, 0.0f) + promptRoleOffset;
            }
            else if (null != promptLocation)
            {
                m_promptPosition = promptLocation.transform.position ;
            }
            else
            {
                return;
            }

            if (show)
            {
                m_promptUsers.addUser(user);
                if (m_promptObject != null)
                {
                    // Clearing the completion callback stops a fade-out that is still running from
                    // hiding the prompt that is being shown again.
                    m_promptObject.setMotionCompleteCallback(null);
                    m_promptObject.stopMotion();
                }
                if (m_currentPromptType != type || m_promptObject == null)
                {
                    if (m_promptObject != null)
                    {
                        m_promptObject.hide();
                        // Pool slots are the prompt type minus one, so type 1 uses slot 0.
                        GameCommonRes.instance.recyclePrompt(m_currentPromptType - 1, m_promptObject);
                    }
                    m_currentPromptType = type;
                    m_promptObject = GameCommonRes.instance.getPrompt(type - 1,gameObject);
                }
                
                if (m_promptObject != null)
                {
                    m_promptObject.show();
                    // The prompt is turned to face the camera only here; Update moves it but never
                    // turns it again.
                    m_promptObject.transform.rotation = Camera.main.transform.rotation;
                    m_promptObject.transform.position = m_promptPosition;
                    m_promptObject.stopMotion();
                    m_promptObject.setMotionCompleteCallback(null);
                    m_promptObject.startMotion();
                }
                
            }
            else
            {
                m_promptUsers.removeUser(user);
                if (m_promptObject != null && !m_promptUsers.hasUser())
                {
                    // Clearing the flag stops Update from re-activating the prompt because of an
                    // earlier story mode.
                    hideOnStoryMode = false;
                    m_promptObject.stopMotion();
                    m_promptObject.setMotionCompleteCallback(onPromptMotionComplete);
                    m_promptObject.startMotion(true);
                }
            }
        }

        /// <summary>
        /// Runs when the reverse motion ends. It checks the user set again because a new show
        /// request may have come in during the fade.
        /// </summary>
        protected void  onPromptMotionComplete(SceneObject obj)
        {
            obj.setMotionCompleteCallback(null);
            if (m_promptObject != null && !m_promptUsers.hasUser())
            {
                m_promptObject.hide();
            }
        }
        
        /// <summary>
        /// Override hook; returning false makes onSceneTriggerEnter stop before the guide, hide,
        /// prompt and event steps.
        /// </summary>
        protected virtual bool canBeTriggered()
        {
            return true;
        }

        /// <summary>
        /// Hands the player to the enter area, and notifyPlayerExit hands it to the leave area,
        /// which may be a different object.
        /// </summary>
        public void notifyPlayerEnter(IFightPlayer player, bool addOnly = false)
        {
            if (null != enterArea)
            {
                enterArea.addClosePlayer(player,addOnly);
            }
        }

        public void notifyPlayerExit(IFightPlayer player, bool removeOnly = false)
        {
            if (null != leaveArea)
            {
                leaveArea.removeClosePlayer(player,removeOnly);
            }
        }

        /// <summary>
        /// Starts the one-time load if needed, then activates the visuals that have already
        /// arrived; later arrivals are parented under this object as they complete.
        /// </summary>
        protected void showVisualObject()
        {
            
            initVisualObject();
            if (m_dynamicVisuals == null || m_dynamicVisuals.Count <= 0)
            {
                return ;
            }

            int count = m_dynamicVisuals.Count;
            for (int index = 0; index < count; ++index)
            {
                m_dynamicVisuals[index].gameObject.SetActive(true);
            }
            
        }

        /// <summary>
        /// Deactivates only the loaded visuals and leaves the NPC's own object as it is.
        /// </summary>
        protected void hideVisualObject()
        {
            if (m_dynamicVisuals == null || m_dynamicVisuals.Count <= 0)
            {
                return;
            }

            int count = m_dynamicVisuals.Count;
            for (int index = 0; index < count; ++index)
            {
                m_dynamicVisuals[index].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Runs once only, because the list is created before the config checks, so a missing
        /// config or empty resource list is not retried. It requests a load for each config entry
        /// of a known type and queues the entry in the wait list. Entries with an empty res, or of
        /// an unknown type, are skipped.
        /// </summary>
        public void initVisualObject()
        {
            if (m_dynamicVisuals != null)
            {
                return;
            }
            m_dynamicVisuals = new List<GameObject>();

            if (null == m_npcConfig)
            {
                m_npcConfig = getNPCConfig();
            }

            if (null == m_npcConfig)
            {
                return;
            }
            
            List<NPCConfigData.NPCResData> resList = m_npcConfig.getResList();
            if (null == resList || resList.Count <= 0)
            {
                return ;
            }

            m_dynamicWaitList = new List<NPCConfigData.NPCResData>();
            // The wait list is still empty at this point; while updates are enabled, Update calls
            // tryShowLoadDummy every frame, so the placeholder appears once entries are queued and
            // the object is active.
            tryShowLoadDummy();
            string resPath = string.Empty;
            int resCount = resList.Count;
            for (int index = 0; index < resCount; ++index)
            {
                // m_tmpResData is a field that the loop reuses as a scratch variable.
                m_tmpResData = resList[index]; 
                        
                if (string.IsNullOrEmpty(m_tmpResData.res))
                {
                    continue;
                }

                if (m_tmpResData.type == (int)NPCConfigData.RES_TYPE_ROLE)
                {
                    // For role entries, res holds a numeric model id; int.Parse throws if the text
                    // is not a number.
                    resPath = ResourcePath.getModelPath(int.Parse(m_tmpResData.res));
                }
                else if (m_tmpResData.type == (int)NPCConfigData.RES_TYPE_EFFECT)
                {
                    resPath = ResourcePath.getEffectPath(m_tmpResData.res);
                }
                else if (m_tmpResData.type == (int)NPCConfigData.RES_TYPE_NPC)
                {
                    resPath = ResourcePath.getNPCPath(m_tmpResData.res);
                }
                else
                {
                    if (DebugInfo.DEBUG)
                    {
                        DebugInfo.LogError(string.Format("不支持的NPC资源类型{0}", m_tmpResData.type));
                    }
                    continue;
                }
                        
                // The entry is queued before the load is requested, so a completion that arrives
                // during the call can still find and remove it.
                m_dynamicWaitList.Add(m_tmpResData);

                ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().addDynamicNPC(resPath, m_tmpResData,
                    onDynamicVisualLoadComplete);

            }
        }

        /// <summary>
        /// Strips the ParticleEffect component from each loaded visual, parents the visual here
        /// with the local position, rotation and scale from the config, records it and removes its
        /// entry from the wait list. After the last load, the dummy is destroyed and the renderer
        /// is looked up again with a PreRender callback, so render detection carries on with the
        /// real model. refreshOnDynamicLoadEnd runs after every load, not only the last.
        /// </summary>
        protected void onDynamicVisualLoadComplete(GameObject go, NPCConfigData.NPCResData resData)
        {
            //去除场景NPC特效中所物体的特效脚本
            ParticleEffect pfle = go.GetComponent<ParticleEffect>();
            if (null != pfle)
            {
                GameObject.Destroy(pfle);
            }
            go.transform.parent = transform;
            go.transform.localPosition = resData.localPos;
            go.transform.localEulerAngles = resData.localRotation;
            go.transform.localScale = resData.localScale;
            
            m_dynamicVisuals.Add(go);
            int index = m_dynamicWaitList.IndexOf(resData);
            if (index != -1)
            {
                m_dynamicWaitList.RemoveAt(index);
            }

            // With three queued entries, the dummy stays in place until the third completion
            // brings the count to zero.
            if (m_dynamicWaitList.Count <= 0)
            {
                hideLoadDummy();
                m_mainRenderer = gameObject.GetComponentInChildren<Renderer>();
                if (null != m_mainRenderer)
                {
                    PreRender pr = m_mainRenderer.gameObject.AddComponent<PreRender>();
                    pr.m_onPreRender = OnPreRenderObject;
                }
            }
            refreshOnDynamicLoadEnd();
        }

        protected virtual void refreshOnDynamicLoadEnd()
        {
        }

        /// <summary>
        /// Creates the placeholder only while loads are pending, none exists yet, and the object is
        /// active both by itself and in the hierarchy.
        /// </summary>
        protected void tryShowLoadDummy()
        {
            if (m_dynamicWaitList != null && m_dynamicWaitList.Count > 0 && m_loadDummy == null && gameObject.activeSelf && gameObject.activeInHierarchy)
            {
                m_loadDummy = UIWrapperHelper.instance.clone(GameCommonRes.instance.model_roleDummy, gameObject);
                m_loadDummy.transform.localPosition = Vector3.zero;
                m_loadDummy.transform.localScale = Vector3.one;

                // While loading, m_mainRenderer points at the dummy's renderer.
                m_mainRenderer = m_loadDummy.GetComponentInChildren<Renderer>();
            }
        }

        /// <summary>
        /// Uses DestroyImmediate, so the dummy is gone before the next renderer lookup in
        /// onDynamicVisualLoadComplete.
        /// </summary>
        protected void hideLoadDummy()
        {
            if (null != m_loadDummy)
            {
                MonoBehaviour.DestroyImmediate(m_loadDummy.gameObject);
                m_loadDummy = null;
            }
        }

        private BattleLocateIcon m_locateIcon = null;
        public void setBattleLocateIcon(BattleLocateIcon icon)
        {
            m_locateIcon = icon;
        }

        public BattleLocateIcon getBattleLocateIcon()
        {
            return m_locateIcon;
        }

        /// <summary>
        /// The flag is set only when registration succeeds, so a refused registration can be tried
        /// again later.
        /// </summary>
        public void activeDistanceViewer()
        {
            if (m_needDistanceViewer)
            {
                return ;
            }

            if (DistanceViewerManagerCenter.instance.registerDistanceViewer(this))
            {
                m_needDistanceViewer = true;
            }
        }

        /// <summary>
        /// The flag is cleared before unregistering, so calling this again does nothing.
        /// </summary>
        public void deactiveDistanceViewer()
        {
            if (!m_needDistanceViewer)
            {
                return ;
            }

            m_needDistanceViewer = false;
            DistanceViewerManagerCenter.instance.unregisterDistanceViewer(this);
        }

        protected bool m_needDistanceViewer = false;
        protected DistanceViewer m_distanceViewer = null;
        public Renderer m_mainRenderer = null;
        public PreRender m_preRender = null;
        protected GameObject m_loadDummy = null;
        /// <summary>
        /// True once a lookup found no AnimationFrame; doChildInitialize then skips the search
        /// unless it is forced.
        /// </summary>
        public bool m_dontNeedAnimationFrame = false;
        /// <summary>
        /// True once a lookup found no Renderer, or once updates are disabled; this makes
        /// onStartInner skip renderer setup.
        /// </summary>
        public bool m_dontNeedMainRenderer = false;
        

        private void AttackFrame(int param)
        {

        }

        private void BodyEffectFrame(AnimationEvent param)
        {
        }

        private void MoveFrame(AnimationEvent param)
        {
        }

        private void SkyFrame(bool bInSky)
        {

        }

        private void TimeFrme(float scale)
        {

        }

        private void ShakeFrame(int param)
        {

        }

        /// <summary>
        /// Plays animation effect events only while the NPC is being drawn. When the effect manager
        /// accepts the event, the event's int parameter is turned into a sound frame key. The sound
        /// config found for that key is then played at the NPC's position, with the NPC id as a
        /// string key. A missing key or missing config stops the sound without affecting the
        /// effect.
        /// </summary>
        private void EffectFrame(AnimationEvent param)
        {
            if (m_bIsRnedering)
            {
                Vector3 effect_pos = new Vector3();
                if (BattleEffectManger.instance.showAttackEffect(
                    param.intParameter,
                    0 == param.floatParameter,
                    param.stringParameter,
                    this.gameObject,
                    ref effect_pos,
                    false,
                    true,
                    CacheManager.CacheLevel.None))
                {
                    string key_str = SoundEffectToIDConfigData.getFrameKey(param.intParameter);

                    if (string.IsNullOrEmpty(key_str))
                        return;

                    SoundFrameConfigData config_data = ConfigDataManagerCenter.getInstance().getStrData((int)ConfigDataType.SOUND_FRAME, key_str) as SoundFrameConfigData;

                    if (null == config_data)
                        return;

                    ApplicationControllerCenter.getInstance().audioApplicationController().playEffectSound(config_data.getAudioId(), getNPCID().ToString(), SoundLocation.Type.Vector, getPosition(), null, (SoundTrack.PlayStyle)config_data.getPlayStyle(), config_data.getPlayWait(), config_data.getLoop(), false);
                }
            }
        }

        /// <summary>
        /// Records the time of the last render; Update compares it with the previous frame's value.
        /// </summary>
        private void OnPreRenderObject()
        {
            currentUpdateTime = Time.time;
        }

        /// <summary>
        /// Does nothing unless checkNeedUpdate allows it. Otherwise it refreshes the rendering
        /// flag, retries the placeholder, updates the prompt's position and visibility, counts down
        /// the magic effect and moves the locate icon.
        /// </summary>
        protected virtual void Update()
        {
            if (!checkNeedUpdate())
            {
                return ;
            }

            // Suppose a render stamps 10.5 while the last value was 10.4: m_bIsRnedering becomes
            // true. With no render the next frame, the stamp stays 10.5 and the flag turns false.
            // Before the first render, the stamp is 0 and the flag stays false.
            if (currentUpdateTime != 0)
            {
                m_bIsRnedering = (currentUpdateTime != lastUpdateTime);
                lastUpdateTime = currentUpdateTime;
            }
            
            tryShowLoadDummy();

            if (m_promptObject != null)
            {
                if (promptMovable && m_promptUsers.hasUser())
                {
                    if (null != promptRole)
                    {
                       m_promptPosition = promptRole.transform.position + new Vector3(0.0f, promptRole.getCenter().y + promptRole.getHeight() * 0.5f + 0.2f, 0.0f) + promptRoleOffset;
                       m_promptObject.transform.position = m_promptPosition;
                    }
                    else if (null != promptLocation)
                    {
                        m_promptPosition = promptLocation.transform.position;
                        m_promptObject.transform.position = m_promptPosition;
                    }
                }

                // 0 leaves the prompt's active state alone, 1 forces it active and 2 forces it
                // inactive. With a prompt role, its bHideInDistance flag picks 2 over 1.
                int hideState = 0;
                if (null != promptRole)
                {
                    hideState = promptRole.bHideInDistance ? 2 : 1;
                }

                // Story mode always hides the prompt and remembers that it did. After story mode,
                // the remembered flag forces the prompt active unless the role asks for hiding,
                // until a prompt release clears the flag.
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_MODE))
                {
                    hideOnStoryMode = true;
                    hideState = 2;
                }
                else if (hideOnStoryMode && hideState != 2)
                {
                    hideState = 1;
                }

                if (hideState > 0)
                {
                    m_promptObject.gameObject.SetActive(hideState == 1);
                }
            }

            // A 0.5 second effect with 0.2 second frames goes 0.3, 0.1, -0.1 and completes on the
            // fourth frame.
            if (m_magicEffectGo != null)
            {
                if (m_magicEffectDuration > 0.0f)
                {
                    m_magicEffectDuration -= Time.deltaTime;
                }
                else
                {
                    onMagicEffectComplete();
                }
            }

            if (null != m_locateIcon)
            {
                // The locate icon is kept at 70 percent of the NPC's height above its position.
                m_locateIcon.updateLocate(getPosition() + new Vector3(0.0f, getHeight() * 0.7f,0.0f));
            }
        }

        /// <summary>
        /// Walks only the direct children, last to first, and calls EndPlay on every ParticleEffect
        /// it finds.
        /// </summary>
        public void releaseEffectResource()
        {

            ParticleEffect pfle = null;
            Transform childTransform = null;
            int childCount = transform.childCount;
            for (int index = childCount - 1; index >= 0; --index)
            {
                childTransform = transform.GetChild(index);
                pfle = childTransform.GetComponent<ParticleEffect>();
                if (null != pfle)
                {
                    pfle.EndPlay();
                }
            }
        }

        /// <summary>
        /// Acts only for the enter area and only for the local player's player-type role, with a
        /// valid NPC id and config, and only when canBeTriggered allows it. It then fires the guide
        /// trigger and the collide hide, and, unless NPCEventMediator blocks the prompt, shows the
        /// prompt on the NPC or on the player and posts NPC_EVENT_START.
        /// </summary>
        public virtual void onSceneTriggerEnter(SceneTriggerArea area,IFightPlayer player)
        {
            if (GameCommonInfo.bGameEditor)
            {
                return;
            }

            // When the enter and leave areas are one object, each handler still reacts only to its
            // own event.
            if (area.Equals(enterArea))
            {

                //input data validate
                if (player.getID() != GameCommonInfo.MY_UID)
                {
                    return;
                }

                if (player.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
                {
                    return;
                }

                if (npcId == -1)
                {
                    return;
                }

                NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_NPC, npcId) as NPCConfigData;
                if (npcConfig == null)
                {
                    return;
                }

                if (!canBeTriggered())
                {
                    return;
                }

                if (triggetID > 0)
                {
                   ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(triggetID, false);
                }

                // Hiding happens before the prompt logic, so a prompt may still be requested for a
                // self-hidden NPC.
                if (collideHide)
                {
                    hideSelf();
                }

                bool showprompt = NPCEventMediator.showNPCPrompt(npcId);
                // Returning here also skips the NPC_EVENT_START notification, not just the prompt.
                if (!showprompt)
                {
                    return;
                }
                int promptType = getPromptType(npcConfig, player);
                if (promptType > 0)
                {
                    int promptLoc = npcConfig.getNpcPromptLoc();
                    if (promptLoc == (int)NPCLocType.NPC_LOC_NPC)
                    {
                        // The player is passed as the prompt user so that the matching exit
                        // removes that same user.
                        showPrompt(promptType,true,player);
                    }
                    else
                    {
                        player.showPrompt(promptType, true, this);
                    }
                }

                if (npcConfig.getAllowEvent())
                {
                    ApplicationFacade.getInstance().SendNotification("NPC_EVENT_START",this);
                }
            }
        }

        /// <summary>
        /// Mirrors the enter handler for the leave area, but skips canBeTriggered, the guide,
        /// collideHide and the mediator check. A release request for the prompt and NPC_EVENT_END
        /// therefore go out for any configured NPC the local player leaves.
        /// </summary>
        public virtual void onSceneTriggerExit(SceneTriggerArea area,IFightPlayer player)
        {
            if (GameCommonInfo.bGameEditor)
            {
                return;
            }

            if (area.Equals(leaveArea))
            {
                //input data validate
                if (player.getID() != GameCommonInfo.MY_UID)
                {
                    return;
                }

                if (player.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
                {
                    return;
                }

                if (npcId == -1)
                {
                    return;
                }

                NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_NPC, npcId) as NPCConfigData;
                if (npcConfig == null)
                {
                    return;
                }

                int promptType = getPromptType(npcConfig, player);
                if (promptType > 0)
                {
                    int promptLoc = npcConfig.getNpcPromptLoc();
                    if (promptLoc == (int)NPCLocType.NPC_LOC_NPC)
                    {
                        showPrompt(promptType, false, player);
                    }
                    else
                    {
                        player.showPrompt(promptType, false, this);
                    }
                }

                if (npcConfig.getAllowEvent())
                {
                    ApplicationFacade.getInstance().SendNotification("NPC_EVENT_END", this);
                }
            }
        }

        /// <summary>
        /// Override hook; the default is the config's prompt type, and values of zero or below mean
        /// no prompt is shown.
        /// </summary>
        protected virtual int getPromptType(NPCConfigData npcConfig, IFightPlayer player)
        {
            return npcConfig.getNpcPromptType();
        }

        /// <summary>
        /// The single active magic effect; its parameter, remaining time, dispose mode and callback
        /// are in the fields below.
        /// </summary>
        private GameObject m_magicEffectGo = null;
        private object m_magicParam = null;
        private float m_magicEffectDuration = 0f;
        private bool m_magicAutoDispose = false;
        private UIStatic.UIDelegate<GameObject, object> m_magicEffectCallback;

        private NPCConfigData.NPCResData m_tmpResData = null;

        public AnimationFrame m_animationFrame;

        /// <summary>
        /// Render timestamps: OnPreRenderObject writes currentUpdateTime, and Update compares it
        /// with lastUpdateTime once per frame.
        /// </summary>
        private float lastUpdateTime = 0;
        private float currentUpdateTime = 0;
        
        /// <summary>
        /// Set while story mode is on and cleared when the last prompt user releases; Update uses
        /// it to bring the prompt back after story mode.
        /// </summary>
        private bool hideOnStoryMode = false;
    };
};
