/*
 * Holds one grid cell of a cube scene: its x/y/z indices, center, tags, cell type, trigger and
 * group data, and two lists of move directions. A movement query goes through getMoveDir. When the
 * owning group has a current goal, getMoveDir reads groupMoveDirs; otherwise it clamps the
 * caller's goal index into moveDirs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeSceneCell
{
    
    public int xIndex;
    public int yIndex;
    public int zIndex;
    public Vector3 center = Vector3.zero;
    public List<CubeSceneCellTag> tags = new List<CubeSceneCellTag>();
    public List<Vector3> moveDirs = new List<Vector3>();
    public CubeSceneDefines.CellType type = CubeSceneDefines.CellType.Move;
    public int triggerGroup = 0;
    public int magicID = 0;
    public int triggerID = 0;
    public string triggerName = string.Empty;
    public int groupID = 0;
    public CubeSceneGroup group = null;
    
    public List<Vector3> groupMoveDirs = new List<Vector3>();


    /**
     * 获取移动方向
     */
    public Vector3 getMoveDir(int goalIndex)
    {
        // The group's goal takes precedence: when group.getCurrentGoalIndex is 0 or more, the
        // goalIndex argument is ignored and groupMoveDirs is read at the group's index.
        if (group != null && group.getCurrentGoalIndex() >= 0)
        {
            return getGroupMoveDir(group.getCurrentGoalIndex());
        }
        else
        {
            if (moveDirs.Count > 0)
            {
                // Out-of-range indices are clamped rather than rejected. With 3 directions, -2
                // reads index 0 and 5 reads index 2. An empty list falls through to Vector3.zero.
                if (goalIndex < 0)
                {
                    goalIndex = 0;
                }
                else if (goalIndex >= moveDirs.Count)
                {
                    goalIndex = moveDirs.Count - 1;
                }
                return moveDirs[goalIndex];
            }
        }
        return Vector3.zero;
    }

    public Vector3 getGroupMoveDir(int groupGoalIndex)
    {
        // Uses the same clamping as getMoveDir, applied to groupMoveDirs, and also returns
        // Vector3.zero when the list is empty.
        if (groupMoveDirs.Count > 0)
        {
            if (groupGoalIndex < 0)
            {
                groupGoalIndex = 0;
            }
            else if (groupGoalIndex >= groupMoveDirs.Count)
            {
                groupGoalIndex = groupMoveDirs.Count - 1;
            }
            return groupMoveDirs[groupGoalIndex];
        }
        return Vector3.zero;
    }
}
