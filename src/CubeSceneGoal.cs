/*
 * Tracks one goal of a cube scene group. The constructor parses an '@'-delimited string into
 * success conditions, fail conditions, two lists of axis ranges and a priority. As condition
 * strings arrive, addSuccessCondition and addFailCondition record which listed conditions have
 * been seen and report when all of them have been. updateSuccessLimitPositions and
 * updateFailKeepPositions test a position against the range lists. clearCache forgets the seen
 * conditions so the goal can be reached again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeSceneGoal
{
    public int index = 0;
    public List<string> successConditions = new List<string>();
    public List<Vector3> successLimitPositions = new List<Vector3>();
    public List<string> failCondition = new List<string>();
    public List<Vector3> failKeepPositions = new List<Vector3>();
    public int priority = 0;

    /// <summary>
    /// Conditions seen so far, each recorded at most once. Only clearCache empties these lists.
    /// </summary>
    private List<string> m_currentSuccessConditions = new List<string>();
    private List<string> m_currentFailConditions = new List<string>();

    public CubeSceneGoal(int idx, string value)
    {
        index = idx;
        if (!string.IsNullOrEmpty(value))
        {
            // The parts come in this order: success conditions, fail conditions, success ranges,
            // fail ranges, priority. Each of the first four is split again on '|'. Missing parts
            // leave their lists empty and priority at 0.
            List<string> params_list = XmlUtils.decodePropertyList<string>(value, typeof(string), '@', '@', false);
            if (params_list.Count > 0)
            {
                successConditions = XmlUtils.decodePropertyList<string>(params_list[0], typeof(string), '|', '|', false);
            }
            if (params_list.Count > 1)
            {
                failCondition = XmlUtils.decodePropertyList<string>(params_list[1], typeof(string), '|', '|', false);
            }
            if (params_list.Count > 2)
            {
                List<string> temp = XmlUtils.decodePropertyList<string>(params_list[2], typeof(string), '|', '|', false);
                int count = temp.Count;
                for (int i = 0; i < count; i++)
                {
                    // Axis letters become 0, 1 or 2 so that the decoded vector holds the axis in
                    // x, the lower bound in y and the upper bound in z, which is how
                    // updatePositions reads it.
                    temp[i] = temp[i].Replace("x:", "0:");
                    temp[i] = temp[i].Replace("y:", "1:");
                    temp[i] = temp[i].Replace("z:", "2:");
                    successLimitPositions.Add(XmlUtils.decodePropertyVector3(temp[i], ':'));
                }
            }
            if (params_list.Count > 3)
            {
                List<string> temp = XmlUtils.decodePropertyList<string>(params_list[3], typeof(string), '|', '|', false);
                int count = temp.Count;
                for (int i = 0; i < count; i++)
                {
                    temp[i] = temp[i].Replace("x:", "0:");
                    temp[i] = temp[i].Replace("y:", "1:");
                    temp[i] = temp[i].Replace("z:", "2:");
                    failKeepPositions.Add(XmlUtils.decodePropertyVector3(temp[i], ':'));
                }
            }
            if (params_list.Count > 4)
            {
                // A non-numeric priority falls back to 0.
                if (!int.TryParse(params_list[4], out priority))
                {
                    priority = 0;
                }
            }
            params_list.Clear();
        }
    }

    /**
     * 添加一个成功条件
     */
    public int addSuccessCondition(string cond)
    {
        return addCondition(cond, successConditions, m_currentSuccessConditions);
    }

    /**
     * 添加一个失败条件
     */
    public int addFailCondition(string cond)
    {
        return addCondition(cond, failCondition, m_currentFailConditions);
    }

    /**
     * 添加一个条件
     */
    protected int addCondition(string cond, List<string> conditions, List<string> currentConditions)
    {
        // Returns -1 for a condition the goal does not list. Returns 0 for a repeat, or for a new
        // condition that still leaves others unseen. Returns 1 only on the call that sees the last
        // one. With conditions a and b: adding a gives 0, a again gives 0, b gives 1, and b again
        // gives 0.
        if (conditions.Contains(cond))
        {
            if (!currentConditions.Contains(cond))
            {
                currentConditions.Add(cond);
                if (currentConditions.Count >= conditions.Count)
                {
                    return 1;
                }
            }
            return 0;
        }
        return -1;
    }

    /**
     * 判断是否在成功位置范围内
     */
    public bool updateSuccessLimitPositions(Vector3 pos)
    {
        return updatePositions(pos, successLimitPositions);
    }

    /**
     * 判断是否在失败保持位置范围内
     */
    public bool updateFailKeepPositions(Vector3 pos)
    {
        return updatePositions(pos, failKeepPositions);
    }

    /**
     * 判断位置是否在范围内
     */
    protected bool updatePositions(Vector3 pos, List<Vector3> list)
    {
        // Every range must hold, and one failing axis returns false. Bounds are inclusive: the
        // range (1, 0, 5) passes pos.y 3 and fails pos.y 6. An axis other than 0, 1 or 2 is
        // ignored, and an empty list returns true.
        int positionCount = list.Count;
        for (int i = 0; i < positionCount; i++)
        {
            if ((int)list[i].x == 0)
            {
                if (pos.x < list[i].y || pos.x > list[i].z)
                {
                    return false;
                }
            }
            else if ((int)list[i].x == 1)
            {
                if (pos.y < list[i].y || pos.y > list[i].z)
                {
                    return false;
                }
            }
            else if ((int)list[i].x == 2)
            {
                if (pos.z < list[i].y || pos.z > list[i].z)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /**
     * 清除缓存
     */
    public void clearCache()
    {
        m_currentSuccessConditions.Clear();
        m_currentFailConditions.Clear();
    }

    /**
     * 判断是否成功了
     */
    public bool isSucceed()
    {
        // A goal with no success conditions counts as succeeded from the start.
        return m_currentSuccessConditions.Count >= successConditions.Count;
    }
}
