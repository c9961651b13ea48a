/*
 * Moves one drop particle along a Bezier path built from a BattleDropData, then waits a set time
 * before reporting complete. setupParticle starts the move. After that, an outside caller drives
 * update with a frame delta: update advances a RouteUpdater ratio and places the transform on the
 * curve, and once the route ends it counts down the end wait. With a dynamic destination, update
 * re-aims the last point each time at the player's upper body, and does nothing while no player is
 * set. OnDestroy marks the particle disposed, after which every guarded method returns without
 * acting.
 */
namespace CyviDor
{
    using UnityEngine;
    using CyviDor;

    /// <summary>
    /// 战斗掉落粒子
    /// </summary>
    public class BattleDropParticle : MonoBehaviour, IBattleDropClip
    {
        /// <summary>
        /// Target for dynamic destinations; it is cleared on destroy.
        /// </summary>
        private IPlayer m_player;
        /// <summary>
        /// m_moving is true while the particle is on the route; m_isComplete is set after the end
        /// wait or by complete().
        /// </summary>
        private bool m_moving;
        private bool m_isComplete;
        private RouteUpdater m_updater;
        private BezierCurve m_curve;
        private IBattleDropClip m_nextClip;
        private DropItemVO m_dropData;
        private int m_dropNum;                                  //掉落量
        private object m_dropParam;
        private bool m_dynamicDestination;
        private float m_endWaitDuration = 0;
        private bool m_autoRecycle;
        private bool m_disposed;

        #region
        /// <summary>
        /// The curve and updater are created on first use and reused by later moves; startMove
        /// clears them before filling them again.
        /// </summary>
        protected void initCurve()
        {
            if (m_curve == null)
            {
                m_curve = new BezierCurve();
                m_curve.smoothly = true;
            }
            if (m_updater == null)
            {
                m_updater = new RouteUpdater();
                m_updater.useSpeedAdditive = true;
            }
        }
        /// <summary>
        /// 设置是否自动回收
        /// </summary>
        /// <param name="value"></param>
        public void setAutoRecycle(bool value)
        {
            m_autoRecycle = value;
        }
        /// <summary>
        /// 获取是否自动回收
        /// </summary>
        public bool isAutoRecycle
        {
            get
            {
                return m_autoRecycle;
            }
        }
        /// <summary>
        /// 设置是否使用动态终点
        /// </summary>
        public void useDynamicDestination(bool value)
        {
            m_dynamicDestination = value;
        }
        /// <summary>
        /// 获取是否使用动态终点
        /// </summary>
        public bool isDynamicDestination
        {
            get
            {
                return m_dynamicDestination;
            }
        }
        /// <summary>
        /// 设置角色出生
        /// </summary>
        public void setBorn(IPlayer player)
        {
            if (player != null)
            {
                // Places the particle at half the player's height above the player's position.
                Vector3 pos = player.getPosition3() + new Vector3(0, player.getPlayerHeight() * 0.5f, 0);
                this.transform.position = pos;
            }
        }
        /// <summary>
        /// 设置出生点
        /// </summary>
        public void setBornPosition(Vector3 pos)
        {
            if (m_disposed)
                return;

            // While moving, the curve points are shifted by the same delta as the transform, so
            // the path follows the new start. Example: moving from (0,0,0) to (1,0,0) passes
            // (1,0,0) to setPointValueOffset for every point.
            if (m_moving)
            {
                Vector3 lastPos = transform.position;

                transform.position = pos;
                Vector3 deltaOffset = pos - lastPos;
                var tempCount = m_curve.getCount();
                for (int i = 0; i < tempCount; ++i)
                {
                    m_curve.setPointValueOffset(i, deltaOffset);
                }
            }
            else
            {
                transform.position = pos;
            }
        }
        public void setPlayer(IPlayer player)
        {
            m_player = player;
        }
        protected Vector3 getDestination()
        {
            if (m_player != null)
            {
                // The aim point is 0.9 of the player's height above its position; with no player
                // this returns the world origin.
                return m_player.getPosition3() + new Vector3(0, m_player.getPlayerHeight() * 0.9f, 0);
            }
            return Vector3.zero;
        }

