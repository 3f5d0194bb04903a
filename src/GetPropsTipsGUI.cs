/*
 * Shows a horizontal banner that announces obtained items one at a time. Each item slides in from
 * the right edge to a centred slot, pauses there, then slides off to the left, and the next queued
 * item follows. Callers pass one item or a list to SetShowProps; Action must run every frame to
 * move the banner, and Draw must run in each GUI pass to render it. CheckTheNext is the only step
 * that advances the queue, loads the current icon and frees the previous one, and it closes the
 * banner once the queue is exhausted.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetPropsTipsGUI {
    GUIResource guiRes; 
  
    GuiData gdata; 
    
    
    List<Props> listShowProps;
    int iCurShowIndex;
    Props curShowProps;
    float fCurShowX;
    float fCenterX;
    float fStoreStartTime;
    /// <summary>
    /// Phase durations in seconds; Init turns the enter and leave durations into speeds.
    /// </summary>
    float fEnterTime = 0.4f;
    float fStopTime = 1f;
    float fLeaveTime = 0.2f;
    float fEnterSpeed;
    float fLeaveSpeed;

    public GetPropsTipsGUI() {
        Init();
    }


    static GetPropsTipsGUI instance = null;
    public static GetPropsTipsGUI Instance
    {
        get
        {

            if (instance == null)
            {
                instance = new GetPropsTipsGUI();
            }


            return instance;
        }
    }


    public void Init() {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_GetPropsTipsGUI;
        guiRes = new GUIResource("GetPropsTipsGUI", true, 0, 0);
        gdata.x = 0;
        gdata.width = Screen.width;
        gdata.height = guiRes.height;
        // Places the banner three of its own heights above vertical centre, e.g. screen height 720
        // and banner height 60 give (720-60)/2-180 = 150.
        gdata.y = (Screen.height - gdata.height) / 2 - 3 * gdata.height;
        // With width 1000 and icon width 100, the centre is 450, enter speed is 550/0.4 = 1375
        // px/s and leave speed is 450/0.2 = 2250 px/s.
        fCenterX = (gdata.width - guiRes.rects[3].width) / 2;
        fEnterSpeed = (gdata.width - fCenterX) / fEnterTime;
        fLeaveSpeed = fCenterX / fLeaveTime;
    }


    
    public void SetShowProps(Props p) {
        if (p == null)
        {
            Close();
            return;
        }
        listShowProps = new List<Props>();
        listShowProps.Add(p);
        // -1 makes the next CheckTheNext start this queue at index 0 and open the banner.
        iCurShowIndex = -1;
        // If an item is already animating, the queue is replaced but that item finishes its run
        // first; the new list then starts from its first entry.
        if (curShowProps == null)
        {
            CheckTheNext();
        }
    }

    public void SetShowProps(List<Props> listProps) {
        Debuger.LogError("______展示物品列表长度：" + (listProps == null ? 0 : listProps.Count));
        if (listProps == null || listProps.Count <= 0)
        {
            Close();
            return;
        }
        listShowProps = listProps;
        iCurShowIndex = -1;
        if (curShowProps == null)
        {
            CheckTheNext();
        }
    }


    public void Open() {
        gdata.isShow = true;
    }


    public void Close() {
        gdata.isShow = false;
        iCurShowIndex = -1;
        listShowProps = null;
        curShowProps = null;
    }


    /// <summary>
    /// Frees the finished item's icon, resets the x offset to the right edge, and loads the next
    /// item or closes when none is left.
    /// </summary>
    void CheckTheNext()
    {
        if (curShowProps != null)
        {
            Resource.FreeIcon(curShowProps.strPictureName);
            curShowProps = null;
        }
        fCurShowX = gdata.width;
        if (iCurShowIndex == -1)
        {
            iCurShowIndex = 0;
            Open();
        }
        else
        {
            iCurShowIndex++;
        }

        if (iCurShowIndex >= 0 && iCurShowIndex < listShowProps.Count)
        {
            curShowProps = listShowProps[iCurShowIndex];
            curShowProps.texPicture = Resource.GetIcon(curShowProps.strPictureName, 1, 1, false, false);
        }
        else
        {
            Close();
        }
        // Action measures the pause from this moment, so leaving begins fEnterTime+fStopTime after
        // the item is loaded.
        fStoreStartTime = Time.time;
    }
    

    public void Action() {
        if (gdata != null && gdata.isShow && curShowProps != null && fCurShowX > 0)
        {
            // Moves the item left until it reaches the centre, holds it there until the pause has
            // passed, then moves it left again until it reaches 0.
            if (fCurShowX > fCenterX)
            {
                fCurShowX -= Time.deltaTime * fEnterSpeed;

            }
            else if (Time.time - fStoreStartTime > fEnterTime + fStopTime)
            {
                fCurShowX -= Time.deltaTime * fLeaveSpeed;
                if (fCurShowX <= 0)
                {
                    fCurShowX = -1;
                    CheckTheNext();
                }
            }
        }
    }


    public void Draw() {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            // The outer group clips to the banner, and this inner group shifts all tip content
            // horizontally by the current slide offset.
            GUI.BeginGroup(new Rect(fCurShowX, 0, gdata.width, gdata.height));
            DrawTips();
            GUI.EndGroup();
            GUI.EndGroup();
        }
    }
    void DrawTips()
    {
        if (curShowProps == null)
        {
            return;
        }
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        // The quality index selects both this coloured background and the name colour below.
        GUI.DrawTexture(guiRes.rects[3], CommonTexture2.PropsColorBGSquare[curShowProps.iQuality]);
        if (curShowProps.texPicture != null)
        {
            GUI.DrawTexture(guiRes.rects[3], curShowProps.texPicture);
        }

        MyGUI.Label(guiRes.rects[15], string.Format(S._("<color={0}>获得　</color><color={1}>{2} x{3}</color>"), CommonText.strTextColors[5], CommonText.strTextColors[curShowProps.iQuality], curShowProps.strName, curShowProps.iCurStack), CommonText.str22leftStyles[0], 1f, default(Color));
    }

    #region -------GUI-Core----------------------------------------------------
    /// <summary>
    /// Every event type is ignored.
    /// </summary>
    public void GUIEvent(int eventType) {
        switch (eventType) {
            case 0:
                break;
            default:
                break;
        }
    }


    public void SetFoucs(bool ok) {
        gdata.isFocus = ok;
    }


    /// <summary>
    /// Always 0; this banner has no buttons.
    /// </summary>
    public int CurrentClickButton() {
        return 0;
    }


    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {
 
    }
    #endregion

    public GuiData GetGUIData() {
        return gdata;
    }


}
