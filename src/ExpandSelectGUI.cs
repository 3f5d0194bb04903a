/*
 * A confirmation dialog for expanding a package slot, offering two ways to pay: a counted item or
 * diamonds. The constructor captures both costs, reads how many of the item the player holds (only
 * this once) and loads the icon. Init builds the GuiData and layout from the "ExpandSelectGUI"
 * resource, so it must run before Open, Draw or Action. Draw shows each cost in one style when
 * affordable and another when not, and routes button clicks to GUIEvent. An outside tap also goes
 * to GUIEvent, which closes, reports a shortage, or closes and calls ExpandPackage. Close frees
 * resources and nulls gdata, after which Draw and Action do nothing.
 */
using System;
using UnityEngine;

public class ExpandSelectGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private Rect rectCloseWindow;
    private string strTips;
    private int iCostDiamond;
    private int iCostPorpsID;
    private int iCostNum;
    /// <summary>
    /// Held count of the cost item, read once in the constructor; the affordability checks compare
    /// against it rather than a fresh count.
    /// </summary>
    private int iHaveNum;
    private string strIcon;
    private Texture2D texIcon;
    private int iPackage;
    private int iTweizhi;

    #region ==================接口==================

    public ExpandSelectGUI(int iPackage, int iTweizhi,
        string strTips, int iDiamond, int iCostProsID, int iCostNum, string strIcon)
    {
        this.iPackage = iPackage;
        this.iTweizhi = iTweizhi;
        this.strTips = strTips;
        this.iCostDiamond = iDiamond;
        this.iCostPorpsID = iCostProsID;
        this.iCostNum = iCostNum;
        this.iHaveNum = Control.packageManager.GetPropsMoneyCountByID(iCostProsID);
        this.strIcon = strIcon;
        this.texIcon = Resource.GetIcon(strIcon, 1, 1, false, false);
    }

    public void SetGUIResourceList()
    {
        // guiRes is only assigned in Init, so calling this earlier adds null to the list.
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ExpandSelectGUI;
        guiRes = new GUIResource("ExpandSelectGUI");
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // The rectangle is the whole window in screen coordinates; Action treats clicks outside it
        // as a request to close.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

    }

    /// <summary>
    /// Frees the layout and the icon and drops gdata, which is what makes Draw and Action stop once
    /// Close has run.
    /// </summary>
    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
		if(this.texIcon != null)
		{
			Resource.FreeIcon(this.strIcon);
		}
    }

    public void Open()
    {
        gdata.isShow = true;
    }
    public void Close()
    {
        Free();
     }

    public void Action()
    {
        // Only a focused window reacts; the gdata null check covers the state after Close.
        if (gdata != null && gdata.isFocus == true && Control.inputManager.GetMouseButtonDown(0) == true)
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            if (rectCloseWindow.Contains(mousePos) == false)
            {
                // Routed through GUIEvent rather than closing directly, so the event filter, the
                // guide check and the click sound still apply.
                GUIEvent(0);
                return;
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            QuestionWindow(gdata.id);
            GUI.EndGroup();
        }

    }

    void QuestionWindow(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], guiRes.images[3], 30);
        GUI.Label(this.guiRes.rects[6], this.strTips, CommonText.str22middleStyles[16]);
        if (GUI.Button(this.guiRes.rects[8], string.Empty, CommonStyle.buttonStyle))
        {
            GUIEvent(1);
        }
        // Index 0 and index 7 of str24middleStyles distinguish an affordable cost from a short
        // one; for example, a cost of 3 with 5 held uses index 0.
        if (this.iCostNum <= this.iHaveNum) //材料足
        {
            MyGUI.Label(this.guiRes.rects[16], this.iCostNum.ToString(), CommonText.str24middleStyles[0], 1f, CommonText.outLineColors[1]);
        }
        else
        {
            MyGUI.Label(this.guiRes.rects[16], this.iCostNum.ToString(), CommonText.str24middleStyles[7], 1f, CommonText.outLineColors[1]);
        }
        if (this.texIcon != null)
        {
            GUI.DrawTexture(this.guiRes.rects[5], this.texIcon);
        }

        if (GUI.Button(this.guiRes.rects[1], string.Empty, CommonStyle.buttonStyle))
        {
            GUIEvent(2);
        }
        // The diamond balance is read live on every draw, unlike iHaveNum, which is fixed when the
        // window is built.
        if (this.iCostDiamond <= PlayerManager.player.iDiamond)
        {
            MyGUI.Label(this.guiRes.rects[2], this.iCostDiamond.ToString(), CommonText.str24middleStyles[0], 1f, CommonText.outLineColors[1]);
        }
        else
        {
            MyGUI.Label(this.guiRes.rects[2], this.iCostDiamond.ToString(), CommonText.str24middleStyles[7], 1f, CommonText.outLineColors[1]);
        }
        GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[5]);
    }

    public void DrawHintBox( Rect targetposition,bool showme,HintType type)
    { }
    public int CurrentClickButton() { return 0; }
    public GuiData GetGUIData() { return gdata; }
    #endregion

    #region                     用户触摸或按键处理函数   eventtype:
    ///<summary>用户触摸或按键事件处理</summary>
    ///<param name="eventtype">如返回按键 值为 0   进入按键 1</param>
    public void GUIEvent(int eventType)
    {

        // A filterEvent other than -1 lets only that one event type through; for example, a filter
        // of 2 blocks the close (0) and the item (1) buttons.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType) return;
        // The event type is recorded before the guide and focus checks, so it is set even when
        // those checks stop the handler.
        Control.guiManager.currentGUIEventType = eventType;

        

        //=====新手检查
        if (false == Control.myGuideManager.CanTriggerUiEvent()) return;

        if (gdata.isFocus == false)
            return;

        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == 0) //关闭背包查看       
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_ExpandSelectGUI);
        }
        else if (eventType == 1) //道具解锁
        {
            // A shortage only shows a tip and keeps the dialog open.
            if (this.iCostNum > this.iHaveNum) //不足
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("材料不足"), CommonText.textColors[7]));
               
            }
            else
            {
                // The dialog closes before ExpandPackage is called; the item path passes 1 as the
                // fourth argument, and the diamond path below passes 0.
                Control.guiManager.CloseGUI(GUIDef.GUI_ExpandSelectGUI);
                Control.packageManager.ExpandPackage(true, this.iPackage, this.iTweizhi, 1, null);
            }
            
           
        }
        else if (eventType == 2) //钻石解锁
        {
            // Uses strict greater-than, so an exact balance, such as 10 diamonds against a cost of
            // 10, is allowed to pay.
            if (this.iCostDiamond > PlayerManager.player.iDiamond)
            {
                Control.playerManager.HandleDiamondNotEnough();
            }
            else
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_ExpandSelectGUI);
                Control.packageManager.ExpandPackage(true, this.iPackage, this.iTweizhi, 0, null);
            }
            
        }

    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
    #endregion

}