        public void update(float deltaTime)
        {
            if (m_disposed)
                return;

            // A dynamic destination needs a player; until one is set, the particle neither moves
            // nor counts down its end wait.
            if(m_dynamicDestination && null == m_player)
            {
                return;
            }

            if (m_isComplete)
            {
                return;
            }

            if (m_moving)               //开始移动
            {
                if (m_dynamicDestination)
                {
                    // The last point is moved in both the updater and the curve, so speed and
                    // position work toward the same target.
                    Vector3 destination = getDestination();
                    m_updater.setPoint(m_curve.getCount() - 1, destination);
                    m_curve.setPointValue(m_curve.getCount() - 1, destination);
                }

                // The updater turns elapsed time into a curve ratio, which calculatePosition maps
                // to a point on the path.
                float ratio = m_updater.update(deltaTime);
                if (m_updater.isComplete())             //移动完成
                {
                    // On the frame the route completes, the transform is not moved again and keeps
                    // its position from the previous update.
                    m_moving = false;
                }
                else
                {
                    transform.position = m_curve.calculatePosition(ratio);
                }
            }
            else                        //结束待机
            {
                // End wait example: with endWaitDuration 0.5 and frames of 0.25, the particle
                // completes on the second update after arriving.
                m_endWaitDuration -= deltaTime;
                if (m_endWaitDuration <= 0)
                {
                    m_isComplete = true;
                }
            }
        }
        public bool isComplete()
        {
            return m_isComplete;
        }
        /// <summary>
        /// Stops the move and marks the particle complete, so after this isComplete is true and
        /// update does nothing.
        /// </summary>
        public void complete()
        {
            m_moving = false;
            m_isComplete = true;
        }
        /// <summary>
        /// Entry point for a move; does nothing once the particle is disposed.
        /// </summary>
        public void setupParticle(float endWaitDuration, Vector3 startPosition, Vector3 destPosition, BattleDropData dropData)
        {
            if (m_disposed)
                return;

            startMove(endWaitDuration, startPosition, destPosition, dropData);
        }
        public void show()
        {
            if (m_disposed)
                return;

            //如果在屏幕中显示
            if (this.gameObject.activeSelf)
                return;
            this.gameObject.SetActive(true);
        }
        public void hide()
        {
            if (m_disposed)
                return;

            if (!this.gameObject.activeSelf)
                return;
            this.gameObject.SetActive(false);
        }
        /// <summary>
        /// 移动
        /// </summary>
        protected void startMove(float endWaitDuration, Vector3 startPosition, Vector3 destPosition, BattleDropData dropData)
        {
            // The order matters. Flags and the end wait are set, the curve and updater are
            // cleared, and the born position is placed before any points are added, so the shift
            // in setBornPosition never touches the new points.
            initCurve();

            m_isComplete = false;
            m_moving = true;
            m_curve.clearPoints();
            m_updater.clear();
            m_endWaitDuration = endWaitDuration;
            // The particle starts at startPosition plus the first point's offset.
            setBornPosition(startPosition + dropData.getPositionOffset(0));
            m_curve.smoothly = dropData.smoothly;
            m_updater.setSpeed(dropData.defaultSpeed);
            m_updater.setMinSpeed(dropData.minSpeed);
            int count = dropData.getCount();
            for (int i = 0; i < count; ++i)
            {
                // With a dynamic destination, the final point is destPosition itself with no
                // offset; every other point is startPosition plus its offset. Example: start
                // (0,0,0) with offsets (0,0,0) and (1,2,0) gives points at those same positions.
                if (i == count - 1 && m_dynamicDestination)
                {
                    m_curve.setPoint(i, destPosition, dropData.getLeftHandleOffset(i), dropData.getRightHandleOffset(i));
                    m_updater.setPoint(i, destPosition);
                }
                else
                {
                    m_curve.setPoint(i, startPosition + dropData.getPositionOffset(i), dropData.getLeftHandleOffset(i), dropData.getRightHandleOffset(i));
                    m_updater.setPoint(i, startPosition + dropData.getPositionOffset(i));
                }

                // The speed additive and keep time are set for every point, including the final
                // one.
                m_updater.setSpeedAdditive(i, dropData.getSpeedAdditive(i));
                m_updater.setDelay(i, dropData.getKeepTime(i));
            }

            //重置
            m_updater.reset();
        }
        #endregion

        /// <summary>
        /// 获取或设置下一节掉落片夹
        /// </summary>
        public IBattleDropClip nextClip
        {
            get
            {
                return m_nextClip;
            }
            set
            {
                m_nextClip = value;
            }
        }
        /// <summary>
        /// 获取或设置掉落数据
        /// </summary>
        public DropItemVO dropData
        {
            get
            {
                return m_dropData;
            }
            set
            {
                m_dropData = value;
            }
        }
        /// <summary>
        /// 获取或设置掉落值
        /// </summary>
        public int dropNum
        {
            get
            {
                return m_dropNum;
            }
            set
            {
                m_dropNum = value;
            }
        }
        /// <summary>
        /// 获取或设置掉落参数
        /// </summary>
        public object dropParam
        {
            get
            {
                return m_dropParam;
            }
            set
            {
                m_dropParam = value;
            }
        }
        /// <summary>
        /// 获取显示对象
        /// </summary>
        public GameObject visualObject
        {
            get
            {
                // this == null uses Unity's overloaded comparison, which is true once the object
                // has been destroyed.
                if (m_disposed || this == null || this.gameObject == null)
                    return null;

                return this.gameObject;
            }
        }
        /// <summary>
        /// 销毁释放，销毁=释放
        /// </summary>
        void OnDestroy()
        {
            // Once m_disposed is set, setBornPosition, update, setupParticle, show and hide return
            // early, and visualObject returns null.
            if (m_disposed)
                return;

            m_player = null;
            m_disposed = true;
        }
    }
}
