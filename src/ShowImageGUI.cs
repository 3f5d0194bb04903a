/*
 * Shows one image, loaded by name in Init, with a fixed prompt over a darkened background. Draw
 * places a borderless full-screen button after the window's group, so a tap anywhere calls
 * GUIEvent(0). GUIEvent records the event type on the GUI manager and closes the window. Close
 * frees the layout resource and unloads the image. Action does nothing, so input arrives only
 * through that button.
 */
using UnityEngine;

/// <summary>
/// Guide step that shows a picture (a UI image by name); a tap anywhere reports event 0 to the
/// guide and closes it.
/// </summary>
public class ShowImageGUI : IGUI
{
    private GuiData guiData;
    private GUIResource guiRes;
    private string imageName;
    private Texture2D image;

    public ShowImageGUI(string imageName)
    {
        this.imageName = imageName;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ShowImageGUI;
        guiData.isShowBlack = true;
        guiRes = new GUIResource("ShowImageGUI", true, -1, -1);
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // If the image is missing the field stays null, and Draw skips it but still shows the
        // prompt and the tap area.
        image = Resource.LoadUI(imageName, typeof(Texture2D));
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
        if (image != null)
        {
            Resources.UnloadAsset(image);
            image = null;
        }
    }

    public void Action()
    {
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            if (image != null)
            {
                GUI.DrawTexture(guiRes.rects[0], image);
            }
            GUI.Label(guiRes.rects[1], S._("点击继续"), CommonText.str20middleStyles[0]);
            GUI.EndGroup();
            // Drawn after EndGroup, so its rect covers the whole screen instead of being relative
            // to the group.
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, GUIStyle.none))
            {
                GUIEvent(0);
            }
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is stored on the manager before CloseGUI runs.
        Control.guiManager.currentGUIEventType = eventType;
        Control.guiManager.CloseGUI(this);
    }

    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
}
