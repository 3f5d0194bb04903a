/*
 * Shows the death dialog, with options to restart the checkpoint, return to town, revive with a
 * prop, revive with diamonds or enter avatar mode. Init reads the scene's revive rules to get the
 * diamond cost and the prop held for the next revive. During range hang-up under AI control it
 * revives at once, with the prop if one is held and with diamonds otherwise. Open hides the fight
 * screen's revive button, and Free shows it again when the player is still dead and no restart or
 * return was chosen. The static revive counter selects both the cost and the buff shown for the
 * next revive.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;


public class ReliveGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;

    int iPropId;
    int iPropsTotalCount;
    /// <summary>
    /// Number of revives already used. It is static so it is shared across instances, and the next
    /// revive is number iCurrReliveTime + 1.
    /// </summary>
    public static int iCurrReliveTime;
    /// <summary>
    /// Restarting is only offered in checkpoint scenes.
    /// </summary>
    bool isCanStartAgain;
    /// <summary>
    /// Cleared by restart or return to town, so that Free does not bring back the fight screen's
    /// revive button when leaving the scene.
    /// </summary>
    bool isNeedHandleShowFightGUIReliveBtn = true;

    GUIStyle restarBtn;
    GUIStyle relivePropBtn;
    GUIStyle reliveDimondBtn;
    GUIStyle backSceneBtn;

    /// <summary>
    /// Null when the current scene has no revive rules. The cost and prop count then stay 0, and
    /// both revive buttons are drawn grey.
    /// </summary>
    SceneManager.ReliveInfo reliveInfo;
    int iCostDimond;
    /// <summary>
    /// Public static buff fields that Window overwrites each time it draws the buff for the next
    /// revive.
    /// </summary>
    public static string strXiaoGuoHanShu;
    public static string strXiaoGuoCanShu;

    public ReliveGUI()
    {
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ReliveGUI;

        guiRes = new GUIResource("ReliveGUI", true, -1, -1);
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        restarBtn = new GUIStyle();
        // Each button style loads an up and a down texture, and Free unloads both.
        restarBtn.normal.background = Resource.LoadUI("ui_chonxinkaishi_up", typeof(Texture2D)) as Texture2D;
        restarBtn.active.background = Resource.LoadUI("ui_chonxinkaishi_down", typeof(Texture2D)) as Texture2D;

        relivePropBtn = new GUIStyle();
        relivePropBtn.normal.background = Resource.LoadUI("ui_linghuifuhuo_up", typeof(Texture2D)) as Texture2D;
        relivePropBtn.active.background = Resource.LoadUI("ui_linghuifuhuo_down", typeof(Texture2D)) as Texture2D;

        reliveDimondBtn = new GUIStyle();
        reliveDimondBtn.normal.background = Resource.LoadUI("ui_zuanshifuhuo_up", typeof(Texture2D)) as Texture2D;
        reliveDimondBtn.active.background = Resource.LoadUI("ui_zuanshifuhuo_down", typeof(Texture2D)) as Texture2D;

        backSceneBtn = new GUIStyle();
        backSceneBtn.normal.background = Resource.LoadUI("ui_huicheng_up", typeof(Texture2D)) as Texture2D;
        backSceneBtn.active.background = Resource.LoadUI("ui_huicheng_down", typeof(Texture2D)) as Texture2D;

        reliveInfo = Control.sceneManager.curSceneReliveInfo;
        if (reliveInfo != null)
        {
            // Example: after 2 revives, iCurrReliveTime is 2 and the cost asked for is that of
            // revive 3.
            iCostDimond = reliveInfo.GetReliveCost(iCurrReliveTime + 1);
            iPropId = reliveInfo.iNeedPropsId;
            // The prop count is only computed for a positive prop id. Otherwise it stays 0.
            if (iPropId > 0)
            {
                CalculatePropsCount();
            }
        }
        isCanStartAgain = SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.ECheckpoint;

        // Auto revive for hang-up play runs inside Init, before the dialog is opened. It uses mode
        // 0 (prop) when a prop is held and mode 1 (diamonds) otherwise, and stops once
        // SettingGUI.iAlreadyReliveTime reaches Config.HangUpReliveTime.
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.RangeHangUp) && PlayerManager.playerState.IsAiControl && SettingGUI.iAlreadyReliveTime < Config.HangUpReliveTime)
        {
            if (iPropsTotalCount > 0)
            {
                FubenManager.HandleRelive(true, 0);
            }
            else
            {
                FubenManager.HandleRelive(true, 1);
            }
        }
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        if (restarBtn != null)
        {
            Resources.UnloadAsset(restarBtn.normal.background);
            Resources.UnloadAsset(restarBtn.active.background);
            restarBtn = null;
        }
        if (relivePropBtn != null)
        {
            Resources.UnloadAsset(relivePropBtn.normal.background);
            Resources.UnloadAsset(relivePropBtn.active.background);
            relivePropBtn = null;
        }
        if (reliveDimondBtn != null)
        {
            Resources.UnloadAsset(reliveDimondBtn.normal.background);
            Resources.UnloadAsset(reliveDimondBtn.active.background);
            reliveDimondBtn = null;
        }
        if (backSceneBtn != null)
        {
            Resources.UnloadAsset(backSceneBtn.normal.background);
            Resources.UnloadAsset(backSceneBtn.active.background);
            backSceneBtn = null;
        }

        // If the dialog closes while the player is still dead and did not leave the scene, the
        // fight screen's revive button is shown again.
        if (isNeedHandleShowFightGUIReliveBtn && PlayerManager.playerState.IsDead)
        {
            Control.fightGUI.isNeedShowReliveBtn = true;
        }
    }

    public void Open()
    {
        gdata.isShow = true;
        // Hidden while this dialog is up, and restored in Free.
        Control.fightGUI.isNeedShowReliveBtn = false;
    }

    public void Close()
    {
        Free();
    }


    public void Action()
    {

    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    #region Window
    private void Window(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 60);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        // Revives are allowed only when iMaxTimes is above 0. Example: a maximum of 3 with 1 used
        // shows 2 remaining.
        if (reliveInfo != null && reliveInfo.iMaxTimes > 0)
        {
            //提示复活剩余次数
            if (reliveInfo.iMaxTimes - iCurrReliveTime > 0)
            {
                MyGUI.Label(guiRes.rects[4], string.Format(S._("剩余复活次数:{0}"), reliveInfo.iMaxTimes - iCurrReliveTime), CommonText.str18middleStyles[0]);
            }
            else
            {
                MyGUI.Label(guiRes.rects[4], S._("复活次数已用完，勇士请重新来过！"), CommonText.str18middleStyles[0]);
            }
        }
        else
        {
            MyGUI.Label(guiRes.rects[4], S._("当前场景不能复活！"), CommonText.str20middleStyles[7]);
        }


        // Outside checkpoints the restart button is only drawn grey and cannot be pressed.
        if (isCanStartAgain)
        {
            if (GUI.Button(guiRes.rects[8], string.Empty, restarBtn))
            {
                GUIEvent(1);
            }
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[8], restarBtn.normal.background);
        }

        if (GUI.Button(guiRes.rects[1], string.Empty, backSceneBtn))
        {
            GUIEvent(2);
        }

        // Both revive buttons stay clickable even when there is not enough prop or diamonds.
        // GUIEvent handles the shortage instead.
        if (reliveInfo != null && reliveInfo.iMaxTimes > 0)
        {
            if (GUI.Button(guiRes.rects[18], string.Empty, relivePropBtn))
            {
                GUIEvent(3);
            }

            // Compares the held count with the one prop needed. Style 11 is used when it is met
            // and style 7 when it is not.
            if (iPropsTotalCount >= 1)
            {
                MyGUI.Label(guiRes.rects[9], string.Format("{0}/1", iPropsTotalCount), CommonText.str20leftStyles[11], 1f, Color.black);
            }
            else
            {
                MyGUI.Label(guiRes.rects[9], string.Format("{0}/1", iPropsTotalCount), CommonText.str20leftStyles[7], 1f, Color.black);
            }

            if (GUI.Button(guiRes.rects[7], string.Empty, reliveDimondBtn))
            {
                GUIEvent(4);
            }

            // The diamond cost label uses the same two styles depending on whether the player's
            // diamonds cover the cost.
            if (iCostDimond <= PlayerManager.player.iDiamond)
            {
                MyGUI.Label(guiRes.rects[10], "X" + iCostDimond, CommonText.str20leftStyles[11], 1f, Color.black);
            }
            else
            {
                MyGUI.Label(guiRes.rects[10], "X" + iCostDimond, CommonText.str20leftStyles[7], 1f, Color.black);
            }
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[18], relivePropBtn.normal.background);
            Graphics.DrawGrayTexture(guiRes.rects[7], reliveDimondBtn.normal.background);
        }

        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        if (GUI.Button(guiRes.rects[11], string.Empty, CommonStyle.buttonStyle20))
        {
            GUIEvent(5);
        }



        // The buff table is indexed by revive number, and numbers past the end reuse the last
        // entry. Example: with length 3 and 2 revives used, index 3 is out of range, so entry 2 is
        // used.
        if (Control.sceneManager.aSceneReliveBuffInfo != null && Control.sceneManager.aSceneReliveBuffInfo.Length > 0)
        {
            string strBuffDes = string.Empty;
            int iReliveTime = iCurrReliveTime + 1;
            if (iReliveTime < Control.sceneManager.aSceneReliveBuffInfo.Length)
            {
                strBuffDes = Control.sceneManager.aSceneReliveBuffInfo[iReliveTime].strBuffDes;
                strXiaoGuoCanShu = Control.sceneManager.aSceneReliveBuffInfo[iReliveTime].strXiaoGuoCanShu;
                strXiaoGuoHanShu = Control.sceneManager.aSceneReliveBuffInfo[iReliveTime].strXiaoGuoHanShu;
            }
            else
            {
                int i = Control.sceneManager.aSceneReliveBuffInfo.Length - 1;
                strBuffDes = Control.sceneManager.aSceneReliveBuffInfo[i].strBuffDes;
                strXiaoGuoCanShu = Control.sceneManager.aSceneReliveBuffInfo[i].strXiaoGuoCanShu;
                strXiaoGuoHanShu = Control.sceneManager.aSceneReliveBuffInfo[i].strXiaoGuoHanShu;
            }
            MyGUI.Label(guiRes.rects[5], string.Format(S._("本次复活获得BUFF效果：\n<color=yellow>{0}</color>"), strBuffDes), CommonText.str24middleStyles[0]);
        }
    }
    #endregion
    #region DrawHintBox
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }
    #endregion
    public int CurrentClickButton()
    {
        return 0;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// A filterEvent of -1 lets every event through. Any other value lets only that event type
    /// through. The type is recorded before the focus check.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
        {
            return;
        }
        Control.guiManager.currentGUIEventType = eventType;

        if (gdata.isFocus == false)
            return;

        switch (eventType)
        {
            // Restart is checked again here because the button press and this handler are separate
            // steps.
            case 1:
                /**************重回******************/
                if (isCanStartAgain)
                {
                    isNeedHandleShowFightGUIReliveBtn = false;
                    FubenManager.HandleLoginCheckpoint(true, SceneManager.sceneCore.iBaseId);
                }
                break;
            case 2:
                /**************回城******************/
                isNeedHandleShowFightGUIReliveBtn = false;
                FubenManager.HandleExitCheckpoint(true);
                break;
            case 3:
                /**************灵魂复活******************/
                if (iPropsTotalCount < 1)
                {
                    // With no prop, the player is asked whether to jump to the store's prop page
                    // for this prop id.
                    JumpToStoreQuestion jumpGUI = new JumpToStoreQuestion();
                    jumpGUI.SetJumpType(BusinessManager.EnumStoreType.DaoJu, iPropId);
                    Control.guiManager.OpenGUI(new QuestionGUI(S._("道具不足，无法复活！是否前往购买？"), jumpGUI));
                }
                else
                {
                    //就地复活
                    FubenManager.HandleRelive(true, 0);
                }
                break;
            case 4:
                /**************钻石复活******************/
                if (iCostDimond > PlayerManager.player.iDiamond)
                {
                    Control.playerManager.HandleDiamondNotEnough();
                }
                else
                {
                    //就地复活
                    FubenManager.HandleRelive(true, 1);
                }
                break;
            case 5:
                /**************武装人偶******************/
                if (Control.playerManager.EnterAvatarStatus())
                {
                    Control.guiManager.CloseGUI(gdata.id);
                }
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    /// <summary>
    /// Called from Init only when the prop id is positive. It is public, so the count can be
    /// refreshed after a purchase.
    /// </summary>
    public void CalculatePropsCount()
    {
        iPropsTotalCount = Control.packageManager.GetPropsMoneyCountByID(iPropId, 1);
    }
}
