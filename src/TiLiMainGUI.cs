/*
 * Shows a panel for buying one of three economic values (gold, silver, stamina), with a tab column
 * to switch between them and the player's diamonds shown at the top. Init builds the layout from a
 * named GUIResource, centres it and requests purchase info from the player manager. Draw then
 * reads the remaining count, cost and gain for the current type from
 * PlayerManager.dicBuyShuZhiInfo each frame. Clicks outside the panel, tab changes and the buy
 * button all go through GUIEvent, which acts only while the panel has focus and the input
 * manager's state allows it. Success starts the fly-icon and critical-multiplier animation, and
 * Action times it.
 */
using System;
using ComponentEngine;
using UnityEngine;

///体力面板界面类
public class TiLiMainGUI : IGUI
{
    /// <summary>
    /// Event ids handled by GUIEvent: 0 closes the panel (raised by a click outside it), 1 applies
    /// a tab change, 2 sends a purchase request.
    /// </summary>
    private const int eventType_MainGUI_ShouqiBtn = 0;
    private const int eventType_MainGUI_MenuTabSelect = 1;
    private const int eventType_MainGUI_BuyTili = 2;

    private GUIResource guiRes;
    private GuiData gdata;
    /// <summary>
    /// iSelectTitle is the tab the selection grid reports each frame. iStoreSelectTitle is the tab
    /// last applied to iBuyEconomicType. When the two differ, Draw raises the tab event.
    /// </summary>
    private int iSelectTitle;
    private int iStoreSelectTitle;
    private EnumManager.EnumEconomicValue iBuyEconomicType;               //需要买什么类型的值(目前只有体力\金币数\银币)
    /// <summary>
    /// The order must match the index mapping used by the constructor and GUIEvent: 0 is JinBi, 1
    /// is YinBi and 2 is TiLi.
    /// </summary>
    private String[] strTitles = { S._("金币"), S._("银币"), S._("体力") };
    /// <summary>
    /// A value above 1 makes Draw show the critical icon. Action sets it back to 1 about 1.2
    /// seconds after Success.
    /// </summary>
    private float baojiPower = 0f;                                        //暴击的倍数
    private Texture2D iconBaoji;                                          //暴击的图标
    private float fbaojiScale = 0;                                        //暴击时的图片缩放比例
    private float fOpenBaojiTime;                                         //每次打开暴击倍数时的时间记录
    /// <summary>
    /// Takes a tab index. Values outside 0..2 still set both selection indices, but
    /// iBuyEconomicType keeps the enum's default value.
    /// </summary>
    public TiLiMainGUI(int iOpenSonGUI = 0)  //iOpenSonGUI:打开时默认是打开里面的哪个界面(金币\银币\体力)
    {
        iSelectTitle = iOpenSonGUI;
        iStoreSelectTitle = iOpenSonGUI;
        if (iOpenSonGUI == 0)
            iBuyEconomicType = EnumManager.EnumEconomicValue.JinBi;
        else if (iOpenSonGUI == 1)
            iBuyEconomicType = EnumManager.EnumEconomicValue.YinBi;
        else if (iOpenSonGUI == 2)
            iBuyEconomicType = EnumManager.EnumEconomicValue.TiLi;
    }

    /// <summary>
    /// Takes an economic type. Any type other than the three listed leaves both selection indices
    /// at 0.
    /// </summary>
    public TiLiMainGUI(EnumManager.EnumEconomicValue valueType = EnumManager.EnumEconomicValue.JinBi)
    {
        iBuyEconomicType = valueType;
        if (valueType == EnumManager.EnumEconomicValue.JinBi)
        {
            iSelectTitle = 0;
            iStoreSelectTitle = 0;
        }
        else if (valueType == EnumManager.EnumEconomicValue.YinBi)
        {
            iSelectTitle = 1;
            iStoreSelectTitle = 1;
        }
        else if (valueType == EnumManager.EnumEconomicValue.TiLi)
        {
            iSelectTitle = 2;
            iStoreSelectTitle = 2;
        }
    }

