/*
 * Moves an NPC along the x axis over a timed leg and keeps its floating header UI (name, food
 * icon, fight marker) over it. Callers set id, data, time and start/end x, then call updateMove
 * each frame until it returns true. initTransform must run first, because movement, model
 * parenting and the position members all use the cached transform. Once a header is set, show and
 * hide toggle it with the object, and destroyHeader, also run from OnDestroy, disposes it. Many
 * ISceneNPCObject members outside this movement are empty or return fixed defaults.
 */
using UnityEngine;

namespace CyviDor
{
    public class SceneRobNPCObject : MonoBehaviour, ISceneNPCObject
    {
        protected int m_id = 0;
        protected int m_charId = 0;
        /// <summary>
        /// Shared data whose state field is polled on each updateMove; while it is null the fight
        /// marker is never touched.
        /// </summary>
        protected RobScenePartData.RobNPCData m_data;
        /// <summary>
        /// Last seen m_data.state; starting at -1 makes the first updateMove with data apply show
        /// or hide to the fight marker.
        /// </summary>
        protected int m_lastState = -1;

        /// <summary>
        /// Counts down from m_totalTime during updateMove and is rewound to m_totalTime when a leg
        /// completes.
        /// </summary>
        protected float m_leftTime = 0f;
        protected float m_totalTime = 0f;
        /// <summary>
        /// Only x coordinates: updateMove interpolates x between these, and y and z keep their
        /// current values.
        /// </summary>
        protected float m_startPosition = 0f;
        protected float m_endPosition = 0f;

        protected Transform m_cachedTransform = null;
        protected BoxCollider m_boxCollider = null;

        protected int m_modelID = 0;
        protected GameObject m_model = null;
        protected ShipHeaderInfoView m_header;

        public static int RobCharId = 0;

        #region MonoBehaviour
        /// <summary>
        /// Must be called before updateMove, setModel, either setPosition, getPosition or
        /// setRotation, since they all dereference m_cachedTransform.
        /// </summary>
        public void initTransform()
        {
            m_cachedTransform = transform;
        }
        #endregion

        /// <summary>
        /// Ties disposal of the header UI to the destruction of this object.
        /// </summary>
        void OnDestroy()
        {
            destroyHeader();
        }

        #region ISceneNPCObject
        public void setId(int value)
        {
            m_id = value;
        }

        public int getId()
        {
            return m_id;
        }

        public void setCharId(int value)
        {
            m_charId = value;
        }

        public int getCharId()
        {
            return m_charId;
        }

        public void setData(RobScenePartData.RobNPCData data)
        {
            m_data = data;
        }

        /// <summary>
        /// left is the time remaining in the current leg and total its full length; passing left
        /// equal to total starts the leg at the start position.
        /// </summary>
        public void setTime(float left, float total)
        {
            m_leftTime = left;
            m_totalTime = total;
        }

        public void setPosition(float start, float end)
        {
            m_startPosition = start;
            m_endPosition = end;
        }

        /// <summary>
        /// Advances the leg by deltaTime and returns true once it reaches the end. Example: start
        /// 0, end 10, total 4 and left 4 with deltaTime 1 leaves left 3, progress 0.25 and x 2.5.
        /// </summary>
        public bool updateMove(float deltaTime)
        {
            m_leftTime -= deltaTime;

            // 计算百分比
            float progress = (m_totalTime - m_leftTime) / m_totalTime;
            // Clamping keeps x inside the start-end span when left overshoots below zero or a
            // caller passes left larger than total.
            if (progress < 0f)
            {
                progress = 0f;
            }
            else if (progress > 1f)
            {
                progress = 1f;
            }

            // NPC移动
            Vector3 position = m_cachedTransform.position;
            position.x = Mathf.Lerp(m_startPosition, m_endPosition, progress);
            m_cachedTransform.position = position;

            // 头顶信息位置更新
            updateHeaderPosition(position);

            // 状态改变
            if (m_data != null && m_lastState != m_data.state)
            {
                m_lastState = m_data.state;
                // State 2 shows the fight-state container and any other state hides it; this runs
                // only on a state change, not every frame.
                if (m_lastState == 2)
                {
                    if (m_header != null)
                    {
                        m_header.fightStateContainer.show();
                    }
                }
                else
                {
                    if (m_header != null)
                    {
                        m_header.fightStateContainer.hide();
                    }
                }
            }

            // Rewinding m_leftTime means another call without setTime restarts the same leg from
            // the start position.
            if (progress >= 1f)
            {
                m_leftTime = m_totalTime;

                // 到达此状态下的终点了
                return true;
            }

            // 还在移动中
            return false;
        }

