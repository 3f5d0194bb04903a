using UnityEngine;



/// <summary>
/// This type shadows UnityEngine.Screen, so every engine call below is written fully qualified.
/// </summary>
public class Screen
{
    /// <summary>
    /// The size is captured once, when the class is first used. Later resolution changes do not
    /// update it, so the GUI scale is always measured against the startup size.
    /// </summary>
    public static int src_width = UnityEngine.Screen.width;
    public static int src_height = UnityEngine.Screen.height;

    public static int width
    {
        get
        {
            return src_width;
        }
    }

    public static int height
    {
        get
        {
            return src_height;
        }
    }

    public static void SetResolution(EResolutionQuality quality)
    {
        // Height is capped at 900 while keeping the aspect ratio. For example 1920x1080 gives min
        // 900 and _width 1600, so Low is 1066x600, Middle 1280x720, High 1422x800 and Ultra
        // 1600x900.
        int min = Mathf.Min(src_height, 900);
        int _width = (int)(src_width * (min / (float)src_height));
        switch (quality)
        {
            case EResolutionQuality.Low:
                {                   
                    UnityEngine.Screen.SetResolution(_width * 2 / 3, min * 2 / 3, true, 30);
                }
                break;
            case EResolutionQuality.Middle:
                {                    
                    UnityEngine.Screen.SetResolution(_width * 4 / 5, min * 4 / 5, true, 30);
                }
                break;
            case EResolutionQuality.High:
                {                    
                    UnityEngine.Screen.SetResolution(_width * 8 / 9, min * 8 / 9, true, 30);
                }
                break;
            case EResolutionQuality.Ultra:
                {
					UnityEngine.Screen.SetResolution (_width, min, true, 30);
                }
                break;
            case EResolutionQuality.God:
                {
                    // Only screens taller than 1080 are reduced, to 1920x1080. Any other screen
                    // keeps its current size.
                    if (UnityEngine.Screen.height > 1080)
                    {
                        UnityEngine.Screen.SetResolution(1920, 1080, true);
                    }
                    else
                    {
                        UnityEngine.Screen.SetResolution(UnityEngine.Screen.width, UnityEngine.Screen.height, true);
                    }
                }
                break;
        }

        GUIManager.gui_scale.x = UnityEngine.Screen.width / (float)src_width;
        GUIManager.gui_scale.y = UnityEngine.Screen.height / (float)src_height;
        GUIManager.gui_matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, GUIManager.gui_scale);
    }
}
