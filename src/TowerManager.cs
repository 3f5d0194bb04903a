/*
 * Handles tower status and tower info replies from the server. A status with Refid -1 resets the
 * fight prompt GUI; any other status becomes a frame-stamped sync entry plus a chat notice.
 * GetAllTowerInfoDate sends the tower info request, and is called again with the reply to fill the
 * tower GUI.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;
using flatmsg.battlemsg;


public class TowerManager
{
    public TowerManager()
    {
    }

    public void HandleTowerStatusSync(ref List<FrameSync> list, FrameUpdateResTowerStatus reMsg, int frameNumber)
    {
        // A Refid of -1 is a status for the prompt GUI rather than a per-object entry; any open
        // prompt is closed before the singleton's InitStatus gets the status.
        int reqId = reMsg.Refid;
        short status = reMsg.Status;
        if (-1 == reqId)
        {
            if (null != Control.guiManager.FindGUI(GUIDef.GUI_TowerFightingPromptGUI))
                Control.guiManager.CloseGUI(GUIDef.GUI_TowerFightingPromptGUI);
            TowerFightingPromptGUI.Instance.InitStatus(status);
        }
        else
        {
            {
                // Each other Refid adds one FrameStatusSync to the caller's list, stamped with the
                // frame number cast to uint; statuses 1, 2, 3 and -1 also post a local
                // world-channel notice, and any other status posts nothing.
                list.Add(new FrameStatusSync(reqId, (uint)frameNumber, status));
                switch (status)
                {
                    case 1:
                        ChatSystemManager.HandleLoaclMessage(S._("主基地已经被毁坏!"), (ChatMessageChannel)ChatMessageChannel.CHAT_WORLD, false);
                        break;
                    case 2:
                        ChatSystemManager.HandleLoaclMessage(S._("主基地已严重毁坏!"), (ChatMessageChannel)ChatMessageChannel.CHAT_WORLD, false);
                        break;
                    case 3:
                        ChatSystemManager.HandleLoaclMessage(S._("主基地正在被攻击!"), (ChatMessageChannel)ChatMessageChannel.CHAT_WORLD, false);
                        break;
                    case -1:
                        ChatSystemManager.HandleLoaclMessage(S._("主基地被破坏!"), (ChatMessageChannel)ChatMessageChannel.CHAT_WORLD, false);
                        break;
                    default:
                        break;

                }
            }
        }
    }

    public void GetAllTowerInfoDate(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message((short)2014);
            msg.Send();
            MessageHandler.EnableSendingStatus(12014);
        }
        else
        {
            // With isReq false, reMsg must be the reply: code 0 hands it to
            // TowerGUI.InitAllTowerInfo and then refreshes an open TowerGUI, codes 1 and 2 show
            // error tips, and any other code does nothing.
            int reType = reMsg.GetShort();
            switch (reType)
            {
                case 0:
                    TowerGUI.InitAllTowerInfo(reMsg, reType);
                    {
                        TowerGUI tgui = (TowerGUI)Control.guiManager.FindGUI(GUIDef.GUI_TowerGUI);
                        if (null != tgui)
                        {
                            tgui.InitTrialsInfo();
                            tgui.SetSelected();
                        }
                    }
                    break;
                case 1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取塔防信息失败!(错误码：-1)"), CommonText.textColors[7], false));
                    break;
                case 2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取塔防信息，服务器错误!(错误码：-2)"), CommonText.textColors[7], false));
                    break;
            }
        }
    }

}
