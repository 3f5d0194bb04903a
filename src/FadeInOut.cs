/*
 * Draws a full-screen black overlay whose alpha moves toward a target on each GUI pass, and has a
 * static helper that draws a black rectangle at partial opacity. Both use the shared static color
 * and the lazily created 1x1 textures, so each sets color.a just before drawing.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour
{
    public static Texture2D fadeOutTexture;
    public static Texture2D fadeInTexture;
    public static Color color =  new Color(0,0,0,0);
    private float alpha;
    private float target;
    private float fadeSpeed = 0.3f;
    private int drawDepth = -1000;
    private float fadeDir = -1f;

    void Awake()
    {
        SetTexture();
    }
    void OnGUI()
    {
        if (alpha != target)
        {
            // Steps alpha toward target at fadeSpeed per second, so with 0.3 a full fade from 1 to
            // 0 takes about 3.3 seconds.
            alpha += fadeDir * fadeSpeed * Time.deltaTime;
            // Clamping lands alpha exactly on 0 or 1, so the inequality check above stops further
            // steps.
            alpha = Mathf.Clamp01(alpha);
        }
        color.a = alpha;
        GUI.color = color;
        // A low depth such as -1000 puts the overlay in front of GUI drawn at higher depths.
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }
    public void FadeIn()
    {
        alpha = 1;
        target = 0;
        fadeDir = -1;
    }
    public void FadeOut(float alpha)
    {
        this.alpha = alpha;
        target = 1;
        fadeDir = 1f;
    }
    public static void SetTexture()
    {
        if (!fadeOutTexture)
        {
            fadeOutTexture = new Texture2D(1, 1);
            fadeOutTexture.SetPixel(0, 0, Color.black);
            fadeOutTexture.Apply(false, true);
        }
        if (!fadeInTexture)
        {
            fadeInTexture = new Texture2D(1, 1);
            fadeInTexture.SetPixel(0, 0, Color.white);
            fadeInTexture.Apply(false, true);
        }
    }
    /// <summary>
    /// An a of -1 selects the default opacity 0.85, and GUI.color is restored afterwards so later
    /// GUI drawing is not tinted.
    /// </summary>
    public static void DrawAlpha(Rect rect , float a = -1)
    {
        SetTexture();
        if (a == -1)
        {
            a = 0.85f;
        }
        color.a = a;
        Color c = GUI.color; 
        GUI.color = color;
        GUI.DrawTexture(rect, fadeOutTexture);
        GUI.color = c;
    }
}
