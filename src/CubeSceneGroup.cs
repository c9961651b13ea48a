/*
 * Runs the goals of a group of cells and decides which goal index drives the cells' group move
 * directions. Condition strings go to addGoalCondition, which first lets fail conditions pull
 * goals out of successGoals and then feeds success conditions to the waiting goals. Positions go
 * to updateGoalPositions, which moves limitGoals in and out of successGoals by their ranges and
 * drops failGoals whose keep ranges no longer hold. Both active lists stay in ascending priority,
 * and getCurrentGoalIndex reads the last success goal, else the last fail goal, else -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeSceneGroup
{
    public int id;
    public List<CubeSceneCell> cells = new List<CubeSceneCell>();
    public List<CubeSceneGoal> goals = new List<CubeSceneGoal>();
    public List<CubeSceneGoal> limitGoals = new List<CubeSceneGoal>();
    public List<CubeSceneGoal> successGoals = new List<CubeSceneGoal>();
    public List<CubeSceneGoal> failGoals = new List<CubeSceneGoal>();

    /**
     * 清理缓存
     */
    public void clearCache()
    {
        // Empties both active lists and every goal's seen conditions. limitGoals is left as it is.
        successGoals.Clear();
        failGoals.Clear();
        int goalCount = goals.Count;
        for (int j = 0; j < goalCount; j++)
        {
            goals[j].clearCache();
        }
    }

    /**
     * 获取当前目标
     */
    public int getCurrentGoalIndex()
    {
        // The last entry has the highest priority: with priorities 1, 2, 3 the goal with priority
        // 3 wins. A result of -1 makes cells fall back to their own moveDirs.
        if (successGoals.Count > 0)
        {
            return successGoals[successGoals.Count - 1].index;
        }
        else if (failGoals.Count > 0)
        {
            return failGoals[failGoals.Count - 1].index;
        }
        return -1;
    }

    /**
     * 添加条件Type.cell,gotoa@sx:3,gotoa@bx:2,gotoa@sz:3,walka@sz:3,walka@bz:2,walka@bx:2,walka@sx:3,gotob@sz:2,gotob@bx:1,gotob@bz:1 2|17|3@-1
     */
    public void addGoalCondition(string cond)
    {
        //检查是否有失败条件达成了
        if (successGoals.Count > 0)
        {
            int succCount = successGoals.Count;
            for (int i = 0; i < succCount; i++)
            {
                // A goal whose fail conditions are all seen moves to failGoals if it has keep
                // ranges, and keeps its seen conditions. Otherwise its seen conditions are
                // cleared. The index and count step back after each removal so no entry is
                // skipped.
                if (successGoals[i].addFailCondition(cond) == 1)
                {
                    if (successGoals[i].failKeepPositions.Count > 0)
                    {
                        addGoalByPriority(successGoals[i], failGoals);
                    }
                    else
                    {
                        successGoals[i].clearCache();
                    }
                    successGoals.RemoveAt(i);
                    i--;
                    succCount--;
                }
            }
        }
        //根据条件判断是否有条件达成了
        if (goals.Count > 0)
        {
            int goalCount = goals.Count;
            for (int j = 0; j < goalCount; j++)
            {
                // Goals that have already succeeded or are already active are skipped, so a
                // success condition counts only toward goals still waiting.
                if (goals[j].isSucceed())
                {
                    continue;
                }
                if (successGoals.Contains(goals[j]))
                {
                    continue;
                }
                if (goals[j].addSuccessCondition(cond) == 1)
                {
                    addGoalByPriority(goals[j], successGoals);
                }
            }
        }
    }

    /**
     * 根据当前位置添加移动方向
     */
    public void updateGoalPositions(Vector3 pos)
    {
        if (limitGoals.Count > 0)
        {
            int limitGoalCount = limitGoals.Count;
            for (int i = 0; i < limitGoalCount; i++)
            {
                // Limit goals follow position alone: in range puts them into successGoals, and out
                // of range takes them out.
                if (limitGoals[i].updateSuccessLimitPositions(pos))
                {
                    addGoalByPriority(limitGoals[i], successGoals);
                }
                else
                {
                    removeGoal(limitGoals[i], successGoals);
                }
            }
        }
        //检查位置是否失败了
        if (failGoals.Count > 0)
        {
            int failGoalCount = failGoals.Count;
            for (int i = 0; i < failGoalCount; i++)
            {
                // A fail goal whose position leaves its keep ranges is reset and dropped, letting
                // getCurrentGoalIndex fall back to other goals.
                if (!failGoals[i].updateFailKeepPositions(pos))
                {
                    failGoals[i].clearCache();
                    failGoals.RemoveAt(i);
                    i--;
                    failGoalCount--;
                }
            }
        }
    }

    /**
     * 添加一个goal
     */
    protected void addGoalByPriority(CubeSceneGoal goal, List<CubeSceneGoal> list)
    {
        // Duplicates are ignored. A goal is inserted before the first entry with strictly higher
        // priority, so ties go after existing equals: priorities [1,3] plus a 2 give [1,2,3], and
        // then another 3 gives [1,2,3,3].
        if (list.Contains(goal))
        {
            return;
        }
        if (list.Count <= 0)
        {
            list.Add(goal);
            return;
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (list[i].priority > goal.priority)
            {
                list.Insert(i, goal);
                return;
            }
        }
        list.Add(goal);
    }

    /**
     * 移除一个goal
     */
    protected void removeGoal(CubeSceneGoal goal, List<CubeSceneGoal> list)
    {
        // Removing a goal that is not in the list does nothing.
        int idx = list.IndexOf(goal);
        if (idx != -1)
        {
            list.RemoveAt(idx);
        }
    }
}
