/*
 * A quadratic Bezier from st to en pulled toward ctrl. Interp gives points, Velocity the tangent,
 * and GizmoDraw draws the control arms, a 20-segment curve and the tangent at t.
 */
using UnityEngine;

[System.Serializable]
public class QuadBez
{
	public Vector3 st,en,ctrl;

	public QuadBez(Vector3 st, Vector3 en, Vector3 ctrl)
	{
		this.st = st;
		this.en = en;
		this.ctrl = ctrl;
	}
	
	//get interp point by [0,1]
	public Vector3 Interp(float t)
	{
		float tm1 = 1f - t;
		return st*tm1*tm1 + 2f*ctrl*tm1*t + en*t*t;
	}
	
	//get interp velocity
	public Vector3 Velocity(float t)
	{
		// At t=0 this is 2*(ctrl-st), and at t=1 it is 2*(en-ctrl).
		return (2f*st - 4f*ctrl + 2f*en)*t + 2f*ctrl-2f*st;
	}
	
	//gizmo draw
	public void GizmoDraw(float t)
	{
		//draw lines
		Gizmos.color = Color.red;
		Gizmos.DrawLine(st,ctrl);
		Gizmos.DrawLine(ctrl,en);
		
		//draw quadbez 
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
