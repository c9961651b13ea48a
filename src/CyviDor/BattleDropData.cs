/*
 * Holds one editable drop path as five parallel lists, with one entry per path point: position
 * offset, left and right Bezier handle offsets, speed additive and keep time. addNew and removeAt
 * grow and shrink the lists together, and getCount reports the length of the position list. The
 * per-index getters fall back to entry 0 when the index is past the end, and to zero when the list
 * is empty. When dataScale is nonzero and dataScaleEnable is set, position offsets and speed
 * additives are widened through UtilityFunction.rangeNumber. getBezierPoints copies the raw
 * offsets into a caller's list.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    using UnityEngine;

    public class BattleDropData : MonoBehaviour
    {
        /// <summary>
        /// Copied into the curve's smoothly flag by the particle that follows this path.
        /// </summary>
        public bool smoothly;
        /// <summary>
        /// Spread factor. When it is nonzero and dataScaleEnable is true, the position and speed
        /// getters add rangeNumber(-c·dataScale, c·dataScale) to one component c.
        /// </summary>
        public float dataScale;
        /// <summary>
        /// Starting speed handed to the route updater when a particle begins moving along this
        /// path; minSpeed below is passed the same way as its lower bound.
        /// </summary>
        public Vector3 defaultSpeed = Vector3.zero;
        public Vector3 minSpeed = Vector3.zero;
        public bool dataScaleEnable = true;

        /// <summary>
        /// The five lists below are kept index-aligned, so entry i of each describes path point i;
        /// they are hidden from the default inspector.
        /// </summary>
        [HideInInspector]
        public List<Vector3> positionOffsets = new List<Vector3>();
        [HideInInspector]
        public List<Vector3> leftHandleOffsets = new List<Vector3>();
        [HideInInspector]
        public List<Vector3> rightHandleOffsets = new List<Vector3>();
        [HideInInspector]
        public List<Vector3> speedAdditives = new List<Vector3>();
        [HideInInspector]
        public List<float> keepTimes = new List<float>();

        #region
        /// <summary>
        /// Appends a zero entry to every list so that all five stay the same length.
        /// </summary>
        public void addNew()
        {
            positionOffsets.Add(Vector3.zero);
            leftHandleOffsets.Add(Vector3.zero);
            rightHandleOffsets.Add(Vector3.zero);
            speedAdditives.Add(Vector3.zero);
            keepTimes.Add(0);
        }
        /// <summary>
        /// Negative indices are ignored. Each list is checked on its own, so an index past the end
        /// of a shorter list still removes from the longer ones.
        /// </summary>
        public void removeAt(int index)
        {
            if (index < 0)
                return;

            if (index < positionOffsets.Count)
                positionOffsets.RemoveAt(index);

            if (index < leftHandleOffsets.Count)
                leftHandleOffsets.RemoveAt(index);

            if (index < rightHandleOffsets.Count)
                rightHandleOffsets.RemoveAt(index);

            if (index < speedAdditives.Count)
                speedAdditives.RemoveAt(index);

            if (index < keepTimes.Count)
                keepTimes.RemoveAt(index);
        }
        /// <summary>
        /// The point count comes from the position list alone; the other lists are expected to
        /// match it.
        /// </summary>
        public int getCount()
        {
            return positionOffsets.Count;
        }
        /// <summary>
        /// An index past the end returns entry 0 instead, and an empty list returns zero. A
        /// negative index is not redirected and goes straight to the list indexer.
        /// </summary>
        public Vector3 getPositionOffset(int index)
        {
            if (index < positionOffsets.Count)
            {
                // Only the first nonzero component, checked in x, y, z order, is spread. Example:
                // offset (0, 2, 3) with dataScale 0.5 skips x, adds rangeNumber(-1, 1) to y, and
                // leaves z as stored.
                if (dataScale != 0 && dataScaleEnable)
                {
                    // Vector3 is a struct, so changing tempData leaves the stored entry untouched.
                    Vector3 tempData = positionOffsets[index];
                    if (tempData.x != 0)
                    {
                        float tempValue = tempData.x * dataScale;
                        tempData.x += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    else if (tempData.y != 0)
                    {
                        float tempValue = tempData.y * dataScale;
                        tempData.y += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    else if (tempData.z != 0)
                    {
                        float tempValue = tempData.z * dataScale;
                        tempData.z += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    return tempData;
                }
                return positionOffsets[index];
            }
            else if (positionOffsets.Count > 0)
            {
                // Same spread as above, applied to the fallback entry 0.
                if (dataScale != 0 && dataScaleEnable)
                {
                    Vector3 tempData = positionOffsets[0];
                    if (tempData.x != 0)
                    {
                        float tempValue = tempData.x * dataScale;
                        tempData.x += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    else if (tempData.y != 0)
                    {
                        float tempValue = tempData.y * dataScale;
                        tempData.y += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    else if (tempData.z != 0)
                    {
                        float tempValue = tempData.z * dataScale;
                        tempData.z += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    return tempData;
                }
                return positionOffsets[0];
            }
            return Vector3.zero;
        }
        /// <summary>
        /// Handle offsets are returned as stored, with the same fallback to entry 0 and to zero as
        /// the position getter; no scaling applies to them.
        /// </summary>
        public Vector3 getLeftHandleOffset(int index)
        {
            if (index < leftHandleOffsets.Count)
            {
                return leftHandleOffsets[index];
            }
            else if (leftHandleOffsets.Count > 0)
            {
                return leftHandleOffsets[0];
            }
            return Vector3.zero;
        }
        public Vector3 getRightHandleOffset(int index)
        {
            if (index < rightHandleOffsets.Count)
            {
                return rightHandleOffsets[index];
            }
            else if (rightHandleOffsets.Count > 0)
            {
                return rightHandleOffsets[0];
            }
            return Vector3.zero;
        }
        /// <summary>
        /// Uses the same index fallback and single-component spread as getPositionOffset, applied
        /// to the speed additive list.
        /// </summary>
        public Vector3 getSpeedAdditive(int index)
        {
            if (index < speedAdditives.Count)
            {
                if (dataScale != 0 && dataScaleEnable)
                {
                    Vector3 tempData = speedAdditives[index];
                    if (tempData.x != 0)
                    {
                        float tempValue = tempData.x * dataScale;
                        tempData.x += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    else if (tempData.y != 0)
                    {
                        float tempValue = tempData.y * dataScale;
                        tempData.y += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    else if (tempData.z != 0)
                    {
                        float tempValue = tempData.z * dataScale;
                        tempData.z += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    return tempData;
                }
                return speedAdditives[index];
            }
            else if (speedAdditives.Count > 0)
            {
                if (dataScale != 0 && dataScaleEnable)
                {
                    Vector3 tempData = speedAdditives[0];
                    if (tempData.x != 0)
                    {
                        float tempValue = tempData.x * dataScale;
                        tempData.x += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    else if (tempData.y != 0)
                    {
                        float tempValue = tempData.y * dataScale;
                        tempData.y += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    else if (tempData.z != 0)
                    {
                        float tempValue = tempData.z * dataScale;
                        tempData.z += UtilityFunction.rangeNumber(-tempValue, tempValue);
                    }
                    return tempData;
                }
                return speedAdditives[0];
            }
            return Vector3.zero;
        }
        /// <summary>
        /// Keep time for a point, falling back to entry 0, or to 0 when the list is empty.
        /// </summary>
        public float getKeepTime(int index)
        {
            if (index < keepTimes.Count)
            {
                return keepTimes[index];
            }
            else if (keepTimes.Count > 0)
            {
                return keepTimes[0];
            }
            return 0;
        }
        /// <summary>
        /// Rebuilds the caller's list from the raw stored offsets, without any dataScale spread. It
        /// loops over the position list's count and uses that index on both handle lists, so those
        /// lists must be at least as long.
        /// </summary>
        public void getBezierPoints(List<BezierPoint> points)
        {
            // The list is cleared first, so earlier contents are replaced rather than appended to.
            points.Clear();

            int count = positionOffsets.Count;
            for (int i = 0; i < count; ++i)
            {
                points.Add(new BezierPoint(positionOffsets[i], leftHandleOffsets[i], rightHandleOffsets[i]));
            }
        }
        #endregion
    }
}
