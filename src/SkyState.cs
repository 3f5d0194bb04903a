using UnityEngine;
using System;

/// <summary>
/// Runs in edit mode too, so changing TimeLine in the inspector moves the sun and moon.
/// </summary>
[ExecuteInEditMode]
public class SkyState : MonoBehaviour
{
	public Camera SkyCamera;
	public Animator SunAnimator;
	public Animator MoonAnimator;
	/// <summary>
	/// 0 to 0.5 drives the sun and 0.5 to 1 drives the moon.
	/// </summary>
	[Range(0f, 1f)]
	public float TimeLine;

	bool apply_shadow = false;

	public void ApplyShadow(bool apply)
	{
		apply_shadow = apply;
	}

	// Use this for initialization
	void Start()
	{
		SkyCamera = transform.GetComponentInChildren<Camera>();
		// Layer 31 belongs to the sky. The main camera leaves it out and only clears depth, and
		// SkyCamera renders only that layer at depth -2, behind the main camera.
		gameObject.layer = 31;
		if(Camera.main) 
		{
			Camera.main.clearFlags = CameraClearFlags.Depth;
			Camera.main.cullingMask &= ~(1 << 31);
		}

		//adjust all children node to our layer
		for(int i = 0; i<transform.childCount; i++) 
		{
			transform.GetChild(i).gameObject.layer = 31;
		}

		// The first light that casts shadows becomes the light aimed in LateUpdate. It is null if
		// no such light exists.
		main_light = (Light)Array.Find(GameObject.FindObjectsOfType<Light>(), item => item.shadows != LightShadows.None);
	}

	void Update()
	{
		// last_time_line starts at -1, so the first Update always applies TimeLine.
		if( last_time_line != TimeLine) 
		{
			if(SunAnimator) 
			{
				SunAnimator.gameObject.SetActive(true);
				SunAnimator.enabled = true;
				// The sun plays TimeLine 0..0.5 as clip time 0..1 (0.25 gives 0.5). The moon plays
				// 0.5..1 the same way (0.75 gives 0.5).
				SunAnimator.ForceStateNormalizedTime(Mathf.Clamp01(TimeLine * 2f));
			}
			if(MoonAnimator) 
			{
				MoonAnimator.gameObject.SetActive(true);
				MoonAnimator.enabled = true;
				MoonAnimator.ForceStateNormalizedTime(Mathf.Clamp01((TimeLine - 0.5f) * 2f));
			}

			last_time_line = TimeLine;
		}
	}

	float last_time_line = -1f;

	Light main_light;
	static Predicate<Light> pk;

	void LateUpdate()
	{
		//////////////////////////////////////////////////////////////////////////
		//
		// this behavior should not be changed. :(
		//

		//maintain uniform variable
		if(!SkyCamera) 
		{
			// Created only when no child camera was found. It is hidden and not saved.
			var go = new GameObject("SkyCamera");
			go.hideFlags = HideFlags.HideAndDontSave;
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			SkyCamera = go.AddComponent<Camera>();
			SkyCamera.clearFlags = CameraClearFlags.SolidColor;
			SkyCamera.backgroundColor = Color.clear;
			SkyCamera.farClipPlane = 2000f;
			SkyCamera.cullingMask = 1 << 31;
			SkyCamera.depth = -2f;
		}

		//adjust sky camera to the same fov and orientation as main camera
		if(Camera.main) 
		{
			SkyCamera.fieldOfView = Camera.main.fieldOfView;
			SkyCamera.transform.rotation = Camera.main.transform.rotation;
		}

		//apply sun light if have enough time
		if(SunAnimator) 
		{
			if(apply_shadow) 
			{
				//main light coming form opposite of sun
				var dir = -SunAnimator.gameObject.transform.right;
				// The sun aims the light only before 0.5 and the moon only from 0.5 on, so only
				// one of them sets its rotation in a frame.
				if(main_light && TimeLine < 0.5f) 
				{
					// Keeps the light pointing downward by at least 0.35 in y, even when the body
					// is near or below the horizon.
					if(dir.y < -0.35f)
						main_light.transform.rotation = Quaternion.LookRotation(dir);
					else
						main_light.transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, -0.35f, dir.z));
				}
			}

			//render sun and moon normally, for update shaderglobals later
			SunAnimator.gameObject.SetActive(true);
			// The animator runs only in frames where Update saw TimeLine change. Disabling it here
			// holds that pose.
			SunAnimator.enabled = false;
		}

		if(MoonAnimator) 
		{
			if(apply_shadow) 
			{
				var dir = -MoonAnimator.gameObject.transform.right;
				if(main_light && TimeLine >= 0.5f) 
				{
					if(dir.y < -0.35f)
						main_light.transform.rotation = Quaternion.LookRotation(dir);
					else
						main_light.transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, -0.35f, dir.z));
				}
			}

			//render sun and moon normally, for updating shaderglobals later
			MoonAnimator.gameObject.SetActive(true);
			MoonAnimator.enabled = false;
		}
	}
}
