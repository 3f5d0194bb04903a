/*
 * Evaluates a curve through pts as t goes from 0 to 1. Interp chooses the curve by point count:
 * under two points gives the origin, two a straight line, three a quadratic Bezier, four or more a
 * Catmull-Rom spline. Velocity gives the Catmull-Rom tangent, and GizmoDraw samples Interp into
 * editor lines.
 */
using UnityEngine;

[System.Serializable]
public class CRSpline
{
	public Vector3[] pts;

	public CRSpline(params Vector3[] pts)
	{
		this.pts = pts;
	}
	
	public Vector3 Interp(float t)
	{
		if(pts.Length < 2) //just one point
		{
			return Vector3.zero; 
		}
		if(pts.Length < 3) //it's a line
		{
			return pts[0] + (pts[1]-pts[0])*t;
		}
		if(pts.Length < 4) //it's a quadbez
		{
			float tm1 = 1f - t;
			return pts[0]*tm1*tm1 + 2f*pts[1]*tm1*t + pts[2]*t*t;
		}
		
		int intervals = pts.Length - 3;
		// With 6 points there are 3 intervals: t=0.5 gives local 1 with local t 0.5, and t=1 is
		// clamped to local 2 with local t 1, which keeps pts[local+3] in range.
		int local = Mathf.Min(Mathf.FloorToInt(t*intervals),intervals-1);
		t = t*intervals - local;

		//retrieve points
		var pt0 = pts[local];
		var pt1 = pts[local+1];
		var pt2 = pts[local+2];
		var pt3 = pts[local+3];
		
		//blend
		return ( 0.5f ) * ( ( -pt0 + 3f * pt1 - 3f * pt2 + pt3 ) * ( t * t * t ) + ( 2f * pt0 - 5f * pt1 + 4f * pt2 - pt3 ) * ( t * t ) + ( -pt0 + pt2 ) * t + 2f * pt1 );
	}
	
	public Vector3 Velocity(float t)
	{
		int intervals = pts.Length - 3;
		int local = Mathf.Min(Mathf.FloorToInt(t*intervals),intervals-1);
		t = t*intervals - local;
		
		//retrieve points
		var pt0 = this.pts[local];
		var pt1 = this.pts[local+1];
		var pt2 = this.pts[local+2];
		var pt3 = this.pts[local+3];

		// Tangent per unit of local t, not scaled by the interval count.
		return 1.5f*(-pt0 + 3f*pt1 - 3f*pt2 + pt3)*(t*t) + (2f*pt0 - 5f*pt1 + 4f*pt2 - pt3)*t + 0.5f*pt2 - 0.5f*pt0;
	}
	
	//gizmo draw
	public void GizmoDraw(float t)
	{
		//draw lines segments
		Gizmos.color = Color.white;
		var prev = Interp(0);
		int SEG_COUNT = pts.Length/4;
		SEG_COUNT = (SEG_COUNT > 0 ? SEG_COUNT : 1) * 15;
		SEG_COUNT = SEG_COUNT < 100 ? SEG_COUNT : 100;
		for(int i=1;i<=SEG_COUNT;++i)
		{
			float s = (float)i/(float)SEG_COUNT;
			var pt = Interp(s);
			Gizmos.DrawLine(pt,prev);
			prev = pt;
		}
	}
}
