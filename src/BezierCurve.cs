/*
 * Keeps an ordered list of BezierPoint and returns a position on it for a percent from 0 to 1. The
 * static calculatePositions either hands the whole list to BezierPoint for one smooth evaluation,
 * or splits the list into equal segments, one per neighbouring pair, and interpolates inside the
 * segment the percent falls in. The setters pad the list with default points, so any non-negative
 * index can be written.
 */
using System.Collections.Generic;
using UnityEngine;

public class BezierCurve{
	
	public bool smoothly = false;
	public List< BezierPoint > points = new List<BezierPoint>();
	
	/// <summary>
	/// In segment mode, n points make n-1 segments, each covering 1/(n-1) of the range. Example: 3
	/// points and percent 0.7 give count 2, offset 0.5, index_out 1 and index_in 2, so the local t
	/// is (0.7-0.5)/0.5 = 0.4 between points 1 and 2. Percents above 1 are clamped and negative
	/// ones are not. An empty list indexes out of range.
	/// </summary>
	public static Vector3 calculatePositions( float percent, List<BezierPoint> points, bool smoothly = true ){
		//计算之前需要保证点是从小到大排序的
		if( smoothly ){
			return BezierPoint.calculatePositions( percent, points );
		}else{
			if( percent > 1 ){
				percent = 1;
			}
			int count = points.Count - 1;
			float offset = 1f / count;
			int index_out = (int)(percent * count );
			int index_in = Mathf.CeilToInt( percent * count );
			if( index_out > index_in ){
				return points[ points.Count - 1 ].value;
			}else if( index_out == index_in ){
				return points[ index_out ].value;
			}else {
				return BezierPoint.calculatePosition( points[ index_out ], points[ index_in ], (percent - offset * index_out) / offset );
			}
		}
	}
	
	public Vector3 calculatePosition( float percent ){
		return calculatePositions( percent, points, smoothly );
	}
	
	public int getCount(){
		return points.Count;
	}
	
	public BezierPoint getPoint( int index ){
		if( index < 0 || index >= points.Count ){
			return null;
		}
		return points[ index ];
	}
	
	public Vector3 getPointValue( int index ){
		if( index < 0 || index >= points.Count ){
			return Vector3.zero;
		}
		return points[ index ].value;
	}
	
	public void addPoint( BezierPoint point ){
		points.Add( point );
	}
	
	/// <summary>
	/// An index equal to Count appends the point; a larger or negative index is ignored.
	/// </summary>
	public void addPointAt( int index, BezierPoint point ){
		if( index < 0 || index > points.Count ){
			return;
		}
		if (index == points.Count) {
			addPoint( point );
		} else {
			points.Insert (index, point);
		}
	}

	public void setPoint( int index, BezierPoint point ){
		if( index < 0 ){
			return;
		}
		// Padding with default points makes the index valid before writing; the set methods below
		// do the same.
		while( index >= points.Count ){
			addPoint( new BezierPoint() );
		}
		points[ index ] = point;
	}
	
	public void setPoint( int index, Vector3 value, Vector3 lh, Vector3 rh ){
		if( index < 0 ){
			return;
		}
		while( index >= points.Count ){
			addPoint( new BezierPoint() );
		}
		points[ index ].value = value;
		points[ index ].setLH( lh );
		points[ index ].setRH( rh );
	}
	
	public void setPointValue( int index, Vector3 value ){
		if( index < 0 ){
			return;
		}
		while( index >= points.Count ){
			addPoint( new BezierPoint() );
		}
		points[ index ].value = value;
	}

	public void setPointValueOffset( int index, Vector3 value ){
		if( index < 0 ){
			return;
		}
		while( index >= points.Count ){
			addPoint( new BezierPoint() );
		}
		points[ index ].value += value;
	}

	public void setPointHandle( int index, Vector3 lh, Vector3 rh ){
		if( index < 0 ){
			return;
		}
		while( index >= points.Count ){
			addPoint( new BezierPoint() );
		}
		points[ index ].setLH( lh );
		points[ index ].setRH( rh );
	}
	
	public void clearPoints(){
		points.Clear();
	}
}
