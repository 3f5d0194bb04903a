/*
 * Shows a single-instance popup that lists the attribute bonuses added by lit pets, with a fixed
 * tip line below them. Init builds the window data, a click-out area and a vertical Slide from the
 * layout resource. InitAttrAdded then fills the name and value arrays and sets the scroll length,
 * so it must run after Init. Each frame, Action updates the slide and closes the window on a mouse
 * press outside the panel, while Draw paints the rows shifted by the current slide position. Close
 * frees the resource and clears the singleton, so reopening needs a new Instance and Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetLightAttrGUI : IGUI
{
    private enum EventType
    {
        BUTTON0 = 0,
    }

    private Slide slide;
    private GuiData guiData;
    private GUIResource guiRes;
    static PetLightAttrGUI selectPetGUI = null;   //单例
    private string[] strAttrNames;
    private string[] strAttrValues;
    private Rect outRect;   //在窗口外点击是的响应范围
    private string strTips = string.Empty;

    private PetLightAttrGUI()
    {
    }

    public static PetLightAttrGUI Instance()
    {

        // A fresh window is built whenever Free has reset the shared instance to null.
        if (selectPetGUI == null)
        {
            selectPetGUI = new PetLightAttrGUI();
        }
        return selectPetGUI;
    }

    public void Init()
    {

        guiRes = new GUIResource("PetLightAttrGUI", true, -1, -1);

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_PetLightAttrGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;

        PlayerManager.petManager.HandleLightUpAttrSync(true, null);   //初始化点灯属性

        // The click-out area is kept in screen coordinates, with the window origin added, because
        // Action tests it against the scaled screen mouse position. The rects used for drawing
        // stay relative to the group.
        outRect = guiRes.rects[3];
        outRect.x += guiData.x;
        outRect.y += guiData.y;

        // The scroll area is shifted to screen space the same way. Its MaxLength stays unset until
        // InitAttrAdded runs.
        slide = new Slide(
            OffsetRect(guiRes.rects[6], guiData.x, guiData.y),
            Control.inputManager,
            -1,
            SlideType.UpDown,
            1000f);
    }

    public void InitAttrAdded(Dictionary<string, int> attrAdded)
    {
        List<string> strNames = new List<string>();
        List<string> strValues = new List<string>();
        if (attrAdded.Count > 0)
        {
            foreach (var kv in attrAdded)
            {
                // Only positive bonuses become rows, and the two arrays stay index-aligned. For
                // example, {A:5, B:0} yields one row with "A" and "5".
                if (kv.Value <= 0) continue;
                strNames.Add(kv.Key);
                strValues.Add(kv.Value.ToString());
            }
        }

        strAttrNames = strNames.ToArray();
        strAttrValues = strValues.ToArray();
        // The scroll length is one row height per kept entry, so three entries give three times
        // rects[7].height.
        slide.MaxLength = strAttrNames.Length * guiRes.rects[7].height;
        strTips = string.Format(S._("点灯说明：宠物被点灯后，其属性的<color=red>一定百分比</color>将加成到角色身上。同种宠物只能点灯1次，最多可以同时点亮<color=green>{0}</color>只宠物。"), PetManager.iMaxLightUp);
    }

    /// <summary>
    /// 偏移src矩形
    /// </summary>
    /// <param name="src">原始矩形</param>
    /// <param name="x">右移堕不酸</param>
    /// <param name="y">下移堕不酸</param>
    /// <returns></returns>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;

        return src;
    }


    public void Free()
    {
        guiRes.Free();
        guiRes = null;
        // Close goes through here, so after closing, the window must be obtained again with
        // Instance and set up with Init.
        selectPetGUI = null;
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        Free();
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            ShowWindow(guiData.id);
            GUI.EndGroup();
        }
    }

    void ShowWindow(int iWindowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 60);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        GUI.Label(guiRes.rects[49], S._("宠物点灯"), CommonText.str22middleStyles[5]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 20);

        if (strAttrNames != null && strAttrNames.Length > 0)
        {
            GUI.BeginGroup(guiRes.rects[6]);
            // The origin of the row template rects[7] is subtracted so that row 0 starts at the
            // top of the rects[6] group. The slide position then moves every row together. Each
            // row adds rects[7].height, so row 2 sits two row heights below row 0.
            Vector2 offset = new Vector2(-guiRes.rects[7].x, slide.CurrSlidePos - guiRes.rects[7].y);
            for (int i = 0; i < strAttrNames.Length; i++)
            {
                GUI.Label(OffsetRect(guiRes.rects[5], offset.x, offset.y), strAttrNames[i], CommonText.str18leftStyles[0]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[1], offset.x, offset.y), guiRes.images[1]);
                GUI.Label(OffsetRect(guiRes.rects[1], offset.x, offset.y), strAttrValues[i], CommonText.str18middleStyles[0]);

                offset.y += guiRes.rects[7].height;
            }
            GUI.EndGroup();
        }

        GUI.Label(guiRes.rects[8], strTips, CommonText.str16upperleftStyles[16]);
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        // A filterEvent of -1 lets every event through, and any other value passes only that
        // event. The event type is recorded before the focus check.
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType) return;
        Control.guiManager.currentGUIEventType = eventType;
        if (!guiData.isFocus) return;
        switch (eventType)
        {
            case (int)EventType.BUTTON0:
                Control.guiManager.CloseGUI(guiData.id);
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        // Scrolling follows focus, so the list only scrolls while this window has focus.
        slide.Enable = guiData.isFocus = ok;
    }

    public void Action()
    {
        if (guiData == null || !guiData.isFocus) return;

        slide.Update();

        if (Control.inputManager.GetMouseButtonDown(0))      //鼠标点击
        {
            Vector2 pos = Control.inputManager.ScaledScreenMousePosition;   //鼠标位置

            // A press anywhere outside the panel is treated like the close button.
            if (!outRect.Contains(pos))                 //不在区域内，则关闭窗口
            {
                GUIEvent((int)EventType.BUTTON0);
            }
        }
    }

    public int CurrentClickButton()
    {
        return -1;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public void SetGUIResourceList()
    {
    }
}
