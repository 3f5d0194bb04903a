/*
 * A singleton clear screen that needs two calls before it shows: InitAttribute reads the clear
 * figures, rewards and flop values from the server message, and Init builds the window data from
 * its resource. Draw shows the time, stars, experience, money and rewards. Continue closes the
 * screen and opens the flop window with the four flop values read earlier. Close frees the
 * resource and any loaded reward icons, then drops the singleton, so the next Instance call
 * returns a fresh, empty object.
 */
using UnityEngine;

/// <summary>
/// Dungeon clear screen: time, star rating, experience, money and rewards of the clear. Going on
/// leads to the card flop, which then leaves the dungeon.
/// </summary>
public class CompleteFubenGUI : IGUI
{
    private const int STAR_COUNT = 3;

    private static CompleteFubenGUI completeFubenGUI;

    private GuiData guiData;
    private GUIResource guiRes;

    private int iUseTime;
    private byte bStar;
    private int iExp;
    private int iMoney;
    /// <summary>
    /// Stays empty until InitAttribute runs, so Draw and Close loop over nothing before a message
    /// has been read.
    /// </summary>
    private Reward[] rewards = new Reward[0];
    private byte bFreeFlopTime;
    private byte bPayFlopTime;
    private byte bPayFlopType;
    private int iPayFlopValue;

    private CompleteFubenGUI()
    {
    }

    public static CompleteFubenGUI Instance()
    {
        if (completeFubenGUI == null)
        {
            completeFubenGUI = new CompleteFubenGUI();
        }
        return completeFubenGUI;
    }

    /// <summary>
    /// Clear reply after its result: int seconds used, byte stars, int experience, int money,
    /// short reward count with each reward as byte type, int id, int count, string name,
    /// string icon, byte quality, short level, string description; then byte free flops,
    /// byte paid flops, byte pay currency and int price of a paid flop.
    /// </summary>
    public void InitAttribute(Message msg)
    {
        iUseTime = msg.GetInt();
        bStar = msg.GetByte();
        iExp = msg.GetInt();
        iMoney = msg.GetInt();
        // The short count sizes the array, and each reward's fields are read in the order the
        // message holds them, so one read out of place shifts every later value. For example, a
        // count of 2 reads two full reward records before the four flop fields.
        rewards = new Reward[msg.GetShort()];
        for (int i = 0; i < rewards.Length; i++)
        {
            Reward reward = new Reward();
            reward.iType = msg.GetByte();
            reward.id = msg.GetInt();
            reward.iNum = msg.GetInt();
            reward.strName = msg.GetString();
            reward.strIcon = msg.GetString();
            reward.iQuality = msg.GetByte();
            reward.iPlayerLevel = msg.GetShort();
            reward.strDes = msg.GetString();
            rewards[i] = reward;
        }
        bFreeFlopTime = msg.GetByte();
        bPayFlopTime = msg.GetByte();
        bPayFlopType = msg.GetByte();
        iPayFlopValue = msg.GetInt();
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_CompleteFubenGUI;
        guiData.isSingleUI = true;
        guiData.isShowBlack = true;
        // The resource's ox and oy give the window origin, and its width and height give the
        // window size.
        guiRes = new GUIResource("CompleteFubenGUI", true, -1, -1);
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
        for (int i = 0; i < rewards.Length; i++)
        {
            // Only icons that were loaded, where texIcon is set, are freed by name. The field is
            // then cleared so the same icon is not freed twice.
            if (rewards[i].texIcon != null)
            {
                Resource.FreeIcon(rewards[i].strIcon);
                rewards[i].texIcon = null;
            }
        }
        // Dropping the singleton makes the next Instance() a new object, which needs Init and
        // InitAttribute again.
        completeFubenGUI = null;
    }

    public void Action()
    {
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc();
            GUI.EndGroup();
        }
    }

    private void WindowFunc()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[0], guiRes.images[0], 30);
        MyGUI.Label(guiRes.rects[1], S._("副本通关"), CommonText.str30middleStyles[0]);
        GUI.Label(guiRes.rects[2], string.Format(S._("通关时间:{0}"), Utils.TimeFormate(iUseTime)), CommonText.str20leftStyles[0]);
        for (int i = 0; i < STAR_COUNT; i++)
        {
            // Star slots sit one rect width apart. With bStar set to 2, slots 0 and 1 are drawn in
            // colour and slot 2 in grey.
            Rect rect = Utils.OffsetRect(guiRes.rects[3], i * guiRes.rects[3].width, 0);
            if (i < bStar)
            {
                GUI.DrawTexture(rect, guiRes.images[3]);
            }
            else
            {
                Graphics.DrawGrayTexture(rect, guiRes.images[3]);
            }
        }
        GUI.Label(guiRes.rects[4], string.Format(S._("经验:{0}"), iExp), CommonText.str20leftStyles[0]);
        GUI.Label(guiRes.rects[5], string.Format(S._("金币:{0}"), iMoney), CommonText.str20leftStyles[0]);
        for (int i = 0; i < rewards.Length; i++)
        {
            // Rewards are laid out left to right, each one width of rect 6 from the last.
            Graphics.DrawRewardInfo(Utils.OffsetRect(guiRes.rects[6], i * guiRes.rects[6].width, 0), rewards[i], false);
        }
        if (MyGUI.Button(guiRes.rects[7], S._("继续"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(0);
        }
    }


    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    /// <summary>
    /// 0 goes on to the card flop.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (eventType == 0)
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            Control.guiManager.CloseGUI(this);
            // The flop values come from this object's fields. Close does not touch them, so they
            // stay valid after the window has closed.
            Control.guiManager.OpenGUI(FlopGUI.Instance(bFreeFlopTime, bPayFlopTime, bPayFlopType, iPayFlopValue));
        }
    }

    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
}
