/*
 * Shows a centred popup announcing a gained reward, either a prop or an amount of one money type,
 * and closes it after a set time or on a click outside it. Init builds the window data and
 * resource, and must run before SetGUIResourceList, Open or SetFoucs, which use them. Open marks
 * the window shown and stamps the start time. Each frame Action advances a grow-then-shrink pulse
 * and checks both close conditions, while Draw paints the window at the current scale. Closing
 * always goes through GUIEvent, which asks the GUI manager to close only when the window has focus
 * and the input state allows it.
 */
using UnityEngine;

public class GetPropMoneySpecialGUI : IGUI 
{
    private GUIResource guiRes;
    private GuiData gdata;
    private Rect rectCloseWindow;

    private Props curShowProps;
    private int iCurMoneyType;
    private int iGetNum;
    /// <summary>
    /// Seconds from Open until Action requests an automatic close.
    /// </summary>
    private float fShowTime = 2;
    private float fOpenWindowTime;
    private float fMaxScale = 1.3f;
    private float fMinScale = 1.0f;
    private float fCurScale = 1.0f;
    /// <summary>
    /// These two flags mark the grow and shrink phases of the pulse so that it plays only once.
    /// </summary>
    private bool isScaleBigest;
    private bool isScaleMinest;

    /// <summary>
    /// 金钱道具
    /// </summary>
    /// <param name="iMoneyType"></param>
    /// <param name="iNum"></param>
    public GetPropMoneySpecialGUI(int iMoneyType, int iNum,float fShowTime = 2.0f)
    {
        iCurMoneyType = iMoneyType;
        iGetNum = iNum;
        this.fShowTime = fShowTime;
        curShowProps = null;
    }
    /// <summary>
    /// 假设获得除金钱外的奖励道具 显示道具的相关信息等信息
    /// </summary>
    public GetPropMoneySpecialGUI(Props p, float fShowTime = 2.0f)
    {
        iCurMoneyType = 0;
        curShowProps = p;
        this.fShowTime = fShowTime;
        // The amount shown after "x" is the prop's current stack count.
        iGetNum = p.iCurStack;
    }

    public void SetGUIResourceList()
    {
        // guiRes stays null until Init runs, so Init has to come first.
        Control.guiManager.guiResources.Add(guiRes);
    }

