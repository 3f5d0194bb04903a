using UnityEngine;

/// <summary>
/// Main-camera script: keeps the camera at a distance behind and above its target. The pitch is
/// fixed by SetAngle; with SetAngle(-1) it is free and a drag in the rotate area (right mouse
/// button or the touch InputManager allows) turns the camera.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public static float lockAngleNormal = 35f;
	public static float lockAngleWild = 45f;

	private const float MIN_DIST = 4f;
	private const float MAX_DIST = 20f;
	private const float MIN_ANGLE = 10f;
	private const float MAX_ANGLE = 80f;
	private const float ROTATE_SPEED = 0.3f;
	private const float TARGET_HEIGHT = 1f;

	private Transform target;
	private bool isFollow = true;
	private float dist = 10f;
	private float yaw;
	private float pitch = 35f;
	private bool isLocked;
	private Vector3 lastMousePos;

	public void SetTarget(Transform target)
	{
		this.target = target;
	}

	public void SetTargetFlag(bool ok)
	{
		isFollow = ok;
	}

	public void SetDist(float dist)
	{
		this.dist = Mathf.Clamp(dist, MIN_DIST, MAX_DIST);
	}

	public float GetDist()
	{
		return dist;
	}

	public void ZoomDistance(float delta)
	{
		SetDist(dist + delta);
	}

	/// <summary>
	/// Looks along dir, seen from above.
	/// </summary>
	public void SetDir(Vector3 dir)
	{
		if (dir.x != 0f || dir.z != 0f)
		{
			yaw = (float)System.Math.Atan2(dir.x, dir.z) * 180f / Mathf.PI;
		}
	}

	/// <summary>
	/// Fixes the pitch at angle degrees; -1 frees it.
	/// </summary>
	public void SetAngle(float angle)
	{
		isLocked = angle >= 0f;
		if (isLocked)
		{
			pitch = angle;
		}
	}

	void LateUpdate()
	{
		if (!isLocked)
		{
			Rotate();
		}
		if (!isFollow || target == null)
		{
			return;
		}
		float p = pitch * Mathf.Deg2Rad;
		float y = yaw * Mathf.Deg2Rad;
		Vector3 look = target.position + Vector3.up * TARGET_HEIGHT;
		transform.position = look + new Vector3(-Mathf.Sin(y) * Mathf.Cos(p), Mathf.Sin(p), -Mathf.Cos(y) * Mathf.Cos(p)) * dist;
		transform.LookAt(look);
	}

	private void Rotate()
	{
		InputManager input = Control.inputManager;
		Vector2 delta = Vector2.zero;
		if (input.GetTouchCount() == 0)
		{
			Vector3 mouse = Input.mousePosition;
			if (input.GetMouseButton(1) && !input.GetMouseButtonDown(1) && InputManager.isOneFingerCanRotate)
			{
				delta = new Vector2(mouse.x - lastMousePos.x, mouse.y - lastMousePos.y);
			}
			lastMousePos = mouse;
		}
		else
		{
			for (int i = 0; i < input.GetTouchCount(); i++)
			{
				Touch touch = input.GetTouch(i);
				if (touch.phase != TouchPhase.Moved)
				{
					continue;
				}
				if ((input.GetTouchCount() == 1 && InputManager.isOneFingerCanRotate && !InputManager.isInLimitArea)
					|| (InputManager.isTwoFingerCanRotate && touch.fingerId == InputManager.iRotateFingerID))
				{
					delta = touch.deltaPosition;
				}
			}
		}
		yaw += delta.x * ROTATE_SPEED;
		pitch = Mathf.Clamp(pitch - delta.y * ROTATE_SPEED, MIN_ANGLE, MAX_ANGLE);
	}
}
