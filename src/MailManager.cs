/*
 * Keeps the client's mailbox state and handles the mail request and response messages exchanged
 * with the server. Each public method has two modes: with isReq true it builds and sends a
 * message, and with isReq false it parses the server's reply from msg. Replies fill two shared
 * lists, one for mailbox type 0 (new) and one for type 1 (old). Dirty flags decide whether a list
 * request is sent at all, and new_mail_count drives the notification badge. GetMailContent and
 * PickAttachment move mails from the new list to the old one, so the lists change between a list
 * fetch and later responses.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ComponentEngine;

public static class MailManager
{
    /// <summary>
    /// Mailbox type 0 entries, sorted by descending send_data; mails leave this list once read
    /// without an attachment or once their attachments are picked.
    /// </summary>
    static List<Mail> new_mail_list = new List<Mail>();
    static List<Mail> old_mail_list = new List<Mail>();

    /// <summary>
    /// Returns the live list itself, so callers that modify it change the manager's state directly.
    /// </summary>
    public static List<Mail> NewMailList
    {
        get { return MailManager.new_mail_list; }
    }

    public static List<Mail> OldMailList
    {
        get { return MailManager.old_mail_list; }
    }

    /// <summary>
    /// Both start true so the first list request for each box is sent; a list response clears the
    /// matching flag, HandleNewMailNotify sets only the new flag again, and Reset sets both.
    /// </summary>
    static bool is_new_dirty = true;
    static bool is_old_dirty = true;
    /// <summary>
    /// Set from the server notify, recomputed from new_mail_list.Count after list, content and pick
    /// responses, or written through NewMailCount.
    /// </summary>
    static int new_mail_count = 0;
    /// <summary>
    /// Returns everything to its start state, so the next GetMailList request for either box is
    /// sent again, and discards any pending outgoing mail.
    /// </summary>
    public static void Reset()
    {
        new_mail_list.Clear();
        old_mail_list.Clear();
        is_new_dirty = true;
        is_old_dirty = true;
        SocialGUI.mail_to_send = new Mail();
        MailManager.NewMailCount = 0;
    }

    /// <summary>
    /// On success the deduction and the social entry use SocialGUI.mail_to_send rather than the
    /// mail argument, so that field must still hold the sent mail when the response arrives; it is
    /// replaced afterwards.
    /// </summary>
    public static void SendMail(bool isReq, Mail mail, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageType.MAIL_SEND_REQ);
            msg.PutInt(mail.receiver_id);
            msg.PutString(mail.receiver_name);
            msg.PutString(mail.subject);
            msg.PutString(mail.content);
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageType.MAIL_SEND_RSP);
        }
        else
        {
            // A result code not listed below shows no tip and changes nothing.
            short result = msg.GetShort();
            if (result == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送邮件成功")));
                PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi, -2000, 3, "发送邮件消耗");
                SocialManager.Add(true, SocialGUI.mail_to_send.receiver_name, SocialGUI.mail_to_send.receiver_id, 4, null);
                SocialGUI.mail_to_send = new Mail();
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送邮件失败(错误码:-1)"), Color.red));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送邮件失败,服务器错误(错误码:-2)"), Color.red));
            }
            else if (result == -100)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送邮件失败,金钱不足"), Color.red));
            }
            else if (result == -101)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送邮件失败,目标角色不存在"), Color.red));
            }
            else if (result == -108)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送邮件失败,您已被对方加入黑名单"), Color.red));
            }
            else if (result == -110)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送邮件失败,对方邮箱已满"), Color.red));
            }
        }
    }

    /// <summary>
    /// A request goes out only for mailbox type 0 or 1 and only while that box is dirty; any other
    /// type returns without sending.
    /// </summary>
    public static void GetMailList(bool isReq, byte mailbox_type, Message msg = null)
    {
        if (isReq)
        {
            if (mailbox_type == 0)
            {
                if (!is_new_dirty)
                    return;
            }
            else if (mailbox_type == 1)
            {
                if (!is_old_dirty)
                    return;
            }
            else
                return;

            msg = new Message(MessageType.MAIL_LIST_REQ);
            msg.PutByte(mailbox_type);
            msg.Send();
        }
        else
        {
            // Only -1 and -2 stop here; 0 and any other code go on to parse the list.
            short result = msg.GetShort();

            if (result == 0)
            {
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取邮件列表失败(错误码:-1)"), Color.red));
                return;
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取邮件列表失败,服务器错误(错误码:-2)"), Color.red));
                return;
            }

            // The box read from the response, not the parameter, picks the list; any value other
            // than 1 fills the new list.
            mailbox_type = msg.GetByte();
            List<Mail> ml = mailbox_type == 1 ? old_mail_list : new_mail_list;
            // The list is rebuilt from scratch, so previously loaded content and the full_loaded
            // flags of the old Mail objects are dropped.
            ml.Clear();
            short count = msg.GetShort();
            for (int i = 0; i < count; i++)
            {
                Mail m = new Mail();
                m.mail_type = msg.GetByte();
                m.id = msg.GetLong();
                m.sender_name = msg.GetString();
                m.subject = msg.GetString();
                m.readed = msg.GetByte() == 1;
                m.has_attachment = msg.GetByte() == 1;
                m.send_data = msg.GetInt();
                m.valid_time = msg.GetInt();
                // Records local Time.time, the seconds since startup, truncated to whole seconds.
                m.get_time = (int)Time.time;
                ml.Add(m);
            }

            // Newest first: send_data values 100, 300, 200 end up as 300, 200, 100.
            ml.Sort((m1, m2) =>
            {
                return m2.send_data.CompareTo(m1.send_data);
            });

            // Only the new box updates the count. A box value other than 0 or 1 fills the new list
            // but clears no flag.
            if(mailbox_type == 0)
            {
                new_mail_count = ml.Count;
                is_new_dirty = false;
            }
            else if (mailbox_type == 1)
            {
                is_old_dirty = false;
            }

        }
    }

    /// <summary>
    /// The request is skipped only if the mail is found in either list and is already full_loaded;
    /// an id found in neither list is still requested.
    /// </summary>
    public static void GetMailContent(bool isReq, long mail_id, Message msg = null)
    {
        if (isReq)
        {
            Mail m = new_mail_list.Find(item => item.id == mail_id);
            if(m == null)
            {
                m = old_mail_list.Find(item => item.id == mail_id);
            }
            if(m != null && m.full_loaded)
            {
                return;
            }
            msg = new Message(MessageType.MAIL_CONTENT_REQ);
            msg.PutLong(mail_id);
            msg.Send();
            MessageHandler.EnableSendingStatus(MessageType.MAIL_CONTENT_RSP);
        }
        else
        {
            short result = msg.GetShort();

            if (result == 0)
            {
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取邮件内容失败(错误码:-1)"), Color.red));
                return;
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取邮件内容失败,服务器错误(错误码:-2)"), Color.red));
                return;
            }
            else if (result == -107)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("获取邮件内容失败,邮件已过期"), Color.red));
                return;
            }

            mail_id = msg.GetLong();
            // The new list is searched first; from_new_list goes false as soon as it misses there,
            // and a miss in both lists logs and returns.
            bool from_new_list = true;
            Mail mail = new_mail_list.Find(item => item.id == mail_id);
            if (mail == null)
            {
                mail = old_mail_list.Find(item => item.id == mail_id);
                from_new_list = false;
            }
            if (mail == null)
            {
                Debuger.Log(string.Format("无法找到邮件 ID:{0}", mail_id));
                return;
            }
            mail.sender_id = msg.GetInt();
            mail.content = msg.GetString();
            // Removes leading whitespace from the body text.
            mail.content = mail.content.TrimStart();
            // The existing attachment list is cleared and refilled in place; a zero count sets it
            // to null, so readers see null rather than an empty list.
            if (mail.attachments != null)
                mail.attachments.Clear();
            short attachmentCount = msg.GetShort();
            if (attachmentCount > 0)
            {
                if (mail.attachments == null)
                {
                    mail.attachments = new List<Reward>();
                }
                for (int i = 0; i < attachmentCount; i++)
                {
                    Reward r = new Reward();
                    r.iType = msg.GetByte();
                    r.id = msg.GetInt();
                    r.iNum = msg.GetInt();
                    r.strName = msg.GetString();
                    r.strIcon = msg.GetString();
                    r.iQuality = msg.GetByte();
                    r.iPlayerLevel = msg.GetShort();
                    r.strDes = msg.GetString();
                    r.IsPicked = msg.GetByte() == 1; //附件是否已提取
                    mail.attachments.Add(r);
                }
            }
            else
            {
                mail.attachments = null;
            }
            // The mail moves to the old list only when its list header said it has no attachment;
            // mails with attachments stay new until PickAttachment succeeds.
            mail.readed = true;
            if (!mail.has_attachment && (new_mail_list.Contains(mail)))
            {
                new_mail_list.Remove(mail);
                if (!old_mail_list.Contains(mail))
                {
                    old_mail_list.Add(mail);
                    // Re-sorting after the append keeps the old list newest first.
                    old_mail_list.Sort((m1, m2) =>
                    {
                        return m2.send_data.CompareTo(m1.send_data);
                    });
                }
            }
            // The sender is added to the social list only for mail_type 0 opened from the new
            // list.
            if (mail.mail_type == 0 && from_new_list)
            {
                SocialManager.Add(true, mail.sender_name, mail.sender_id, 4, null);
            }
            // The count recomputed from the list replaces whatever the server notify last set.
            new_mail_count = new_mail_list.Count;
            // Set last, and only after a full parse, so later content requests for this mail are
            // skipped.
            mail.full_loaded = true;
        }
    }

    /// <summary>
    /// The reply carries the mail id after the result for every code, so it is read before the
    /// failure branch. That branch issues a content request, which is skipped when the mail is
    /// already full_loaded.
    /// </summary>
    public static void PickAttachment(bool isReq, long mail_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageType.MAIL_PICK_ATTACHMENT_REQ);
            msg.PutLong(mail_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();

            if (result == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("提取附件成功!"), Color.green));
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("提取附件失败(错误码:-1)"), Color.red));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("提取附件失败,服务器错误(错误码:-2)"), Color.red));
            }
            else if (result == -100)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("提取附件失败,金钱不足"), Color.red));
            }
            else if (result == -102)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("提取附件失败,包裹空间不足"), Color.red));
            }

            mail_id = msg.GetLong();

            if (result != 0)
            {
                MailManager.GetMailContent(true, mail_id, null);
                return;
            }
            
            // Only the new list is searched; a mail already moved to the old list logs and returns
            // before the economic entries are read.
            Mail m = new_mail_list.Find(item => item.id == mail_id);
            if (m == null)
            {
                Debuger.Log(string.Format("提取附件 未找到邮件 ID:{0}", mail_id));
                return;
            }
            if(m.attachments != null)
            {
                // Every attachment is marked picked locally, without checking the server's
                // entries.
                for(int i = 0; i < m.attachments.Count;i++)
                {
                    m.attachments[i].IsPicked = true;
                }
            }

            // Each entry is a byte economic type followed by an int amount; Diamond entries are
            // read to keep the stream aligned but are not applied.
            short equipCount = msg.GetShort();

            for(int i = 0;i < equipCount;i ++)
            {
                EnumManager.EnumEconomicValue ev = (EnumManager.EnumEconomicValue)msg.GetByte();
                int cur = msg.GetInt();

                if (ev != EnumManager.EnumEconomicValue.Diamond)
                    PlayerManager.player.AddOrReduceEconomicValue(ev, cur, 3, "收取邮件附件");
            }

            // Unlike GetMailContent, this move does not depend on has_attachment.
            if (new_mail_list.Contains(m))
            {
                new_mail_list.Remove(m);
                if (!old_mail_list.Contains(m))
                {
                    old_mail_list.Add(m);
                    old_mail_list.Sort((m1, m2) =>
                    {
                        return m2.send_data.CompareTo(m1.send_data);
                    });
                }
            }
            new_mail_count = new_mail_list.Count;
        }
    }

    /// <summary>
    /// A positive count plays a sound, posts a system chat line and marks the new list dirty so the
    /// next list request refetches. The badge is updated even for zero: for example 2 friends,
    /// PreciousCanPick true and 3 mails give 2 + 1 + 3 = 6.
    /// </summary>
    public static void HandleNewMailNotify(Message msg)
    {
        new_mail_count = msg.GetInt();
        if (new_mail_count > 0)
        {
            Control.audioManager.PlaySound("yx_ui_xx_youjian");
            ChatSystemManager.HandleLoaclMessage(S._("您有新邮件,请注意查收!"), ChatMessageChannel.SYSTEM);
            is_new_dirty = true;
        }
        Control.fightGUI.SetNotifyNum(BtnFunc.haoyou, 0, SocialManager.CurrentSocialBodyCount[SocialType.Friend] + (SocialManager.PreciousCanPick ? 1 : 0) + new_mail_count);
    }

    public static int NewMailCount
    {
        get { return new_mail_count; }
        // Writing here changes the count without marking the new list dirty.
        set { new_mail_count = value; }
    }

    /// <summary>
    /// Holds the flag from the most recent request only, so if two feedback requests are pending,
    /// both replies use the later flag.
    /// </summary>
    static bool isNeedShowSucessTips = false; 
    /// <summary>
    /// The request writes the type and then the content. On success the reply echoes the type: the
    /// four report types share one dialog, CDKEY gets its own, and any other type shows nothing.
    /// </summary>
    public static void SendFeedback(bool isReq, short feedback_type, string content, Message reMsg, bool isNeedShowTips = true)
    {
        if (isReq)
        {
            Message msg = new Message(MessageType.FEEDBACK_REQ);
            msg.PutShort(feedback_type);
            msg.PutString(content);
            msg.Send();
            isNeedShowSucessTips = isNeedShowTips;
        }
        else
        {
            // Every tip in the reply, failures included, depends on the stored flag, so a request
            // made with isNeedShowTips false gets a silent reply.
            short result = reMsg.GetShort();
            if (result == 0)
            {
                short type = reMsg.GetShort();
                switch (type)
                {
                    case (short)EnumManager.FEEDBACK_TYPE.FEEDBACK_BUG:
                    case (short)EnumManager.FEEDBACK_TYPE.FEEDBACK_SUGGESTION:
                    case (short)EnumManager.FEEDBACK_TYPE.FEEDBACK_QUESTION:
                    case (short)EnumManager.FEEDBACK_TYPE.FEEDBACK_COMPLAINT:
                        if(isNeedShowSucessTips)
                            Control.guiManager.OpenGUI(new ShowInfoGUI(S._("您的问题已提交成功，感谢您对游戏的支持与热爱，客服人员将第一时间通过系统邮件给予回复处理，敬请留意！")));
                        break;
                    case (short)EnumManager.FEEDBACK_TYPE.FEEDBACK_CDKEY:
                        if (isNeedShowSucessTips)
                            Control.guiManager.OpenGUI(new ShowInfoGUI(S._("兑换码发送成功！")));
                        break;
                }
            }
            else if (result == -1)
            {
                if (isNeedShowSucessTips)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送反馈请求失败！（错误码：-1）"), Color.red));
            }
            else if (result == -2)
            {
                if (isNeedShowSucessTips)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送反馈服务器错误！（错误码：-2）"), Color.red));
            }
            else if (result == -3)
            {
                if (isNeedShowSucessTips)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送反馈兑换码已发送过！（错误码：-3）"), Color.red));
            }
            else if (result == -4)
            {
                if (isNeedShowSucessTips)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("发送反馈操作太频繁！（错误码：-4）"), Color.red));
            }
        }
    }
}
