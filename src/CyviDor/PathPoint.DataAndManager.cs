/*
 * Holds grid-cell waypoints and their neighbor links, loads them per scene from XML, and orders a
 * point's neighbors toward a destination cell. PathPointManager parses each point node into one of
 * three static collections: island points, per-building-type points, or general points. Once all
 * nodes are read, each point's stored neighbor string is resolved against the other points of its
 * own collection. Parsed results are cached per scene id, so a later load of the same id copies
 * the cached lists instead of loading again. A caller sorts a point's neighbors with
 * sortAroundPoints, which stores the destination and direction state that the comparison methods
 * read during that sort.
 */
using System.Collections.Generic;
using System.Security;

using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// One waypoint at integer cell (cellX, cellY, cellZ), tagged with part, building type and
	/// island, holding direct references to neighboring waypoints plus a world position.
	/// </summary>
	public class PathPointData : IPathPointData
	{
		public int partIndex = 0;
		public int buildingType = 0;
		public int islandId = 0;

		public int cellX = 0;
		public int cellY = 0;
		public int cellZ = 0;
		
		/// <summary>
		/// Neighbor references; filled from m_aroundPointsStr by decodeAroundPointsXmlFromCache and
		/// reordered in place by sortAroundPoints.
		/// </summary>
		public List<PathPointData> aroundPoints = new List<PathPointData>();
		
		public Vector3 position = Vector3.zero;

		#region Runtime Variable
		/// <summary>
		/// Set whenever m_aroundPointsStr is replaced; decodeAroundPointsXmlFromCache only does
		/// work while it is true, and resets it.
		/// </summary>
		private bool m_aroundIsDirty = false;
		/// <summary>
		/// Neighbors in the '|'-separated form written by encodeAroundPointsXml, each part being
		/// one toSimpleXml string.
		/// </summary>
		private string m_aroundPointsStr = string.Empty;
		
		/// <summary>
		/// Destination cell saved by sortAroundPoints for getEndDistance.
		/// </summary>
		private int m_compareDestX = 0;
		private int m_compareDestY = 0;
		private int m_compareDestZ = 0;
		
		/// <summary>
		/// Sign (-1, 0 or 1) of each axis from this point toward the destination; the direction the
		/// comparator favors.
		/// </summary>
		private int m_compareXDist = 0;
		private int m_compareYDist = 0;
		private int m_compareZDist = 0;
		
		/// <summary>
		/// Absolute per-axis distance to the destination, used in getDistance as the weight a
		/// neighbor gains or loses on that axis, so the axis with the larger gap counts most.
		/// </summary>
		private int m_priorityXVal = 0;
		private int m_priorityYVal = 0;
		private int m_priorityZVal = 0;
		#endregion
		
		public PathPointData()
		{
		}

		public static int calculateDistance(IPathPointData pointA, IPathPointData pointB)
		{
			return calculateDistance(pointA.gs_cellX, pointA.gs_cellY, pointA.gs_cellZ, pointB.gs_cellX, pointB.gs_cellY, pointB.gs_cellZ);
		}

		/// <summary>
		/// Manhattan distance over x and y; zDist stays 0, so z has no effect. Example: (1,5,9) and
		/// (4,2,0) give 3 + 3 = 6.
		/// </summary>
		public static int calculateDistance(int x1, int y1, int z1, int x2, int y2, int z2)
		{
			int xDist = x1 < x2 ? (x2 - x1) : (x1 - x2);
			int yDist = y1 < y2 ? (y2 - y1) : (y1 - y2);
			int zDist = 0;

			return xDist + yDist + zDist;
		}

		#region IPathPointData
		public int gs_partIndex
		{
			get { return partIndex; }
			set { partIndex = value; }
		}
		
		public int gs_buildingType
		{
			get { return buildingType; }
			set { buildingType = value; }
		}
		
		public int gs_islandId
		{
			get { return islandId; }
			set { islandId = value; }
		}
		
		public int gs_cellX
		{
			get { return cellX; }
			set { cellX = value; }
		}
		
		public int gs_cellY
		{
			get { return cellY; }
			set { cellY = value; }
		}
		
		public int gs_cellZ
		{
			get { return cellZ; }
			set { cellZ = value; }
		}

		/// <summary>
		/// Cell key such as "3_4_0" for cell (3,4,0); the part, building and island tags are not
		/// included.
		/// </summary>
		public string getName()
		{
			return string.Format("{0}_{1}_{2}", this.cellX, this.cellY, this.cellZ);
		}
		
		public Vector3 getPosition()
		{
			return position;
		}

		/// <summary>
		/// Stores destination state in this instance's fields, then sorts aroundPoints in place
		/// with comparePathPoints, which reads those fields; the comparison methods give meaningful
		/// results only after this call has set them.
		/// </summary>
		public void sortAroundPoints(int destX, int destY, int destZ)
		{
			m_compareDestX = destX;
			m_compareDestY = destY;
			m_compareDestZ = destZ;

			m_priorityXVal = Mathf.Abs(destX - cellX);
			m_priorityYVal = Mathf.Abs(destY - cellY);
			m_priorityZVal = Mathf.Abs(destZ - cellZ);

			m_compareXDist = destX - cellX;
			m_compareYDist = destY - cellY;
			m_compareZDist = destZ - cellZ;

			if (m_compareXDist > 0)
			{ m_compareXDist = 1; } 
			else if (m_compareXDist < 0)
			{ m_compareXDist = -1; }
			else
			{ m_compareXDist = 0; }

			if (m_compareYDist > 0)
			{ m_compareYDist = 1; }
			else if (m_compareYDist < 0)
			{ m_compareYDist = -1; }
			else
			{ m_compareYDist = 0; }

			if (m_compareZDist > 0)
			{ m_compareZDist = 1; }
			else if (m_compareZDist < 0)
			{ m_compareZDist = -1; }
			else
			{ m_compareZDist = 0; }

			aroundPoints.Sort(comparePathPoints);
		}

		/// <summary>
		/// Neighbors that themselves have an onward neighbor not opposing the destination direction
		/// sort first; if neither has one they compare equal. Otherwise higher getDistance priority
		/// comes first, then smaller remaining Manhattan distance to the destination, then smaller
		/// getDistance value.
		/// </summary>
		protected int comparePathPoints(PathPointData pointA, PathPointData pointB)
		{ 
			bool hasPntAround1 = pointA.hasAroundPoints(m_compareXDist, m_compareYDist, m_compareZDist);
			bool hasPntAround2 = pointB.hasAroundPoints(m_compareXDist, m_compareYDist, m_compareZDist);

			if (hasPntAround1 == hasPntAround2)
			{
				if (hasPntAround1 == false)
				{
					return 0;
				}
			}
			else
			{
				if (hasPntAround1)
				{ return -1; }
				else
				{ return 1; }
			}

			int priority1 = 0;
			int priority2 = 0;

			int dist1 = getDistance(pointA, m_compareXDist, m_compareYDist, m_compareZDist, ref priority1);
			int dist2 = getDistance(pointB, m_compareXDist, m_compareYDist, m_compareZDist, ref priority2);

			if (priority1 != priority2)
			{ 
				// Negative when pointA has the higher priority, which puts pointA first.
				return (priority2 - priority1);
			}
			else
			{
				int endDist1 = this.getEndDistance(pointA);
				int endDist2 = this.getEndDistance(pointB);

				if (endDist1 < endDist2)
				{ return -1; }

				if (endDist1 > endDist2)
				{ return 1; }

				return (dist1 - dist2);
			}
		}

		public int getEndDistance(PathPointData point)
		{
			int xdist = Mathf.Abs(m_compareDestX - point.cellX);
			int ydist = Mathf.Abs(m_compareDestY - point.cellY);
			int zdist = Mathf.Abs(m_compareDestZ - point.cellZ);

			return xdist + ydist + zdist;
		}

		/// <summary>
		/// Scores one neighbor against the direction signs. On each axis with a nonzero direction,
		/// a step the same way adds that axis's weight to priority and its offset to the result; a
		/// step the opposite way subtracts the weight and adds the offset plus one. Example: this
		/// at (5,5,0), destination (8,2,0), so weights 3,3,0 and directions 1,-1,0; neighbor
		/// (6,4,0) gets priority 6, distance 2; neighbor (4,5,0) gets priority -3, distance 1 + 1 =
		/// 2.
		/// </summary>
		public int getDistance(PathPointData point, int xDir, int yDir, int zDir, ref int priority)
		{ 
			priority = 0;

			int posdx = 0;
			int posdy = 0;
			int posdz = 0;

			if (xDir > 0)
			{ 
				if (point.cellX > this.cellX)
				{ 
					posdx = point.cellX - this.cellX;
					priority += m_priorityXVal;
				}
				else if (point.cellX < this.cellX)
				{ 
					posdx = this.cellX - point.cellX + xDir;
					priority -= m_priorityXVal;
				}
				
			}
			else if (xDir < 0)
			{ 
				if (point.cellX < this.cellX)
				{ 
					posdx = this.cellX - point.cellX;
					priority += m_priorityXVal;
				}
				else if (point.cellX > this.cellX)
				{ 
					// xDir is -1 here, so subtracting it also adds one for moving against the
					// direction.
					posdx = point.cellX - this.cellX - xDir;
					priority -= m_priorityXVal;
				}
			}
			
			if (yDir > 0)
			{ 
				if (point.cellY > this.cellY)
				{ 
					posdy = point.cellY - this.cellY;
					priority += m_priorityYVal;
				}
				else if (point.cellY < this.cellY)
				{ 
					posdy = this.cellY - point.cellY + yDir;
					priority -= m_priorityYVal;
				}
			}
			else if (yDir < 0)
			{ 
				if (point.cellY < this.cellY)
				{ 
					posdy = this.cellY - point.cellY;
					priority += m_priorityYVal;
				}
				else if (point.cellY > this.cellY)
				{ 
					posdy = point.cellY - this.cellY - yDir;
					priority -= m_priorityYVal;
				}
			}
			
			if (zDir > 0)
			{ 
				if (point.cellZ > this.cellZ)
				{ 
					posdz = point.cellZ - this.cellZ;
					priority += m_priorityZVal;
				}
				else if (point.cellZ < this.cellZ)
				{ 
					posdz = this.cellZ - point.cellZ + zDir;
					priority -= m_priorityZVal;
				}
			}
			else if (zDir < 0)
			{ 
				if (point.cellZ < this.cellZ)
				{ 
					posdz = this.cellZ - point.cellZ;
					priority += m_priorityZVal;
				}
				else if (point.cellZ > this.cellZ)
				{ 
					posdz = point.cellZ - this.cellZ - zDir;
					priority -= m_priorityZVal;
				}
			}

			return (posdx + posdy + posdz);
		}
		
		/// <summary>
		/// True when at least one neighbor's direction signs oppose the given ones on no axis; a
		/// product below zero means opposite, and a zero on either side counts as compatible. An
		/// empty list gives false.
		/// </summary>
		public bool hasAroundPoints(int xDir, int yDir, int zDir)
		{ 
			if (this.aroundPoints.Count > 0)
			{ 
				bool has = false;

				int dirX = 0;
				int dirY = 0;
				int dirZ = 0;

				int count = this.aroundPoints.Count;
				for (int i = 0; i < count; i++)
				{ 
					this.getAroundPointDirectaion(this.aroundPoints[i], ref dirX, ref dirY, ref dirZ);

					if (xDir * dirX < 0)
					{ continue; }

					if (yDir * dirY < 0)
					{ continue; }

					if (zDir * dirZ < 0)
					{ continue; }

					has = true;
					break;
				}

				return has;
			}

			return false;
		}

		/// <summary>
		/// Writes the per-axis sign (-1, 0 or 1) of the offset from this point to the given one
		/// into the ref arguments.
		/// </summary>
		protected void getAroundPointDirectaion(PathPointData point, ref int xDir, ref int yDir, ref int zDir)
		{ 
			int dx = point.cellX - this.cellX;
			int dy = point.cellY - this.cellY;
			int dz = point.cellZ - this.cellZ;

			if (dx > 0)
			{ xDir = 1; }
			else if (dx < 0)
			{ xDir = -1; }
			else
			{ xDir = 0; }

			if (dy > 0)
			{ yDir = 1; }
			else if (dy < 0)
			{ yDir = -1; }
			else
			{ yDir = 0; }

			if (dz > 0)
			{ zDir = 1; }
			else if (dz < 0)
			{ zDir = -1; }
			else
			{ zDir = 0; }
		}

		public int getAroundPointCount()
		{
			return aroundPoints.Count;
		}
		
		/// <summary>
		/// Returns null for an out-of-range index instead of throwing.
		/// </summary>
		public IPathPointData getAroundPointAt(int index)
		{ 
			if (index < 0 || index >= aroundPoints.Count)
			{ return null; }

			return aroundPoints[index];
		}

		/// <summary>
		/// Reference identity only; a different object with the same cell and tags is not found.
		/// </summary>
		public bool containsAroundPoint(IPathPointData point)
		{
			int count = this.aroundPoints.Count;
			for (int i = 0; i < count; i++)
			{
				if ((object)this.aroundPoints[i] == (object)point)
				{ return true; }
			}

			return false;
		}

		/// <summary>
		/// True when every axis differs by at most one, which includes diagonals and the same cell.
		/// </summary>
		public bool isAroundPosition(IPathPointData pos)
		{
			int dx = this.cellX - pos.gs_cellX;
			int dy = this.cellY - pos.gs_cellY;
			int dz = this.cellZ - pos.gs_cellZ;

			if (dx < 0)
			{ dx = -dx; }

			if (dy < 0)
			{ dy = -dy; }

			if (dz < 0)
			{ dz = -dz; }

			return (dx <= 1 && dy <= 1 && dz <= 1);
		}

		/// <summary>
		/// Only stores the string and marks it dirty; aroundPoints is rebuilt on the next
		/// decodeAroundPointsXmlFromCache.
		/// </summary>
		public void setAroundPointsStr(string value)
		{ 
			m_aroundIsDirty = true;
			m_aroundPointsStr = value;
		}
		#endregion

		/// <summary>
		/// Reads the tags, cell and comma-separated position from a point node. Neighbors are kept
		/// as a string and marked dirty because they refer to points that may not be parsed yet;
		/// the manager resolves them after all nodes are read.
		/// </summary>
		public void fromXml(SecurityElement xmlElement)
		{
			this.partIndex = ConfigDataUtility.getIntXmlAttribute(xmlElement, "partIndex");

			this.buildingType = ConfigDataUtility.getIntXmlAttribute(xmlElement, "buildingType");
			
			this.islandId = ConfigDataUtility.getIntXmlAttribute(xmlElement, "islandId");

			this.cellX = ConfigDataUtility.getIntXmlAttribute(xmlElement, "cellX");
			this.cellY = ConfigDataUtility.getIntXmlAttribute(xmlElement, "cellY");
			this.cellZ = ConfigDataUtility.getIntXmlAttribute(xmlElement, "cellZ");

			m_aroundPointsStr = ConfigDataUtility.getXmlAttribute(xmlElement, "aroundPoints");
			
			this.position = XmlUtils.decodePropertyVector3(ConfigDataUtility.getXmlAttribute(xmlElement, "position"), ',');
			
			m_aroundIsDirty = true;
		}

		/// <summary>
		/// Reads six comma-separated integers in the order toSimpleXml writes them: part, building
		/// type, island, x, y, z. Position and neighbors are left unchanged.
		/// </summary>
		public bool fromSimpleXml(string xml)
		{ 
			string[] subs = xml.Split(',');
			if (subs != null && subs.Length > 0)
			{ 
				int idx = 0;
				partIndex = IntUtils.parse(subs[idx++]);
				buildingType = IntUtils.parse(subs[idx++]);
				islandId = IntUtils.parse(subs[idx++]);
				cellX = IntUtils.parse(subs[idx++]);
				cellY = IntUtils.parse(subs[idx++]);
				cellZ = IntUtils.parse(subs[idx++]);
				
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Resolves each '|'-separated entry against cache with
		/// PathPointManager.findPathPointFromCache and appends every match to aroundPoints. The
		/// list is cleared only when the stored string is empty; clearing the dirty flag first
		/// means a second call does nothing until the string is set again.
		/// </summary>
		public void decodeAroundPointsXmlFromCache(List<IPathPointData> cache)
		{
			if (m_aroundIsDirty == false)
			{ return; }

			m_aroundIsDirty = false;

			if (!string.IsNullOrEmpty(m_aroundPointsStr))
			{
				string[] subs = m_aroundPointsStr.Split('|');
				if (subs != null && subs.Length > 0) 
				{
					int count = subs.Length;
					for (int i = 0; i < count; ++i) 
					{
						PathPointManager.findPathPointFromCache(subs[i], aroundPoints, cache);
					}

					return;
				}
			}

			aroundPoints.Clear();
		}

		/// <summary>
		/// Compares the six identity fields; position and neighbors are ignored.
		/// </summary>
		public bool equalsPoint(PathPoint point)
		{
			if (point.partIndex != partIndex)
			{ return false; }
			
			if (point.buildingType != buildingType)
			{ return false; }
			
			if (point.islandId != islandId)
			{ return false; }
			
			if (point.cellX != cellX)
			{ return false; }
			
			if (point.cellY != cellY)
			{ return false; }
			
			if (point.cellZ != cellZ)
			{ return false; }
			
			return true;
		}

		/// <summary>
		/// Same six-field comparison through the interface accessors.
		/// </summary>
		public bool equalsPoint(IPathPointData point)
		{
			if (point.gs_partIndex != partIndex)
			{ return false; }
			
			if (point.gs_buildingType != buildingType)
			{ return false; }
			
			if (point.gs_islandId != islandId)
			{ return false; }
			
			if (point.gs_cellX != cellX)
			{ return false; }
			
			if (point.gs_cellY != cellY)
			{ return false; }
			
			if (point.gs_cellZ != cellZ)
			{ return false; }
			
			return true;
		}

		/// <summary>
		/// Copies the identity fields and position, but takes neighbors as an encoded string rather
		/// than references, so they stay unresolved until decodeAroundPointsXmlFromCache runs
		/// against a cache.
		/// </summary>
		public void copyFrom(PathPoint point)
		{
			partIndex = point.partIndex;
			buildingType = point.buildingType;
			islandId = point.islandId;
			cellX = point.cellX;
			cellY = point.cellY;
			cellZ = point.cellZ;

			position = point.getPosition();
			
			this.setAroundPointsStr(point.encodeAroundPointsXml());
		}

		/// <summary>
		/// Identity in the six-field form fromSimpleXml reads, e.g. "0,2,0,3,4,0" for building type
		/// 2 at cell (3,4,0).
		/// </summary>
		public string toSimpleXml()
		{
			string xml = StringUtils.combine(partIndex, ',', buildingType, ',', islandId, ',',
			                                 cellX, ',', cellY, ',', cellZ);
			
			return xml;
		}

		/// <summary>
		/// Joins toSimpleXml of each non-null neighbor with '|', the form
		/// decodeAroundPointsXmlFromCache splits; gives an empty string when there are none.
		/// </summary>
		public string encodeAroundPointsXml()
		{
			string xml = string.Empty;
			
			if (aroundPoints.Count > 0)
			{ 
				int count = aroundPoints.Count;
				for (int i = 0; i < count; i++)
				{ 
					if (aroundPoints[i] == null)
					{ continue; }
					
					if (string.IsNullOrEmpty(xml))
					{ 
						xml = aroundPoints[i].toSimpleXml();
					}
					else
					{
						xml = StringUtils.combine(xml, '|', aroundPoints[i].toSimpleXml());
					}
				}
			}
			
			return xml;
		}
	}

	/// <summary>
	/// Static registry of the current scene's points, sorted into three collections, with a
	/// per-scene cache and an asynchronous loader; all of its state is static.
	/// </summary>
	public class PathPointManager
	{ 
		public delegate IPathPointData PathPointDataCreateDelegate();

		public const string PATH_POINT_ROOT_NAME = "path";
		public const string PATH_POINT_NODE_NAME = "point";

		#region Runtime Variable
		private static List<IPathPointData> m_pathPoints = new List<IPathPointData>();

		private static List<IPathPointData> m_islandPathPoints = new List<IPathPointData>();

		/// <summary>
		/// Building-type points keyed by buildingType; only types with at least one point have an
		/// entry.
		/// </summary>
		private static Dictionary<int, List<IPathPointData>> m_buildingPathPoints = new Dictionary<int, List<IPathPointData>>();

		/// <summary>
		/// Optional factory so parsed points can be another IPathPointData type; createPathPoint
		/// falls back to PathPointData.
		/// </summary>
		private static PathPointDataCreateDelegate m_createHandler = null;

		/// <summary>
		/// Reusable scratch point for findPathPointFromCache, created on first use by whichever
		/// factory is set at that moment.
		/// </summary>
		private static IPathPointData m_tmpData = null;

		private static UIStatic.UIDelegate<int> m_loadPathCallback = null;

		/// <summary>
		/// Together with m_loadPathId, identifies the one asynchronous load whose completion is
		/// still accepted.
		/// </summary>
		private static bool m_loadPathPending = false;

		private static int m_loadPathId = 0;

		/// <summary>
		/// Parsed results per scene id. The building lists are stored as the same list objects held
		/// in m_buildingPathPoints, not copies.
		/// </summary>
		private static Dictionary<int, ScenePathPointsData> m_scenePathDataMap = new Dictionary<int, ScenePathPointsData>();

		#endregion

		public static void setCreateHandler(PathPointDataCreateDelegate handler)
		{ 
			m_createHandler = handler;
		}
		
		public static IPathPointData createPathPoint()
		{ 
			if (m_createHandler != null)
			{ return m_createHandler(); }

			return (new PathPointData());
		}

		/// <summary>
		/// Parses simpleXml into the shared scratch point and appends every cache entry whose six
		/// identity fields match it, cast to PathPointData; nothing is added when there is no
		/// match.
		/// </summary>
		public static void findPathPointFromCache(string simpleXml, List<PathPointData> list, List<IPathPointData> cache)
		{ 
			if (m_tmpData == null)
			{ 
				m_tmpData = createPathPoint();
			}

			m_tmpData.fromSimpleXml(simpleXml);

			int i = 0, count = cache.Count;
			for (i = 0; i < count; i++)
			{ 
				if (cache[i].equalsPoint(m_tmpData))
				{ list.Add(cache[i] as PathPointData); }
			}
		}

		/// <summary>
		/// Appends only the first match and reports whether one was found.
		/// </summary>
		public static bool findPathPoint(PathPointData point, List<PathPointData> list, List<IPathPointData> cache)
		{ 
			int i = 0, count = cache.Count;
			for (i = 0; i < count; i++)
			{ 
				if (cache[i].equalsPoint((IPathPointData)point))
				{
					list.Add(cache[i] as PathPointData);
					return true;
				}
			}

			return false;
		}

		public static void clearPathPoints()
		{ 
			m_pathPoints.Clear();
			m_islandPathPoints.Clear();
			m_buildingPathPoints.Clear();
		}

		public static List<IPathPointData> getPathPoints()
		{
			return m_pathPoints;
		}

		public static List<IPathPointData> getIslandPathPoints()
		{
			return m_islandPathPoints;
		}

		/// <summary>
		/// Null, not an empty list, for a building type with no points.
		/// </summary>
		public static List<IPathPointData> getBuildingPathPoints(int buildingType)
		{
			if (m_buildingPathPoints.ContainsKey(buildingType))
			{ return m_buildingPathPoints[buildingType]; }

			return null;
		}

		public static Dictionary<int, List<IPathPointData>> getAllBuildingPathPoints()
		{ 
			return m_buildingPathPoints;
		}

		/// <summary>
		/// Replaces the current points with those for scene id. A cached id is served at once and
		/// the callback runs before returning; otherwise the config is loaded asynchronously and
		/// the callback runs from onLoadPathPointComplete. Each call first resets the pending
		/// state, so an earlier pending load is no longer accepted.
		/// </summary>
		public static void loadPathPoints(int id, UIStatic.UIDelegate<int> callback)
		{
			clearPathPoints();
			m_loadPathPending = false;
			m_loadPathCallback = null;

			if (m_scenePathDataMap.ContainsKey(id))
			{ 
				ScenePathPointsData scenePathData = m_scenePathDataMap[id];
				m_pathPoints.AddRange(scenePathData.pathPoints);
				m_islandPathPoints.AddRange(scenePathData.islandPathPoints);
				if (scenePathData.buildingPathPoints.Count > 0)
				{ 
					foreach (int param in scenePathData.buildingPathPoints.Keys)
					{
						// Adds the cached list objects themselves, so later changes to them also
						// change the cache.
						m_buildingPathPoints.Add(param, scenePathData.buildingPathPoints[param]);
					}
				}

				if (callback != null)
				{ callback(id); }

				return;
			}

			string strPath = ResourcePath.getPathPointConfigPath(id);
            m_loadPathCallback = callback;
            m_loadPathId = id;
            m_loadPathPending = true;
            ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().startLoadPrefabAsync(LoadApplicationController.LoadAssetType.GameObject, strPath, id, onLoadPathPointComplete);
		}
		
		/// <summary>
		/// Results for a superseded id, or arriving when nothing is pending, are dropped. A null
		/// asset still clears the pending state and calls the callback, with the lists left empty
		/// by loadPathPoints.
		/// </summary>
		protected static void onLoadPathPointComplete(string url, object param, object prefab)
		{ 
			int sid = (int)param;
			if (!m_loadPathPending || sid != m_loadPathId)
			{ return; }

			m_loadPathPending = false;
			if (prefab != null)
			{
				string xml = prefab.ToString();
				parsePathPointXML(sid, xml);
			}

			if (m_loadPathCallback != null)
			{ 
				UIStatic.UIDelegate<int> callback = m_loadPathCallback;
				// Cleared before the call so that a new load started from inside the callback
				// keeps its own callback.
				m_loadPathCallback = null;
				callback(sid);
			}
		}

		/// <summary>
		/// Fills the lists from every point node and, only if the reader returns true, resolves
		/// neighbors and caches the result under id, reusing an existing cache entry after clearing
		/// it.
		/// </summary>
		protected static void parsePathPointXML(int id, string xml)
		{
            if (Eltania.XmlReader.ReadXmlNodes(xml, PATH_POINT_NODE_NAME, onParsePathPointNode, null))
			{
				// apply path points aroundpoints
				applyPathPointsAround(m_pathPoints);
				applyPathPointsAround(m_islandPathPoints);
				foreach (int param in m_buildingPathPoints.Keys)
				{ 
					applyPathPointsAround(m_buildingPathPoints[param]);
				}

				// cache scene path data
				ScenePathPointsData scenePathData = null;
				if (m_scenePathDataMap.ContainsKey(id))
				{
					scenePathData = m_scenePathDataMap[id];
					scenePathData.clear();
				}
				else
				{ 
					scenePathData = new ScenePathPointsData();
					m_scenePathDataMap.Add(id, scenePathData);
				}

				scenePathData.pathPoints.AddRange(m_pathPoints);
				scenePathData.islandPathPoints.AddRange(m_islandPathPoints);
				if (m_buildingPathPoints.Count > 0)
				{ 
					foreach (int param in m_buildingPathPoints.Keys)
					{
						scenePathData.buildingPathPoints.Add(param, m_buildingPathPoints[param]);
					}
				}
			}
		}

		/// <summary>
		/// Parses XML text straight into the current lists without caching it or touching the
		/// asynchronous load state; an empty string leaves the current points in place.
		/// </summary>
		public static void loadPathPointsFromXml(int id, string xml)
		{ 
			if (string.IsNullOrEmpty(xml))
			{ return; }

			clearPathPoints();
			
            if (Eltania.XmlReader.ReadXmlNodes(xml, PATH_POINT_NODE_NAME, onParsePathPointNode, null))
			{
				// apply path points aroundpoints
				applyPathPointsAround(m_pathPoints);
				applyPathPointsAround(m_islandPathPoints);
				foreach (int param in m_buildingPathPoints.Keys)
				{ 
					applyPathPointsAround(m_buildingPathPoints[param]);
				}
			}
		}

		/// <summary>
		/// Routes each node: a nonzero islandId wins over building type, a positive buildingType
		/// goes to that type's list, and everything else, including zero or negative building
		/// types, goes to the general list. Example: islandId 0 with buildingType 3 goes to the
		/// list under key 3.
		/// </summary>
		protected static void onParsePathPointNode(string nodeName, SecurityElement xmlElement, object param = null)
		{ 
			IPathPointData point = createPathPoint();

			point.fromXml(xmlElement);

			if (point.gs_islandId != 0)
			{ 
				m_islandPathPoints.Add(point);
			}
			else if (point.gs_buildingType > 0)
			{ 
				List<IPathPointData> buildingPoints = null;
				if (!m_buildingPathPoints.ContainsKey(point.gs_buildingType))
				{ 
					buildingPoints = new List<IPathPointData>();
					buildingPoints.Add(point);

					m_buildingPathPoints.Add(point.gs_buildingType, buildingPoints);
				}
				else
				{ 
					buildingPoints = m_buildingPathPoints[point.gs_buildingType];
					buildingPoints.Add(point);
				}
			}
			else
			{
				m_pathPoints.Add(point);
			}
		}

		/// <summary>
		/// Each point looks up neighbors only within the list passed in, so a neighbor stored in
		/// another collection is not linked. Runs after all nodes are parsed so every referenced
		/// point is already present.
		/// </summary>
		protected static void applyPathPointsAround(List<IPathPointData> points)
		{ 
			int count = points.Count;
			for (int i = 0; i < count; i++)
			{ 
				points[i].decodeAroundPointsXmlFromCache(points);
			}
		}
	}
}
