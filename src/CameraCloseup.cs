/*
 * Orbits the main camera around this object while playing. Distance, Euler angles and look-at
 * offset are each interpolated linearly from their S to their E values by the base Percent. OnGUI
 * overlays the optional full-screen start and end fade textures built in Start. In the editor,
 * DrawGizmo previews the orbit path for the selected object.
 */
using UnityEngine;

public class CameraCloseup : CameraAnimationBase
{
    public float cameraDisS = 2f;
    public float cameraDisE = 2f;
    public Vector3 lookAtS = Vector3.zero;
    public Vector3 lookAtE = Vector3.zero;
    public Vector3 cameraAngleS = new Vector3(0f, 0f, 0f);
    public Vector3 cameraAngleE = new Vector3(0f, 0f, 0f);

    public CameraCloseup()
    {

    }

    // Use this for initialization
    void Start()
    {
        if (bIsStartFade)
        {
            stColor = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            stColor.SetPixel(0, 0, clrStart);
            stColor.Apply();
        }
        if (bIsEndFade)
        {
            etColor = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            etColor.SetPixel(0, 0, clrEnd);
            etColor.Apply();
        }
		
        GameObject g = GameObject.FindWithTag("MainCamera");
        if(g)
            mainCamera = g.GetComponent<Camera>();
    }

	void OnGUI()
	{
		if(isPlaying || isEnded)
        {
		    UpdateFade();
		}
	}
	
	private void UpdateFade()
    {
        if (bIsStartFade)//显示灰色缓冲期
        {
            // Elapsed time after Play, less startTime, drives a one-second fade-out; with
            // startTime 0, 0.25 s in gives alpha 0.75, and drawing stops after 1 s.
            float fStartAlpha = 1 - (Time.time - startTime - playTime) / 1f;
            if (fStartAlpha > 0)
            {
                GUI.color = new Color(1, 1, 1, fStartAlpha);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), stColor, ScaleMode.StretchToFill, true);
                GUI.color = Color.white;
            }
        }
        if (bIsEndFade)//显示灰色缓冲期
        {
            // Rises to opaque over the last second before duration; with duration 5 and startTime
            // 0, 4.5 s in gives alpha 0.5, and once ended the overlay keeps drawing.
            float fEndAlpha = 1 - (duration - (Time.time - startTime - playTime)) / 1f;
            if (fEndAlpha > 0 || isEnded)
            {
                GUI.color = new Color(1, 1, 1, fEndAlpha);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), etColor, ScaleMode.StretchToFill, true);
                GUI.color = Color.white;
            }
        }
	}

    // Update is called once per frame
    void Update()
    {
        if (isPlaying && mainCamera)
        {
            UpdateCamera(mainCamera, transform.position, Percent);
        }
    }

    public void UpdateCamera(Camera cam, Vector3 lookAt, float per)
    {
		// Distances are kept positive, so the camera's offset from the pivot is never zero.
		if(cameraDisS <= 0f)
		{
			cameraDisS = 0.001f;
		}
		
		if(cameraDisE <= 0f)
		{
			cameraDisE = 0.001f;
		}
        // E.g. distances 2 and 4 at Percent 0.5 give an offset of 3 units along the rotated
        // forward axis.
        Vector3 distance = Vector3.zero + Vector3.forward * (cameraDisS + (cameraDisE - cameraDisS) * per);
        Vector3 angle = cameraAngleS + (cameraAngleE - cameraAngleS) * per;
        Vector3 quat = Quaternion.Euler(angle) * distance;

        cam.transform.position = quat;
        // Rotation is taken while the position is still the offset from the pivot, so the aim is
        // worked out in local terms before lookAt moves the camera into world space.
        cam.transform.rotation = Quaternion.LookRotation((lookAtE - lookAtS) * per + lookAtS - cam.transform.position);
        cam.transform.position += lookAt;
    }

    public override void DrawGizmo()
    {
        if (isPlaying)
            return;
        // Outside playback this moves Camera.main to the currEditTime pose, so the editor view
        // shows that frame.
        UpdateCamera(Camera.main, transform.position, currEditTime);
        // Twenty straight segments sample the orbit path from Percent 0 to 1.
        for (int i = 0; i < 20; ++i)
        {
            float per1 = i / 20.0f;
            float per2 = (i + 1) / 20.0f;
            Vector3 distance1 = Vector3.zero + Vector3.forward * (cameraDisS + (cameraDisE - cameraDisS) * per1);
            Vector3 angle1 = cameraAngleS + (cameraAngleE - cameraAngleS) * per1;
            Vector3 p1 = Quaternion.Euler(angle1) * distance1 + transform.position;

            Vector3 distance2 = Vector3.zero + Vector3.forward * (cameraDisS + (cameraDisE - cameraDisS) * per2);
            Vector3 angle2 = cameraAngleS + (cameraAngleE - cameraAngleS) * per2;
            Vector3 p2 = Quaternion.Euler(angle2) * distance2 + transform.position;

            Gizmos.color = Color.white;
            Gizmos.DrawLine(p1, p2);
        }

        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(transform.position + lookAtS, transform.position + lookAtE);

        Vector3 lookAt = transform.position + (lookAtS + (lookAtE - lookAtS) * currEditTime);
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(Camera.main.transform.position, lookAt);

    }

}
