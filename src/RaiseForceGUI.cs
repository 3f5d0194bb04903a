/*
 * Shows a panel of six shortcut tiles that each send the player to another screen, with a badge on
 * a tile when its count is above zero. Each tile's texture rect also holds an invisible button
 * whose click becomes GUIEvent 1 to 6, and a click outside the window sends event 0. For players
 * at level 16 to 20 in a scene, Init also opens a QuestionGUI answered by JumpToLevel15PianZhang.
 * Close only hides the panel and keeps its resources and data.
 */
using System;
using UnityEngine;
using ComponentEngine;

public class RaiseForceGUI : IGUI
{
    private GUIResource guiRes;
    GuiData gdata;
    /// <summary>
    /// 区域外的关闭界面响应
    /// </summary>
    Rect rectCloseWindow = new Rect();
    /// <summary>
    /// Counts from the caller; each one only decides whether its tile gets the badge images[10].
    /// </summary>
    private int iEquipCount;
    private int iFashionCount;
    private int iSkillCount;
    private int iPetCount;
    private int iZuoQiCount;
    private int iFaBaoCount;
    
    public RaiseForceGUI(int iEquipCount,int iFashionCount,int iSkillCount,int iPetCount,int iZuoQiCount,int iFaBaoCount)
    {
        this.iEquipCount=iEquipCount;
        this.iFashionCount=iFashionCount;
        this.iSkillCount=iSkillCount;
        this.iPetCount=iPetCount;
        this.iZuoQiCount=iZuoQiCount;
        this.iFaBaoCount=iFaBaoCount;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)GUIType.RAISEFORCE;
        guiRes = new GUIResource("RaiseForceGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
		gdata.x = (Screen.width - gdata.width)/2;
        gdata.y = (Screen.height - gdata.height)/2;
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

       
        // Levels 16 to 20 inclusive, while in a scene, get the tip dialog over this panel each
        // time Init runs.
        if (PlayerManager.player.iLevel >= 16 && PlayerManager.player.iLevel <= 20 && PlayerManager.isInScene)
        {          
                //战斗力提升提示框
                string strTempOfRaiseForceGUI = S._("<color=green>温馨提示</color>\n前往已通关的副本，收集<color=red>当前等级</color>的装备，可以迅速提升战斗力哦！");
                // The checkbox is shown and there is no countdown; once it is ticked and OK is
                // pressed, later dialogs for this handler stay hidden and call ProcessOK straight
                // away.
                QuestionGUI questionOfRaiseForceGUI = new QuestionGUI(strTempOfRaiseForceGUI, new JumpToLevel15PianZhang(), S._("立即前往"), S._("稍后再说"), true, -1);
                Control.guiManager.OpenGUI(questionOfRaiseForceGUI);                                                      
        }
    }

    public void Open()
    {
        gdata.isShow =true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
    }

    public void Close()
    {
        // Only hides the panel; guiRes and gdata stay, so a later Open can show it again without
        // Init.
        gdata.isShow = false;
    }
    
    public void Action()
    {
        if (gdata == null)
        {
            return;
        }
        if (gdata.isShow && gdata.isFocus)
        {
            //                  点击窗口外的区域关闭（定做）
            Vector2 mp = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                bool isFind = rectCloseWindow.Contains(mp);
                if (!isFind)
                {
                    GUIEvent(0);
                }
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            DrawWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    void DrawWindow(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
        GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
        GUI.Label(guiRes.rects[14], S._("战力提升"), CommonText.str26middleStyles[12]);
        GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        if (iEquipCount>0)
        {
            // Every badge uses images[10], each tile at its own rect: 10, 11, 15, 16, 17 and 18
            // for tiles 1 to 6.
            GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        }
        // The button reuses the tile's rect, so the whole tile is clickable.
        if (GUI.Button(guiRes.rects[6], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(1);
        }

        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
       
        if (iFashionCount>0)
        {
            GUI.DrawTexture(guiRes.rects[11], guiRes.images[10]);
        }
        if (GUI.Button(guiRes.rects[7], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(2);
        }

        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        if (iSkillCount>0)
        {
            GUI.DrawTexture(guiRes.rects[15], guiRes.images[10]);
        }        
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(3);
        }

        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        if (iPetCount>0)
        {
            GUI.DrawTexture(guiRes.rects[16], guiRes.images[10]);
        }
        if (GUI.Button(guiRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(4);
        }

        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        if (iZuoQiCount>0)
        {
            GUI.DrawTexture(guiRes.rects[17], guiRes.images[10]);
        }
        if (GUI.Button(guiRes.rects[1], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(5);
        }
        
        GUI.DrawTexture(guiRes.rects[5],guiRes.images[5]);
        if (iFaBaoCount>0)
        {
            GUI.DrawTexture(guiRes.rects[18], guiRes.images[10]);
        }
        if (GUI.Button(guiRes.rects[5], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(6);
        }
    }
    
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        // Closing by clicking outside plays no click sound.
        if (eventType != 0)
        {
            Control.audioManager.PlaySound("yx_ui_dianji");   
        }

        if (eventType == 0)//关闭界面
        {
            Control.guiManager.CloseGUI(this.gdata.id);
        }
        else if (eventType == 1)
        {
             // All windows close first; the bag is then looked up with the GUIBag.Eguipment value
             // as a string and opened only if GetGUIFromID returns it.
             Control.guiManager.CloseAllGUI();
             IGUI guiOfBag = Control.guiManager.GetGUIFromID((int)GUIType.BAG, ((int)GUIBag.Eguipment).ToString());
             if (guiOfBag != null)
                 Control.guiManager.OpenGUI(guiOfBag);
        }
        else if (eventType == 2)
        {
            Control.guiManager.CloseAllGUI();            
            IGUI guiOfFashion = Control.guiManager.GetGUIFromID((int)GUIType.FASHION, 0.ToString());    
            if (guiOfFashion != null)
                Control.guiManager.OpenGUI(guiOfFashion);
        }
        else if (eventType == 3)
        {
            // For tiles 3 to 6, fightGUI.OpenModule decides: when it returns false, no window is
            // closed or opened.
            if(Control.fightGUI.OpenModule(BtnFunc.jineng))
            {
                Control.guiManager.CloseAllGUI();   
                // Tile 3 opens no window here; it calls heroSoulManager.Init(true) instead.
                Control.heroSoulManager.Init(true);
            }
        }
        else if (eventType == 4)
        {
            if(Control.fightGUI.OpenModule(BtnFunc.chongwu))
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(PetGUI.Instance());
            }
        }
        else if (eventType == 5)
        {
            if(Control.fightGUI.OpenModule(BtnFunc.zuoqi))
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(MountGUI.Instance(0));
            }
        }
        else if (eventType == 6)
        {
            if(Control.fightGUI.OpenModule(BtnFunc.fabao))
            {
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(new MagicWeaponGUI(MagicWeaponGUITag.Baptize));
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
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
        return gdata;
    }
}

/// <summary>
/// Answers the tip dialog that RaiseForceGUI.Init opens. Both choices close the QUESTION window
/// themselves, because QuestionGUI leaves closing on OK and Cancel to its handler; OK then calls
/// FubenManager.OpenChapterGUI(102).
/// </summary>
public class JumpToLevel15PianZhang : IGUIEvent
{
    public JumpToLevel15PianZhang()
    {

    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI((int)GUIType.QUESTION);
        FubenManager.OpenChapterGUI(102);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI((int)GUIType.QUESTION);
    }
}
