/*
 * Shows a popup announcing a newly opened game system, held as a lazily created singleton.
 * SetGuidData stores the system descriptor and opens the popup. Action runs each frame and
 * auto-closes non-skill notices after fShowTime seconds; skill notices stay until their button in
 * DrawTips is clicked. Both paths go through GUIEvent, which plays a click sound and, if the guide
 * manager allows UI events, closes the popup. Close clears the descriptor and, except for skill
 * notices, asks the novice guide manager for the next queued system. Action and Draw only act
 * while no other GUI is open, data isn't loading, input is enabled and the player is in a scene.
 */
using UnityEngine;
using ComponentEngine;

#region 开启新功能提示
public class OpenNewSystemGUI : IGUI
{
    GUIResource guiRes = null;
    GuiData gdata = null;
    /// <summary>
    /// Descriptor of the system being announced. While it is null, DrawTips draws nothing and
    /// Action skips the auto-close.
    /// </summary>
    NoviceGuideManager.GuidSysTem curGuidSystem = null;

    /// <summary>
    /// Time.time of the latest open, which Action measures the show time against.
    /// </summary>
    private float fOpenTimeStore = 0;               //开启时间缓存 
    private float fShowTime = 2.0f;                 //展示时间  

    private static OpenNewSystemGUI instance = null;
    public static OpenNewSystemGUI Instance
    {
        get
        {

            if (instance == null)
            {
                instance = new OpenNewSystemGUI();
            }
            return instance;
        }
    }

    public OpenNewSystemGUI()
    {
        Init();
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_OpenNewSystemGUI;
        guiRes = new GUIResource("OpenNewSystemGUI", true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (Screen.width - gdata.width) / 2f;
        // Centred horizontally and raised by half its own height. For example, a 720-high screen
        // and a 200-high popup give y = 260 - 100 = 160.
        gdata.y = (Screen.height - gdata.height) / 2f - gdata.height / 2f; 
    }

    /// <summary>
    /// 设置新系统->获取引导
    /// </summary>
    /// <param name="guidSystem"></param>
    public void SetGuidData(NoviceGuideManager.GuidSysTem guidSystem)
    {
        curGuidSystem = guidSystem;
        Open();
    }

    public void Open()
    {
        // The skill guide is only triggered when the popup wasn't already shown and no guide is
        // running.
        if (!gdata.isShow && !Control.myGuideManager.IsGuiding)
        {
            if (curGuidSystem != null && curGuidSystem.func == BtnFunc.jineng) //新技能开启触发新手引导
            {
                Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EOpenGUI, gdata.id.ToString());
            }
        }

        gdata.isShow = true;
        
        // Reset on every call, so the auto-close counts from the most recent open.
        fOpenTimeStore = Time.time;
    }

    public void Close()
    {
        // Becomes true when a shown popup closes with no guide running and its descriptor is null
        // or a skill. In that case CheckTheNextGuidSystem is not called below.
        bool ch = false;
        if (gdata.isShow)
        {
            if (!Control.myGuideManager.IsGuiding)
            {
                if (curGuidSystem != null && curGuidSystem.func != BtnFunc.jineng)
                {
                    Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ECloseGUI, gdata.id.ToString());
                }
                else
                {
                    ch = true;
                }
            }
        }

        gdata.isShow = false;

        if (curGuidSystem != null)
        {
            curGuidSystem = null;
        }
        //检查是否有下一个待提示的系统界面
        if (!ch)
        {
            Control.noviceGuideManager.CheckTheNextGuidSystem();
        }
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && !Control.guiManager.IsHaveOpenGUI() && Control.gameStatus != Control.STATUS_LOADING_DATA && Control.inputManager.GetState() && PlayerManager.isInScene == true)
        {
            if (curGuidSystem == null || curGuidSystem.func == BtnFunc.jineng) return;//功能开启并且指向技能的需点击
            //自动关闭
            if ((Time.time - fOpenTimeStore) >= fShowTime)
            {
                // For example, a popup opened at 10.0s closes on the first qualifying frame at or
                // after 12.0s.
                fOpenTimeStore = Time.time;
                GUIEvent(0);
                return;
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && !Control.guiManager.IsHaveOpenGUI()  && Control.gameStatus != Control.STATUS_LOADING_DATA && Control.inputManager.GetState() && PlayerManager.isInScene == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            DrawTips();
            GUI.EndGroup();
        }
    }

    void DrawTips()
    {
        if (curGuidSystem == null) return;

        //背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[2],guiRes.images[2],10);

        //icon  不同的
        if (curGuidSystem.texIcon != null)
        {
            GUI.DrawTexture(guiRes.rects[1], curGuidSystem.texIcon);
        }
        Graphics.DrawFrameTexture(guiRes.rects[1], CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);

        //文字
        GUI.Label(guiRes.rects[5], curGuidSystem.strTitle,CommonText.str22middleStyles[0]);

        //按钮
        if (curGuidSystem.func == BtnFunc.jineng)
        {
            if (MyGUI.Button(guiRes.rects[4], S._("查看"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
            {
                GUIEvent(1);
            }
        }
    }

    public void GUIEvent(int eventType)
    {
        Control.audioManager.PlaySound("yx_ui_dianji");
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        if (eventType == 0)
        {
            Close();
        }
        else if (eventType == 1)
        {
            //查看
            //打开对应的技能界面  选中当前技能 
            if (curGuidSystem.func == BtnFunc.jineng && curGuidSystem.iPram != 0)
            {
                HeroSoulManager.iDefaultSelectSkillID = curGuidSystem.iPram;
            }

            // The func value, cast to int, selects which module fightGUI switches to.
            Control.fightGUI.SwitchModule((int)curGuidSystem.func, true);
            Close();
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
    public int CurrentClickButton()
    {
        // Always 0; this popup reports no clicked button.
        return 0;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }
    public GuiData GetGUIData()
    {
        return gdata;
    }


}
#endregion
