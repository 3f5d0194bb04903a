/*
 * Cuts the main camera between fixed shots. posList and lookList hold one position and rotation
 * per shot, each shot lasts cutTime, and Percent picks the current one. OnGUI flashes a fade at
 * every cut.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraCut : CameraAnimationBase
{
    public List<Vector3> posList = new List<Vector3>();
    public List<Quaternion> lookList = new List<Quaternion>();
    public float cutTime = 2f;

    public CameraCut()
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
        // Duration is set once from the list size, so shots added after Start do not lengthen it.
        duration = cutTime * posList.Count;

        GameObject g = GameObject.FindWithTag("MainCamera");
        if (g)
            mainCamera = g.GetComponent<Camera>();
    }

    void Update()
    {
        if (isPlaying && mainCamera)
        {
            UpdateCamera(mainCamera, Percent);
        }
    }

    void OnGUI()
    {
        if (isPlaying || isEnded)
        {
            UpdateFade();
        }
    }

    void UpdateFade()
    {
        // Alpha is 1 at each cut and 0 mid-shot; with 2 shots, Percent 0.25 gives sin(π/2), so the
        // overlay is clear.
        float fColorAlpha = 1 - Mathf.Abs(Mathf.Sin(Percent * Mathf.PI * posList.Count));
        if (bIsStartFade || isEnded)
        {
            GUI.color = new Color(1, 1, 1, fColorAlpha);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), stColor, ScaleMode.StretchToFill, true);
            GUI.color = Color.white;
        }
    }
    public void UpdateCamera(Camera cam, float per)
    {
        // E.g. 3 shots at Percent 0.5 give index 1, while Percent 1 gives 3, clamped to 2.
        // lookList needs at least as many entries as posList.
        int idx = Mathf.Min((int)(per / (1.0f / posList.Count)), posList.Count - 1);
        cam.transform.position = posList[idx];
        cam.transform.rotation = lookList[idx];
    }

    public override void DrawGizmo()
    {
 
    }

}
