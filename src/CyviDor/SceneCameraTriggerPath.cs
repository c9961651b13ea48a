/*
 * An ordered camera path built from SceneCameraPoint components, plus whole-path smoothing and
 * reset settings. Each point has one duration and four easing methods (position, rotation, offset,
 * FOV), held in lists parallel to path. addPoint and addPointAt keep those lists aligned by adding
 * a zero time and Linear methods at the new index, and the remove methods take the same index out
 * of each list that is long enough to hold it. setTime and setMethod first pad or trim their list
 * to path.Count, so lists edited by hand in the inspector are realigned on the next write. The
 * getters return 0, Linear or null for an out-of-range index instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;


namespace CyviDor
{
    public class SceneCameraTriggerPath : MonoBehaviour, ISceneCameraTriggerPath
    {
        public float smoothTime;

        public UITweener.Method smoothPositionMethod;

        public UITweener.Method smoothRotationMethod;

        public UITweener.Method smoothOffsetMethod;

        public UITweener.Method smoothFOVMethod;

        public float resetTime;

        /// <summary>
        /// Points in playback order. addPoint and addPointAt refuse a point that is already
        /// present.
        /// </summary>
        public List<SceneCameraPoint> path = new List<SceneCameraPoint>();

        /// <summary>
        /// Entry i of times and of each method list belongs to path[i]. The lengths can drift if
        /// the lists are edited directly, and the set methods realign them.
        /// </summary>
        public List<float> times = new List<float>();

        public List<UITweener.Method> positionMethods = new List<UITweener.Method>();

        public List<UITweener.Method> rotationMethods = new List<UITweener.Method>();

        public List<UITweener.Method> offsetMethods = new List<UITweener.Method>();

        public List<UITweener.Method> fovMethods = new List<UITweener.Method>();

        public bool addPoint(SceneCameraPoint point)
        {
            // A duplicate is rejected with false and every list is left unchanged.
            if (!path.Contains(point))
            {
                // The index is taken before Add so that it names the slot the point lands in.
                // setMethod then pads each method list up to path.Count and writes Linear there.
                int targetIndex = path.Count;
                path.Add(point);
                times.Add(0f);
                setPositionMethod(targetIndex, UITweener.Method.Linear);
                setRotationMethod(targetIndex, UITweener.Method.Linear);
                setOffsetMethod(targetIndex, UITweener.Method.Linear);
                setFOVMethod(targetIndex, UITweener.Method.Linear);
                return true;
            }

            return false;
        }

        public bool addPointAt(int index, SceneCameraPoint point)
        {
            if (!path.Contains(point))
            {
                // Out-of-range indices are clamped. For example, -3 becomes 0, and 99 on a
                // four-point path becomes 4, which takes the append branch.
                if (index < 0)
                {
                    index = 0;
                }
                else if (index >= path.Count)
                {
                    index = path.Count;
                }

                if (index >= path.Count)
                {
                    path.Add(point);
                    times.Add(0f);
                    setPositionMethod(index, UITweener.Method.Linear);
                    setRotationMethod(index, UITweener.Method.Linear);
                    setOffsetMethod(index, UITweener.Method.Linear);
                    setFOVMethod(index, UITweener.Method.Linear);
                }
                else
                {
                    // Inserting shifts later entries right. Each method list gets a matching
                    // insert if it already reaches index; otherwise setMethod pads it to
                    // path.Count, which already counts the new point.
                    path.Insert(index, point);
                    times.Insert(index, 0f);
                    if (index < positionMethods.Count)
                    {
                        positionMethods.Insert(index, UITweener.Method.Linear);
                    }
                    else
                    {
                        setPositionMethod(index, UITweener.Method.Linear);
                    }

                    if (index < rotationMethods.Count)
                    {
                        rotationMethods.Insert(index, UITweener.Method.Linear);
                    }
                    else
                    {
                        setRotationMethod(index, UITweener.Method.Linear);
                    }

                    if (index < offsetMethods.Count)
                    {
                        offsetMethods.Insert(index, UITweener.Method.Linear);
                    }
                    else
                    {
                        setOffsetMethod(index, UITweener.Method.Linear);
                    }

                    if (index < fovMethods.Count)
                    {
                        fovMethods.Insert(index, UITweener.Method.Linear);
                    }
                    else
                    {
                        setFOVMethod(index, UITweener.Method.Linear);
                    }
                }

                return true;
            }

            return false;
        }

        public void removePoint(SceneCameraPoint point)
        {
            int targetIndex = path.IndexOf(point);
            if (targetIndex != -1)
            {
                path.RemoveAt(targetIndex);
                // A parallel list is shortened only if it actually holds that index, so a list
                // shorter than path does not throw.
                if (targetIndex < times.Count)
                {
                    times.RemoveAt(targetIndex);
                }

                if (targetIndex < positionMethods.Count)
                {
                    positionMethods.RemoveAt(targetIndex);
                }

                if (targetIndex < rotationMethods.Count)
                {
                    rotationMethods.RemoveAt(targetIndex);
                }

                if (targetIndex < offsetMethods.Count)
                {
                    offsetMethods.RemoveAt(targetIndex);
                }

                if (targetIndex < fovMethods.Count)
                {
                    fovMethods.RemoveAt(targetIndex);
                }
            }
        }

        /// <summary>
        /// Works like removePoint but by position, and an invalid index is ignored.
        /// </summary>
        public void removePointAt(int index)
        {
            if (index >= 0 && index < path.Count)
            {
                path.RemoveAt(index);
                if (index < times.Count)
                {
                    times.RemoveAt(index);
                }

                if (index < positionMethods.Count)
                {
                    positionMethods.RemoveAt(index);
                }

                if (index < rotationMethods.Count)
                {
                    rotationMethods.RemoveAt(index);
                }

                if (index < offsetMethods.Count)
                {
                    offsetMethods.RemoveAt(index);
                }

                if (index < fovMethods.Count)
                {
                    fovMethods.RemoveAt(index);
                }
            }
        }

        public void setTime(int index, float time)
        {
            // First brings times to exactly path.Count, padding with zeros or dropping from the
            // end. For example, three times for five points become those three plus two zeros
            // before the write.
            if (times.Count != path.Count)
            {
                while (times.Count < path.Count)
                {
                    times.Add(0f);
                }

                while (times.Count > path.Count)
                {
                    times.RemoveAt(times.Count - 1);
                }
            }

            if (index < 0 || index >= times.Count)
            {
                return;
            }

            times[index] = time;
        }

        public float getTime(int index)
        {
            if (index < 0 || index >= times.Count)
            {
                return 0f;
            }

            return times[index];
        }

        public void setPositionMethod(int index, UITweener.Method method)
        {
            setMethod(positionMethods, index, method);
        }

        public void setRotationMethod(int index, UITweener.Method method)
        {
            setMethod(rotationMethods, index, method);
        }

        public void setOffsetMethod(int index, UITweener.Method method)
        {
            setMethod(offsetMethods, index, method);
        }

        public void setFOVMethod(int index, UITweener.Method method)
        {
            setMethod(fovMethods, index, method);
        }

        /// <summary>
        /// Shared by the four method setters. It resizes the given list to path.Count, padding with
        /// Linear or removing from the end, then writes the entry if index is valid. addPoint
        /// relies on this padding to create the new slot.
        /// </summary>
        protected void setMethod(List<UITweener.Method> methods, int index, UITweener.Method method)
        {
            if (methods.Count != path.Count)
            {
                while (methods.Count < path.Count)
                {
                    methods.Add(UITweener.Method.Linear);
                }

                while (methods.Count > path.Count)
                {
                    methods.RemoveAt(methods.Count - 1);
                }
            }

            if (index < 0 || index >= methods.Count)
            {
                return;
            }

            methods[index] = method;
        }

        public UITweener.Method getPositionMethod(int index)
        {
            return getMethod(positionMethods, index);
        }

        public UITweener.Method getRotationMethod(int index)
        {
            return getMethod(rotationMethods, index);
        }

        public UITweener.Method getOffsetMethod(int index)
        {
            return getMethod(offsetMethods, index);
        }

        public UITweener.Method getFOVMethod(int index)
        {
            return getMethod(fovMethods, index);
        }

        /// <summary>
        /// A missing entry reads as Linear instead of throwing.
        /// </summary>
        protected UITweener.Method getMethod(List<UITweener.Method> methods, int index)
        {
            if (index < 0 || index >= methods.Count)
            {
                return UITweener.Method.Linear;
            }

            return methods[index];
        }

        public float getSmoothTime()
        {
            return smoothTime;
        }

        public UITweener.Method getSmoothPositionMethod()
        {
            return smoothPositionMethod;
        }

        public UITweener.Method getSmoothRotationMethod()
        {
            return smoothRotationMethod;
        }

        public UITweener.Method getSmoothOffsetMethod()
        {
            return smoothOffsetMethod;
        }

        public UITweener.Method getSmoothFOVMethod()
        {
            return smoothFOVMethod;
        }

        public float getResetTime()
        {
            return resetTime;
        }

        public int getPathCount()
        {
            return path.Count;
        }

        /// <summary>
        /// Returns null rather than throwing for an index outside 0 to getPathCount() minus 1.
        /// </summary>
        public ISceneCameraPoint getPathPoint(int index)
        {
            if (index < 0 || index >= path.Count)
            {
                return null;
            }

            return path[index];
        }
    }
}
