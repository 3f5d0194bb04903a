/*
 * Sends the dig-treasure requests (2700 init, 2701 exit, 2702 dig) and handles the replies for
 * init and dig. Each Handle method builds and sends a request when isReq is true, and otherwise
 * parses reMsg. A reply starts with a short status code. On 0 the rest of the message goes to the
 * relic digger inside PayActivityMainGUI; on a known error code a tip is shown. Dig errors that
 * mean the client view is out of date send a fresh init request with refresh set.
 */
using UnityEngine;

/// <summary>
/// 挖宝管理器
/// </summary>
public class DigTreasureManager
{
    public DigTreasureManager() { }
    /// <summary>
    /// 初始化的请求或返回
    /// </summary>
    /// <param name="isReq">是否是请求</param>
    /// <param name="refresh">是否需要刷新 1/0是/否</param>
    /// <param name="reMsg"></param>
    public void HandleInitDig(bool isReq, bool refresh, Message reMsg)
    {
        if (isReq)
        {
            Message req = new Message(2700);
            req.PutByte((byte)(refresh ? 1 : 0));
            req.Send();
            req = null;
            // Registers a sending status keyed by 12700, which is the request id plus 10000.
            MessageHandler.EnableSendingStatus(12700);
        }
        else
        {
            // A missing reply is ignored.
            if (reMsg == null) return;
            // Only the status is read here; the rest of the message is read only by the GUI on
            // success.
            int statusCode = reMsg.GetShort();
            string str = string.Empty;
            switch ((int)statusCode)
            {
                case 0://成功
                    // If the activity GUI is not open, the success payload is not read at all.
                    PayActivityMainGUI digGui = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
                    if (digGui != null)
                    {
                        digGui.relicDiggerGUI.InitDiggerData(reMsg);
                    }
                    break;
                case -1:
                    str = S._("失败(错误码：-1)");
                    break;
                case -2:
                    str = S._("服务器错误(错误码：-2)");
                    break;
            }

            // Status codes other than 0, -1 and -2 show no tip and do nothing else.
            if (str != string.Empty)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, str, CommonText.textColors[7], false));
        }
    }
    /// <summary>
    /// 退出挖宝
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void HandleExitDig(bool isReq, Message reMsg)
    {
        // Exit only sends a request; the reply branch has no handling.
        if (isReq)
        {
            Message req = new Message(2701);
            req.Send();
            req = null;
        }
    }
    /// <summary>
    /// 挖宝
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="iCurrRound"></param>
    /// <param name="reMsg"></param>
    public void HandleDig(bool isReq, int iCurrRound, byte type, Message reMsg)
    {
        if (isReq)
        {
            Message req = new Message(2702);
            // The payload order is the round as an int, then the dig type as a byte.
            req.PutInt(iCurrRound);
            req.PutByte((byte)type);
            req.Send();
            req = null;
            MessageHandler.EnableSendingStatus(12702);
            // This flag stays set when the reply succeeds and is cleared only on the error path
            // below.
            PackageManager.isNextPackChangeNotPost = true;
        }
        else
        {
            if (reMsg == null) return;
            int statusCode = reMsg.GetShort();
            string str = string.Empty;
            switch ((int)statusCode)
            {
                case 0://成功
                    PayActivityMainGUI digGui = (PayActivityMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI);
                    if (digGui != null)
                    {
                        digGui.relicDiggerGUI.RefreshDiggerInfo(reMsg);
                    }
                    break;
                case -1:
                    str = S._("请求错误(错误码：-1)");
                    break;
                case -2:
                    str = S._("服务器错误(错误码：-2)");
                    break;
                case -3:
                    str = S._("背包空间不足");
                    break;
                case -4:
                    str = S._("钻石不足");
                    // Besides the tip, a diamond shortage also hands off to the player manager's
                    // handling.
                    Control.playerManager.HandleDiamondNotEnough();//钻石不足购买
                    break;
                case -5:
                    str = S._("活动未开始");
                    // Codes -5, -6 and -7 re-request init with refresh to resync the round and
                    // remaining counts.
                    HandleInitDig(true, true, null);
                    break;
                case -6:
                    str = S._("轮次不匹配");
                    HandleInitDig(true, true, null);
                    break;
                case -7:
                    str = S._("挖宝剩余次数不足");
                    HandleInitDig(true, true, null);
                    break;
                case -8:
                    str = S._("宝物数量不足");
                    break;
            }

            if (str != string.Empty)
            {
                // Any error code that has a message clears the flag that was set when the request
                // was sent.
                PackageManager.isNextPackChangeNotPost = false;
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, str, CommonText.textColors[7], false));
            }

        }
    }
}
