/*
 * Shared timing and fade settings for camera animations. Play stamps the start time and finds the
 * tagged main camera, and subclasses read Percent each frame to place the camera. Stop, or Percent
 * passing 1, marks the animation as ended.
 */
using UnityEngine;

public abstract class CameraAnimationBase : MonoBehaviour
{
    public CameraAnimationType TYPE = CameraAnimationType.CAT_BASE;
    public float duration;
    public float startTime;
    protected float playTime;
    protected bool isPlaying;
    protected bool isEnded;
    protected Camera mainCamera;

    public float currEditTime;//编辑器中设置插值用的

    public Color clrStart = Color.black;
    public Color clrEnd = Color.black;

	public bool bIsStartFade;
	public bool bIsEndFade;
	protected Texture2D stColor;
    protected Texture2D etColor;
    public abstract void DrawGizmo();
    public CameraAnimationBase()
    {
        duration = 1f;
        startTime = 0f;
        playTime = 0f;
        isPlaying = false;
    }
    public CameraAnimationBase(CameraAnimationBase ca)
    {
        if (ca != null)
        {
            duration = ca.duration;
            startTime = ca.startTime;
            playTime = 0f;
            isPlaying = false;
        }
        else
        {
            duration = 1f;
            startTime = 0f;
            playTime = 0f;
            isPlaying = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Start and Play both look up the camera, so a camera tagged after Start is still found
        // when playing.
        GameObject g = GameObject.FindWithTag("MainCamera");
        if (g)
            mainCamera = g.GetComponent<Camera>();
    }

    public virtual void Play()
    {
        isPlaying = true;
        playTime = Time.time;
        GameObject g = GameObject.FindWithTag("MainCamera");
        if (g)
            mainCamera = g.GetComponent<Camera>();
    }

    public virtual void Stop()
    {
        isPlaying = false;
        isEnded = true;
    }

    public bool IsDone
    {
        get { return !isPlaying; }
    }

    public float Percent
    {
        get
        {
            // Progress counts from Play only and ignores startTime; e.g. duration 4, one second
            // after Play, gives 0.25. Reading past 1 clamps the value and ends playback, so IsDone
            // turns true through this getter.
            float per = (Time.time - playTime) / duration;
            if (per < 0f) return 0f;
            if (per > 1f)
            {
                isPlaying = false;
                isEnded = true;
                per = 1f;
            }

            return per;
        }
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmo();
    }
}
