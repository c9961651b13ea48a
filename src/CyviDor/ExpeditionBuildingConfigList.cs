/*
 * Runs the dissolve animation across a group of cells and reports once all of them have finished.
 * Awake points every cell's show and hide callbacks at one counter. A show or hide call sets the
 * state and resets the counter. Update then fires the matching list-level callback once the
 * counter reaches the cell count, and goes back to idle.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class ExpeditionBuildingConfigList : MonoBehaviour
    {
        public List<ExpeditionCellConfig> cellObjects;

        //动画完成回调函数
        public UIStatic.UIDelegate<object> callback4ShowCompleted;
        public UIStatic.UIDelegate<object> callback4HideCompleted;

        /// <summary>
        /// Counts completion callbacks from cells since the last show or hide start; both
        /// directions share it.
        /// </summary>
        private int m_completedCount = 0;
        private int m_state = 0;//0:'default', 1:show, 2:hide

        private void Awake()
        {
            Awark();
        }

        /// <summary>
        /// Replaces any callbacks already set on the cells, so this list owns them. cellObjects
        /// must be assigned by Awake and hold no null entries.
        /// </summary>
        private void Awark()
        {
            for (int i = cellObjects.Count, j = 0; j < i; j++)
            {
                cellObjects[j].callback4ShowCompleted = onCallback4AniamtionCompleted;
                cellObjects[j].callback4HideCompleted = onCallback4AniamtionCompleted;
            }
        }

        public void Update()
        {
            if (m_state == 0)
            {
                return;
            }
            int count = cellObjects.Count;
            // With >=, an empty cellObjects completes on the first Update after a start.
            if (m_completedCount >= count)
            {
                if (m_state == 1)
                {
                    m_state = 0;

                    if (callback4ShowCompleted != null)
                    {
                        callback4ShowCompleted(this);
                    }
                }
                else if(m_state == 2)
                {
                    m_state = 0;

                    if (callback4HideCompleted != null)
                    {
                        callback4HideCompleted(this);
                    }
                }
            }
        }

        //需要执行动画的物体可以用这个函数
        public void doCellShowAnimation(bool immediately = false)
        {
            // The state and counter are set before the loop, so callbacks made during the loop are
            // counted rather than wiped.
            m_state = 1;
            m_completedCount = 0;

            int count = cellObjects.Count;
            int i = 0;

            // Immediate cell calls report back synchronously, so the count reaches its total
            // inside this loop and Update reports completion on the next frame.
            if(immediately)
            {
                for (; i < count; i++)
                {
                    cellObjects[i].doObjectsShowAnimationImmediately();
                }
            }
            else
            {
                for (; i < count; i++)
                {
                    cellObjects[i].doObjectsShowAnimation();
                }
            }
        }

        /// <summary>
        /// Mirrors the show path, with state 2 and the hide callbacks.
        /// </summary>
        public void doCellHideAnimation(bool immediately)
        {
            m_state = 2;
            m_completedCount = 0;

            int count = cellObjects.Count;
            int i = 0;

            if (immediately)
            {
                for (; i < count; i++)
                {
                    cellObjects[i].doObjectsHideAnimationImmediately();
                }
            }
            else
            {
                for (; i < count; i++)
                {
                    cellObjects[i].doObjectsHideAnimation();
                }
            }
        }

        /// <summary>
        /// Does not check which cell finished; each callback adds one.
        /// </summary>
        private void onCallback4AniamtionCompleted(object obj)
        {
            m_completedCount++;
        }
    }
}
