/*
 * A cubic Bezier from st to en shaped by two control points. Interp gives points, Velocity the
 * tangent, and GizmoDraw draws the control arms, a 20-segment curve and the tangent at t.
 */
using UnityEngine;

[System.Serializable]
public class CubicBez
{
	public Vector3 st,en,ctrl1,ctrl2;

	public CubicBez(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2)
	{
		this.st = st;
		this.en = en;
		this.ctrl1 = ctrl1;
		this.ctrl2 = ctrl2;
	}
	
	//get interp point by [0,1]
	public Vector3 Interp(float t)
	{
		float tm1 = 1f - t;
		return st*tm1*tm1*tm1 + 3f*ctrl1*tm1*tm1*t + 3f*ctrl2*t*t*tm1 + en*t*t*t;
	}
	
	//get interp velocity
	public Vector3 Velocity(float t)
	{
		// Expanded derivative; at t=0 it equals 3*(ctrl1-st), and at t=1 it equals 3*(en-ctrl2).
		return (-3f*st + 9f*ctrl1 - 9f*ctrl2 + 3f*en)*t*t + (6f*st -12f*ctrl1+6f*ctrl2)*t-3f*st+3f*ctrl1;
	}
	
	//gizmo draw
	public void GizmoDraw(float t)
	{
		//draw lines
		Gizmos.color = Color.red;
		Gizmos.DrawLine(st,ctrl1);
		Gizmos.DrawLine(ctrl2,en);
		
		//draw cubicbez 
		Gizmos.color = Color.white;
		var prev = st;
		for(int i = 1;i <= 20; ++i)
		{
			float s = i/20f;
			var pt = Interp(s);
			Gizmos.DrawLine(pt,prev);
			prev = pt;
		}
		
		//draw point p(t)
		Gizmos.color = Color.blue;
		var point = Interp(t);
		Gizmos.DrawLine(point, point + Velocity(t));
	}
}
