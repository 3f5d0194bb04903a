/*
 * Builds a centered in-battle helper menu whose buttons depend on what the current scene allows,
 * and sends each press to a game action. Init lays out the window, fills the button list from
 * scene limits and sizes a scrollable area. Action reads the scroll offset from the slider each
 * frame, and Window applies it when drawing. A click outside the window or on any button goes
 * through GUIEvent(BtnEvent), which checks focus, input state and the guide manager, closes the
 * menu, then performs the chosen action. Close releases the resource and slider and clears the
 * data, so Action does nothing afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class HelperFightingGUI : IGUI
{
    private GuiData gdata;
    private GUIResource guiRes;
    private Rect rectClose;                      // 界面范围，点击范围外关闭界面
    private SliderControl sliderControl;            // 滑动条控件
    private float fSliderY;                        // 滑动条Y坐标
    /// <summary>
    /// Full height of the scrolled button list, passed to the slider as the content height; it
    /// stays 0 until Init computes it.
    /// </summary>
    private float fTotalHeight = 0;

    private List<HelperBtns> listBtns;

    int currentclientbtnIndex = -1;
    public HelperFightingGUI()
    {

    }
    /// <summary>
    /// 注册gui资源
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_HelperFightingGUI;
        guiRes = new GUIResource("HelperFightingGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height- gdata.height) / 2;
        // The close rectangle is the same as the window rectangle, so a click anywhere on the
        // window keeps it open.
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        // The button list must exist before the height below is computed from its count.
        InitCurSceneData(); 
        // The slider area is rects[1] shifted by the window origin, so it matches where the list
        // appears on screen.
        Rect rt = new Rect(gdata.x + guiRes.rects[1].x, gdata.y + guiRes.rects[1].y, guiRes.rects[1].width, guiRes.rects[1].height);
        sliderControl = new SliderControl(rt, Control.inputManager,gdata);
        if (listBtns != null)
        {
            // Content height is one row per button plus the gap from the list top to the first
            // row. For example, 7 buttons of height 60 with rects[2] sitting 10 below rects[1]
            // give 7 * 60 + 10 = 430.
            fTotalHeight = listBtns.Count * guiRes.rects[2].height + (guiRes.rects[2].y  - guiRes.rects[1].y);
        }
    }

    private void InitCurSceneData()
    {
        // Buttons are added in a fixed order, which is also their top-to-bottom order on screen.
        // The first five appear only when the scene allows them, while settings and screenshot are
        // always added, so the list holds two to seven entries.
        listBtns = new List<HelperBtns>();
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowHelper))
        {
            HelperBtns iBtn= new HelperBtns();
            iBtn.iEvent = BtnEvent.ExitFuBen;
            iBtn.strBtnName = S._("返回主城");
            listBtns.Add(iBtn);
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowOutOfTrap))
        {
            HelperBtns iBtn = new HelperBtns();
            iBtn.iEvent = BtnEvent.OutOfTrap;
            iBtn.strBtnName = S._("脱离卡死");
            listBtns.Add(iBtn);
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.TakePet))
        {
            HelperBtns iBtn = new HelperBtns();
            iBtn.iEvent = BtnEvent.TakePet;
            iBtn.strBtnName = S._("更换宠物");
            listBtns.Add(iBtn);
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.RideHorse))
        {
            HelperBtns iBtn = new HelperBtns();
            iBtn.iEvent = BtnEvent.RideHorse;
            iBtn.strBtnName = S._("更换坐骑");
            listBtns.Add(iBtn);
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenPackage))
        {
            HelperBtns iBtn = new HelperBtns();
            iBtn.iEvent = BtnEvent.OpenStore;
            iBtn.strBtnName = S._("打开商城");
            listBtns.Add(iBtn);
        }
        {
            // Added in every scene, with no scene limit check.
            HelperBtns iBtn = new HelperBtns();
            iBtn.iEvent = BtnEvent.SystemSetting;
            iBtn.strBtnName = S._("系统设置");
            listBtns.Add(iBtn);
        }
        {
            HelperBtns iBtn = new HelperBtns();
            iBtn.iEvent = BtnEvent.ScreenShot;
            iBtn.strBtnName = S._("拍照截图");
            listBtns.Add(iBtn);
        }
    }
    /// <summary>
    /// 设置打开界面
    /// </summary>
    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
        // Only sets the show flag; the layout and buttons were already prepared in Init.
        gdata.isShow = true;
    }

    /// <summary>
    /// 设置关闭，并释放数据
    /// </summary>
    public void Close()
    {
        // Clearing the data makes Action skip all input from now on.
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        if (sliderControl!=null)
        {
            sliderControl.Free();
            sliderControl = null;
        }
    }
    public enum BtnEvent
    {
        CloseGUI,           // 关闭本界面
        ExitFuBen,          // 脱离副本
        OutOfTrap,          // 脱离卡住
        TakePet,            // 更换宠物
        RideHorse,          // 更换坐骑
        OpenStore,          // 打开商店
        SystemSetting,      // 系统设置
        ScreenShot,         // 拍照截图
    }
    private class HelperBtns
    {
        public BtnEvent iEvent;
        public string strBtnName;
    }
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            Vector2 point = Control.inputManager.ScaledScreenMousePosition;
            // A press outside the window is treated as a close request and ends this frame's
            // handling before the slider is updated.
            if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(point))
            {
                GUIEvent(BtnEvent.CloseGUI);
                return;
            }

            //滑动条
            if (sliderControl != null)
            {
                // The returned offset is stored and applied by Window on the next draw;
                // fTotalHeight tells the slider how far the content can move.
                fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
            }
        }
    }

    public void Draw()
    {
        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
        Window(gdata.id);
        GUI.EndGroup();
    }
    private void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[26], guiRes.images[26], 60);
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
        GUI.Label(guiRes.rects[10], S._("设置"), CommonText.str26middleStyles[4]);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        if (listBtns == null || listBtns.Count <= 0)
        {
            return;
        }
        // Two nested groups are used: the outer one clips to the visible list area, and the inner
        // one is shifted by fSliderY to scroll the full-height content.
        GUI.BeginGroup(guiRes.rects[1]);
        GUI.BeginGroup(new Rect(0f, fSliderY, guiRes.rects[1].width, fTotalHeight));
        for (int i = 0; i < listBtns.Count; i++)
        {
            if (listBtns[i]==null)
            {
                continue;
            }
            // Button rects are in window coordinates, so subtracting rects[1]'s origin turns them
            // into list-local ones, and each row moves down by one rects[2] height. With a height
            // of 60, row 2 starts 120 below row 0.
            float xx = -guiRes.rects[1].x;
            float yy = -guiRes.rects[1].y + i * guiRes.rects[2].height;
            // A press counts only when the slider also reports IsClick, so only what the slider
            // treats as a click reaches GUIEvent.
            if (MyGUI.Button(new Rect(guiRes.rects[7].x + xx, guiRes.rects[7].y + yy, guiRes.rects[7].width, guiRes.rects[7].height), listBtns[i].strBtnName, CommonStyle.buttonStyle24, CommonText.outLineColors[1]) && sliderControl.IsClick)
            {
                GUIEvent(listBtns[i].iEvent);
            }            
        }
        GUI.EndGroup();
        GUI.EndGroup();
        // The arrow is drawn outside the clipped groups, so it does not scroll with the buttons.
        if (sliderControl != null)
        {
            sliderControl.DrawFlashingArrow();
        }
        // Drawn after the list, so this texture sits above the list area.
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[3]);
    }

    public int CurrentClickButton()
    {
        return currentclientbtnIndex; ;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    public void GUIEvent( int eventType)
    {
    }

    public void GUIEvent(BtnEvent eventType)
    {
        // The event type is recorded for the GUI manager even when the checks below reject the
        // event.
        Control.guiManager.currentGUIEventType = (int)eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }        
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");
        // The menu closes before the switch, so every accepted event, CloseGUI included, dismisses
        // it, and the chosen action opens its own window afterwards.
        Control.guiManager.CloseGUI(GUIDef.GUI_HelperFightingGUI);
        switch (eventType)
        {
            case BtnEvent.CloseGUI:
                break;
            case BtnEvent.ExitFuBen:
                // Scenes that allow leaving during battle skip the battle check; in any other
                // scene a player in battle gets a tip and stays.
                if (!Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ExitFubenInBattle))
                {
                    if (PlayerManager.playerState.IsInBattle)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("战斗状态下，无法脱身！"), CommonText.textColors[7], false));
                        break;
                    }
                }
                HandleExitFuBen();
                break;
            case BtnEvent.OutOfTrap:
                if (PlayerManager.playerState.IsInBattle)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("战斗状态下，无法脱身！"), CommonText.textColors[7], false));
                    // Return has the same effect here as break, since nothing follows the switch.
                    return;
                }
                Control.playerManager.HandleDivorceStuck(true);
                break;
            case BtnEvent.TakePet:
                Control.fightGUI.SwitchModule((int)FightGUI.Modules.Pet, true);
                break;
            case BtnEvent.RideHorse:
                Control.fightGUI.SwitchModule((int)FightGUI.Modules.Mount, true);
                break;
            case BtnEvent.OpenStore:
                Control.guiManager.OpenGUI(new StoreBusinessGUI(BusinessManager.EnumStoreTab.Normal));
                break;
            case BtnEvent.ScreenShot:
                Control.guiManager.OpenGUI(PrintScreenGUI.Instance());
                break;
            case BtnEvent.SystemSetting:
                // Wild scenes open the settings window with SystemSetting, and every other scene
                // type uses SystemSetting1.
                if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EWild)
                {
                    Control.guiManager.OpenGUI(new SettingGUI((int)MyButton.EnumOpenSettingType.SystemSetting)); ;
                }
                else
                {
                    Control.guiManager.OpenGUI(new SettingGUI((int)MyButton.EnumOpenSettingType.SystemSetting1));
                }
                break;
            default:
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl!=null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
    /// <summary>
    /// 脱离副本
    /// </summary>
    private void HandleExitFuBen()
    {
        // The default prompt is replaced by a warning about losing quest progress and drops only
        // when the dungeon is unfinished and the scene is a checkpoint, trial or EBaGuaFuben
        // scene.
        string str = S._("是否返回主城?");
        if (!SceneManager.isCompleteFuBen)
        {
            if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.ECheckpoint ||
                SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.ETrial ||
                SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EBaGuaFuben)
            {
                str = S._("您尚未完成此关卡，返回主城将丢失任务进度和掉落物品！\n是否确定离开？");
            }
        }
        // Nothing leaves the scene here directly; the choice is handed to a QuestionGUI together
        // with an ExitFubenQuestion.
        Control.guiManager.OpenGUI(new QuestionGUI(str, new ExitFubenQuestion(), false));
    }
}
