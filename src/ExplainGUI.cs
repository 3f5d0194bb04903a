/*
 * A popup that shows a title and a vertically scrollable block of text, sized by a scale factor.
 * Init loads the "ExplainGUI" layout scaled by that factor and creates an up-down Slide over the
 * content area. Draw builds the scaled styles on its first call and sets the slide's length to the
 * measured text height. WindowFunc then draws the text shifted by the slide's current position. A
 * tap outside the window while it has focus closes it, and SetFoucs switches focus and scrolling
 * together.
 */
using System;
using UnityEngine;

public class ExplainGUI : IGUI
{
    public ExplainGUI(string content, string title, float scale = 1f)
    {
        this.content = content;
        this.title = title;
        this.scale = scale;
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        guiRes = new GUIResource("ExplainGUI");
        // The scale is applied to the layout here and to the font sizes in Draw, so both shrink or
        // grow together.
        guiRes.Scale(scale, scale);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ExplainGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // rects[1] is relative to the window, so it is shifted by the window origin to give the
        // Slide screen coordinates; for example, (20,40) in a window at (100,50) becomes (120,90).
        slide = new Slide(OffsetRect(guiRes.rects[1], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown);        
    }
    public void Open()
    {
        guiData.isShow = true;
    }
    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
    }
    public void Action()
    {
        // Scrolling input is only processed while focused.
        if (guiData.isFocus)
        {
            slide.Update();
        }

        if (Control.inputManager.GetMouseButtonDown(0) && guiData.isFocus)
        {
            Rect guiRect = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
            if (!guiRect.Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                // Closes through the manager with this instance rather than an id.
                Control.guiManager.CloseGUI(this);
            }
        }
    }
    public void Draw()
    {
        // The styles are built once on the first Draw and reused afterwards; the int cast
        // truncates, so a font size of 24 at scale 0.9 becomes 21.
        if (content_style == null)
        {
            content_style = new GUIStyle(CommonText.str24upperleftStyles[16]);
            content_style.fontSize = (int)(CommonText.str24upperleftStyles[16].fontSize * scale);
            title_style = new GUIStyle(CommonText.str26middleStyles[0]);
            title_style.fontSize = (int)(CommonText.str26middleStyles[0].fontSize * scale);
            // The scroll length is the height the content wraps to at the width of rects[157], so
            // longer text gives a longer scroll range.
            slide.MaxLength = content_style.CalcHeight(new GUIContent(content), guiRes.rects[157].width);
        }

        if (guiData != null && guiData.isShow == true)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    private void WindowFunc(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[7], guiRes.images[7], 80);
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
        MyGUI.Label(guiRes.rects[155], title, title_style);
        GUI.BeginGroup(guiRes.rects[1]);
        float xx = 0;
        // The slide's current position becomes the y offset of the text inside the clipped group
        // at rects[1].
        float yy = slide.CurrSlidePos;
        GUI.Label(new Rect(xx, yy, guiRes.rects[157].width, slide.MaxLength), content, content_style);
        slide.DrawSlideBar(guiRes.rects[1], 10);
        GUI.EndGroup();
    }
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;       
    }
    public int CurrentClickButton() { return -1; }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    { }
    public GuiData GetGUIData() { return guiData; }
    #region                     用户触摸或按键处理函数   eventtype:
    ///<summary>用户触摸或按键事件处理</summary>    
    public void GUIEvent(int eventType)
    { }
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        // Focus and slide input are kept in step so an unfocused popup does not scroll.
        slide.Enable = ok;
    }
    #endregion
    
    private GuiData guiData;
    private GUIResource guiRes;
    private string content;
    private string title;
    private GUIStyle title_style;
    private GUIStyle content_style;
    private Slide slide;

    /// <summary>
    /// This default is always replaced by the constructor's argument.
    /// </summary>
    private float scale = 1;
}
