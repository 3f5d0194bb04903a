/*
 * A read-only panel that lists customer-service contact details for the current channel. Init
 * centres the panel and calls LoadGMData, which reads a table of rows and keeps the first row
 * whose channel ID equals Config.CHANNEL_ID. Draw always shows the fixed captions, and shows that
 * row's five values beside them only when a row matched. Action sends a close event through
 * GUIEvent when the user clicks outside the panel. Close is the only event GUIEvent handles. Close
 * frees the resource and sets gdata to null.
 */
using UnityEngine;
using System.Collections.Generic;

public class FoundPwdByGMGUI : IGUI
{
    GuiData gdata;
    GUIResource guiRes;

    /// <summary>
    /// One table row: a channel ID followed by five display strings, in the order LoadGMData reads
    /// them.
    /// </summary>
    private class KeFuLianxi
    {
        public int channelID;
        public string kefuQQ;
        public string wanjiaQun;
        public string weixinNum;
        public string telphone;
        public string lunTan;
    }

    /// <summary>
    /// Stays null when the table is missing or unreadable or no row matches the channel; Draw then
    /// shows the captions only.
    /// </summary>
    private KeFuLianxi currentKeFu;
    private List<KeFuLianxi> kefuList = new List<KeFuLianxi>();


    public FoundPwdByGMGUI()
    {
    }
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIId.FOUND_PWD_BY_GM;
        guiRes = new GUIResource("FoundPwdByGMGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (Screen.width - gdata.width) / 2.0f;
        gdata.y = (Screen.height - gdata.height) / 2.0f;

        // The table is read once per Init; Open does not reload it.
        LoadGMData();
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Open()
    {
        gdata.isShow = true;
    }
    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {

            Vector2 mouseOnGUI = Control.inputManager.ScaledScreenMousePosition;
            //点到界面外自动关闭
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Rect screenrect = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
                if (screenrect.Contains(mouseOnGUI) == false)
                {
                    GUIEvent(GUIEventType.BUTTON_CLOSE);
                    return;
                }
            }
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2.0f, (Screen.height - gdata.height) / 2.0f, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 50);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]); //黄色线条

        GUI.Label(guiRes.rects[10], S._("温馨提示：如有疑问或问题，请通过以上渠道与工作人员联系。"), CommonText.str22middleStyles[10]);
        MyGUI.Label(guiRes.rects[103], S._("联系客服"), CommonText.str26middleStyles[0], 1.0f, default(Color));
       
        // Each caption rect (9, 5, 12, 6, 8) pairs with a value rect from 13 to 17 drawn below.
        GUI.Label(guiRes.rects[9], S._("客服QQ："), CommonText.str22rightStyles[10]);
        GUI.Label(guiRes.rects[5], S._("玩家QQ群："), CommonText.str22rightStyles[10]);
        GUI.Label(guiRes.rects[12], S._("微信公众号："), CommonText.str22rightStyles[10]);
        GUI.Label(guiRes.rects[6], S._("客服电话："), CommonText.str22rightStyles[10]);
        GUI.Label(guiRes.rects[8], S._("官方论坛："), CommonText.str22rightStyles[10]);

        // All five values are skipped together when no channel row matched.
        if (currentKeFu != null)
        {
            GUI.Label(guiRes.rects[13], currentKeFu.kefuQQ, CommonText.str22leftStyles[0]);
            GUI.Label(guiRes.rects[14], currentKeFu.wanjiaQun, CommonText.str22leftStyles[0]);
            GUI.Label(guiRes.rects[15], currentKeFu.weixinNum, CommonText.str22leftStyles[0]);
            GUI.Label(guiRes.rects[16], currentKeFu.telphone, CommonText.str22leftStyles[0]);
            GUI.Label(guiRes.rects[17], currentKeFu.lunTan, CommonText.str22leftStyles[0]);
        }

    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public int CurrentClickButton()
    {
        return GUIEventType.NOEVENT;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // Same guard as the other panels: no focus or a false GetState means no sound and no
        // action.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        // Only the close event is handled. Any other type is just recorded and plays the click
        // sound.
        if (eventType == GUIEventType.BUTTON_CLOSE)
        {
            Control.guiManager.CloseGUI(GUIId.FOUND_PWD_BY_GM);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    private void LoadGMData()
    {
        // A null result skips reading entirely, leaving kefuList empty and currentKeFu null.
        FileIO fi = Resource.ReadTable("ti_kefu_lianxi.dat", true);
        if (fi != null)
        {
            try
            {
                // The file starts with a 16-bit row count. A count of zero or less leaves kefuList
                // untouched.
                short rowCount = fi.GetShort();
                if (rowCount > 0)
                {
                    kefuList.Clear();
                    for (int i = 0; i < rowCount; i++)
                    {
                        KeFuLianxi kefulianxi = new KeFuLianxi();
                        // Each row is an int followed by five strings. Every read must match the
                        // file layout, or the later fields and rows shift.
                        kefulianxi.channelID = fi.GetInt();
                        kefulianxi.kefuQQ = fi.GetString();
                        kefulianxi.wanjiaQun = fi.GetString();
                        kefulianxi.weixinNum = fi.GetString();
                        kefulianxi.telphone = fi.GetString();
                        kefulianxi.lunTan = fi.GetString();

                        kefuList.Add(kefulianxi);
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Reached both after success and after a swallowed read exception, so the file is
            // closed in either case; rows added before a failure stay in kefuList.
            fi.Close();
        }

        if (kefuList != null)
        {
            // The first matching channel wins. For example, rows with IDs 3, 7, 7 and CHANNEL_ID 7
            // select the second row, and the third is ignored.
            foreach (KeFuLianxi tempdate in kefuList)
            {
                if (tempdate.channelID == Config.CHANNEL_ID)
                {
                    currentKeFu = tempdate;
                    break;
                }
            }
        }

    }
}
