/*
 * Finds a route through a graph of IPathPointData nodes by a greedy depth-first walk, returning
 * world positions from the start position through the chosen nodes to the end position. searchPath
 * calls activeFind to store the positions and point list. searchPathPoints then calls findNext
 * repeatedly, which grows m_searchPoints one neighbour at a time or backs off dead ends into
 * m_trashPoints. filterPathPoints trims an end node that is no nearer than the raw position,
 * getSearchPositions builds the result, and deactiveFind resets the state. All search state lives
 * in fields, so one instance runs one search at a time, and the m_tmp fields are scratch space for
 * findNearest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
  public class PathFinder
  {
    private Vector3 m_startPosition = Vector3.zero;
    private Vector3 m_endPosition = Vector3.zero;
    /// <summary>
    /// Current path of nodes from the start node; the last entry is the tip that the search
    /// extends.
    /// </summary>
    private List<IPathPointData> m_searchPoints = new List<IPathPointData>();
    /// <summary>
    /// Nodes found to lead nowhere; they are never chosen again during the same search.
    /// </summary>
    private List<IPathPointData> m_trashPoints = new List<IPathPointData>();
    /// <summary>
    /// Used whenever activeFind receives a null list.
    /// </summary>
    private List<IPathPointData> m_defaultPointList;
    private List<IPathPointData> m_currentPointList;
    /// <summary>
    /// True between activeFind and deactiveFind.
    /// </summary>
    private bool m_findState;
    private IPathPointData m_startPoint;
    /// <summary>
    /// May stay null when findNearest settles on a single node.
    /// </summary>
    private IPathPointData m_endPoint;
    private IPathPointData m_tmpPoint;
    private float m_tmpStartDistance;
    private float m_tmpEndDistance;
    private float m_tmpPointDistance;
    private IPathPointData m_tmpMinStartPoint;
    private float m_tmpMinStartStartDistance;
    private float m_tmpMinStartEndDistance;
    private IPathPointData m_tmpMinEndPoint;
    private float m_tmpMinEndStartDistance;
    private float m_tmpMinEndEndDistance;

    public void setupPathPoints(List<IPathPointData> points)
    {
      this.m_defaultPointList = points;
    }

    public void activeFind(List<IPathPointData> pathPoints, Vector3 from, Vector3 to, bool breakOld = true)
    {
      // The list is chosen before the state check, so it is replaced even when breakOld is false
      // and the running search keeps its old positions.
      this.m_currentPointList = pathPoints != null ? pathPoints : this.m_defaultPointList;
      if (this.m_findState)
      {
        if (!breakOld)
          return;
        // Clears the chosen nodes and both lists before the new positions are stored.
        this.deactiveFind();
      }
      this.m_findState = true;
      this.m_startPosition = from;
      this.m_endPosition = to;
    }

    public void deactiveFind()
    {
      if (!this.m_findState)
        return;
      this.m_findState = false;
      this.m_startPoint = null;
      this.m_endPoint = null;
      this.m_searchPoints.Clear();
      this.m_trashPoints.Clear();
    }

    public List<IPathPointData> getDefaultPathPoints()
    {
      return this.m_defaultPointList;
    }

    public List<IPathPointData> getCurrentPathPoints()
    {
      return this.m_currentPointList;
    }

    public List<IPathPointData> getSearchPoints()
    {
      return this.m_searchPoints;
    }

    /// <summary>
    /// Always starts with the start position and ends with the end position, with node positions
    /// between them in path order; two nodes give four positions, and no nodes give just the start
    /// and end.
    /// </summary>
    public List<Vector3> getSearchPositions()
    {
      List<Vector3> positions = new List<Vector3>();
      positions.Add(this.m_startPosition);
      if (this.m_searchPoints.Count > 0)
      {
        int count = this.m_searchPoints.Count;
        for (int index = 0; index < count; ++index)
          positions.Add(this.m_searchPoints[index].getPosition());
      }
      positions.Add(this.m_endPosition);
      return positions;
    }

    protected void addTrashPoint(IPathPointData point)
    {
      // The Contains check keeps the trash list free of duplicates; both lookups are linear scans.
      if (this.m_trashPoints.Contains(point))
        return;
      this.m_trashPoints.Add(point);
    }

    protected bool isTrashPoint(IPathPointData point)
    {
      return this.m_trashPoints.Contains(point);
    }

    protected bool isSearchPoint(IPathPointData point)
    {
      return this.m_searchPoints.Contains(point);
    }

    protected IPathPointData getSearchPoint(int index)
    {
      if (index < 0 || index >= this.m_searchPoints.Count)
        return null;
      return this.m_searchPoints[index];
    }

    /// <summary>
    /// lastIndex counts back from the end: 0 is the tip, 1 the node before it. Out of range gives
    /// null, and with remove set the found entry is also taken out of the list.
    /// </summary>
    protected IPathPointData getLastSearchPoint(int lastIndex, bool remove = false)
    {
      if (remove)
      {
        IPathPointData pathPointData = null;
        int index = this.m_searchPoints.Count - 1 - lastIndex;
        if (index >= 0 && index < this.m_searchPoints.Count)
        {
          pathPointData = this.m_searchPoints[index];
          this.m_searchPoints.RemoveAt(index);
        }
        return pathPointData;
      }
      return this.getSearchPoint(this.m_searchPoints.Count - 1 - lastIndex);
    }

    protected void removeSearchPoint(int index)
    {
      if (index < 0 || index >= this.m_searchPoints.Count)
        return;
      this.m_searchPoints.RemoveAt(index);
    }

    protected void removeLastSearchPoint(int lastIndex)
    {
      this.removeSearchPoint(this.m_searchPoints.Count - 1 - lastIndex);
    }

    /// <summary>
    /// One step of the search. Returns true when another step is needed and false when the path is
    /// finished or cannot be extended.
    /// </summary>
    protected bool findNext()
    {
      // First step: choose the start and end nodes. If findNearest fails the list stays empty; if
      // it found no end node the path is just the start node.
      if (this.m_startPoint == null)
      {
        if (!this.findNearest())
          return false;
        this.m_searchPoints.Add(this.m_startPoint);
        if (this.m_endPoint == null)
          return false;
        return true;
      }
      // Guard for an empty list while a start node is set: the path falls back to the start and
      // end nodes directly.
      if (this.m_searchPoints.Count <= 0)
      {
        this.m_searchPoints.Add(this.m_startPoint);
        this.m_searchPoints.Add(this.m_endPoint);
        return false;
      }
      // curPoint is the tip and lastSearchPoint the node before it, null when the tip is the only
      // node.
      IPathPointData curPoint = this.getLastSearchPoint(0, false);
      IPathPointData vNextPoint = null;
      IPathPointData lastSearchPoint = this.getLastSearchPoint(1, false);
      // The candidate is the first neighbour of the tip, in the order sortAroundPoints leaves them
      // for the end node's cell, that is neither trashed nor already on the path.
      if (this.findNextPoint(curPoint, ref vNextPoint, true))
      {
        if (this.m_endPoint.Equals(vNextPoint))
        {
          this.m_searchPoints.Add(vNextPoint);
          return false;
        }
        // A candidate adjacent to the end node finishes the path with both appended.
        if (vNextPoint.isAroundPosition(this.m_endPoint))
        {
          this.m_searchPoints.Add(vNextPoint);
          this.m_searchPoints.Add(this.m_endPoint);
          return false;
        }
        if (lastSearchPoint != null)
        {
          if (lastSearchPoint.Equals(vNextPoint) && !this.findNextPoint(curPoint, ref vNextPoint, false))
          {
            this.addTrashPoint(curPoint);
            this.removeLastSearchPoint(0);
            return true;
          }
          // Corner cut: with searchCount 1 only the node before the tip is tested. For a path
          // [A,B] with candidate C adjacent to A, B is removed and trashed and C is appended,
          // giving [A,C].
          int aroundIndex = this.searchAroundPoint(0, vNextPoint, 1);
          if (aroundIndex != -1)
          {
            for (int index = 0; index < aroundIndex; ++index)
            {
              IPathPointData point = this.getLastSearchPoint(0, true);
              if (point != null)
                this.addTrashPoint(point);
            }
            this.m_searchPoints.Add(vNextPoint);
            return true;
          }
        }
        this.m_searchPoints.Add(vNextPoint);
      }
      else if (lastSearchPoint != null)
      {
        // No free neighbour and a previous node exists: the tip is trashed and removed, so the
        // next step continues from the node before it.
        this.addTrashPoint(curPoint);
        this.removeLastSearchPoint(0);
      }
      else
      {
        // No free neighbour and the tip is the only node: if it is the start node, the end node is
        // appended directly and the search stops.
        if (curPoint.Equals(this.m_startPoint))
        {
          if (this.m_searchPoints.Count <= 0)
          {
            this.m_searchPoints.Add(this.m_startPoint);
            this.m_searchPoints.Add(this.m_endPoint);
          }
          else
            this.m_searchPoints.Add(this.m_endPoint);
          return false;
        }
        if (this.m_searchPoints.Count > 1)
        {
          this.removeLastSearchPoint(0);
          this.addTrashPoint(curPoint);
        }
        else
        {
          this.m_searchPoints.Clear();
          this.m_searchPoints.Add(this.m_startPoint);
          this.m_searchPoints.Add(this.m_endPoint);
          return false;
        }
      }
      // The path grew or backed off, so another step is needed.
      return true;
    }

    /// <summary>
    /// Walks back from the tip for a path node adjacent to vNextPoint and returns how many steps
    /// back it lies (1 is the node before the tip), or -1. searchCount is decremented on every call
    /// and the walk stops once it reaches zero, so findNext's value of 1 checks exactly one node.
    /// </summary>
    protected int searchAroundPoint(int lastIndex, IPathPointData vNextPoint, int searchCount = -1)
    {
      if (searchCount != -1 && searchCount <= 0)
        return -1;
      --searchCount;
      if (vNextPoint == null)
        return -1;
      IPathPointData lastSearchPoint = this.getLastSearchPoint(lastIndex + 1, false);
      if (lastSearchPoint == null)
        return -1;
      ++lastIndex;
      if (!lastSearchPoint.isAroundPosition(vNextPoint))
        return this.searchAroundPoint(lastIndex, vNextPoint, searchCount);
      return lastIndex;
    }

    /// <summary>
    /// Reads m_endPoint's cell, so it must be called only once an end node is set; findNext stops
    /// earlier when findNearest left it null.
    /// </summary>
    protected bool findNextPoint(IPathPointData vCurPoint, ref IPathPointData vNextPoint, bool ignoreLastPoint)
    {
      vNextPoint = null;
      if (vCurPoint.getAroundPointCount() > 0)
      {
        vCurPoint.sortAroundPoints(this.m_endPoint.gs_cellX, this.m_endPoint.gs_cellY, this.m_endPoint.gs_cellZ);
        IPathPointData aroundPointAt = null;
        int aroundPointCount = vCurPoint.getAroundPointCount();
        for (int index = 0; index < aroundPointCount; ++index)
        {
          aroundPointAt = vCurPoint.getAroundPointAt(index);
          if (this.isTrashPoint(aroundPointAt) || this.isSearchPoint(aroundPointAt))
            continue;
          vNextPoint = aroundPointAt;
          break;
        }
        if (vNextPoint != null)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Scans every non-null node, tracking the one nearest the start position and the one nearest
    /// the end position. Returns false when there is no list or no usable node.
    /// </summary>
    protected bool findNearest()
    {
      if (this.m_currentPointList == null)
        return false;
      this.m_tmpMinStartPoint = null;
      this.m_tmpMinStartStartDistance = 0.0f;
      this.m_tmpMinStartEndDistance = 0.0f;
      this.m_tmpMinEndPoint = null;
      this.m_tmpMinEndStartDistance = 0.0f;
      this.m_tmpMinEndEndDistance = 0.0f;
      this.m_tmpPoint = null;
      this.m_tmpStartDistance = 0.0f;
      this.m_tmpEndDistance = 0.0f;
      this.m_tmpPointDistance = 0.0f;
      int count = this.m_currentPointList.Count;
      for (int index = 0; index < count; ++index)
      {
        this.m_tmpPoint = this.m_currentPointList[index];
        if (this.m_tmpPoint != null)
        {
          this.findNearestPoint(this.m_startPosition, this.m_endPosition, this.m_tmpPoint, ref this.m_tmpMinStartPoint, ref this.m_tmpMinStartStartDistance, ref this.m_tmpMinStartEndDistance);
          this.findNearestPoint(this.m_endPosition, this.m_startPosition, this.m_tmpPoint, ref this.m_tmpMinEndPoint, ref this.m_tmpMinEndStartDistance, ref this.m_tmpMinEndEndDistance);
        }
      }
      if (this.m_tmpMinStartPoint != null && this.m_tmpMinEndPoint != null)
      {
        // If the start position is no closer to its nearest node than the end position is to its
        // own, only the end-side node is used. For example, with start 3 units from P and end 2
        // units from Q, the start node is Q, no end node is set, and the path is Q alone.
        // Otherwise P and Q become the start and end nodes.
        if (this.m_tmpMinStartStartDistance >= this.m_tmpMinEndEndDistance)
        {
          this.m_startPoint = this.m_tmpMinEndPoint;
          this.m_endPoint = null;
        }
        else
        {
          this.m_startPoint = this.m_tmpMinStartPoint;
          this.m_endPoint = this.m_tmpMinEndPoint;
        }
      }
      else if (this.m_tmpMinStartPoint != null)
      {
        this.m_startPoint = this.m_tmpMinStartPoint;
        this.m_endPoint = null;
      }
      else if (this.m_tmpMinEndPoint != null)
      {
        this.m_startPoint = this.m_tmpMinEndPoint;
        this.m_endPoint = null;
      }
      return this.m_startPoint != null;
    }

    /// <summary>
    /// Keeps minPoint as the node nearest startPosition; on an exact tie, the one nearer
    /// endPosition wins. With the current best at 4.0/6.0, a node at 4.0/5.0 replaces it and a node
    /// at 4.5 is ignored.
    /// </summary>
    protected void findNearestPoint(Vector3 startPosition, Vector3 endPosition, IPathPointData point, ref IPathPointData minPoint, ref float minStartDistance, ref float minEndDistance)
    {
      if (minPoint == null)
      {
        minPoint = point;
        minStartDistance = Vector3.Distance(point.getPosition(), startPosition);
        minEndDistance = Vector3.Distance(point.getPosition(), endPosition);
      }
      else
      {
        // Measures m_tmpPoint, which findNearest sets to the same node it passes as point.
        this.m_tmpStartDistance = Vector3.Distance(this.m_tmpPoint.getPosition(), startPosition);
        if (this.m_tmpStartDistance < minStartDistance)
        {
          minPoint = point;
          minStartDistance = this.m_tmpStartDistance;
          minEndDistance = Vector3.Distance(point.getPosition(), endPosition);
        }
        else
        {
          if (this.m_tmpStartDistance != minStartDistance)
            return;
          this.m_tmpEndDistance = Vector3.Distance(point.getPosition(), endPosition);
          if (this.m_tmpEndDistance >= minEndDistance)
            return;
          minPoint = point;
          minStartDistance = this.m_tmpStartDistance;
          minEndDistance = this.m_tmpEndDistance;
        }
      }
    }

    /// <summary>
    /// Runs a full search on the default point list and leaves the finder inactive afterwards.
    /// </summary>
    public List<Vector3> searchPath(Vector3 curPos, Vector3 destPos)
    {
      this.activeFind(null, curPos, destPos, true);
      this.searchPathPoints();
      this.filterPathPoints(false);
      List<Vector3> searchPositions = this.getSearchPositions();
      this.deactiveFind();
      return searchPositions;
    }

    /// <summary>
    /// A null pathPoints falls back to the default list inside activeFind.
    /// </summary>
    public List<Vector3> searchPath(List<IPathPointData> pathPoints, Vector3 curPos, Vector3 destPos)
    {
      this.activeFind(pathPoints, curPos, destPos, true);
      this.searchPathPoints();
      this.filterPathPoints(false);
      List<Vector3> searchPositions = this.getSearchPositions();
      this.deactiveFind();
      return searchPositions;
    }

    /// <summary>
    /// Adds one call level per step until findNext returns false.
    /// </summary>
    protected void searchPathPoints()
    {
      if (!this.findNext())
        return;
      this.searchPathPoints();
    }

    public void filterPathPoints(bool forced = false)
    {
      if (this.m_searchPoints.Count <= 0)
        return;
      if (this.m_searchPoints.Count == 1)
      {
        // A single node is dropped when it lies behind the start position on X or Z relative to
        // the end.
        if (this.filterOnePoint(this.m_startPosition, this.m_endPosition, this.m_searchPoints[0].getPosition()))
          this.m_searchPoints.Clear();
      }
      else
      {
        float startDistance = this.calXZDistance(this.m_startPosition, this.m_searchPoints[0].getPosition());
        float firstDistance = this.calXZDistance(this.m_searchPoints[0].getPosition(), this.m_searchPoints[1].getPosition());
        float endDistance = this.calXZDistance(this.m_endPosition, this.m_searchPoints[this.m_searchPoints.Count - 1].getPosition());
        float lastDistance = this.calXZDistance(this.m_searchPoints[this.m_searchPoints.Count - 1].getPosition(), this.m_searchPoints[this.m_searchPoints.Count - 2].getPosition());
        // Distances are measured in XZ. The first node is dropped when the start position is at
        // least as close to it as it is to the second node; for example, start 1 unit away with
        // the next node 2 units away. The last node is handled the same way. Both flags are
        // computed before removal, so a two-node path can become empty and then yields just the
        // start and end positions.
        bool removeFirst = startDistance <= firstDistance;
        bool removeLast = endDistance <= lastDistance;
        if (removeFirst)
          this.m_searchPoints.RemoveAt(0);
        if (removeLast)
          this.m_searchPoints.RemoveAt(this.m_searchPoints.Count - 1);
      }
    }

    protected float calXZDistance(Vector3 v1, Vector3 v2)
    {
      // Height is ignored: (0,5,0) to (3,0,4) gives 5.
      return this.calXZDistance(v1.x, v1.z, v2.x, v2.z);
    }

    protected float calXZDistance(float x1, float z1, float x2, float z2)
    {
      return Mathf.Sqrt((x1 - x2) * (x1 - x2) + (z1 - z2) * (z1 - z2));
    }

    /// <summary>
    /// Looks for the earliest node before filterIndex-1 adjacent to the node at filterIndex,
    /// removes the nodes between them, and repeats from the earlier one; otherwise it repeats from
    /// filterIndex-1, ending below index 0. For [A,B,C,D] with filterIndex 3 and D adjacent to A, C
    /// and B are removed, leaving [A,D].
    /// </summary>
    protected void filterSinglePathPoint(int filterIndex)
    {
      if (filterIndex < 0 || filterIndex >= this.m_searchPoints.Count)
        return;
      IPathPointData searchPoint = this.m_searchPoints[filterIndex];
      int endIndex = filterIndex - 1;
      int startIndex = 0;
      int aroundIndex = -1;
      for (int index = startIndex; index < endIndex; ++index)
      {
        if (searchPoint.isAroundPosition(this.m_searchPoints[index]))
        {
          aroundIndex = index;
          break;
        }
      }
      if (aroundIndex != -1)
      {
        for (int index = filterIndex - 1; index > aroundIndex; --index)
          this.m_searchPoints.RemoveAt(index);
        this.filterSinglePathPoint(aroundIndex);
      }
      else
        this.filterSinglePathPoint(filterIndex - 1);
    }

    /// <summary>
    /// True when the point and the end lie on opposite sides of the start along X or along Z. For a
    /// start at x=0, an end at x=10 and a point at x=-2, it returns true; an equal coordinate never
    /// triggers a match.
    /// </summary>
    protected bool filterOnePoint(Vector3 startPosition, Vector3 endPosition, Vector3 pointA)
    {
      if (pointA.x < startPosition.x)
      {
        if (endPosition.x > startPosition.x)
          return true;
      }
      else if (pointA.x > startPosition.x && endPosition.x < startPosition.x)
        return true;
      if (pointA.z < startPosition.z)
      {
        if (endPosition.z > startPosition.z)
          return true;
      }
      else if (pointA.z > startPosition.z && endPosition.z < startPosition.z)
        return true;
      return false;
    }
  }
}
