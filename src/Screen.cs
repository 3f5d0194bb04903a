/*
 * Stands in for UnityEngine.Screen, keeping the screen size captured when the type is first used.
 * Its width and height return that startup size, not the current resolution. SetResolution picks a
 * smaller render size for a quality level. It then stores the new-to-startup ratio in GUIManager's
 * scale matrix, so GUI laid out in startup coordinates maps onto the new resolution.
 */
using UnityEngine;



public class Screen
{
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
        // Height is capped at 900 and width scaled to keep the aspect; e.g. 2560x1600 gives min
        // 900 and _width 1440, so Low sets 960x600 and Ultra 1440x900.
        int min = Mathf.Min(src_height, 900);
        int _width = (int)(src_width * (min / (float)src_height));
        int w = UnityEngine.Screen.width;
        int h = UnityEngine.Screen.height;
        switch (quality)
        {
            case EResolutionQuality.Low:
                {                   
                    w = _width * 2 / 3; h = min * 2 / 3;
                    UnityEngine.Screen.SetResolution(w, h, true, 30);
                }
                break;
            case EResolutionQuality.Middle:
                {                    
                    w = _width * 4 / 5; h = min * 4 / 5;
                    UnityEngine.Screen.SetResolution(w, h, true, 30);
                }
                break;
            case EResolutionQuality.High:
                {                    
                    w = _width * 8 / 9; h = min * 8 / 9;
                    UnityEngine.Screen.SetResolution(w, h, true, 30);
                }
                break;
            case EResolutionQuality.Ultra:
                {
					w = _width; h = min;
					UnityEngine.Screen.SetResolution (w, h, true, 30);
                }
                break;
            case EResolutionQuality.God:
                {
                    // Only screens taller than 1080 are reduced, to 1920x1080. Any other screen
                    // is set to its startup size.
                    if (src_height > 1080)
                    {
                        w = 1920; h = 1080;
                        UnityEngine.Screen.SetResolution(w, h, true);
                    }
                    else
                    {
                        w = src_width; h = src_height;
                        UnityEngine.Screen.SetResolution(w, h, true);
                    }
                }
                break;
        }

        // Scale is the new size over the startup size; in the Low example above both axes become
        // 0.375.
        GUIManager.gui_scale.x = w / (float)src_width;
        GUIManager.gui_scale.y = h / (float)src_height;
        GUIManager.gui_matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, GUIManager.gui_scale);
    }
}
