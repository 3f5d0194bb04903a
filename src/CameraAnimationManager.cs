using UnityEngine;

/// <summary>
/// Scripted main-camera moves: the camera runs along a spline through the given points while
/// facing the look points in turn; the follow script waits meanwhile and takes over again at the
/// end unless isStay keeps the camera where the move ended.
/// </summary>
public class CameraAnimationManager : MonoBehaviour
{
	private CRSpline path;
	private Vector3[] lookPoints;
	private float duration;
	private float startTime;
	private bool isStay;
	private bool isPlaying;

	public void MoveCamera(float duration, Vector3[] positions, Vector3[] lookPoints, bool isStay)
	{
		Vector3[] pts = new Vector3[positions.Length + 2];
		System.Array.Copy(positions, 0, pts, 1, positions.Length);
		pts[0] = positions[0];
		pts[pts.Length - 1] = positions[positions.Length - 1];
		path = new CRSpline(pts);
		this.lookPoints = lookPoints;
		this.duration = duration;
		this.isStay = isStay;
		startTime = Time.time;
		isPlaying = true;
		SetFollow(false);
	}

	void LateUpdate()
	{
		if (!isPlaying || Camera.main == null)
		{
			return;
		}
		float per = duration > 0f ? Mathf.Clamp01((Time.time - startTime) / duration) : 1f;
		Transform cam = Camera.main.transform;
		cam.position = path.Interp(per);
		if (lookPoints != null && lookPoints.Length > 0)
		{
			int index = Mathf.Min(Mathf.FloorToInt(per * lookPoints.Length), lookPoints.Length - 1);
			cam.LookAt(lookPoints[index]);
		}
		if (per >= 1f)
		{
			isPlaying = false;
			if (!isStay)
			{
				SetFollow(true);
			}
		}
	}

	private void SetFollow(bool ok)
	{
		if (Control.sceneManager != null && Control.sceneManager.mainCameraScript != null)
		{
			Control.sceneManager.mainCameraScript.SetTargetFlag(ok);
		}
	}
}