    public  void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)EGUIWINDOW.UI_WINDOW_GAIN_ITEMS;
        guiRes = new GUIResource("GetPropMoneySpecialGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centres the window; for example, a 1280 wide screen and a 400 wide window give x = 440.
        gdata.x = (Screen.width - gdata.width) * 0.5f;
        gdata.y = (Screen.height - gdata.height) * 0.5f;
        // The same rectangle in screen coordinates, used by Action to detect clicks outside the
        // window.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }
    /// <summary>
    /// 释放
    /// </summary>
    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        // With gdata null, Draw skips drawing entirely.
        gdata = null;
    }
    /// <summary>
    /// 打开
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
        fOpenWindowTime = Time.time;
        Control.audioManager.PlaySound("yx_ui_shengji_cw", 0f, 0f);
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// 执行
    /// </summary>
    public void Action()
    {
        // The scale rises by the elapsed seconds until it reaches 1.3, then falls back to 1.0,
        // where it is clamped. Both flags then stay set, so each phase lasts about 0.3 s.
        if (!isScaleBigest)//缩放
        {
            fCurScale += Time.deltaTime;
        }
        else if (!isScaleMinest)
        {
            fCurScale -= Time.deltaTime;
        }
        if (fCurScale >= fMaxScale)
        {
            isScaleBigest = true;
        }
        if (fCurScale <= fMinScale)
        {
            isScaleMinest = true;
            fCurScale = fMinScale;
        }

        if (Time.time - fOpenWindowTime >= fShowTime)
        {
            // Restamping the time means that if GUIEvent declines to close, the next attempt comes
            // one full fShowTime later rather than on every frame.
            fOpenWindowTime = Time.time;
            GUIEvent((int)WidgetEvens.CLOSE_GUI);
            return;
        }
        Vector2 point = Control.inputManager.ScaledScreenMousePosition;

        // Only a press outside the window closes it; clicks inside are ignored.
        if (Control.inputManager.GetMouseButtonDown(0) &&
            !rectCloseWindow.Contains(point))
        {
            GUIEvent((int)WidgetEvens.CLOSE_GUI);
            return;
        }
    }
    /// <summary>
    /// 绘画
    /// </summary>
    public void Draw()
    {
        if (gdata!=null && gdata.isShow)
        {
            // The group makes every rect drawn in ShowWindow relative to the window's top-left
            // corner.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }
    /// <summary>
    /// 窗口
    /// </summary>
    /// <param name="windowID"></param>
    void ShowWindow(int windowID)
    {
        //旋转光圈
        float fAngle = Time.time * 100;
        // The angle grows by 100 each second, so the light keeps turning.
        Graphics.DrawRotateTexture(guiRes.rects[(int)ImageType.GetPropMoneySpecialGUI_bg_light], fAngle, guiRes.images[(int)ImageType.GetPropMoneySpecialGUI_bg_light]);
        //道具底框
        GUI.DrawTexture(guiRes.rects[(int)ImageType.GetPropMoneySpecialGUI_prop_bg], guiRes.images[(int)ImageType.GetPropMoneySpecialGUI_prop_bg]);
        //放大
        Graphics.DrawScaleTexture(guiRes.rects[(int)ImageType.GetPropMoneySpecialGUI_tips_bg], new Vector2(fCurScale, fCurScale), guiRes.images[(int)ImageType.GetPropMoneySpecialGUI_tips_bg]);
        if (curShowProps != null)//装备物品
        {
            GUI.DrawTexture(guiRes.rects[(int)ImageType.GetPropMoneySpecialGUI_prop], CommonTexture2.PropsColorBGSquare[curShowProps.iQuality]);
            if (curShowProps.texPicture == null)
            {
                // On the frame the icon is loaded only the quality background shows; the icon is
                // drawn from the next frame on.
                curShowProps.texPicture = Resource.GetIcon(curShowProps.strPictureName,ResourceType.PROP, ResourceType.PROP);
            }
            else
            {
                GUI.DrawTexture(guiRes.rects[(int)ImageType.GetPropMoneySpecialGUI_prop], curShowProps.texPicture);//物品图标
            }
            MyGUI.Label(guiRes.rects[(int)WidgetKind.GetPropMoneySpecialGUI_prop_name], curShowProps.strName + "x" + iGetNum, CommonText.str24middleStyles[curShowProps.iQuality]);//物品名称
        }
        else if (iCurMoneyType >= 0 && iCurMoneyType < CommonIcon.EconomicIcon.Length)//金钱
        {
            GUI.DrawTexture(guiRes.rects[(int)ImageType.GetPropMoneySpecialGUI_prop], CommonTexture2.PropsColorBGSquare[4]);
            GUI.DrawTexture(guiRes.rects[(int)ImageType.GetPropMoneySpecialGUI_prop], CommonIcon.EconomicIcon[iCurMoneyType]);
            MyGUI.Label(guiRes.rects[(int)WidgetKind.GetPropMoneySpecialGUI_prop_name], EnumManager.strEnumEconomicValue[iCurMoneyType] + "x" + iGetNum, CommonText.str24middleStyles[0]);//物品名称
        }
        //框线
        Graphics.DrawFrameTexture(guiRes.rects[(int)ImageType.GetPropMoneySpecialGUI_prop], CommonTexture2.frameTex, 8, 8,(int) ( Time.time * 80), Graphics.addtiveTextureMaterial);
    }
    /// <summary>
    /// 当前点击的按钮状态
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        return (int)EGUIEvent.Nomal;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    /// <summary>
    /// 返回界面信息
    /// </summary>
    /// <returns></returns>
    public GuiData GetGUIData()
    {
        return gdata;
    }
    /// <summary>
    /// 界面事件
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the focus check, so declined events are still reported
        // to the manager.
        Control.guiManager.currentGUIEventType = eventType;
        if ((!gdata.isFocus) || (!Control.inputManager.GetState()))
        {
            return ;
        }
        if (eventType == (int)WidgetEvens.CLOSE_GUI)
        {
            Control.guiManager.CloseGUI((int)EGUIWINDOW.UI_WINDOW_GAIN_ITEMS);
        }
    }
    /// <summary>
    /// 设置焦点
    /// </summary>
    /// <param name="ok"></param>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
