/*
 * Represents one cell of a path-point grid as a scene object whose name holds its "x,y,z" cell
 * coordinates. It keeps the neighbours that lie within one cell on every axis and writes itself to
 * an XML element. parseCellPosition and parseCellName convert between the name and the cell
 * fields. addAroundPosition accepts only adjacent points, and encodeAroundPointsXml lists the
 * neighbours in a compact comma and bar form.
 */
using System;
using System.Collections.Generic;
using Eltania;
using UnityEngine;

namespace CyviDor
{
	public class PathPoint : MonoBehaviour, IXmlElementWriter
	{
		public const char KEY_SPLIT = ',';
		public const char AROUND_SPLIT = '|';
		public const int PATH_CELL_LENGTH = 1;
		public const float HEIGHT_DISTANCE = 5f;
		public int partIndex;
		public int buildingType;
		public int islandId;
		public int cellX;
		public int cellY;
		public int cellZ;
		public List<PathPoint> aroundPoints;

		public PathPoint()
		{
			this.aroundPoints = new List<PathPoint>();
		}

		public void show()
		{
			if(this.gameObject.activeSelf)
			{
				return;
			}
            this.gameObject.SetActive(true);
		}

		public void hide()
		{
			if(!this.gameObject.activeSelf)
			{
				return;
			}
            this.gameObject.SetActive(false);
		}

		public Vector3 getPosition()
		{
			return this.gameObject.transform.position;
		}

		public bool containsAroundPoint(PathPoint point)
		{
			return this.aroundPoints.Contains(point);
		}

		/// <summary>
		/// Parts are parsed one by one, and a missing or non-integer part leaves its field
		/// unchanged: "4,abc" sets cellX to 4 and keeps cellY and cellZ.
		/// </summary>
		public void parseCellPosition()
		{
			if(string.IsNullOrEmpty(this.name))
			{
				return;
			}
			string[] array = this.name.Split(new char[]
			{
				','
			});
			int cellX = 0;
			if(array.Length > 0 && int.TryParse(array[0], out cellX))
			{
				this.cellX = cellX;
			}
			if(array.Length > 1 && int.TryParse(array[1], out cellX))
			{
				this.cellY = cellX;
			}
			if(array.Length > 2 && int.TryParse(array[2], out cellX))
			{
				this.cellZ = cellX;
			}
		}

		/// <summary>
		/// Rebuilds the name from the cell fields with commas between them, the reverse of
		/// parseCellPosition.
		/// </summary>
		public void parseCellName()
		{
            this.name = StringUtils.combine(new object[]
			{
				this.cellX,
				',',
				this.cellY,
				',',
				this.cellZ
			});
		}

        /// <summary>
        /// Adjacent means each axis differs by at most 1, so a point counts as around itself:
        /// (0,0,0) and (1,-1,1) are around each other, while (2,0,0) is not.
        /// </summary>
        public bool isAroundPosition(PathPoint pos)
        {
            int dx = this.cellX - pos.cellX;
            int dy = this.cellY - pos.cellY;
            int dz = this.cellZ - pos.cellZ;
            if (dx < 0)
                dx = -dx;
            if (dy < 0)
                dy = -dy;
            if (dz < 0)
                dz = -dz;
            if (dx <= 1 && dy <= 1)
                return dz <= 1;
            return false;
        }

        /// <summary>
        /// Non-adjacent points and duplicates are ignored, and the link is one-way: pos does not
        /// get this point added.
        /// </summary>
        public void addAroundPosition(PathPoint pos)
        {
            if (!this.isAroundPosition(pos) || this.aroundPoints.Contains(pos))
                return;
            this.aroundPoints.Add(pos);
        }

		public XmlElement writeXmlElement(string nodeName)
		{
			// The element is always named "point" and carries the cell data, the encoded
			// neighbours and the world position.
			XmlElement xmlElement = new XmlElement("point");
			xmlElement.SetAttribute("partIndex", this.partIndex);
			xmlElement.SetAttribute("buildingType", this.buildingType);
			xmlElement.SetAttribute("islandId", this.islandId);
			xmlElement.SetAttribute("cellX", this.cellX);
			xmlElement.SetAttribute("cellY", this.cellY);
			xmlElement.SetAttribute("cellZ", this.cellZ);
			xmlElement.SetAttribute("aroundPoints", this.encodeAroundPointsXml());
			xmlElement.SetAttribute("position", XmlUtils.encodeValue(this.getPosition(), ','));
			return xmlElement;
		}

		/// <summary>
		/// Six comma-separated fields in the order partIndex, buildingType, islandId, cellX, cellY,
		/// cellZ.
		/// </summary>
		public string toSimpleXml()
		{
            string value = StringUtils.combine(new object[]
			{
				this.partIndex,
				',',
				this.buildingType,
				',',
				this.islandId,
				',',
				this.cellX,
				',',
				this.cellY,
				',',
				this.cellZ
			});
			return value;
		}

		/// <summary>
		/// Joins each neighbour's toSimpleXml with '|', so two neighbours give
		/// "p,b,i,x,y,z|p,b,i,x,y,z"; an empty list gives an empty string.
		/// </summary>
		public string encodeAroundPointsXml()
		{
			string text = string.Empty;
			if(this.aroundPoints.Count > 0)
			{
				int count = this.aroundPoints.Count;
				for(int i = 0; i < count; i++)
				{
					// Unity's == null is also true for destroyed objects, so destroyed neighbours
					// are skipped too.
					if(!(this.aroundPoints[i] == null))
					{
						if(string.IsNullOrEmpty(text))
						{
							text = this.aroundPoints[i].toSimpleXml();
						}
						else
						{
                            text = StringUtils.combine(text, new object[]
							{
								'|',
								this.aroundPoints[i].toSimpleXml()
							});
						}
					}
				}
			}
			return text;
		}
	}
}
