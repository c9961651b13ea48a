/*
 * Contract for one point of a path. It carries integer part, building, island and cell X/Y/Z
 * values, a world position, and a list of "around" points that is read by count and index and can
 * be sorted by three integer differences. A point can be filled from a SecurityElement, from a
 * simple XML string (the bool result reports success), or from a cache of points that are already
 * built.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public interface IPathPointData
{
    int gs_partIndex
    {
        get;
        set;
    }

    int gs_buildingType
    {
        get;
        set;
    }

    int gs_islandId
    {
        get;
        set;
    }

    int gs_cellX
    {
        get;
        set;
    }

    int gs_cellY
    {
        get;
        set;
    }

    int gs_cellZ
    {
        get;
        set;
    }

    Vector3 getPosition();

    void sortAroundPoints(int xDiff, int yDiff, int zDiff);
    bool hasAroundPoints(int xDiff, int yDiff, int zDiff);
    int getAroundPointCount();
    IPathPointData getAroundPointAt(int index);
    bool containsAroundPoint(IPathPointData point);
    bool isAroundPosition(IPathPointData pos);

    bool equalsPoint(PathPoint point);
    bool equalsPoint(IPathPointData point);

    void fromXml(SecurityElement xmlElement);
    bool fromSimpleXml(string xml);
    void decodeAroundPointsXmlFromCache(List<IPathPointData> cache);
}
