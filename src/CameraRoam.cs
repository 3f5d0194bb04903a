/*
 * Moves a camera along a CRSpline built from local position nodes and fades full-screen color
 * overlays in and out. Play and GenerateEidtorCRSpline both turn posNode into world-space points,
 * with one mirrored control point added at each end. Update then drives mainCamera along the
 * played path through UpdateCamera, while DrawGizmo previews the same path on Camera.main in the
 * editor. The camera's rotation either follows the path direction or blends between rotNode
 * entries. Start must build the fade textures before OnGUI draws them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraRoam : CameraAnimationBase
{
	/// <summary>
	/// When true, the camera faces along the path's velocity. When false, it blends between rotNode
	/// entries, and DrawGizmo shows their directions.
	/// </summary>
	public bool autoRotation;
	
	CRSpline editorLine;
	CRSpline pathLine;
	/// <summary>
	/// Path nodes are offsets from this object's position. Play and the editor preview need at
	/// least two, because the end padding reads the first two and last two nodes.
	/// </summary>
	public List<Vector3> posNode = new List<Vector3>();	
	/// <summary>
	/// Orientation keys are spread evenly over the play percentage, whatever the spacing of the
	/// position nodes. UpdateCamera needs at least two, and DrawGizmo reads one key per posNode
	/// entry.
	/// </summary>
	public List<Quaternion> rotNode = new List<Quaternion>();
	
	/// <summary>
	/// Holds the camera position from the previous UpdateCamera call, so the camera is not re-aimed
	/// on frames where it did not move.
	/// </summary>
	Vector3 lastPosition;
	
	public CameraRoam()
	{
		Init();
	}
	
	public CameraRoam(CameraAnimationBase ca):base(ca)
	{
		Init();
	}
	
	void Init()
	{
		// Seeds two default nodes one unit ahead, one to the left and one to the right, both
		// facing forward, so a new roam has a usable path.
		posNode.Add(Vector3.forward + Vector3.left);
		posNode.Add(Vector3.forward + Vector3.right);		
		
		rotNode.Add(Quaternion.LookRotation(Vector3.forward));
		rotNode.Add(Quaternion.LookRotation(Vector3.forward));
		
		TYPE = CameraAnimationType.CAT_ROAM;
	}
	
	void Start()
	{
		if( bIsStartFade )
		{
			// Builds one-pixel textures of the fade colors, which UpdateFade stretches over the
			// full screen. Each is built only when its fade is enabled.
			stColor = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        	stColor.SetPixel(0, 0, clrStart);
        	stColor.Apply();
		}
		if( bIsEndFade )
		{
			etColor = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        	etColor.SetPixel(0, 0, clrEnd);
        	etColor.Apply();
		}
	}
	
	override public void Play()
	{
        // Copies the nodes into slots 1 to Count of an array two longer, leaving the ends free for
        // padding, then shifts every point into world space by this object's position.
        Vector3[] tempPos = posNode.ToArray();
        tempPos = new Vector3[posNode.Count + 2];
        System.Array.Copy(posNode.ToArray(), 0, tempPos, 1, posNode.Count);
        for (int i = 0; i < tempPos.Length; i++)
        {
            tempPos[i] += transform.position;
        }
        //首尾额外的点，方便取速度时的计算
        tempPos[0] = tempPos[1] + (tempPos[1] - tempPos[2]);
        tempPos[tempPos.Length - 1] = tempPos[tempPos.Length - 2] + (tempPos[tempPos.Length - 2] - tempPos[tempPos.Length - 3]);

        pathLine = new CRSpline(tempPos);
        // Seeds lastPosition with the path start, so the first frame compares against it.
        lastPosition = pathLine.Interp(0);
		
		base.Play();
	}
	
	void OnGUI()
	{
		if(isPlaying || isEnded)
			UpdateFade();
	}
	
	void UpdateFade()
	{
		// 开场
		if( bIsStartFade )
		{
			// The start overlay's alpha falls from 1 to 0 during the first second of Time.time -
			// startTime - playTime. At 0.25 s, alpha is 0.75.
			float fAlpha = 1.0f - (Time.time - startTime - playTime)/1.0f;
			if(fAlpha > 0)
			{
				GUI.color = new Color(1, 1, 1, fAlpha);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), stColor, ScaleMode.StretchToFill, true);
				GUI.color = Color.white;
			}
		}
		
		// 结束
		if( bIsEndFade )
		{
			// The end overlay's alpha rises from 0 to 1 during the last second before elapsed time
			// reaches duration. With duration 5 and 4.5 s elapsed, alpha is 0.5. Once isEnded is
			// set, the overlay keeps drawing and stays on screen.
			float fAlpha = 1.0f - (duration - (Time.time - startTime - playTime))/1.0f;
			if(fAlpha > 0 || isEnded)	// 结束状态保持
			{
				GUI.color = new Color(1, 1, 1, fAlpha);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), etColor, ScaleMode.StretchToFill, true);
				GUI.color = Color.white;
			}
		}
	}
	
	void Update()
	{
		if(isPlaying)
		{
			if(mainCamera)
				UpdateCamera(pathLine, mainCamera, Percent);
		}
	}
	
	void UpdateCamera(CRSpline line, Camera cam, float per)
	{
		cam.transform.position = line.Interp(per);
		
		if(autoRotation)
		{
			// Re-aims only when the camera moved, so a frame without movement keeps the previous
			// heading.
			if(cam.transform.position != lastPosition)
			cam.transform.rotation = Quaternion.LookRotation(line.Velocity(per));
		}
		else
		{	
			// Splits the percentage into rotNode.Count - 1 equal segments. With three keys and per
			// 0.75, per*2 is 1.5, so index is 1 and p is 0.5: halfway from key 1 to key 2. At per
			// 1, index is clamped to 1 with p 1, landing exactly on the last key.
			int moveNum = rotNode.Count - 1;
			
			int index = Mathf.Min(Mathf.FloorToInt(per * moveNum), moveNum - 1);
				
			float p = per * moveNum - index;
			
			cam.transform.rotation = Quaternion.Slerp(rotNode[index], rotNode[index+1], p);
		}
		
		lastPosition = cam.transform.position;
    }
	
	/// <summary>
	/// Builds the same padded world-space points as Play, but reuses a single editorLine by
	/// replacing its pts instead of creating a new spline on each call.
	/// </summary>
	public CRSpline GenerateEidtorCRSpline()
    {
        Vector3[] tempPos = posNode.ToArray();
        tempPos = new Vector3[posNode.Count + 2];
        System.Array.Copy(posNode.ToArray(), 0, tempPos, 1, posNode.Count);
        for (int i = 0; i < tempPos.Length; i++)
        {
            tempPos[i] += transform.position;
        }
        //首尾额外的点，方便取速度时的计算
        tempPos[0] = tempPos[1] + (tempPos[1] - tempPos[2]);
        tempPos[tempPos.Length - 1] = tempPos[tempPos.Length - 2] + (tempPos[tempPos.Length - 2] - tempPos[tempPos.Length - 3]);

        if (editorLine == null)
        {
            editorLine = new CRSpline(tempPos);
        }
        else
        {
            editorLine.pts = tempPos;
        }

        return editorLine;
    }
	
	public override void DrawGizmo()
	{
		// Skipped during playback, so the preview leaves the camera to the playing animation.
		if(isPlaying)
			return;
		
		GenerateEidtorCRSpline();
		editorLine.GizmoDraw(0.0f);
		    
		// Poses Camera.main at currEditTime along the preview path, so the editor view matches
		// that point of the roam.
		UpdateCamera(editorLine, Camera.main, currEditTime);	
		
		if(autoRotation == false)
		{
			for(int i = 0; i < posNode.Count; i ++)
			{
				Gizmos.color = Color.yellow;
				// Draws each node's rotation as a 10-unit yellow ray from the node's world
				// position.
				Gizmos.DrawRay(posNode[i] + transform.position, rotNode[i]*new Vector3(0, 0, 10));
			}
		}
	}
}
