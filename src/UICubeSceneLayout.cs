/*
 * Lays out a cube scene as a grid. Cells are keyed by zIndex * sceneSize.x + xIndex, and a missing
 * cell is created on demand as a block. Goals are worked through in order, and each condition is
 * also passed to every group. The layout records which cell trigger groups have already fired, so
 * a group fires only once until reset clears that record and the goal and group caches.
 */
using System.Collections.Generic;
using UnityEngine;
using CyviDor;

public class CubeSceneLayout
{
    public int cellSize = 0;

    public Vector3 topleft = Vector3.zero;
    public Vector3 sceneSize = Vector3.zero;

    public List<CubeSceneGoal> goals = new List<CubeSceneGoal>();
    public List<CubeSceneGroup> groups = new List<CubeSceneGroup>();

    public Dictionary<int, CubeSceneCell> cells = new Dictionary<int, CubeSceneCell>();
    public List<CubeSceneCell> groupWaitCells = new List<CubeSceneCell>();

    List<int> m_triggeredCellGroups = new List<int>();

    int m_currentGoalIndex = 0;

    public void reset()
    {
        m_triggeredCellGroups.Clear();

        m_currentGoalIndex = 0;
        int count = goals.Count;
        for (int i = 0; i < count; ++i)
        {
            goals[i].clearCache();
        }

        if (groups.Count > 0)
        {
            count = groups.Count;
            for (int i = 0; i < count; ++i)
            {
                groups[i].clearCache();
            }
        }
    }

    public int getCurrentGoalIndex()
    {
        return m_currentGoalIndex;
    }

    public void moveToNextGoal()
    {
        ++m_currentGoalIndex;
    }

    /// <summary>
    /// Returns false once every goal is complete, for example index 2 with two goals. Groups
    /// receive the condition before the current goal does, whatever the goal's result. A result of
    /// 1 moves on to the next goal, and any negative result makes the method return false.
    /// </summary>
    public bool addCurrentGoalCondition(string cond)
    {
        if (m_currentGoalIndex >= goals.Count) return false;
        if (m_currentGoalIndex < 0) m_currentGoalIndex = 0;

        if (groups.Count > 0)
        {
            int count = groups.Count;
            for (int i = 0; i < count; ++i)
            {
                groups[i].addGoalCondition(cond);
            }
        }

        CubeSceneGoal goal = goals[m_currentGoalIndex];
        int resultType = goal.addSuccessCondition(cond);
        if (resultType == 1)
        {
            this.moveToNextGoal();
        }

        return resultType >= 0;
    }


    public void updateGoalPositions(Vector3 pos)
    {
        if (groups.Count > 0)
        {
            int count = groups.Count;
            for (int i = 0; i < count; ++i)
            {
                groups[i].updateGoalPositions(pos);
            }
        }
    }

    public CubeSceneGroup  getGroupByID(int groupID)
    {
        // Group IDs start at 1: ID 1 maps to groups[0], and 0 or anything past the list gives
        // null.
        int index = groupID - 1;
        if (index < 0 || index >= groups.Count) return null;
        return groups[index];
    }

    public bool canTriggerCell(CubeSceneCell cell)
    {
        return m_triggeredCellGroups.Contains(cell.triggerGroup) == false;
    }

    /// <summary>
    /// A magic cell records its group at once and sends a magic request. Otherwise a named trigger
    /// is looked up before a numbered one, checking normal points before special points. The group
    /// is recorded only when the trigger is active and the player is among its users, so a blocked
    /// attempt can fire later.
    /// </summary>
    public void triggerCell(CubeSceneCell cell)
    {
        if (m_triggeredCellGroups.Contains(cell.triggerGroup)) return;

        if (cell.magicID > 0)
        {
            m_triggeredCellGroups.Add(cell.triggerGroup);
            com.bridano.v2.character.MessageConjureRequest conjure = new com.bridano.v2.character.MessageConjureRequest();
            conjure.magicId = cell.magicID;
            ApplicationFacade.getInstance().SendNotification("CLIENT_START_MAGIC", conjure);
            return;
        }

        SceneTriggerPoint trigger = null;
        if (!string.IsNullOrEmpty(cell.triggerName))
        {
            trigger = ApplicationControllerCenter.getInstance().terrainApplicationController().getSceneTriggerPointByName(cell.triggerName);
            if (trigger == null)
            {
                trigger = ApplicationControllerCenter.getInstance().terrainApplicationController().getSceneSpecialTriggerPointByName(cell.triggerName);
            }
        }
        else if (cell.triggerID > 0)
        {
            trigger = ApplicationControllerCenter.getInstance().terrainApplicationController().getSceneTriggerPoint(cell.triggerID);
            if (trigger == null)
            {
                trigger = ApplicationControllerCenter.getInstance().terrainApplicationController().getSceneSpecialTriggerPoint(cell.triggerID);
            }
        }

        if (trigger != null)
        {
            if (trigger.gameObject.activeSelf==false || trigger.gameObject.activeInHierarchy==false)
            {
                return;
            }

            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (player == null) return;
            if (player.getVisualObject() == null) return;
            if (trigger.hasUser(player.getVisualObject().gameObject) == false) return;

            m_triggeredCellGroups.Add(cell.triggerGroup);
            TriggerManager.instance.startTriggerWith(0, trigger, player.getFighter(), null, null);
        }
    }

    public CubeSceneCell getCell(Vector3 pos)
    {
        // Distances are taken from topleft, and cells extend toward +x and -z, matching the cell
        // centre formula below. For example, cellSize 2, topleft (0,0,0) and pos (5,0,-3) give
        // indices x 2 and z 1.
        float absX = Mathf.Abs(pos.x - this.topleft.x);
        float absZ = Mathf.Abs(pos.z - this.topleft.z);

        int xIndex = (int)(absX / cellSize);
        int zIndex = (int)(absZ / cellSize);

        return this.getCell(xIndex, zIndex);
    }

    public CubeSceneCell getCell(int xIndex, int zIndex, bool createBlockIfNone = true)
    {
        // For example, sceneSize.x 10, xIndex 3 and zIndex 2 give key 23. Keys stay distinct only
        // while xIndex is below sceneSize.x.
        int hash = zIndex * (int)sceneSize.x + xIndex;
        if (cells.ContainsKey(hash))
        {
            return cells[hash];
        }
        else if (createBlockIfNone)
        {
            CubeSceneCell newCell = new CubeSceneCell();
            newCell.type = CubeSceneDefines.CellType.Block;
            newCell.xIndex = xIndex;
            newCell.yIndex = 0;
            newCell.zIndex = zIndex;
            newCell.center.x = topleft.x + xIndex * cellSize;
            newCell.center.y = topleft.y;
            newCell.center.z = topleft.z - zIndex * cellSize;

            cells.Add(hash, newCell);
            return newCell;
        }

        return null;
    }
}

/// <summary>
/// Exposes a layout and a current cell on a scene object.
/// </summary>
public class CubeSceneLayoutViewer : MonoBehaviour
{
    public CubeSceneLayout layout;
    public CubeSceneCell currentCell;
}