    /// <summary>
    /// 把本GUI加入Control GUIResource List内。
    /// </summary>
    public void SetGUIResourceList()
    {
        // Must run after Init, because guiRes is created there and is null before it.
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 初始化gui布局数据
    /// </summary>
    public void Init()
	{
        gdata = new GuiData();
        gdata.isShow = false;
        // This id is the one GUIEvent passes to CloseGUI when the panel is dismissed.
        gdata.id = (int)EnumGUIID.ShopGUITILIMAIN;
        gdata.isShowBlack = true;

        guiRes = new GUIResource("TiLiMainGUI", true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centres the panel. For example, with a screen width of 1280 and a panel width of 800, x
        // is (1280 - 800) / 2 = 240.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;
        
        // Until the reply fills dicBuyShuZhiInfo for the current type, Draw skips the count, cost
        // and buy-button block.
        Control.playerManager.HandleGetBuyShuZhiInfo(true);//请求获取购买信息(如次数什么的)
	}

    /// <summary>
    /// 释放
    /// </summary>
    private void Free()
    {
        // Nulling gdata makes the null guards in Action, Draw and Window-driven code stop this
        // panel after Close. The fly icons and strings queued by Success are released here too.
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        Graphics.FreeFlyIconAndString();
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// gui行为逻辑
    /// </summary>
    public void Action()
    {

        // Input and animation advance only while the panel is shown and focused.
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // A click outside the panel rectangle goes through the same close event as a close
                // button would.
                if (!new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    GUIEvent(eventType_MainGUI_ShouqiBtn);
                    return;
                }
            }

            // Critical animation timeline, measured from fOpenBaojiTime. From 0 to 0.1 s the scale
            // grows at 5 per second, about 1.0 to 1.5. It holds until 0.3 s, then shrinks at 2.5
            // per second until 0.5 s, back to about 1.0. At 1.2 s it ends. The 1.0001 threshold
            // tolerates float error around 1.
            if (baojiPower > 1.0001f)
            {
                float f = Time.time - fOpenBaojiTime;
                if (f >= 1.2f)
                    baojiPower = 1;
                else if (f <= 0.1f)
                    fbaojiScale += Time.deltaTime * 5f;
                else if (f > 0.3f && f <= 0.5f)
                    fbaojiScale -= Time.deltaTime * 2.5f;
            }
        }
    }

    /// <summary>
    /// gui显示
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // Inside the group, every guiRes rect is relative to the panel's top-left corner.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// 窗体函数，如果窗体div、panel请写在这里。
    /// </summary>
    /// <param name="id">窗体ID</param>
    private void Window(int id)
    {
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);//打底背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[11], guiRes.images[11], 50);

        //拥有的钻石数
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.Label(guiRes.rects[78], PlayerManager.player.iDiamond.ToString(), CommonText.str22leftStyles[0]);//钻石总数
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);//钻石图标

        // The generic confirm label stays only when the type is none of the three handled below.
        string strBtnContent = S._("确定");

