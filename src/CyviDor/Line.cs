/*
 * A 2D segment stored as start and end points built from four floats.
 */
using UnityEngine;

namespace CyviDor
{
	public class Line
	{
		public Vector2 Start;
		public Vector2 End;
		
		public Line(float startx, float starty, float endx, float endy)
		{
			Start = new Vector2(startx, starty);
			End = new Vector2(endx, endy);
		}
	}
}
