/*
 * Shows the tower-defense stage picker with Unity's immediate-mode GUI, and holds the stage data
 * that the picker reads. InitAllTowerInfo parses a server message into a static list of Crossing
 * records that every instance shares. Init then either asks the tower manager for that data or, if
 * it already arrived, loads icons, recomputes entry counts and works out unlock states. Each frame
 * Action moves the slider, and Window draws the items, picks the leftmost visible one as the
 * selection and sends button presses through numbered GUIEvent cases. Static methods update counts
 * and stage states as game events arrive, and TowerPropBuyGUI is a separate sliding prop list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 塔防界面
/// </summary>
public class TowerGUI : IGUI
{
    /// <summary>
    /// Window state. Init creates it and Close sets it to null, and Action, Draw and the event
    /// handlers all read it, so nothing may run between Close and the next Init.
    /// </summary>
    private GuiData gData;
    /// <summary>
    /// Layout rects and images, looked up by index. Inside the scroll list most positions are taken
    /// relative to rects[10], the item icon, so each part of an item moves with it.
    /// </summary>
    private GUIResource guiRes;
    /// <summary>
    /// Horizontal scroll offset that Action gets from the slider each frame; Window uses it as the
    /// x of the inner content group.
    /// </summary>
    private float fStartX;
    /// <summary>
    /// Slider that turns input over the scroll area into fStartX; Close sets it to null, and
    /// SetFoucs checks for that.
    /// </summary>
    private SliderControl towerSlide;

    /// <summary>
    /// Static, so the selection outlives a close and reopen. Window resets it to -1 and picks it
    /// again on every pass, and Action reads it once after Init to restore the scroll position.
    /// </summary>
    private static int iSelectTower = -1;               //当前选择的塔防

    /// <summary>
    /// 今日进入次数
    /// </summary>
    private static int iHadEnterTime;
    /// <summary>
    /// Number of entries bought today, read from the server message; InitEnterTime adds it to the
    /// free count.
    /// </summary>
    private static int iHadBuyTime;
    /// <summary>
    /// Remaining entries, recomputed by InitEnterTime as free plus bought minus used and never
    /// below 0; the 5 here only holds until that first recompute.
    /// </summary>
    private static int iSurplusTime = 5;
    public static int iIngotForBuy = 5;

    /// <summary>
    /// 购买相关
    /// </summary>
    private static int iTimeByBuy;              //购买的次数
    /// <summary>
    /// Purchases still allowed today: the VIP purchase limit minus iHadBuyTime, floored at 0.
    /// ShowBuyQuestion and ShowBuyQuestion_Ex branch on it.
    /// </summary>
    private static int iSurplusBuyTime;         //还可购买次数
    /// <summary>
    /// Index into EnumManager.strEnumEconomicValue that names the currency in the purchase prompt.
    /// </summary>
    public static int bTypeForBuyTime;          //单价类型
    public static int iValueForBuyTime;         //单价数值

    /// <summary>
    /// Stage list shared by all instances. Order matters, because CheckCrossingState and
    /// ChangeCrossingState unlock each entry based on the one before it.
    /// </summary>
    private static List<Crossing> allTowers = new List<Crossing>();

    /// <summary>
    /// Set by InitAllTowerInfo and cleared by ClearTowerInfo; Init uses it to choose between
    /// requesting data and building from the cached list.
    /// </summary>
    private static bool hadGetData = false;

    /// <summary>
    /// Copied from allTowers.Count inside Action; Window loops up to this value, not to the list
    /// count.
    /// </summary>
    private int TowerCount;                     //预留副本数量
    /// <summary>
    /// Horizontal step from one item to the next: the gap rect[9] width plus the icon rect[10]
    /// width. For example, 20 + 200 gives 220.
    /// </summary>
    private float itemWidth;                    //副本项宽度
    /// <summary>
    /// Left padding: how far the first gap rect sits from the scroll area's x. For example, 50 − 20
    /// gives 30.
    /// </summary>
    private float spaceWidth;                   //头尾部空白宽度
    private Rect scrollRect;        //滚动区域
    /// <summary>
    /// Width of the scrolling content, passed to the slider and used for the inner group.
    /// </summary>
    private float totalScrollWidth;
    /// <summary>
    /// Reward whose button was pressed in Window; GUIEvent(7) passes it to the package manager.
    /// </summary>
    private Reward clickAward;
    private Crossing crossing;

    public TowerGUI()
    {
    }

    /// <summary>
    /// Registers guiRes with the GUI manager. Init creates guiRes, so this must run after Init.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Builds the window state and the slider, then fills the view from cached data or asks for
    /// fresh data.
    /// </summary>
    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = GUIDef.GUI_TowerGUI;
        gData.isSingleUI = true;
        guiRes = new GUIResource("TowerGUI", true);
        gData.x = (int)guiRes.ox;
        gData.y = (int)guiRes.oy;
        gData.width = guiRes.width;
        gData.height = guiRes.height;

        spaceWidth = guiRes.rects[9].x - guiRes.rects[24].x;
        itemWidth = guiRes.rects[9].width + guiRes.rects[10].width;
        scrollRect = guiRes.rects[24];

        // The scroll rect is stored relative to the window, so the window origin is added before
        // the rect is given to the slider.
        Rect rect = new Rect(gData.x + guiRes.rects[24].x, gData.y + guiRes.rects[24].y, guiRes.rects[24].width, guiRes.rects[24].height);
        towerSlide = new SliderControl(rect, Control.inputManager, gData);
        // Each Init starts the list at its beginning; Action then moves it to any saved selection.
        towerSlide.SlideToTop();
        //按钮列表数据初始
        isSetDefault = false;
        //初始塔防数据
        if (!TowerGUI.hadGetData)         //如果尚未获取过塔防信息
            Control.towerManager.GetAllTowerInfoDate(true);//询问所有塔防副本相关信息
        else                //有数据就直接初始化界面相关信息之后是删除塔防记录的时候要重新获取信息
        {
            // Data is already cached, so icons, entry counts and unlock states are prepared right
            // away.
            this.InitTrialsInfo();
        }
    }

    public void Open()
    {
        // Only shows the window; Init must already have run, or gData is null.
        gData.isShow = true;
    }

    /// <summary>
    /// Releases icons while the list is still reachable, then drops window state. Once gData is
    /// null, Action and Draw return early.
    /// </summary>
    public void Close()
    {
        this.FreeIcons();
        gData.isShow = false;
        gData = null;
        guiRes.Free();
        towerSlide = null;
    }

    /// <summary>
    /// Makes Action apply the saved selection to the slider only once after each Init.
    /// </summary>
    private bool isSetDefault = false;
    public void Action()
    {
        // Nothing moves unless the window is shown and has focus.
        if (gData == null || !gData.isShow || !gData.isFocus)
            return;

        if (!isSetDefault && iSelectTower != -1)
        {
            isSetDefault = true;
            // Scrolls so the saved item is at the start. For example, with iSelectTower 3 and
            // itemWidth 220 the slide value becomes −660.
            towerSlide.SetSlideValue = -iSelectTower * itemWidth;
        }

        if (allTowers != null && allTowers.Count > 0)
        {
            // All item steps, padding on both sides and one extra gap width. For example, 5 items
            // × 220 + 2 × 30 + 20 gives 1180.
            totalScrollWidth = itemWidth * TowerCount + spaceWidth * 2 + guiRes.rects[9].width;
            TowerCount = allTowers.Count;
            //滚动列表
            if (towerSlide != null)
            {
                // The slider gets the total width and the item step, and its return value becomes
                // the offset Window draws with.
                fStartX = towerSlide.SliderLeftRight(totalScrollWidth, itemWidth, true);
            }
        }
    }

    public void Draw()
    {
        if (gData != null && gData.isShow)
        {
            // The group makes every rect inside Window relative to the window origin.
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            Window(gData.id);
            GUI.EndGroup();
        }
    }

    private void Window(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 10);
        //返回按钮
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            // Returns at once so nothing more is drawn in this pass after the window has been
            // asked to close.
            GUIEvent(1);
            return;
        }
        GUI.Label(guiRes.rects[3], S._("塔防"), CommonText.str30leftStyles[0]);
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
            return;
        }

        // Without stage data only the frame and title are drawn; the detail panel below needs a
        // selected entry.
        if (allTowers == null || allTowers.Count == 0)
        {
            return;
        }

        // The outer group clips to the scroll area, and the inner group is shifted by fStartX so
        // the items scroll inside it.
        GUI.BeginGroup(scrollRect);
        GUI.BeginGroup(new Rect(fStartX, 0, totalScrollWidth, guiRes.rects[24].height));
        // The selection is rebuilt on every pass from what is currently visible.
        iSelectTower = -1;
        // Running x inside the content group, starting after the left padding.
        float startX = spaceWidth;
        for (int i = 0; i < TowerCount; i++)
        {
            // Each item is a gap followed by an icon, so after this step startX is the icon's left
            // edge.
            startX += guiRes.rects[9].width;
            if (allTowers[i].icon != null)
                GUI.DrawTexture(new Rect(startX, 0, guiRes.rects[10].width, guiRes.rects[10].height), allTowers[i].icon);
            // Stages still in the Mask state get the overlay image from rects[52].
            if (allTowers[i].state == (byte)CrossingManager.TowerState.Mask)
            {
                GUI.DrawTexture(new Rect(startX + guiRes.rects[52].x - guiRes.rects[10].x, guiRes.rects[52].y - guiRes.rects[10].y, guiRes.rects[52].width, guiRes.rects[52].height), guiRes.images[52]);
            }
            // Only the first item that passes the test below becomes the selection and gets the
            // detail block.
            if (iSelectTower == -1)
            {
                // Picks the first icon whose shifted position is past the scroll area's left edge,
                // or the last item as a fallback. For example, with startX 250, fStartX −220,
                // rects[10].x 100 and rects[24].x 80, the sum is 50 > 0, so this item is picked.
                if (i == TowerCount - 1 || startX + fStartX + guiRes.rects[10].x - guiRes.rects[24].x > 0)
                {
                    iSelectTower = i;
                    //全服首通
                    GUI.Label(new Rect(startX + guiRes.rects[7].x - guiRes.rects[10].x, guiRes.rects[7].y - guiRes.rects[10].y, guiRes.rects[7].width, guiRes.rects[7].height),
                     string.Format(S._("<color={0}>全服最速通关：</color><color={1}>{2}</color>"), CommonText.strTextColors[7], CommonText.strTextColors[11], allTowers[i].strOtherBestTime), CommonText.str24leftStyles[0]);
                    //通关时间
                    if (allTowers[i].strBestFinishTime.Length > 0)
                    {
                        // The parser empties strBestFinishTime when best_shichang ≤ 0, so this
                        // label appears only when a time exists.
                        GUI.Label(new Rect(startX + guiRes.rects[11].x - guiRes.rects[10].x, guiRes.rects[11].y - guiRes.rects[10].y, guiRes.rects[11].width, guiRes.rects[11].height),
                        string.Format(S._("<color={0}>通关时间：</color><color={1}>{2}</color>"), CommonText.strTextColors[0], CommonText.strTextColors[11], allTowers[i].strBestFinishTime), CommonText.str24rightStyles[0]);
                    }
                    //全服目前记录
                    for (int j = 0; j < allTowers[i].bpData.Length; j++)
                    {
                        // Record holders' names are laid out side by side, one rects[13] width
                        // apart.
                        GUI.Label(new Rect(startX + guiRes.rects[13].x - guiRes.rects[10].x + guiRes.rects[13].width * j, guiRes.rects[13].y - guiRes.rects[10].y, guiRes.rects[13].width, guiRes.rects[13].height), string.Format("<color={0}>{1}</color>",CommonText.strTextColors[18], allTowers[i].bpData[j].role_name), CommonText.str24leftStyles[0]);
                    }
                    //排行榜
                    if (MyGUI.Button(new Rect(startX + guiRes.rects[27].x - guiRes.rects[10].x, guiRes.rects[27].y - guiRes.rects[10].y, guiRes.rects[27].width, guiRes.rects[27].height),
                        string.Empty, CommonStyle.buttonStyle61, CommonText.outLineColors[1]))
                    {
                        // The press only counts when the slider's IsClick is true.
                        if (towerSlide.IsClick)
                            GUIEvent(5);
                    }
                    //奖励标示
                    GUI.DrawTexture(new Rect(startX + guiRes.rects[14].x - guiRes.rects[10].x, guiRes.rects[14].y - guiRes.rects[10].y, guiRes.rects[14].width, guiRes.rects[14].height), guiRes.images[14]);
                    GUI.Label(new Rect(startX + guiRes.rects[15].x - guiRes.rects[10].x, guiRes.rects[15].y - guiRes.rects[10].y, guiRes.rects[15].width, guiRes.rects[15].height), S._("奖励"), CommonText.str26middleStyles[4]);
                    //奖励物品
                    for (int j = 0; j < allTowers[i].reData.Length; j++)
                    {
                        // Reward slots are placed side by side, one rects[16] width apart.
                        Rect rewardRect = new Rect(startX + guiRes.rects[16].x - guiRes.rects[10].x + (j * guiRes.rects[16].width), guiRes.rects[16].y - guiRes.rects[10].y, guiRes.rects[16].width, guiRes.rects[16].height);
                        Graphics.DrawRewardInfo(rewardRect, allTowers[i].reData[j], true);
                        // An invisible button over the slot. clickAward is stored before
                        // GUIEvent(7) reads it.
                        if (GUI.Button(rewardRect, string.Empty, GUIStyle.none))
                        {
                            if (towerSlide.IsClick)
                            {
                                clickAward = allTowers[i].reData[j];
                                GUIEvent(7);
                            }
                        }
                    }
                    //我的最佳
                    GUI.Label(new Rect(startX + guiRes.rects[25].x - guiRes.rects[10].x, guiRes.rects[25].y - guiRes.rects[10].y, guiRes.rects[25].width, guiRes.rects[25].height),
                     string.Format(S._("<color={0}>我的记录：</color><color={1}>{2}</color>"), CommonText.strTextColors[7], CommonText.strTextColors[11], allTowers[i].strSelfBest), CommonText.str24rightStyles[0]);
                }
            }
            // Moves past the icon so the next item starts with its gap.
            startX += guiRes.rects[10].width;
        }
        GUI.EndGroup();
        GUI.EndGroup();
        if (towerSlide != null)
        {
        }

        // The panel below indexes allTowers with the selection the loop above just made.
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.Label(guiRes.rects[6], allTowers[iSelectTower].strName, CommonText.str30middleStyles[5]);
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
        GUI.Label(guiRes.rects[19], allTowers[iSelectTower].strDes, CommonText.str24leftStyles[0]);
        
        // Both counts come from the last InitEnterTime.
        GUI.Label(guiRes.rects[20], string.Format(S._("今日可购买次数：{0}"), iSurplusBuyTime), CommonText.str24leftStyles[5]);
        GUI.Label(guiRes.rects[8], string.Format(S._("今日可进入次数：{0}"), iSurplusTime), CommonText.str24rightStyles[5]);
        if (GUI.Button(guiRes.rects[26], string.Empty, CommonStyle.addButtonCircleStyle))
        {
            // The add button goes through ShowBuyQuestion_Ex, which shows a tip when no purchases
            // are left.
            GUIEvent(6);
        }

        // A state value of 2 draws both entry buttons grayed out, with no click handling.
        if (allTowers[iSelectTower].state != 2)
        {
            //快速进入
            if (MyGUI.Button(guiRes.rects[12],S._("快速进入"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(4);
            }
            //组队进入
            if (MyGUI.Button(guiRes.rects[22], S._("组队"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(2);
            }
        }
        else
        {
            //快速进入
            Graphics.DrawGrayTexture(guiRes.rects[12], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[12], S._("快速进入"), CommonText.str24middleStyles[10]);
            //组队进入
            Graphics.DrawGrayTexture(guiRes.rects[22], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[22], S._("组队"), CommonText.str24middleStyles[10]);
        }
    }

    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        // Moves a rect by pos and keeps its size.
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }


    public int CurrentClickButton()
    {
        // Always returns −1.
        int retValue = -1;

        return retValue;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gData;
    }

    public void GUIEvent(int eventType)
    {
        // Events are ignored unless the window has focus and the input manager's state is true.
        if (gData.isFocus == false || Control.inputManager.GetState() == false)
            return;
        switch (eventType)
        {
            case 1:
                // Closes the window the GUI manager currently has open.
                Control.guiManager.CloseGUI();
                break;
            // Team entry needs a selection and at least one remaining entry; otherwise it offers a
            // purchase.
            case 2:
                {
                    //加入组队
                    if (iSelectTower < 0)
                        return;

                    //检查是否有足够的进入次数
                    if (iSurplusTime > 0)
                    {
                        Crossing crossing = allTowers[iSelectTower];
                        // The third argument is true when the stage's iFighting is above the
                        // player's iEuqipScore.
                        Control.guiManager.OpenGUI(TeamGUI.Instance().InitAttribute(crossing.strName, crossing.iCroID, crossing.iFighting > PlayerManager.player.iEuqipScore));                        
                    }
                    else
                        this.ShowBuyQuestion();
                }
                break;
            // Solo entry first asks for confirmation; EnterTeamFubenQuestion, given the stage id,
            // handles the answer.
            case 4:
                {
                    //快速进入
                    if (iSelectTower < 0)
                        return;

                    //检查是否有足够的进入次数
                    if (iSurplusTime > 0)
                    {
                        //初始化队伍相关
                        QuestionGUI questGui = new QuestionGUI(S._("塔防可以组队进入，确定一个人前往挑战?"),
                            new EnterTeamFubenQuestion(allTowers[iSelectTower].iCroID), false);
                        // Opens the confirmation dialog built above.
                        Control.guiManager.OpenGUI(questGui);
                    }
                    else
                        this.ShowBuyQuestion();
                }
                break;
            case 5:
                //查看排行榜
                if (iSelectTower < 0)
                    return;
                // Opens the ranking window for the currently selected stage.
                Control.guiManager.OpenGUI(new AllServeFastestPassGUI(allTowers[iSelectTower]));
                break;
            // Unlike cases 2 and 4, this path shows a brief tip instead of a dialog when no
            // purchases are left.
            case 6: // 购买进入次数
                this.ShowBuyQuestion_Ex();
                break;
            case 7:
                //查看物品
                Control.packageManager.ViewReward(clickAward);
                break;
            default:
                break;
        }
    }

    //弹出购买次数询问
    private void ShowBuyQuestion()
    {
        //检查购买次数
        if (iSurplusBuyTime > 0)
        {
            // Builds the prompt from the price value and the currency name, which bTypeForBuyTime
            // picks.
            string msg = string.Format(S._("是否需要花费<color=yellow>{0}{1}</color>购买1次进入次数?"),
                iValueForBuyTime, EnumManager.strEnumEconomicValue[bTypeForBuyTime]);
            // The callback is told it is the tower scene and that 1 entry is to be bought.
            BuyEnterTimeQuestion quest = new BuyEnterTimeQuestion(ComponentEngine.ESceneType.ETower, 1);            //定义购买次数结果回调
            QuestionGUI questGui = new QuestionGUI(msg, quest, false);
            Control.guiManager.OpenGUI(questGui);
        }
        else
        {
            // No purchases left, so only a message window opens.
            ShowInfoGUI showInfoGui = new ShowInfoGUI(S._("今日进入次数已经用完,请明天再来！"));
            Control.guiManager.OpenGUI(showInfoGui);
        }
    }

    //带提示
    private void ShowBuyQuestion_Ex()
    {
        //检查购买次数
        if (iSurplusBuyTime > 0)
        {
            ShowBuyQuestion();
        }
        else
        {
            // Tip shown when the add button is pressed with no purchases left.
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("今日可购买次数已经用完！"), CommonText.textColors[7]));
        }
    }

    public void SetFoucs(bool ok)
    {
        // Focus is passed on to the slider too; the null check covers calls after Close.
        gData.isFocus = ok;
        if (towerSlide != null)
        {
            towerSlide.SetFoucs(ok);
        }
    }
    #region 副本、塔防数据修改

    /// <summary>
    /// 获取进入类型的合法性
    /// </summary>
    /// <param name="crossing">将要进入的塔防或副本</param>
    /// <param name="showWrongTip">错误是否显示提示</param>
    /// <returns>是否能进入</returns>
    public static bool CanEnterCrossing(int crossing, bool showWrongTip)
    {
        // Returns false when no stage has the given id, without showing a tip.
        if (allTowers == null || allTowers.Count < 0)
            return false;
        // Finds the stage by iCroID.
        foreach (var tower in allTowers)
        {
            if (tower.iCroID == crossing)
            {
                //如果关口是关闭状态
                if (tower.state == (byte)CrossingManager.TowerState.Mask)
                {
                    if (showWrongTip)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("该关卡还未开启!"), false));
                    }
                    return false;
                }
                //检查是否还有次数
                InitEnterTime();
                // Counts are recomputed just before the check, so the current VIP permissions and
                // counters apply.
                if (iSurplusTime <= 0)
                {
                    if (showWrongTip)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("进入该关卡的次数已经用完!"), false));
                    }
                    return false;
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 初始化信息
    /// </summary>
    /// <param name="msg"></param>
    public static void InitAllTowerInfo(Message msg, int result)
    {
        // Each Get call reads the next field, so this read order must match the message layout
        // field for field.
        TowerGUI.hadGetData = true;
        iHadEnterTime = msg.GetByte(); //进入次数
        iHadBuyTime = msg.GetByte();//购买次数
        bTypeForBuyTime = msg.GetByte();  //购买价格类型
        iValueForBuyTime = msg.GetInt();  //购买价格数值

        // This local shadows the field; the field is updated from the list in Action.
        int TowerCount = msg.GetShort();  //塔防数量
        // Replaces the shared list with a new one instead of clearing the old one.
        allTowers = new List<Crossing>();
        for (int i = 0; i < TowerCount; i++)                  //给塔防副本信息赋值
        {
            Crossing crossing = new Crossing();

            crossing.iCroID = msg.GetInt();                             //塔防ID
            crossing.strName = msg.GetString();                         //塔防名称
            crossing.strIcon = msg.GetString();                         //塔防图标
            // An empty icon name is replaced by a fixed default name so that icon loading always
            // gets a name.
            if (crossing.strIcon == string.Empty) crossing.strIcon = "_icon";

            crossing.iLevel = msg.GetShort();                           //等级限制
            crossing.state = msg.GetByte();                             //开启状态
            // Times arrive multiplied by 100. For example, 12345 is stored as self_shichang and
            // formatted from 123.45; 0 or less shows the "none" text.
            crossing.SelfBestTime = msg.GetInt();                  //自己最好的时长
            crossing.OtherBestTime = msg.GetInt();                 //别人塔防最好通关速度
            crossing.strBestFinishTime = msg.GetString();					//全服最速ID（出生年月+ID）
            // best_shichang was just set by OtherBestTime. When it is not positive, the
            // finish-time text is emptied so Window skips that label.
            if (crossing.best_shichang <= 0)
            {
                crossing.strBestFinishTime = string.Empty;
            }

            // Number of record-holder entries that follow.
            int bestCount = msg.GetShort();                 //全服最速的角色名称
            crossing.strOtherBestRole = string.Empty;
            crossing.bpData = new BestPassData[bestCount];
            for (int j = 0; j < bestCount; j++)
            {
                crossing.bpData[j] = new BestPassData();
                crossing.bpData[j].role_id = msg.GetInt();
                crossing.bpData[j].role_name = msg.GetString();
                crossing.bpData[j].iProfession = msg.GetInt();
                crossing.bpData[j].role_level = msg.GetShort();
                crossing.bpData[j].role_zhanli = msg.GetInt();

                // Collects the names into one string, each followed by a space. For example, two
                // holders give "A B ".
                crossing.strOtherBestRole += string.Format("{0} ", crossing.bpData[j].role_name);
            }

            crossing.strDes = msg.GetString();      //塔防副本描述

            // Number of reward entries that follow the description.
            int rewardCount = msg.GetShort();  //该塔防副本道具数目
            crossing.reData = new Reward[rewardCount];
            for (int j = 0; j < rewardCount; j++)            //设置道具信息
            {
                crossing.reData[j] = new Reward();
                crossing.reData[j].iType = msg.GetByte();
                crossing.reData[j].id = msg.GetInt();
                crossing.reData[j].iNum = msg.GetInt();
                crossing.reData[j].strName = msg.GetString();
                crossing.reData[j].strIcon = msg.GetString();
                crossing.reData[j].iQuality = msg.GetByte();
                crossing.reData[j].iPlayerLevel = msg.GetShort();
                crossing.reData[j].strDes = msg.GetString();
            }
            allTowers.Add(crossing);
        }
    }
    /// <summary>
    /// 添加塔防进入次数
    /// </summary>
    public static void ReduceEnterTime(int crossingID)
    {
        // Raises the used count only when the id is one of the tower stages. The remaining count
        // is not recomputed here; the next InitEnterTime includes it.
        foreach (var tower in allTowers)
        {
            if (tower.iCroID == crossingID)
            {
                iHadEnterTime++;
                break;
            }
        }
    }
    /// <summary>
    /// 修改购买次数
    /// </summary>
    public static void ModifyEnterTime(int surTime, int surBuyTime)
    {
        // Counts one more purchase and recomputes, so iSurplusTime goes up by one and
        // iSurplusBuyTime down by one.
        iHadBuyTime++;
		InitEnterTime();
    }
    /// <summary>
    /// 修改某个塔防的开启状态
    /// </summary>
    /// <param name="crossingID">塔防ID</param>
    public static void ModifyCrossingState(int crossingID, float fCompleteTime)
    {
        // Converts to the same ×100 form the parser uses, cutting off the rest. For example,
        // 83.456 becomes 8345.
        int iCompleteTime = (int)(fCompleteTime * 100);
        for (int i = 0; i < allTowers.Count; i++)
        {
            if (allTowers[i].iCroID == crossingID)
            {
                // A newly opened stage triggers a recheck of all stages, so the next one can
                // become Openable.
                if (allTowers[i].state != (byte)CrossingManager.TowerState.Open)
                {
                    allTowers[i].state = (byte)CrossingManager.TowerState.Open;
                    TowerGUI.CheckCrossingState();
                }

                if (iCompleteTime > 0)
                {
                    // Stores the new time when there is no previous record (≤ 0) or when the new
                    // time is smaller.
                    if (allTowers[i].self_shichang <= 0 || allTowers[i].self_shichang > iCompleteTime)
                        allTowers[i].SelfBestTime = iCompleteTime;
                }
                break;
            }
        }
    }

    /// <summary>
    /// 改变塔防开启状态
    /// </summary>
    /// <param name="crossingID">塔防ID</param>
    /// <param name="isOpen">是否为开启状态</param>
    public static void ChangeCrossingState(int crossingID, bool isOpen)
    {
        // Does nothing when the list is empty or the id is not found.
        if (allTowers == null || allTowers.Count < 1)
            return;
        int towerIndex = -1;
        for (int i = 0; i < allTowers.Count; i++)
        {
            if (allTowers[i].iCroID == crossingID)
            {
                towerIndex = i; break;
            }
        }
        if (towerIndex == -1)//没找到
            return;
        // Opening index 2 of 5 sets 0 and 1 to Open and 2 to Openable, and leaves 3 and 4 as they
        // were.
        if (isOpen)
        {
            //开启操作：当前这个开启，当前之前的都开
            for (int i = 0; i < towerIndex; i++)
                if (allTowers[i].state != (byte)CrossingManager.TowerState.Open)
                    allTowers[i].state = (byte)CrossingManager.TowerState.Open;
            //点击那个 设为可以开启
            allTowers[towerIndex].state = (byte)CrossingManager.TowerState.Openable;
        }
        else
        {
            //关闭操作：这个设为关闭，这个之后的都关
            if (towerIndex - 1 >= 0)
                allTowers[towerIndex - 1].state = (byte)CrossingManager.TowerState.Openable;
            else//如果最初的被关闭了，那么只能用最初的去开其他的
            {
                // Closing the first stage leaves it Openable, and masking starts from the next
                // index instead. Closing index 2 of 5 instead makes 1 Openable and masks 2 to 4.
                allTowers[towerIndex].state = (byte)CrossingManager.TowerState.Openable;
                towerIndex += 1;//设了可开启之后往下移动从此位置起遮蔽
            }

            // Masks every stage from towerIndex to the end.
            for (int i = towerIndex; i < allTowers.Count; i++)
            {
                if (allTowers[i].state != (byte)CrossingManager.TowerState.Mask)
                    allTowers[i].state = (byte)CrossingManager.TowerState.Mask;
            }
        }
    }
    /// <summary>
    /// 清除信息
    /// </summary>
    public static void ClearTowerInfo()
    {
        // The next Init will ask for fresh data, and no saved selection is restored.
        TowerGUI.hadGetData = false;
        iSelectTower = -1;
        allTowers.Clear();
    }
    /// <summary>
    /// 加载副本图标
    /// </summary>
    private void LoadCrossingsIcons()
    {
        // Loads 60×60 icons for every stage and for each of its rewards.
        if (allTowers != null && allTowers.Count > 0)
        {
            for (int i = 0; i < allTowers.Count; i++)
            {
                allTowers[i].icon = Resource.GetIcon(allTowers[i].strIcon, 60, 60);

                //道具icon
                for (int j = 0; j < allTowers[i].reData.Length; j++)
                {
                    allTowers[i].reData[j].texIcon = Resource.GetIcon(allTowers[i].reData[j].strIcon, 60, 60);
                }
            }
        }
    }
    /// <summary>
    /// 释放副本图标
    /// </summary>
    private void FreeIcons()
    {
        // A stage icon is freed only if it was loaded. Reward icons are freed by name in every
        // case, and their textures are cleared.
        if (allTowers == null || allTowers.Count < 1)
            return;
        foreach (var tower in allTowers)
        {
            if (tower.icon != null)
            {
                Resource.FreeIcon(tower.strIcon);
                tower.icon = null;
            }
            for (int i = 0; i < tower.reData.Length; i++)
            {
                Resource.FreeIcon(tower.reData[i].strIcon);
                tower.reData[i].texIcon = null;
            }
        }
    }

    /// <summary>
    /// Prepares an already filled list for display: icons, then entry counts, then unlock states.
    /// With no data it does nothing.
    /// </summary>
    public void InitTrialsInfo()
    {
        if (allTowers != null && allTowers.Count > 0)
        {
            //初始化数据
            this.LoadCrossingsIcons();       //加载副本，塔防图标
            InitEnterTime();

            TowerGUI.CheckCrossingState();
        }
    }

	/// <summary>
	/// Entry limits come from VIP permissions, and a missing permission counts as 0.
	/// </summary>
	private static void InitEnterTime()
	{
		int iAllTimes = 0;
		VIPPermission bAuth = Control.vipManager.GetPermissonBuyEnum(EnumPermission.TaFangBuyTotalCount);
		if (bAuth != null)
		{
			iAllTimes = bAuth.iTotalCount;
		}
		iAllTimes = Mathf.Max(0, iAllTimes);
		int iFreeTimes = 0;
		VIPPermission freeAuth = Control.vipManager.GetPermissonBuyEnum(EnumPermission.TaFangFreeCount);
		if (freeAuth != null)
		{
			iFreeTimes = freeAuth.iTotalCount;
		}
		iFreeTimes = Mathf.Max(0, iFreeTimes);
		// For example, with free 2, bought 1, entered 2 and a purchase limit of 3, the remaining
		// entries are 1 and the remaining purchases are 2; both are floored at 0.
		iSurplusTime = iFreeTimes + iHadBuyTime - iHadEnterTime; //剩余进入次数
		iSurplusBuyTime = iAllTimes - iHadBuyTime;//剩余购买次数
		iSurplusTime = Mathf.Max(0, iSurplusTime);
		iSurplusBuyTime = Mathf.Max(0, iSurplusBuyTime);
	}
    /// <summary>
    /// 设置每个塔防副本是否开启
    /// </summary>
    public static void CheckCrossingState()
    {
        // Open stages stay Open. Every other stage is reset to Mask, then made Openable if the
        // player's level meets iLevel and it is either the first stage or directly follows an Open
        // one. For example, [Open, Mask, Mask] becomes [Open, Openable, Mask].
        if (allTowers == null || allTowers.Count < 1)
            return;
        for (int i = 0; i < allTowers.Count; i++)
        {
            if (allTowers[i].state == (byte)CrossingManager.TowerState.Open)
                continue;
            allTowers[i].state = (byte)CrossingManager.TowerState.Mask;
            if (PlayerManager.player.iLevel < allTowers[i].iLevel)
                continue;
            if (i == 0)
                allTowers[i].state = (byte)CrossingManager.TowerState.Openable;
            else
            {
                if (allTowers[i - 1].state == (byte)CrossingManager.TowerState.Open)//前面的已结束设状态为可结束
                    allTowers[i].state = (byte)CrossingManager.TowerState.Openable;
            }
        }
    }
    /// <summary>
    /// 设置选择的塔防
    /// </summary>
    public void SetSelected()
    {
        // Selects the last stage before the first masked one. The result is −1 when the list is
        // empty or the first stage is masked.
        iSelectTower = -1;
        for (int i = 0; i < allTowers.Count; i++)
        {
            if (allTowers[i].state == (byte)CrossingManager.TowerState.Mask)
                break;
            iSelectTower = i;
        }
    }
    #endregion 副本、塔防数据修改
}

/// <summary>
/// 塔防信息
/// </summary>
public class Crossing
{
    /// <summary>
    /// 塔防ID
    /// </summary>
    public int iCroID;
    /// <summary>
    /// 塔防名称
    /// </summary>
    public string strName;
    /// <summary>
    /// Set by LoadCrossingsIcons and cleared by FreeIcons.
    /// </summary>
    public Texture2D icon;          //对应图标
    public Texture2D fubenIcon;        //副本地图中该副本的图标
    public string strIcon;                 //对应icon名字
    public string strFubenInfoIcon;        //副本地图中该副本icon名字+"_info"
    /// <summary>
    /// 等级限制
    /// </summary>
    public short iLevel;
    /// <summary>
    /// 自己最好时间
    /// </summary>
    public string strSelfBest;
    /// <summary>
    /// 全服最速时间
    /// </summary>
    public string strOtherBestTime;
    /// <summary>
    /// Raw time multiplied by 100; 0 or less means no record. Set it through SelfBestTime so
    /// strSelfBest stays in step.
    /// </summary>
    public int self_shichang;   //自己最好时间
    /// <summary>
    /// Raw time multiplied by 100, set through OtherBestTime; the parser clears strBestFinishTime
    /// when it is not positive.
    /// </summary>
    public int best_shichang;   //全服最好时间
    /// <summary>
    /// 关卡描述
    /// </summary>
    public string strDes;
    /// <summary>
    /// 全服最速
    /// </summary>
    public BestPassData[] bpData;

    /// <summary>
    /// New entries start as Mask until CheckCrossingState or an open event changes them.
    /// </summary>
    public byte state = (byte)CrossingManager.TowerState.Mask;           //状态  0、可开启 1、已结束 2、关闭
    public string strOtherBestRole = string.Empty;
    /// <summary>
    /// 完成时间
    /// </summary>
    public string strBestFinishTime = string.Empty;

    public Reward[] reData;
    public bool isTeam = false;         //能否组队
    public string strOpen = string.Empty;

    public int blindFuben;          //绑定副本
    public int iApp;
    public int iFighting;
    /// <summary>
    /// Write-only setter that stores the raw value and refreshes the display text together.
    /// </summary>
    public int SelfBestTime
    {
        set
        {
            self_shichang = value;
            if (self_shichang <= 0)
                strSelfBest = S._("无");
            else
                strSelfBest = Utils.GetTime3(self_shichang / 100f);
        }
    }
    /// <summary>
    /// Same pattern as SelfBestTime, for the server-wide best.
    /// </summary>
    public int OtherBestTime
    {
        set
        {
            best_shichang = value;
            if (best_shichang <= 0)
                strOtherBestTime = S._("无");
            else
                strOtherBestTime = Utils.GetTime3(best_shichang / 100f);
        }
    }
}
/// <summary>
/// 全服最速
/// </summary>
public class BestPassData
{
    /// <summary>
    /// 玩家id
    /// </summary>
    public int role_id;
    /// <summary>
    /// 等级
    /// </summary>
    public short role_level;
    /// <summary>
    /// 名字
    /// </summary>
    public string role_name;
    public int role_zhanli;
    /// <summary>
    /// 职业
    /// </summary>
    public int iProfession = 1;
}

#region 塔防购买
/// <summary>
/// 塔防可购买物品列表
/// </summary>
public class TowerPropBuyGUI : IGUI
{
    /// <summary>
    /// Window state; Close sets it to null.
    /// </summary>
    private GuiData gData;
    private GUIResource guiRes;

    /// <summary>
    /// DrawProps returns early while this is null or empty.
    /// </summary>
    private List<TowerProp> allProps;
    /// <summary>
    /// Index recorded by an item press; GUIEvent(2) copies it into iSelectProp.
    /// </summary>
    private int iClickProp;             //点击的道具
    /// <summary>
    /// Items other than this index get the overlay from images[45].
    /// </summary>
    private int iSelectProp;            //选择道具
    /// <summary>
    /// Static totals shown in the cost panel.
    /// </summary>
    private static int iUsedDiamon;            //使用的钻石数量
    private static int iUsedJinbi;             //使用的金币数量
    private static int iUsedYinbi;             //使用的银币数量
    /// <summary>
    /// Supplies the horizontal offset that DrawProps applies to every item.
    /// </summary>
    private Slide propSlide;       //道具滑动

    /// <summary>
    /// Background rect in screen coordinates; releasing the mouse outside it closes the window.
    /// </summary>
    private Rect outRect;//点击在外面退出
    public TowerPropBuyGUI()
    {
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = GUIDef.GUI_TowerPropBuyGUI;
        guiRes = new GUIResource("TowerPropBuyGUI", true);
        gData.width = guiRes.width;
        gData.height = guiRes.height;

        // Shifted by the window origin so it can be compared with the scaled mouse position.
        outRect = guiRes.rects[2];
        outRect.x += gData.x;
        outRect.y += gData.y;

        Rect rect = guiRes.rects[1];
        rect.x += gData.x;
        rect.y += gData.y;
        // Slider over the item area, placed in screen coordinates in the same way.
        propSlide = new Slide(rect, Control.inputManager, -1, SlideType.LeftRight, 1000);
    }

    public void Open()
    {
        gData.isShow = true;
    }

    /// <summary>
    /// guiRes is set to null after Free, and the check keeps a second Close from freeing it again.
    /// </summary>
    public void Close()
    {
        gData.isShow = false;
        gData = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

    /// <summary>
    /// Closes on any mouse release outside the background while the window has focus.
    /// </summary>
    public void Action()
    {
        if (gData != null && gData.isFocus)
        {
            if (Control.inputManager.GetMouseButtonUp(0))
            {
                Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
                if (!outRect.Contains(mousePos))
                {
                    this.GUIEvent(1);       //关闭
                }
            }
        }
    }

    public void Draw()
    {
        if (gData != null && gData.isShow)
        {
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            Window(gData.id);
            GUI.EndGroup();
        }
    }

    private void Window(int windowId)
    {
        //背景图
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        //钻石图标
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.Label(guiRes.rects[14], PlayerManager.player.iDiamond.ToString(), CommonText.str24leftStyles[10]);
        //金币图标
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.DrawTexture(guiRes.rects[11], guiRes.images[12]);
        GUI.Label(guiRes.rects[15], PlayerManager.player.iJinBi.ToString(), CommonText.str24leftStyles[10]);
        //银币图标
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[12]);
        GUI.Label(guiRes.rects[16], PlayerManager.player.iYinBi.ToString(), CommonText.str24leftStyles[10]);
        //关闭按钮
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
        //消耗面板
        Graphics.DrawTextureWithPixBorder(guiRes.rects[22], guiRes.images[22], 10);
        //消耗
        GUI.Label(guiRes.rects[39], S._("消耗"), CommonText.str24leftStyles[0]);
        //钻石图片
        GUI.DrawTexture(guiRes.rects[59], guiRes.images[5]);
        GUI.DrawTexture(guiRes.rects[24], guiRes.images[6]);
        GUI.DrawTexture(guiRes.rects[25], guiRes.images[7]);
        GUI.Label(guiRes.rects[40], iUsedDiamon.ToString(), CommonText.str30middleStyles[4]);
        GUI.Label(guiRes.rects[41], iUsedJinbi.ToString(), CommonText.str30middleStyles[4]);
        GUI.Label(guiRes.rects[42], iUsedYinbi.ToString(), CommonText.str30middleStyles[4]);

        this.DrawProps();       //绘制道具

        //按钮 购买
        if (MyGUI.Button(guiRes.rects[26], S._("购买"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(3);
        }
    }
    /// <summary>
    /// 绘制道具
    /// </summary>
    private void DrawProps()
    {
        if (allProps == null || allProps.Count < 1)
            return;
        // Shifts the layout so the first item's rect (rects[44]) lines up with the group origin,
        // plus the slide position.
        Vector2 offestPos = new Vector2(propSlide.CurrSlidePos - guiRes.rects[44].x, -guiRes.rects[44].y);//用于滑动

        GUI.BeginGroup(guiRes.rects[1]);
        for (int i = 0; i < allProps.Count; i++)
        {
            //物品边框
            GUI.DrawTexture(OffsetRect(guiRes.rects[13], offestPos), guiRes.images[13]);
            //物品图标
            if (allProps[i].icon)
                GUI.DrawTexture(OffsetRect(guiRes.rects[60], offestPos), allProps[i].icon);
            //名称
            GUI.Label(OffsetRect(guiRes.rects[81], offestPos), allProps[i].strName, CommonText.str26middleStyles[4]);
            //描述
            GUI.Label(OffsetRect(guiRes.rects[33], offestPos), allProps[i].strDes, CommonText.str20leftStyles[10]);
            //购买消耗
            GUI.DrawTexture(OffsetRect(guiRes.rects[49], offestPos), CommonTexture2.EconomicIcon[allProps[i].bBuyType]);
            GUI.Label(OffsetRect(guiRes.rects[50], offestPos), allProps[i].iBuyValue.ToString(), CommonText.str30middleStyles[4]);
            //选择标识
            if (iSelectProp != i)
                GUI.DrawTexture(OffsetRect(guiRes.rects[13], offestPos), guiRes.images[45]);
            //按钮:选择
            if (GUI.Button(OffsetRect(guiRes.rects[13], offestPos), string.Empty, GUIStyle.none))
            {
                iClickProp = i;
                GUIEvent(2);
            }
            // Each later item is placed one rects[66] width further right.
            offestPos.x += guiRes.rects[66].width;
        }
        GUI.EndGroup();
    }
    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    public int CurrentClickButton()
    {
        int retValue = -1;
        return retValue;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gData;
    }

    public void GUIEvent(int eventType)
    {
        // Same focus and input gate as TowerGUI.GUIEvent.
        if (gData.isFocus == false || Control.inputManager.GetState() == false)
            return;
        switch (eventType)
        {
            case 1:
                Control.guiManager.CloseGUI();
                break;
            case 2:
                if (iSelectProp != iClickProp)
                {
                    iSelectProp = iClickProp;
                }
                break;
            case 3:
                // The buy button only closes the window.
                Control.guiManager.CloseGUI();
                break;
            default:
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
    }

    /// <summary>
    /// One purchasable prop; bBuyType indexes CommonTexture2.EconomicIcon when drawn.
    /// </summary>
    public class TowerProp
    {
        public int iProp;              //道具ID
        public string strIcon;
        public Texture2D icon;               //道具图标
        public string strDes;
        public string strName;
        public byte bBuyType;          //消耗类型
        public int iBuyValue;          //消耗值
    }
}
#endregion