        if (iBuyEconomicType == EnumManager.EnumEconomicValue.TiLi)
        {
            //拥有的体力
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[12]);
            GUI.Label(guiRes.rects[81], PlayerManager.player.GetEconomicValue(iBuyEconomicType).ToString(), CommonText.str22leftStyles[0]);//体力
            GUI.DrawTexture(guiRes.rects[15], CommonTexture2.EconomicIcon[(int)iBuyEconomicType]);//体力图标
            GUI.Label(guiRes.rects[20], S._("小提示：补充体力的花费将随补充次数增加而增加。"), CommonText.str16middleStyles[15]);
            strBtnContent = S._("补充体力");
        }
        else if (iBuyEconomicType == EnumManager.EnumEconomicValue.JinBi)
        {
            //拥有的金币数
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[12]);
            GUI.Label(guiRes.rects[81], PlayerManager.player.GetEconomicValue(iBuyEconomicType).ToString(), CommonText.str22leftStyles[0]);//金币
            GUI.DrawTexture(guiRes.rects[15], CommonTexture2.EconomicIcon[(int)iBuyEconomicType]);//金币图标
            GUI.Label(guiRes.rects[20], S._("小提示：铸造金币的花费将随铸造次数增加而增加，锻造时有几率获得多倍奖励。"), CommonText.str16middleStyles[15]);
            strBtnContent = S._("铸造金币");
        }
        else if (iBuyEconomicType == EnumManager.EnumEconomicValue.YinBi)
        {
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[12]);
            GUI.Label(guiRes.rects[81], PlayerManager.player.GetEconomicValue(iBuyEconomicType).ToString(), CommonText.str22leftStyles[0]);//银币
            GUI.DrawTexture(guiRes.rects[15], CommonTexture2.EconomicIcon[(int)iBuyEconomicType]);//银币图标
            GUI.Label(guiRes.rects[20], S._("小提示：铸造银币的花费将随铸造次数增加而增加，锻造时有几率获得多倍奖励。"), CommonText.str16middleStyles[15]);
            strBtnContent = S._("铸造银币");
        }

        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);


        // Purchase details appear only once the server data for this type has arrived.
        if (PlayerManager.dicBuyShuZhiInfo != null && PlayerManager.dicBuyShuZhiInfo.ContainsKey(iBuyEconomicType))
        {
            GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
            int iBuyCount = PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].leftBuyCount;
            int iTotalBuyCount = PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].totalBuyCount;//最大购买次数
            // With no purchases left, the count turns red and the button is drawn grey as a plain
            // label, so it cannot be clicked. Otherwise a live button is drawn with the cost and
            // gain icons.
            if (iBuyCount <= 0)
            {
                GUI.Label(guiRes.rects[13], String.Format(S._("剩余次数：<color={0}>{1}/{2}</color>"), CommonText.strTextColors[(int)EnumManager.EnumTextColor.Red], iBuyCount, iTotalBuyCount), CommonText.str18middleStyles[(int)EnumManager.EnumTextColor.Blue]);
                Graphics.DrawGrayTexture(guiRes.rects[3], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[3], strBtnContent, CommonText.str24middleStyles[10], 1, new Color());
                GUI.Label(guiRes.rects[2], S._("今日次数已用完"), CommonText.str20middleStyles[10]);
            }
            else
            {
                GUI.Label(guiRes.rects[13], String.Format(S._("剩余次数：{0}/{1}"), iBuyCount, iTotalBuyCount), CommonText.str18middleStyles[(int)EnumManager.EnumTextColor.Blue]);
                if (MyGUI.Button(guiRes.rects[3], strBtnContent, CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    GUIEvent(eventType_MainGUI_BuyTili);

                GUI.DrawTexture(guiRes.rects[16], CommonTexture2.EconomicIcon[(int)PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].iCostType]);
                GUI.Label(guiRes.rects[17], PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].iCostNum.ToString(), CommonText.str22leftStyles[0]);//花费
                GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

                GUI.DrawTexture(guiRes.rects[18], CommonTexture2.EconomicIcon[(int)PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].iBuyType]);//大图标
                GUI.Label(guiRes.rects[19], PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].iGetNum.ToString(), CommonText.str22leftStyles[0]);
            }
        }

        // These are drawn after the panel content so the flying icons and text appear on top of
        // it.
        Graphics.DrawFlyIcon();
        Graphics.DrawFlyString();

        if (baojiPower > 1)//铸造币的暴击倍数(例如1给铸造金币时的暴击图片： X2 金币 ，x5折叠 感叹号...)
        {
            Graphics.DrawScaleTexture(guiRes.rects[80], new Vector2(fbaojiScale, fbaojiScale), iconBaoji);
        }

        // GUI.enabled is global, so it is saved, narrowed to focus for the grid only, then
        // restored so later drawing is unaffected.
        bool bIsEnabled = GUI.enabled;

        //这里是控制按钮的点击一次与否的
        if (gdata != null)
            GUI.enabled = bIsEnabled && gdata.isFocus;

        iSelectTitle = MyGUI.SelectionGrid(guiRes.rects[39], iSelectTitle, strTitles, 1, CommonStyle.buttonStyle40, new Color());

        GUI.enabled = bIsEnabled;
        // The tab event fires on any change. GUIEvent updates iStoreSelectTitle only when focus
        // and input state pass.
        if (iSelectTitle != iStoreSelectTitle)
            GUIEvent(eventType_MainGUI_MenuTabSelect);
    }

    /// <summary>
    /// gui事件通知逻辑
    /// </summary>
    /// <param name="eventType">事件类型</param>
    public void GUIEvent(int eventType)
    {
        // The event type is recorded even if the focus or input checks below reject it.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus)
            return;

        if (!Control.inputManager.GetState())
            return;

        switch (eventType)
        {
            case eventType_MainGUI_ShouqiBtn:
                Control.guiManager.CloseGUI((int)EnumGUIID.ShopGUITILIMAIN);
                break;
            case eventType_MainGUI_MenuTabSelect:
                Control.audioManager.PlaySound("yx_ui_tabqiehuan");
                // Applies the new tab using the same index-to-type mapping as the constructor.
                iStoreSelectTitle = iSelectTitle;
                if (iStoreSelectTitle == 0)
                    iBuyEconomicType = EnumManager.EnumEconomicValue.JinBi;
                else if (iStoreSelectTitle == 1)
                    iBuyEconomicType = EnumManager.EnumEconomicValue.YinBi;
                else if (iStoreSelectTitle == 2)
                    iBuyEconomicType = EnumManager.EnumEconomicValue.TiLi;
                break;
            case eventType_MainGUI_BuyTili://购买体力、金币、银币
                Control.audioManager.PlaySound("yx_ui_dianji");
                // Sends the current economic type as a byte, together with true.
                Control.playerManager.HandleBuyShuZhi(true, (byte)iBuyEconomicType);
                break;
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

    /// <summary>
    /// 获得当前被点击的按钮id
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        int id = 0;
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
        // Returns null after Close, because Free clears gdata.
        return gdata;
    }

    /// <summary>
    /// 铸造币成功
    /// </summary>
    /// <param name="addValue">添加了多少数值</param>
    /// <param name="iGetNumBase">基础获取到了多少数值(意指不算暴击倍数)</param>
    /// <param name="baojiPower">暴击倍数</param>
    /// <param name="iconLevel">图标等级(暴击)。0正常\1暴击X2\2暴击X5\3暴击X10</param>
    public void Success(int addValue, int iGetNumBase, float baojiPower, byte iconLevel)
    {
        // One icon always flies from the gain icon rect to the owned-value icon rect. On a
        // critical, the icon defaults to Baoji, which covers X2 and any other level, and BaojiX5
        // or BaojiX10 override it. The scale and timestamp are reset for Action's timeline, and a
        // text such as "100X5" flies, for iGetNumBase 100 and baojiPower 5.
        this.baojiPower = baojiPower;
        Graphics.AddIconReadyToFly(guiRes.rects[18], guiRes.rects[15], "", CommonTexture2.EconomicIcon[(int)iBuyEconomicType], 0.1f, 0.2f, 0f, 1.3f);
        if (baojiPower > 1.0001f)
        {
            iconBaoji = guiRes.images[(int)EnumGUITextureType.Baoji];
            if (iconLevel == (byte)EnumManager.EnumIconLevel.BaojiX5)
                iconBaoji = guiRes.images[(int)EnumGUITextureType.Baoji5];
            else if (iconLevel == (byte)EnumManager.EnumIconLevel.BaojiX10)
                iconBaoji = guiRes.images[(int)EnumGUITextureType.Baoji10];
            fbaojiScale = 1.0f;
            fOpenBaojiTime = Time.time;
            Graphics.AddStringReadyToFly(String.Format("{0}X<color={1}>{2}</color>", iGetNumBase, CommonText.strTextColors[(int)EnumManager.EnumTextColor.White], baojiPower), gdata, guiRes.rects[9], 1.8f, (int)guiRes.rects[9].height, CommonText.str24middleStyles[0]);
            Control.audioManager.PlaySound("yx_ui_shengji_cw");
        }
    }
}
