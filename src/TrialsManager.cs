/*
 * Sends trial task requests and handles their replies, and draws a trial progress banner. The
 * StartTrial reply sets the static fields tips, iCurrType, iKillCount and iHadKillCount. DrawTips
 * reads those same fields on each call to decide whether to draw the banner and what count to
 * show.
 */
using ComponentEngine;
using UnityEngine;


public class TrialsManager
{

    /// <summary>
    /// Banner rectangles built inside DrawTips while hadInit is false, from the screen width and
    /// the Utils scale factors.
    /// </summary>
    private static Rect tipBgRect;
    private static Rect tipRect;
    private static bool hadInit = false;

    public TrialsManager()
    {
    }

    public static string tips = string.Empty;
    public static int iCurrType = 0;
    public static int iKillCount = 0;
    public static int iHadKillCount = 0;

    /// <summary>
    /// With isReq false, code 0 passes the reply to an open TrialsGUI to read; if none is open, the
    /// task data is left unread. Codes -1 and -2 show tips.
    /// </summary>
    public void GetAllTowerInfoDate(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message((short)1400);
            msg.Send();
            MessageHandler.EnableSendingStatus(11400);
        }
        else
        {
            int reType = reMsg.GetShort();
            switch (reType)
            {
                case 0:
                    {
                        TrialsGUI tgui = (TrialsGUI)Control.guiManager.FindGUI(GUIDef.GUI_TrialsGUI);
                        if (null != tgui)
                        {
                            tgui.InitTrialsTaskData(reMsg, reType);
                        }
                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取试练任务信息失败！(错误码：-1)"), CommonText.textColors[7], false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取试练任务信息服务器错误！(错误码：-2)"), CommonText.textColors[7], false));
                    break;
            }
        }
    }

    /// <summary>
    /// Code 0 deducts TrialsGUI.cost_value of TrialsGUI.cost_type locally; codes -1 to -4 show
    /// their tips, and other codes do nothing.
    /// </summary>
    public static void RefeshTrialsTask(bool isReq = true, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)1402);
            msg.Send();
            MessageHandler.EnableSendingStatus(11402);
        }
        else
        {
            int reType = reMsg.GetShort();
            switch (reType)
            {
                case 0:
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)TrialsGUI.cost_type, -TrialsGUI.cost_value, 1, "刷新试炼消耗");
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("刷新试炼任务失败！(错误码：-1)"), CommonText.textColors[7], false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("刷新试炼任务，服务器错误！(错误码：-2)"), CommonText.textColors[7], false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("余额不足!"), CommonText.textColors[7], false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("等级不足,没有试炼任务!"), CommonText.textColors[7], false));
                    break;
            }
        }
    }

    public static void DrawTips()
    {
        // Draws only in a trial scene, for trial type 1, and only while 1 <= iHadKillCount <=
        // iKillCount.
        if (SceneManager.sceneCore == null)
            return;
        if (SceneManager.sceneCore.eSceneType != ESceneType.ETrial)
            return;

        if (iCurrType != 1)
            return;
        if (!hadInit)
        {
            // The background is 400 by 40 scaled units, centred horizontally, 100 scaled units
            // down. The text rect is inset 20 pixels on each side and 2 at top and bottom,
            // unscaled.
            tipBgRect = new Rect(Screen.width * 0.5f - 200 * Utils.scaleX, 100 * Utils.scaleY, 400 * Utils.scaleX, 40 * Utils.scaleY);

            tipRect = tipBgRect;
            tipRect.x += 20;
            tipRect.y += 2;
            tipRect.width -= 40;
            tipRect.height -= 4;
        }
        if (iHadKillCount <= 0 || iHadKillCount > iKillCount)
            return;

        if (CommonTexture2.TipsInfoBG != null)
        {
            Graphics.DrawTextureWithPixBorder(tipBgRect, CommonTexture2.TipsInfoBG, 20);
        }
        // With iKillCount 10 and iHadKillCount 3 the label shows 3/10; with 0 or 11 nothing is
        // drawn.
        GUI.Label(tipRect, string.Format(S._("试炼进度:{0}/{1}"), iHadKillCount, iKillCount), CommonText.str24middleStyles[12]);
    }

    public static void StartTrial(bool isReq, int task_id, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)1403);
            msg.PutInt(task_id);
            msg.Send();
        }
        else
        {
            // On code 0, the progress count is reset to 0 and a string, a byte and an int are read
            // in that order into tips, iCurrType and iKillCount. Codes -1 to -4 show tips.
            int reType = reMsg.GetShort();
            switch (reType)
            {
                case 0:
                    tips = reMsg.GetString();
                    iHadKillCount = 0;
                    iCurrType = reMsg.GetByte();
                    iKillCount = reMsg.GetInt();
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("开始试练失败！(错误码：-1)"), CommonText.textColors[7], false));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("开始试练服务器错误！(错误码：-2)"), CommonText.textColors[7], false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("试炼次数不足!"), CommonText.textColors[7], false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("没有此任务!"), CommonText.textColors[7], false));
                    break;

            }
        }
    }
}
