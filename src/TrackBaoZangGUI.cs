/*
 * A singleton panel that tracks one consumable item, shows its icon and name, and offers either an
 * animated status label or a button that uses the item. SetTrackData stores the item ID and mode,
 * then FindShowProps looks the item up (falling back to the first item of a fixed type), loads its
 * icon and opens the panel, or closes it when nothing is found. Draw renders only while shown and
 * other screens are idle. Close frees the icon that FindShowProps loaded.
 */
using UnityEngine;
using System;
using ComponentEngine;

public class TrackBaoZangGUI : IGUI
{
    /// <summary>
    /// Event codes passed to GUIEvent by the close button and the track button in DrawTips.
    /// </summary>
    private const int EVENT_CLOSE_TRACK = 0;
    private const int EVENT_TRACK = 1;

    private GUIResource guiRes = null;

    private GuiData gdata = null;

    private int iCurPropsID;
    private Props curShowProps = null;
    /// <summary>
    /// Mode read by DrawTips: 0 draws the animated status label, 1 draws the track button, and any
    /// other value draws neither.
    /// </summary>
    private int iCurType;
    private Texture2D texIcon = null;

    private static TrackBaoZangGUI instance = null;

    public static TrackBaoZangGUI Instance
    {
        get
        {
            // Created on first access, so the constructor's Init runs once for the shared
            // instance.
            if (instance == null)
            {
                instance = new TrackBaoZangGUI();
            }
            return instance;
        }
    }

    public TrackBaoZangGUI()
    {
        Init();
    }

    public void SetGUIResourceList()
    {

    }
    public void SetTrackData(int iPropsId,int iType = 0)
    {
        iCurPropsID = iPropsId;
        iCurType = iType;
        // This call either opens or closes the panel, depending on whether an item is found.
        FindShowProps();
    }
    public void StopTrack()
    {
        // Switches to button mode only; the panel stays shown and the item is kept.
        iCurType = 1;
    }
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_TrackBaoZangGUI;
        guiRes = new GUIResource("UsePropsGUI", true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Anchors the panel from the bottom-right corner, e.g. scale 1 on a 1280x720 screen gives
        // x=760, y=340. This is computed once, so a later screen resize does not move it.
        gdata.x = (float)(Screen.width - Utils.fightGUIScale * 520);
        gdata.y = (float)(Screen.height - Utils.fightGUIScale * 380);
    }

    void FindShowProps()
    {
        curShowProps = Control.packageManager.GetPropsByID(iCurPropsID);
        if (curShowProps == null)
        {
            // When the ID matches nothing, the first owned item of this type and subtype is used
            // instead.
            Props[] arryPops = Control.packageManager.GetPoppsWithType(EnumManager.iEnumPropsBigType[5], EnumManager.iEnumXiaoHaoSecondType[9], 0);
            if (arryPops != null && arryPops.Length > 0)
            {
                curShowProps = arryPops[0];
            }
        }
        // An item with a non-positive ID is treated as not found and closes the panel.
        if (curShowProps != null && curShowProps.iPropsId > 0)
        {
            texIcon = Resource.GetIcon(this.curShowProps.strPictureName, 1, 1, false, false);
            Open();
        }
        else
        {
            Close();
        }
    }
    #region Open
    /// <summary>
    /// 打开界面
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;

    }
    #endregion

    #region Close
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        gdata.isShow = false;
        // The item reference is cleared only when an icon was loaded; otherwise curShowProps
        // survives Close.
        if (curShowProps != null && texIcon != null)
        {
            Resource.FreeIcon(curShowProps.strPictureName);
            curShowProps = null;
            texIcon = null;
        }
    }
    #endregion

    #region Action
    public void Action()
    {

    }
    #endregion

    #region Draw
    public void Draw()
    {
        // Drawing is suppressed while another GUI is open, data is loading, the input state is
        // false, or the use-props panel is visible.
        if (gdata != null && gdata.isShow
            && !Control.guiManager.IsHaveOpenGUI()
            && Control.gameStatus != Control.STATUS_LOADING_DATA
            && Control.inputManager.GetState()
            && !UsePropsGUI.Instance.GetGUIData().isShow)
        {
            if (SceneManager.sceneCore.eSceneType == ESceneType.EWild
                || SceneManager.sceneCore.eSceneType == ESceneType.EScene)
            {
                GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
                DrawTips();
                GUI.EndGroup();
            }
        }
    }
    private void DrawTips()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 80);
        // The close button is handled before the null item check, so the panel can be dismissed
        // even with no item.
        if (GUI.Button(guiRes.rects[7], string.Empty, CommonStyle.buttonStyle20))
        {
            GUIEvent(EVENT_CLOSE_TRACK);
            return;
        }
        if (curShowProps == null)
        {
            return;
        }
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        // iQuality indexes the colour and style arrays, so it must be within their bounds.
        GUI.DrawTexture(guiRes.rects[3], CommonTexture2.PropsColorBGSquare[curShowProps.iQuality]);
        if (texIcon != null)
        {
            GUI.DrawTexture(guiRes.rects[3], texIcon);
        }
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);

        MyGUI.Label(guiRes.rects[5], curShowProps.strName, CommonText.str18middleStyles[curShowProps.iQuality]);

        if (iCurType == 0)
        {
            // Time.time % 2 splits a two-second cycle into four half-second steps; e.g. t=3.7
            // gives 1.7, which falls through to the final branch with no dots.
            if (Time.time % 2f < 0.5)
            {
                MyGUI.Label(guiRes.rects[4], S._("正在寻宝中."), CommonText.str16middleStyles[4]);
            }
            else if (Time.time % 2f >= 0.5 && Time.time % 2f < 1)
            {
                MyGUI.Label(guiRes.rects[4], S._("正在寻宝中.."), CommonText.str16middleStyles[4]);
            }
            else if (Time.time % 2f >= 1 && Time.time % 2f < 1.5)
            {
                MyGUI.Label(guiRes.rects[4], S._("正在寻宝中..."), CommonText.str16middleStyles[4]);
            }
            else
            {
                MyGUI.Label(guiRes.rects[4], S._("正在寻宝中"), CommonText.str16middleStyles[4]);
            }
        }
        else if (iCurType == 1)
        {
            if (MyGUI.Button(guiRes.rects[4], S._("寻宝"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
            {
                GUIEvent(EVENT_TRACK);
            }
        }
    }
    #endregion
    #region GUIEvent
    public void GUIEvent(int eventType)
    {
        if (eventType == EVENT_CLOSE_TRACK)
        {
            Close();
        }
        else if (eventType == EVENT_TRACK)
        {
            // A dead player gets a two-second tip instead of using the item; the panel closes in
            // both cases.
            if (PlayerManager.playerState.IsDead)
            {
                TipsInfoGUI otherGUI = new TipsInfoGUI(2f, S._("你已死亡！"), false);
                Control.guiManager.OpenGUI(otherGUI);
            }
            else
            {
                GameMenuItem item = new GameMenuItem();
                item.targetProps = curShowProps;

                item.UseConsumeProps();
            }
            Close();
        }
    }
    #endregion
    #region SetFoucs
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
    #endregion

    #region CurrentClickButton
    /// <summary>
    /// 返回当前按下的按钮
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        // Always returns 0; no button state is tracked.
        return 0;
    }
    #endregion

    #region DrawHintBox
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }
    #endregion

    public GuiData GetGUIData()
    {
        return gdata;
    }
}