        public void setModelID(int modelID)
        {
            m_modelID = modelID;
        }

        public int getModelID()
        {
            return m_modelID;
        }

        /// <summary>
        /// Parents the model under this transform at its local origin so it follows updateMove;
        /// passing null only clears the reference.
        /// </summary>
        public void setModel(GameObject model)
        {
            m_model = model;
            if (m_model != null)
            {
                m_model.transform.parent = m_cachedTransform;
                m_model.transform.localPosition = Vector3.zero;
            }
        }

        public GameObject getModel()
        {
            return m_model;
        }

        public void setHeader(ShipHeaderInfoView header)
        {
            m_header = header;
        }

        /// <summary>
        /// icon is 1-based: icon 3 selects sprite "asset3" and reads entry 2 of the size and offset
        /// arrays, so icon must lie between 1 and the array lengths.
        /// </summary>
        public void updateFood(int icon)
        {
            if (m_header != null)
            {
                m_header.foodIconSprite.spriteName = string.Format("asset{0}", icon);
                m_header.foodIconSprite.width = (int)m_header.foodIconsSize[icon - 1].x;
                m_header.foodIconSprite.height = (int)m_header.foodIconsSize[icon - 1].y;
                m_header.foodIconSprite.x = m_header.foodIconsOffset[icon - 1].x;
                m_header.foodIconSprite.y = m_header.foodIconsOffset[icon - 1].y;
            }
        }

        /// <summary>
        /// The label text is wrapped in [b]...[-] markup. The name turns green when m_charId equals
        /// GameCommonInfo.MY_UID and white otherwise.
        /// </summary>
        public void updateName(string name)
        {
            if (m_header != null)
            {
                m_header.playerNameLabel.text = string.Format("[b]{0}[-]", name);
				if (m_charId == GameCommonInfo.MY_UID)
				{
                	m_header.playerNameLabel.color = Color.green;
				}
				else
				{
					m_header.playerNameLabel.color = Color.white;
				}
            }
        }

        /// <summary>
        /// Projects the world position into UI space twice: at pos for the foot container, and
        /// raised by getHeight for the head container. Does nothing without a header.
        /// </summary>
        public void updateHeaderPosition(Vector3 pos)
        {
            if (m_header == null)
            {
                return;
            }

            Vector3 result = Vector3.zero;
            UIUtility.worldToUIPosition(pos, ref result);
            m_header.footContainer.transform.position = result;

            result = Vector3.zero;
            UIUtility.worldToUIPosition(pos + new Vector3(0f, getHeight(), 0f), ref result);
            m_header.headContainer.transform.position = result;
        }

        /// <summary>
        /// Nulling the reference turns later calls, such as OnDestroy after an explicit call, into
        /// no-ops.
        /// </summary>
        public void destroyHeader()
        {
            if (m_header != null)
            {
                UIWrapperHelper.instance.dispose(m_header.gameObject, false, true);
                m_header = null;
            }
        }

        /// <summary>
        /// show and hide toggle the object and its header together; isVisible reads only the
        /// object's own active flag.
        /// </summary>
        public void show()
        {
            gameObject.SetActive(true);
            if (m_header != null)
            {
                m_header.show();
            }
        }

        /// <summary>
        /// Reports rendering even while the object is hidden.
        /// </summary>
        public bool isRendering()
        {
            return true;
        }

        public bool isVisible()
        {
            return gameObject.activeSelf;
        }

