/*
 * Stores the four corners of a 2D box. The constructor builds new Vector2 values from each given
 * corner's x and y.
 */
using UnityEngine;

namespace CyviDor
{
	public class Box
	{
		public Vector2 TopLeft;
		public Vector2 TopRight;
		public Vector2 BottomLeft;
		public Vector2 BottomRight;
		
		public Box(Vector2 tl, Vector2 tr, Vector2 bl, Vector2 br)
		{
			TopLeft = new Vector2(tl.x, tl.y);
			TopRight = new Vector2(tr.x, tr.y);
			BottomLeft = new Vector2(bl.x, bl.y);
			BottomRight = new Vector2(br.x, br.y);
		}
	}
}
