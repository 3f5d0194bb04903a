/*
 * Shows a single banner prompt for tower and guild-robber scenes, held in a static instance that
 * is created and initialised on first access. InitStatus picks a built-in message from the scene
 * type and a status code, while InitTips shows caller text, optionally as a title above a line.
 * Both reset the timing through ModifyData and turn the banner on. Action counts the display time
 * down and then fades the banner out. Draw paints it with that fade as alpha until ShowTime turns
 * false.
 */
using System;
using UnityEngine;
using ComponentEngine;


/// <summary>
///  塔防战斗提示
/// </summary>
public class TowerFightingPromptGUI : IGUI
{
    /// <summary>
    /// The confirm event closes the current GUI through CloseGUI without an id.
    /// </summary>
    private const int eventType_FightingPrompt_QueDing = 1;

    private GuiData gData;
    private GUIResource guiRes;
    private bool isTimeClose;
    /// <summary>
    /// The status code read by ModifyData: 0 is start, -1 is failure, -2 and -3 are success, and
    /// any other value is a wave number.
    /// </summary>
    private int iStatus;
    private string strTips;
    private bool isDouble = false;
    private GUIStyle tipStyle;
    /// <summary>
    /// Used as the draw alpha. It stays at 1 while the banner is held, then drops by 0.5 per
    /// second, so the fade lasts 2 seconds.
    /// </summary>
    private float speed = 1;
    /// <summary>
    /// Seconds the banner is held at full alpha before fading. ModifyData resets it to 2.
    /// </summary>
    private float fDuration = 2;
    private Color storeColor = GUI.color;
    private bool ShowTime;
    private string strTitle = S._("任务开始");
    private static TowerFightingPromptGUI fightintPromptGUI;
    private TowerFightingPromptGUI()
    {
        ;
    }
    /// <summary>
    /// Creates the instance and runs Init on first access. After Close, gData is null while the
    /// static field still holds this instance.
    /// </summary>
    public static TowerFightingPromptGUI Instance
    {
        get
        {
            if (fightintPromptGUI == null)
            {
                fightintPromptGUI = new TowerFightingPromptGUI();
                fightintPromptGUI.Init();
            }
            return fightintPromptGUI;
        }
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 剧情播放完成,操作界面出来时显示的提示
    /// </summary>
    public void InitStatus(int status)
    {
        // Clearing strTips makes ModifyData choose the built-in message for the status. The title
        // is cleared as well.
        iStatus = status;
        strTips = null;
        strTitle = null;
        isDouble = false;
        ModifyData();
        ShowTime = true;
    }

    /// <summary>
    /// 如果需要显示一些特殊提示，通过此方法
    /// </summary>
    /// <param name="tips"></param>
    public void InitTips(string tips, bool _double = false, string title = null, float duration = 0)
    {
        // A null title keeps whatever title was set before.
        if (title != null)
        {
            strTitle = title;
        }
        strTips = tips;
        isDouble = _double;
        ModifyData();
        // Applied after ModifyData, because that call resets the duration to 2. A non-positive
        // duration keeps the 2 seconds.
        if (duration > 0)
        {
            fDuration = duration;
        }
        ShowTime = true;
    }

    /// <summary>
    /// 初始化提示内容
    /// </summary>
    private void ModifyData()
    {
        // The larger font applies to tipStyle, which is used for the title in double mode.
        if (isDouble)
        {
            tipStyle.fontSize = (int)(Utils.scaleX * 58);
        }
        fDuration = 2;
        // Built-in text is used only when no tip was supplied. In the tower scene, status 3 gives
        // the wave-3 message. Scene types other than the two handled here leave strTips null.
        if (strTips == null || strTips.Length < 1)
        {
            switch (DomeSceneCore.Instance.eSceneType)
            {
                case ESceneType.ETower:
                    switch (iStatus)
                    {
                        case 0:
                            strTips = S._("任务开始！请守护好能量水晶");
                            break;
                        case -1:
                            strTips = S._("任务失败,我方主基地被摧毁!");
                            break;
                        case -2:
                            strTips = S._("消灭所有怪物,任务成功!");
                            break;
                        case -3:
                            strTips = S._("攻破敌方主基地,任务成功!");
                            break;
                        default:
                            strTips = String.Format(S._("第{0}波怪即将来袭.."), iStatus);
                            break;
                    }
                    break;
                case ESceneType.EGuildRobber:
                    switch (iStatus)
                    {
                        case 0:
                            strTips = S._("任务开始！请守护好家圆");
                            break;
                        default:
                            strTips = String.Format(S._("第{0}波强盗即将来袭.."), iStatus);
                            break;
                    }
                    break;
            }
        }
        // Resets the fade so a new prompt starts fully opaque.
        speed = 1;
        isTimeClose = false;
    }

    /// <summary>
    /// 初始化gui布局数据
    /// </summary>
    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = (int)EnumGUIID.FightingPrompt;
        gData.isSingleUI = true;
        guiRes = new GUIResource("TowerFightingPromptGUI", true);
        // The position comes from the resource origin, and y is then halved.
        gData.x = (int)guiRes.ox;
        gData.y = (int)guiRes.oy;
        gData.width = guiRes.width;
        gData.height = guiRes.height;
        gData.y *= 0.5f;
        tipStyle = new GUIStyle();
        tipStyle.font = CommonFont.commonFont;
        tipStyle.fontSize = CommonFont.Size30 * 2;
        tipStyle.alignment = TextAnchor.MiddleCenter;
        tipStyle.wordWrap = true;
        tipStyle.normal.textColor = CommonText.textColors[(int)EnumManager.EnumTextColor.Yellow];
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void Open()
    {
        gData.isShow = true;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        gData.isShow = false;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gData = null;
    }

    /// <summary>
    /// gui行为逻辑
    /// </summary>
    public void Action()
    {
        // With the default duration, the banner holds for 2 seconds and fades over the next 2, so
        // it is gone after about 4 seconds.
        if (gData != null && ShowTime)
        {
            if (fDuration > 0)
            {
                fDuration -= Time.deltaTime;
                if (fDuration <= 0)
                {
                    fDuration = 0;
                    isTimeClose = true;
                }
            }

            if (isTimeClose && speed > 0)
            {
                speed -= (Time.deltaTime * 0.5f);
                if (speed <= 0)
                {
                    ShowTime = false;
                }
            }
        }
    }

    /// <summary>
    /// gui显示
    /// </summary>
    public void Draw()
    {
        if (gData != null && ShowTime)
        {
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            ShowWindow(gData.id);
            GUI.EndGroup();
        }
    }
    /// <summary>
    /// 窗体函数，设置gui摆放位置等。
    /// </summary>
    /// <param name="winId"></param>
    private void ShowWindow(int winId)
    {
        // GUI.color is global, so it is saved, given the fade alpha for this banner only, and
        // restored afterwards.
        storeColor = GUI.color;

        GUI.color = new Color(1, 1, 1, speed);
        GUI.DrawTexture(guiRes.rects[(int)EnumGUITextureType.BackgroundLine], guiRes.images[(int)EnumGUITextureType.BackgroundLine]);
        GUI.DrawTexture(guiRes.rects[(int)EnumGUITextureType.TopLine], guiRes.images[(int)EnumGUITextureType.TopLine]);
        // The bottom line reuses the top line's image in its own rect.
        GUI.DrawTexture(guiRes.rects[(int)EnumGUITextureType.BottomLine], guiRes.images[(int)EnumGUITextureType.TopLine]);
        // Double mode draws the title in tipStyle and the tip in the standard 30-size style.
        // Single mode draws only the tip, in tipStyle.
        if (isDouble)
        {
            GUI.Label(guiRes.rects[(int)EnumGUITextureType.Title], strTitle, tipStyle);
            GUI.Label(guiRes.rects[(int)EnumGUITextureType.InfoLabel], strTips, CommonText.str30middleStyles[0]);
        }
        else
        {
            GUI.Label(guiRes.rects[(int)EnumGUITextureType.InfoLabelSingle], strTips, tipStyle);
        }
        GUI.color = storeColor;
    }

    /// <summary>
    /// 获得当前被点击的按钮id
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        int id = -1;
        return id;
    }

    /// <summary>
    /// 滑动窗体操作
    /// </summary>
    /// <param name="targetposition">移动窗体的位置</param>
    /// <param name="showme">是否显示滑动窗体</param>
    /// <param name="type">滑动窗体类型</param>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }


    /// <summary>
    /// 获得main里的gui数据
    /// </summary>
    public GuiData GetGUIData()
    {
        return gData;
    }

    /// <summary>
    /// gui事件通知逻辑
    /// </summary>
    /// <param name="eventType">事件类型</param>
    public void GUIEvent(int eventType)
    {
        // Events are ignored unless the banner has focus and the input manager's state allows
        // them.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gData.isFocus)
            return;

        if (!Control.inputManager.GetState())
            return;

        switch (eventType)
        {
            case eventType_FightingPrompt_QueDing:
                Control.guiManager.CloseGUI();
                break;
        }
    }

    /// <summary>
    /// 设置焦点
    /// </summary>
    /// <param name="ok"></param>
    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
    }

}
