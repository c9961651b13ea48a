/*
 * Holds a scene's path points in three groups: general, island, and per-building lists keyed by an
 * int. clear empties all three in place.
 */
using System.Collections.Generic;

namespace CyviDor
{
	public class ScenePathPointsData
	{
		public List<IPathPointData> pathPoints = new List<IPathPointData>();
		public List<IPathPointData> islandPathPoints = new List<IPathPointData>();
		public Dictionary<int, List<IPathPointData>> buildingPathPoints = new Dictionary<int, List<IPathPointData>>();

		public ScenePathPointsData()
			: base()
		{
		}

		public void clear()
		{
			this.pathPoints.Clear();
			this.islandPathPoints.Clear();
			this.buildingPathPoints.Clear();
		}
	}
}