        public void hideSelf()
        {
            hide();
        }

        public void hide()
        {
            gameObject.SetActive(false);
            if (m_header != null)
            {
                m_header.hide();
            }
        }

        public void showWithoutArea()
        {
            show();
        }

        public void showAreas()
        {
        }

        public void hideAreas()
        {
        }

        /// <summary>
        /// Always reads false and ignores assignment.
        /// </summary>
        public bool isDisabled
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// From here through getActiveCondition, setters do nothing and getters return 0 or an
        /// empty string.
        /// </summary>
        public void setNPCID(int value)
        {
        }

        public int getNPCID()
        {
            return 0;
        }

        public int getNPCParam()
        {
            return 0;
        }

        public int getNPCType()
        {
            return 0;
        }

        public int getBuildingType()
        {
            return 0;
        }

        public int getIslandID()
        {
            return 0;
        }

        public void setIslandID(int id)
        {
        }

        public string getShowCondition()
        {
            return string.Empty;
        }

        public string getActiveCondition()
        {
            return string.Empty;
        }

        public GameObject getVisualObject()
        {
            return gameObject;
        }

        public void setNPCState(int state, object param)
        {
        }

        public void setEnterArea(SceneTriggerArea area)
        {
        }

        public void setLeaveArea(SceneTriggerArea area)
        {
        }

        public void setEnterAreaSize(Vector3 size, Vector3 center)
        {
        }

        public void setLeaveAreaSize(Vector3 size, Vector3 center)
        {
        }

        /// <summary>
        /// Unlike setPosition(float, float), which only stores the x range for updateMove, this
        /// overload moves the transform immediately.
        /// </summary>
        public void setPosition(Vector3 position)
        {
            m_cachedTransform.position = position;
        }

        public void setRotation(Vector3 rotation)
        {
            m_cachedTransform.eulerAngles = rotation;
        }

        public Vector3 getPosition()
        {
            return m_cachedTransform.position;
        }

        /// <summary>
        /// The auto-find and leave positions are both the current transform position.
        /// </summary>
        public Vector3 getAutoFindPosition()
        {
            return getPosition();
        }

        public Vector3 getLeavePosition()
        {
            return getPosition();
        }

        public Vector3 getLeaveRotation()
        {
            return m_cachedTransform.eulerAngles;
        }

        /// <summary>
        /// Height is the top of the box collider along local y (center.y + size.y / 2, so center 1
        /// and size 4 give 3), or 3 without a collider; updateHeaderPosition adds it above the
        /// feet.
        /// </summary>
        public float getHeight()
        {
            return m_boxCollider != null ? m_boxCollider.center.y + m_boxCollider.size.y * 0.5f : 3f;
        }

        public bool isInEnterArea(IFightPlayer player)
        {
            return false;
        }

        /// <summary>
        /// The effect, prompt, player-notification, distance-viewer and locate-icon members below
        /// are empty, and getBattleLocateIcon returns null.
        /// </summary>
        public void showHeadMagicEffect(GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
        }

        public void showBodyMagicEffect(GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
        }

        public void showFootMagicEffect(GameObject effect, float duration, bool follow = true, UIStatic.UIDelegate<GameObject, object> callback = null, object param = null, bool autoDispose = false)
        {
        }

        public void showPrompt(int type, bool show = true, object user = null)
        {
        }

        public void notifyPlayerEnter(IFightPlayer player, bool addOnly = false)
        {
        }

        public void notifyPlayerExit(IFightPlayer player, bool removeOnly = false)
        {
        }

        public void activeDistanceViewer()
        {
        }

        public void deactiveDistanceViewer()
        {
        }

        public void initVisualObject()
        {
        }
        
        public void setBattleLocateIcon(BattleLocateIcon icon)
        {
        }

        public BattleLocateIcon getBattleLocateIcon()
        {
            return null;
        }

        /// <summary>
        /// Does nothing; header cleanup goes through destroyHeader.
        /// </summary>
        public void dispose()
        {
        }
        #endregion
    }
}
