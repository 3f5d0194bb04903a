/*
 * Keeps the client's copy of the local player's social lists (friends, blacklist, enemies,
 * contacts, teammates, applications), their per-type total and online counts, and the daily
 * blessing-treasure state, all in static fields. Most public methods are two-phase: called with
 * isReq true they build and send a Message, and they are called again with isReq false and the
 * reply, which is read field by field in the exact order the server wrote it. Each reply starts
 * with a short result code; listed failure codes report and return, while success goes on into
 * parsing. Init seeds friends, blacks and enemies with id-only records that GetList later replaces
 * by id with full details. Reset returns the state to its startup values for a new session.
 */
using System;
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;

/// <summary>
/// 社交管理器
/// </summary>
public static class SocialManager {
    /// <summary>
    /// SocialBody标识
    /// </summary>
    private static int social_body_counter = int.MaxValue;
    /// <summary>
    /// 好友列表
    /// </summary>
    private static List<SocialBody> friends = new List<SocialBody>();
    /// <summary>
    /// 好友列表
    /// </summary>
    public static List<SocialBody> Friends { get { return friends; } }
    /// <summary>
    /// 黑名单列表
    /// </summary>
    private static List<SocialBody> blacks = new List<SocialBody>();
    /// <summary>
    /// 黑名单列表
    /// </summary>
    public static List<SocialBody> Blacks { get { return blacks; } }
    /// <summary>
    /// 仇人列表
    /// </summary>
    private static List<SocialBody> enemies = new List<SocialBody>();
    /// <summary>
    /// 仇人列表
    /// </summary>
    public static List<SocialBody> Enemies { get { return enemies; } }
    /// <summary>
    /// 联系人列表
    /// </summary>
    private static List<SocialBody> contacts = new List<SocialBody>();
    /// <summary>
    /// 联系人列表
    /// </summary>
    public static List<SocialBody> Contacts { get { return contacts; } }
    /// <summary>
    /// 队员列表
    /// </summary>
    private static List<SocialBody> teammates = new List<SocialBody>();
    /// <summary>
    /// 队员列表
    /// </summary>
    public static List<SocialBody> Teammates { get { return teammates; } }
    /// <summary>
    /// 申请列表
    /// </summary>
    private static List<SocialBody> applies = new List<SocialBody>();
    /// <summary>
    /// 申请列表
    /// </summary>
    public static List<SocialBody> Applies { get { return applies; } }
    /// <summary>
    /// 当前请求列表的类型
    /// </summary>
    private static byte current_getting_type = 0;
    /// <summary>
    /// 当前请求列表的类型
    /// </summary>
    public static byte CurrentGettingType { get { return current_getting_type; } }

    /// <summary>
    /// 社交体数量上限
    /// </summary>
    private static Dictionary<SocialType, byte> socialbody_count_limit = new Dictionary<SocialType, byte>() { { SocialType.UnKnow, (byte)0 }, { SocialType.Friend, (byte)50 }, { SocialType.Black, (byte)20 }, { SocialType.Enemy, (byte)20 }, { SocialType.Contact, (byte)20 }, { SocialType.Teammate, (byte)20 }, { SocialType.Apply, (byte)20 }, { SocialType.Len, (byte)20 } };

    /// <summary>
    /// 最近遇见击杀未统计仇人计数器
    /// </summary>
    private static int new_enemy_count = 0;
    /// <summary>
    /// 获取最近遇见击杀未统计仇人计数器
    /// </summary>
    public static int NewEnemyCount { get { return new_enemy_count; } set { new_enemy_count = value; } }

    /// <summary>
    /// 各类型当前数量
    /// </summary>
    private static Dictionary<SocialType, byte> current_socialbody_count = new Dictionary<SocialType, byte>() { { SocialType.UnKnow, (byte)0 }, { SocialType.Friend, (byte)0 }, { SocialType.Black, (byte)0 }, { SocialType.Enemy, (byte)0 }, { SocialType.Contact, (byte)0 }, { SocialType.Teammate, (byte)0 }, { SocialType.Apply, (byte)0 }, { SocialType.Len, (byte)0 } };
    /// <summary>
    /// 各类型当前数量
    /// </summary>
    public static Dictionary<SocialType, byte> CurrentSocialBodyCount { get { return current_socialbody_count; } }

    /// <summary>
    /// 各类型在线数量
    /// </summary>
    private static Dictionary<SocialType, byte> online_socialbody_count = new Dictionary<SocialType, byte>() { { SocialType.UnKnow, (byte)0 }, { SocialType.Friend, (byte)0 }, { SocialType.Black, (byte)0 }, { SocialType.Enemy, (byte)0 }, { SocialType.Contact, (byte)0 }, { SocialType.Teammate, (byte)0 }, { SocialType.Apply, (byte)0 }, { SocialType.Len, (byte)0 } };
    /// <summary>
    /// 各类型在线数量
    /// </summary>
    public static Dictionary<SocialType, byte> OnlineSocialBodyCount { get { return online_socialbody_count; } }
    
    /// <summary>
    /// 赠送鲜花道具ID
    /// </summary>
    private static int flower_prop_id = -1;
    /// <summary>
    /// 赠送鲜花道具ID
    /// </summary>
    public static int FlowerPropID { get { return flower_prop_id; } }

    /// <summary>
    /// 今日是否已收集祝福宝藏
    /// </summary>
    private static bool already_collected_precious = false;
    /// <summary>
    /// 今日是否已收集祝福宝藏
    /// </summary>
    public static bool AlreadyCollectedPrecious { get { return already_collected_precious; } }
    /// <summary>
    /// 当前祝福点数
    /// </summary>
    private static byte current_bless_point = 0;
    /// <summary>
    /// 当前祝福点数
    /// </summary>
    public static byte CurrentBlessPoint { get { return current_bless_point; } }
    /// <summary>
    /// 收集宝藏需要祝福点
    /// </summary>
    private static byte precious_bless_point = 1;
    /// <summary>
    /// 收集宝藏需要祝福点
    /// </summary>
    public static byte PreciousBlessPoint { get { return precious_bless_point; } }
    /// <summary>
    /// 宝藏能否收集
    /// </summary>
    public static bool PreciousCanPick { get { return !AlreadyCollectedPrecious && CurrentBlessPoint >= PreciousBlessPoint; } }

    /// <summary>
    /// 是否已初始化
    /// </summary>
    private static bool inited = false;
    
    /// <summary>
    /// 重置
    /// </summary>
    public static void Reset() {
        // Clears every list and zeroes both count tables so a new login starts empty.
        // socialbody_count_limit and current_getting_type are left as they are, and the UnKnow
        // count entry is not touched. Clearing inited lets the next Init request go out again.
        inited = false;
        friends.Clear();
        blacks.Clear();
        enemies.Clear();
        contacts.Clear();
        teammates.Clear();
        applies.Clear();
        current_socialbody_count[SocialType.Friend] = 0;
        current_socialbody_count[SocialType.Black] = 0;
        current_socialbody_count[SocialType.Enemy] = 0;
        current_socialbody_count[SocialType.Contact] = 0;
        current_socialbody_count[SocialType.Teammate] = 0;
        current_socialbody_count[SocialType.Apply] = 0;
        current_socialbody_count[SocialType.Len] = 0;
        online_socialbody_count[SocialType.Friend] = 0;
        online_socialbody_count[SocialType.Black] = 0;
        online_socialbody_count[SocialType.Enemy] = 0;
        online_socialbody_count[SocialType.Contact] = 0;
        online_socialbody_count[SocialType.Teammate] = 0;
        online_socialbody_count[SocialType.Apply] = 0;
        online_socialbody_count[SocialType.Len] = 0;

        // Restores the same starting values the field initializers use: no flower prop id (-1),
        // treasure not collected, zero blessing points and a requirement of 1 point.
        new_enemy_count = 0;
        flower_prop_id = -1;

        already_collected_precious = false;
        current_bless_point = 0;
        precious_bless_point = 1;

        social_body_counter = int.MaxValue;
    }

    #region 初始化
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="msg"></param>
    public static void Init(bool isReq, Message msg) {
        // Request phase: once a successful reply has set inited, further calls send nothing until
        // Reset clears the flag.
        if (isReq) {
            if (inited)
                return;

            msg = new Message(MessageID.ACQUIRESOCIAL);
            msg.Send();
        } else {
            // Reply phase. Only SERVER_ERROR and FAIL stop here; SUCCEED and any code not listed
            // continue into parsing.
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化社交失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化社交失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
            }

            // Only these three lists are replaced; contacts, teammates and applies keep their
            // contents. The count tables are not updated here, so CurrentSocialBodyCount is filled
            // by GetCount.
            friends.Clear();
            blacks.Clear();
            enemies.Clear();
            // Each section is a short count followed by that many int role ids, in the order
            // friends, blacks, enemies. The records hold only an id; name, level and online state
            // stay at their defaults until GetList supplies them. Example: a count of 2 followed
            // by ids 7 and 9 yields two friend entries with ids 7 and 9.
            short social_body_count = msg.GetShort();
            for (short i = 0; i < social_body_count; i++) {
                SocialBody player = new SocialBody();
                player.id = msg.GetInt();
                friends.Add(player);
            }
            social_body_count = msg.GetShort();
            for (short i = 0; i < social_body_count; i++) {
                SocialBody player = new SocialBody();
                player.id = msg.GetInt();
                blacks.Add(player);
            }
            social_body_count = msg.GetShort();
            for (short i = 0; i < social_body_count; i++) {
                SocialBody player = new SocialBody();
                player.id = msg.GetInt();
                enemies.Add(player);
            }
            // After the lists come the flower prop id and five byte limits in the order Friend,
            // Black, Enemy, Contact, Teammate. The Apply and Len limits keep their initializer
            // value of 20.
            flower_prop_id = msg.GetInt();
            socialbody_count_limit[SocialType.Friend] = msg.GetByte();
            socialbody_count_limit[SocialType.Black] = msg.GetByte();
            socialbody_count_limit[SocialType.Enemy] = msg.GetByte();
            socialbody_count_limit[SocialType.Contact] = msg.GetByte();
            socialbody_count_limit[SocialType.Teammate] = msg.GetByte();

            // Set only after a full successful parse, so after a failed reply a later Init request
            // is still sent.
            inited = true;
        }
    }
    #endregion

    #region 添加
    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="msg"></param>
    public static void Add(bool isReq, string role_name, int role_id, byte social_type, Message msg = null) {
        // Request phase. Enemy, Contact and Teammate are checked against the local list by role id
        // and skipped when already present; Friend and Black are always sent, and a duplicate
        // there is answered by the server with ALREADY_EXISTED.
        if (isReq) {
            switch ((SocialType)social_type) {
                case SocialType.Enemy: {
                    if (enemies.Exists(delegate(SocialBody item) {
                        return item.id == role_id;
                    })) {
                        return;
                    }
                    // Incremented at request time, not when the reply arrives; callers read and
                    // reset it through NewEnemyCount.
                    new_enemy_count++;
                    break;
                }
                case SocialType.Contact: {
                    if (contacts.Exists(delegate(SocialBody item) {
                        return item.id == role_id;
                    })) {
                        return;
                    }
                    break;
                }
                case SocialType.Teammate: {
                    if (teammates.Exists(delegate(SocialBody item) {
                        return item.id == role_id;
                    })) {
                        return;
                    }
                    break;
                }
            }

            // Message layout: role name, role id, then the social type byte.
            msg = new Message(MessageID.ADDSOCIALBODY);
            msg.PutString(role_name);
            msg.PutInt(role_id);
            msg.PutByte(social_type);
            msg.Send();
        } else {
            // SUCCEED shows a success tip and then parses the record; each listed failure shows
            // its own red tip and returns. A code not listed is parsed like success, without a
            // tip.
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("添加成功!")));
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("添加失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("添加失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.NO_THIS_PLAYER: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("添加失败,没有该角色"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.ALREADY_EXISTED: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("添加失败,已存在于列表中"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.CANT_ADDSELF: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("添加失败,无法添加自己"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.OUT_OF_MAXNUM: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("添加失败,超过列表上限"), Color.red));
                    return;
                }
            }
            // The reply carries the type the server applied, which overwrites the parameter.
            // Fields are read in this fixed order and must match the server's writer;
            // already_bless starts false, and kill counts and camp are not part of this message.
            social_type = msg.GetByte();
            SocialBody player = new SocialBody();
            // A byte of 1 means online; any other value is taken as offline.
            player.online = msg.GetByte() == 1 ? true : false;
            player.id = msg.GetInt();
            player.name = msg.GetString();
            player.level = msg.GetShort();
            player.scene_name = msg.GetString();
            player.profession = msg.GetByte();
            player.vip_level = msg.GetShort();
            player.force = msg.GetInt();
            player.friendliness = msg.GetShort();
            player.already_bless = false;

            // Only Friend and Black replies change local state; any other type is parsed and then
            // dropped, so those lists are filled by GetList instead.
            switch ((SocialType)social_type) {
                case SocialType.Friend: {
                    friends.Add(player);
                    current_socialbody_count[SocialType.Friend]++;
                    if(player.online)
                        online_socialbody_count[SocialType.Friend]++;
                    // Becoming a friend takes the player off the blacklist, the enemy list and the
                    // application list. The online count of each list it leaves is lowered when
                    // the incoming record is online.
                    SocialBody item = blacks.Find(delegate(SocialBody socialbody) {
                        return socialbody.id == player.id;
                    });
                    if (item != null) {
                        blacks.Remove(item);
                        current_socialbody_count[SocialType.Black]--;
                        if (player.online)
                            online_socialbody_count[SocialType.Black]--;
                    }
                    item = enemies.Find(delegate(SocialBody socialbody) {
                        return socialbody.id == player.id;
                    });
                    if (item != null) {
                        enemies.Remove(item);
                        current_socialbody_count[SocialType.Enemy]--;
                        if (player.online)
                            online_socialbody_count[SocialType.Enemy]--;
                    }
                    item = applies.Find(delegate(SocialBody socialbody) {
                        return socialbody.id == player.id;
                    });
                    if (item != null) {
                        applies.Remove(item);
                        current_socialbody_count[SocialType.Apply]--;
                        if (player.online)
                            online_socialbody_count[SocialType.Apply]--;
                    }
                    // Re-sorted after each insert so the list stays in Comparison order: online
                    // first, then friendliness, VIP level and force, all descending.
                    friends.Sort(Comparison);
                    break;
                }
                case SocialType.Black: {
                    blacks.Add(player);
                    current_socialbody_count[SocialType.Black]++;
                    if (player.online)
                        online_socialbody_count[SocialType.Black]++;
                    // Blacklisting removes the player from friends only; an enemy or application
                    // entry with the same id stays. GetSocialType then reports Black, because
                    // Black is checked before Apply and Enemy.
                    SocialBody item = friends.Find(delegate(SocialBody socialbody) {
                        return socialbody.id == player.id;
                    });
                    if (item != null) {
                        current_socialbody_count[SocialType.Friend]--;
                        if (player.online)
                            online_socialbody_count[SocialType.Friend]--;
                        friends.Remove(item);
                    }
                    blacks.Sort(Comparison);
                    break;
                }
            }
        }
    }
    #endregion

    #region 删除
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="msg"></param>
    public static void Del(bool isReq, int role_id, byte social_type, Message msg = null) {
        // Request phase: sends the role id and the type byte.
        if (isReq) {
            msg = new Message(MessageID.REMOVESOCIALBODY);
            msg.PutInt(role_id);
            msg.PutByte(social_type);
            msg.Send();
        } else {
            // The local change is driven by the id and type echoed in the reply, not by the
            // request arguments.
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("删除失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("删除失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.NO_THIS_PLAYER: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("删除失败,没有该角色"), Color.red));
                    return;
                }
            }

            role_id = msg.GetInt();
            social_type = msg.GetByte();

            SocialBody socialbody = null;
            List<SocialBody> target_list = null;
            SocialType target_socialbody_type = SocialType.UnKnow;
            // target_list stays null for any unknown type.
            switch (social_type) {
                case (byte)SocialType.Friend: {
                    target_list = friends;
                    target_socialbody_type = SocialType.Friend;
                    break;
                }
                case (byte)SocialType.Black: {
                    target_list = blacks;
                    target_socialbody_type = SocialType.Black;
                    break;
                }
                case (byte)SocialType.Enemy: {
                    target_list = enemies;
                    target_socialbody_type = SocialType.Enemy;
                    break;
                }
                case (byte)SocialType.Contact: {
                    target_list = contacts;
                    target_socialbody_type = SocialType.Contact;
                    break;
                }
                case (byte)SocialType.Teammate: {
                    target_list = teammates;
                    target_socialbody_type = SocialType.Teammate;
                    break;
                }
                case (byte)SocialType.Apply: {
                    target_list = applies;
                    target_socialbody_type = SocialType.Apply;
                    break;
                }
            }
            // A single removal lowers the total count by one and the online count only if the
            // removed entry was online. Example: removing an online friend with Friend counts of
            // 10 total and 4 online leaves 9 and 3. When the id is not in the local list nothing
            // changes.
            if (role_id != -1) {
                socialbody = target_list.Find(delegate(SocialBody item) {
                    return item.id == role_id;
                });
                if (socialbody != null) {
                    target_list.Remove(socialbody);
                    current_socialbody_count[target_socialbody_type] -= 1;
                    if (socialbody.online) {
                        online_socialbody_count[target_socialbody_type] -= 1;
                    }
                }
            } else {
                // A role id of -1 means the whole list of that type: it is emptied and both of its
                // counts are set to 0.
                target_list.Clear();
                current_socialbody_count[target_socialbody_type] = 0;
                online_socialbody_count[target_socialbody_type] = 0;
            }
        }
    }
    #endregion

    #region 登入通知
    /// <summary>
    /// 处理登入通知
    /// </summary>
    /// <param name="msg"></param>
    public static void HandleLoginNotify(Message msg) {
        // Reads role id, name and a login byte where 1 means logged in. Only a matching friend's
        // online flag changes, and the friend list is re-sorted so online friends move to the top;
        // the online count table is not adjusted here.
        int role_id = msg.GetInt();
        string name = msg.GetString();
        bool login = msg.GetByte() == 1 ? true : false;
        SocialBody socialbody = friends.Find(delegate(SocialBody item) {
            return item.id == role_id;
        });
        if (socialbody != null) {
            socialbody.online = login;
            friends.Sort(Comparison);
        }
        // The system chat line is posted for each notice, whether or not the role was found among
        // friends.
        ChatSystemManager.HandleLoaclMessage(ChatMessage.PlayerString(role_id, name, 0, -1) + (login ? S._("上线了") : S._("下线了")), ChatMessageChannel.SYSTEM);
    }
    #endregion

    #region 请求列表
    /// <summary>
    /// 请求列表
    /// </summary>
    /// <param name="msg"></param>
    public static void GetList(bool isReq, byte page_id, byte counter_per_page, byte social_type, Message msg = null) {
        // Request phase: asks for one page of a list. current_getting_type records which type is
        // in flight until a reply arrives.
        if (isReq) {
            msg = new Message(MessageID.REQSOCIALBODYLIST);
            msg.PutByte(page_id);
            msg.PutByte(counter_per_page);
            msg.PutByte(social_type);
            msg.Send();
            current_getting_type = social_type;
        } else {
            // Cleared before the result is checked, so a failed reply does not leave the type
            // marked as pending.
            current_getting_type = 0;
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
            }
            // The page id is read only to move past it; the reply's own type byte selects the list
            // to merge into.
            page_id = msg.GetByte();
            social_type = msg.GetByte();
            List<SocialBody> target_list = null;
            switch (social_type) {
                case (byte)SocialType.Friend: {
                    target_list = friends;
                    break;
                }
                case (byte)SocialType.Black: {
                    target_list = blacks;
                    break;
                }
                case (byte)SocialType.Enemy: {
                    target_list = enemies;
                    break;
                }
                case (byte)SocialType.Contact: {
                    target_list = contacts;
                    break;
                }
                case (byte)SocialType.Teammate: {
                    target_list = teammates;
                    break;
                }
                case (byte)SocialType.Apply: {
                    target_list = applies;
                    break;
                }
            }
            // A short record count, then each record in a fixed order that extends the Add reply
            // with the blessing flag, kill and killed counts, and camp.
            short social_body_count = msg.GetShort();
            for (short i = 0; i < social_body_count; i++) {
                SocialBody player = new SocialBody();
                player.online = msg.GetByte() == 1 ? true : false;
                player.id = msg.GetInt();
                player.name = msg.GetString();
                player.level = msg.GetShort();
                player.scene_name = msg.GetString();
                player.profession = msg.GetByte();
                player.vip_level = msg.GetShort();
                player.force = msg.GetInt();
                player.friendliness = msg.GetShort();
                player.already_bless = msg.GetByte() == 1 ? true : false;
                player.kill_count = msg.GetShort();
                player.be_kill_count = msg.GetShort();
                player.camp = msg.GetByte();

                //添加
                int index = target_list.FindIndex(delegate(SocialBody item) {
                    return item.id == player.id;
                });
                // Merges by role id: an existing entry is replaced by the new object, which drops
                // values set only locally such as social_type, and an unknown id is appended.
                // Entries absent from this page are kept, so the list accumulates across pages
                // instead of being rebuilt.
                if (index != -1) {
                    target_list[index] = player;
                } else {
                    target_list.Add(player);
                }
            }

            // Sorted once after the whole page is merged rather than after each record.
            target_list.Sort(Comparison);
        }
    }
    #endregion

    #region 比较
    /// <summary>
    /// Sort comparer that orders descending on each key by comparing body2 to body1: online before
    /// offline, then higher friendliness, higher VIP level, higher force. Example: two online
    /// bodies with friendliness 5 (body1) and 9 (body2) give 9.CompareTo(5) = 1, so the
    /// friendliness 9 body sorts first. Returns 0 only when all four keys tie.
    /// </summary>
    public static int Comparison(SocialBody body1, SocialBody body2) {
        int result = body2.online.CompareTo(body1.online);
        if (result == 0) {
            result = body2.friendliness.CompareTo(body1.friendliness);
            if (result == 0) {
                result = body2.vip_level.CompareTo(body1.vip_level);
                if (result == 0) {
                    result = body2.force.CompareTo(body1.force);
                }
            }
        }
        return result;
    }
    #endregion

    #region 社交类型数量
    /// <summary>
    /// Defaults to a request, so GetCount() alone sends REQSOCIALCOUNT; the reply is passed in with
    /// isReq false.
    /// </summary>
    public static void GetCount(bool isReq = true, Message msg = null) {
        if (isReq) {
            msg = new Message(MessageID.REQSOCIALCOUNT);
            msg.Send();
        } else {
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
            }
            // Twelve bytes follow: six totals then six online counts, each group in the order
            // Friend, Black, Enemy, Contact, Teammate, Apply. Len is not sent and keeps its last
            // value.
            current_socialbody_count[SocialType.Friend] = msg.GetByte();
            current_socialbody_count[SocialType.Black] = msg.GetByte();
            current_socialbody_count[SocialType.Enemy] = msg.GetByte();
            current_socialbody_count[SocialType.Contact] = msg.GetByte();
            current_socialbody_count[SocialType.Teammate] = msg.GetByte();
            current_socialbody_count[SocialType.Apply] = msg.GetByte();

            online_socialbody_count[SocialType.Friend] = msg.GetByte();
            online_socialbody_count[SocialType.Black] = msg.GetByte();
            online_socialbody_count[SocialType.Enemy] = msg.GetByte();
            online_socialbody_count[SocialType.Contact] = msg.GetByte();
            online_socialbody_count[SocialType.Teammate] = msg.GetByte();
            online_socialbody_count[SocialType.Apply] = msg.GetByte();

            // Sets the friends button badge to pending applications, plus one when the treasure
            // can be picked, plus unread mail. Example: 3 applications, a pickable treasure and 2
            // new mails give 6.
            Control.fightGUI.SetNotifyNum(BtnFunc.haoyou, 0, CurrentSocialBodyCount[SocialType.Apply] + (PreciousCanPick ? 1 : 0) + MailManager.NewMailCount);
            current_getting_type = 0;
        }
    }
    #endregion

    /// <summary>
    /// Callback shape used by OnGetRoleProfession: the queried player id and the profession byte
    /// from the reply.
    /// </summary>
    public delegate void GetRoleProfessionDelegate(int player_id, byte profession_id);

    #region [响应]收到添加
    /// <summary>
    /// 收到添加
    /// </summary>
    /// <param name="msg"></param>
    public static void HandleAdded(Message msg) {
        // Handles a notice, sent without a request, that another role added the local player as a
        // friend.
        int role_id = msg.GetInt();
        string role_name = msg.GetString();
        string str = string.Format(S._("您被{0}添加为好友"), ChatMessage.PlayerString(role_id, role_name, 0, -1));
        SocialBody item = friends.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        });
        // If that role is already in the local friend list, its friendliness is set to 1,
        // replacing whatever value it had.
        if (item != null) {
            item.friendliness = 1;
        }
        ChatSystemManager.HandleLoaclMessage(str, ChatMessageChannel.SYSTEM);
        // The social window, when open, is told to update; the count request that follows
        // refreshes the badge when its reply arrives.
        SocialGUI gui = Control.guiManager.FindGUI((int)GUIIdList.SOCIAL) as SocialGUI;
        if (gui != null) {
            gui.OnAddFriendByOther();
        }
        GetCount(true, null);
    }
    #endregion

    #region 祝福
    /// <summary>
    /// 发送祝福
    /// </summary>
    /// <param name="msg"></param>
    public static void SendBless(bool isReq, int role_id, Message msg = null) {
        // Request phase: sends a single target role id. The reply is handled here for both sides,
        // so it may describe a blessing the local player sent or one the local player received.
        if (isReq) {
            msg = new Message(MessageID.SENDBLESSING);
            msg.PutInt(role_id);
            msg.Send();
        } else {
            // Each listed failure shows its own red tip and returns.
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("祝福失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("祝福失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.ALREADY_BLESS: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("祝福失败,已祝福该好友"), Color.red));
                    return;
                }
                case -5: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("祝福失败,必须双方互为好友"), Color.red));
                    return;
                }
                case -6: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("祝福失败,无法给自己发送祝福"), Color.red));
                    return;
                }
                case -7: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("祝福失败,对方不在线"), Color.red));
                    return;
                }
            }

            // A leading short is read and discarded, then the sender's id and the target's id. The
            // three treasure bytes are read only when the local player is the target.
            msg.GetShort();
            int role_id2 = msg.GetInt();
            int target_id = msg.GetInt();
            if (role_id2 == PlayerManager.player.id) {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("祝福成功"), Color.green));
                // A target of -1 marks every friend as blessed; otherwise only the matching
                // friend, if present, is marked.
                if (target_id != -1) {
                    SocialBody item = friends.Find(delegate(SocialBody socialbody) {
                        return socialbody.id == target_id;
                    });
                    if (item != null) {
                        item.already_bless = true;
                    }
                } else {
                    for (int i = 0; i < friends.Count; i++) {
                        friends[i].already_bless = true;
                    }
                }
            }
            if (target_id == PlayerManager.player.id) {
                // Treasure state for the receiver: collected flag, current points and required
                // points. The chat hint and badge refresh run only while PreciousCanPick holds,
                // for example with 5 points of 5 needed and not yet collected.
                already_collected_precious = msg.GetByte() == 1 ? true : false;
                current_bless_point = msg.GetByte();
                precious_bless_point = msg.GetByte();
                if (PreciousCanPick) {
                    ChatSystemManager.HandleLoaclMessage(S._("您的好友祝福已满,快去开宝箱吧!"), ChatMessageChannel.SYSTEM);
                    Control.fightGUI.SetNotifyNum(BtnFunc.haoyou, 0, CurrentSocialBodyCount[SocialType.Apply] + (PreciousCanPick ? 1 : 0) + MailManager.NewMailCount);
                }
            }
        }
    }
    #endregion

    #region 宝藏
    /// <summary>
    /// 初始化宝藏
    /// </summary>
    /// <param name="msg"></param>
    public static void InitPrecious(bool isReq = true, Message msg = null) {
        // Request phase: asks for today's treasure state, which the reply returns as the same
        // three bytes the receiving side of a blessing reply carries.
        if (isReq) {
            msg = new Message(MessageID.INITPRECIOUS);
            msg.Send();
            MessageHandler.EnableSendingStatus(13210);
        } else {
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化宝藏失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化宝藏失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
            }
            // Replaces all three values, so PreciousCanPick reflects the server's state
            // afterwards; the badge is not refreshed here.
            already_collected_precious = msg.GetByte() == 1 ? true : false;
            current_bless_point = msg.GetByte();
            precious_bless_point = msg.GetByte();
        }
    }

    /// <summary>
    /// 收集宝藏
    /// </summary>
    /// <param name="msg"></param>
    public static void CollectPrecious(bool isReq, Message msg = null) {
        // Request phase: asks to open today's treasure. The server answers ALREADY_PICK or
        // WITHOUT_PRECIOUS when it refuses.
        if (isReq) {
            msg = new Message(MessageID.PICKPRECIOUS);
            msg.Send();
        } else {
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取宝藏失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取宝藏失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.ALREADY_PICK: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取宝藏失败,您今日已领取"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.WITHOUT_PRECIOUS: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取宝藏失败,祝福不足"), Color.red));
                    return;
                }
            }
            // The reward list is a short count of pairs, each a value type byte and an int amount
            // applied to the player with a blessing-coffer record type. already_collected_precious
            // is set inside the loop, so a reply with zero pairs leaves it unchanged.
            short count = msg.GetShort();
            for (int i = 0; i < count; i++) {
                byte val_type = msg.GetByte();
                int val_count = msg.GetInt();
                already_collected_precious = true;
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)val_type, val_count, (byte)RecordType.BLESS_COFFER_RECEIVE, "领取祝福宝藏获得");
            }
        }
    }
    #endregion

    #region 获取玩家所在场景
    /// <summary>
    /// Callback shape for GetRoleScene: role id, scene id, scene type byte and scene name from the
    /// reply.
    /// </summary>
    public delegate void GetSceneDelegate(int role_id, int scene_id, byte scene_type, string scene_name);
    /// <summary>
    /// Only one callback slot exists, so a later GetRoleScene request replaces the callback of an
    /// earlier one still waiting; the slot is not cleared after it is called.
    /// </summary>
    private static SocialManager.GetSceneDelegate get_scene_callback = null;

    /// <summary>
    /// 获取玩家所在的场景
    /// </summary>
    /// <param name="msg"></param>
    public static void GetRoleScene(bool isReq, int role_id, Message msg, SocialManager.GetSceneDelegate callback = null) {
        // Request phase: the callback is stored after the message is sent, and a null callback
        // empties the slot, so that reply is parsed without notifying anyone.
        if (isReq) {
            msg = new Message(MessageID.REQPLAYERSCENE);
            msg.PutInt(role_id);
            msg.Send();
            get_scene_callback = callback;
            MessageHandler.EnableSendingStatus(13212);
        } else {
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取玩家所在场景失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取玩家所在场景失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.NO_THIS_PLAYER: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取玩家所在场景失败,不存在该玩家"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.OFFLINE: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取玩家所在场景失败,玩家不在线"), Color.red));
                    return;
                }
            }
            // Fields are read as role id, scene id, scene type and scene name, then handed
            // unchanged to the stored callback.
            role_id = msg.GetInt();
            int scene_id = msg.GetInt();
            byte scene_type = msg.GetByte();
            string scene_name = msg.GetString();

            if (get_scene_callback != null) {
                get_scene_callback(role_id, scene_id, scene_type, scene_name);
            }
        }
    }
    #endregion

    #region 赠送鲜花
    /// <summary>
    /// 赠送鲜花
    /// </summary>
    /// <param name="msg"></param>
    public static void SendFlower(bool isReq, int role_id, short flower_count, Message msg = null) {
        // Request phase: sends the target role id and a short flower count.
        if (isReq) {
            msg = new Message(MessageID.SENDFLOWER);
            msg.PutInt(role_id);
            msg.PutShort(flower_count);
            msg.Send();
        } else {
            // SUCCEED shows its tip before parsing; the reply then carries the target id, the
            // count and the target's new friendliness.
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("赠送成功"), Color.green));
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("赠送失败(错误码:-1)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("赠送失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.NO_ENOUGH_MONEY: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("赠送失败,道具不足"), Color.red));
                    return;
                }
                case (short)MessageRetrunValue.MUTUAL_FRONDS: {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("赠送失败,必须双方互为好友"), Color.red));
                    return;
                }
            }
            role_id = msg.GetInt();
            flower_count = msg.GetShort();
            short friendliness = msg.GetShort();
            SocialBody item = friends.Find(delegate(SocialBody socialbody) {
                return socialbody.id == role_id;
            });
            // The friendliness from the server replaces the local value outright; a target not in
            // the friend list is ignored.
            if (item != null) {
                item.friendliness = friendliness;
            }
        }
    }
    #endregion

    #region 玩家击杀信息收集
    /// <summary>
    /// 玩家击杀信息收集
    /// </summary>
    /// <param name="msg"></param>
    public static void CollectKill(bool isReq, int role_id, byte kill_flag, Message msg) {
        // Request phase: sends the role id and the kill flag byte.
        if (isReq) {
            msg = new Message(MessageID.PLAYERKILLMSG);
            msg.PutInt(role_id);
            msg.PutByte(kill_flag);
            msg.Send();
        } else {
            // The reply is only logged. SERVER_ERROR breaks while FAIL returns, but nothing
            // follows the switch, so both end the same way.
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    Debuger.Log("收集击杀成功信息");
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Debuger.Log("收集击杀失败信息");
                    break;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Debuger.Log("收集击杀失败信息,服务器错误");
                    return;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Two-phase profession lookup. The reply goes through the OnGetRoleProfession field rather
    /// than a per-call callback, so whoever is assigned there receives every reply.
    /// </summary>
    public static void GetRoleProfession(bool isReq, int player_id, Message msg = null) {
        if (isReq) {
            msg = new Message(MessageID.GETPROFESSION);
            msg.PutInt(player_id);
            msg.Send();
        } else {
            // Failures are written to the debug log only; no tip is shown.
            short result = msg.GetShort();
            switch (result) {
                case (short)MessageRetrunValue.SUCCEED: {
                    break;
                }
                case (short)MessageRetrunValue.SERVER_ERROR: {
                    Debuger.Log("获取玩家职业失败(错误码:-1)");
                    return;
                }
                case (short)MessageRetrunValue.FAIL: {
                    Debuger.Log("获取玩家职业失败,服务器错误(错误码:-2)");
                    return;
                }
            }
            player_id = msg.GetInt();
            byte profession_id = msg.GetByte();
            if (OnGetRoleProfession != null) {
                OnGetRoleProfession(player_id, profession_id);
            }
        }
    }

    /// <summary>
    /// Public delegate field: assigning with = replaces earlier listeners, and while it is null
    /// replies are parsed and dropped.
    /// </summary>
    public static SocialManager.GetRoleProfessionDelegate OnGetRoleProfession = null;

    /// <summary>
    /// Builds a list of player units currently in the scene, reusing the caller's list when one is
    /// given. The list is cleared first, so it holds only this scan's results.
    /// </summary>
    public static void CollectNears(ref List<SocialBody> nears) {
        if (nears == null) {
            nears = new List<SocialBody>();
        }
        nears.Clear();
        // Each unit is read for id, name, level, profession, VIP level and camp; online is set
        // true because the unit is present in the scene.
        var dict = SceneManager.sceneCore.GetAllUnits();
        foreach (var item in dict) {
            var role = item as DomeUnitCore;
            // A unit is kept only when it is a player, has a nonzero id, is not the local player
            // and is not already in the list; the last check drops units sharing a base id.
            if (role.iBaseId != PlayerManager.player.id && role.iBaseId != 0 && role.uType == EUnitType.EPlayer && !nears.Exists(delegate(SocialBody socialbody) {
                    return socialbody.id == role.iBaseId;
            })) {
                SocialBody new_friend = new SocialBody();
                new_friend.id = role.iBaseId;
                new_friend.name = role.strName;
                new_friend.level = (short)role.iLevel;
                new_friend.profession = (byte)role.bProfession;
                new_friend.vip_level = role.bVipLevel;
                new_friend.camp = (byte)role.bCamp;
                new_friend.online = true;
                // GetSocialBody supplies the relationship type and also writes social_type on the
                // stored record. A stored positive force is reused, otherwise force is computed
                // from the unit; unrelated players get UnKnow and a computed force.
                var old_friend = GetSocialBody(new_friend.id);
                if (old_friend != null) {
                    new_friend.social_type = old_friend.social_type;
                    if (old_friend.force > 0) {
                        new_friend.force = old_friend.force;
                    } else {
                        new_friend.force = Control.playerManager.CalculatePlayerZhanLi(role);
                    }
                } else {
                    new_friend.social_type = SocialType.UnKnow;
                    new_friend.force = Control.playerManager.CalculatePlayerZhanLi(role);
                }
                nears.Add(new_friend);
            }
        }
    }

    /// <summary>
    /// Returns the first list containing the id, checked in the fixed order Friend, Black, Apply,
    /// Contact, Enemy, Teammate, or UnKnow when none does. Example: an id present in both enemies
    /// and applies reports Apply.
    /// </summary>
    public static SocialType GetSocialType(int role_id) {
        SocialType ret = SocialType.UnKnow;
        if (Friends.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            ret = SocialType.Friend;
        } else if (Blacks.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            ret = SocialType.Black;
        } else if (Applies.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            ret = SocialType.Apply;
        } else if (Contacts.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            ret = SocialType.Contact;
        } else if (Enemies.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            ret = SocialType.Enemy;
        } else if (Teammates.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            ret = SocialType.Teammate;
        }
        return ret;
    }

    /// <summary>
    /// Same search order as GetSocialType, but returns the stored record itself, stamping its
    /// social_type with the list it was found in; returns null when no list has the id.
    /// </summary>
    public static SocialBody GetSocialBody(int role_id) {
        SocialBody ret = null;
        if ((ret = Friends.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        })) != null) {
            ret.social_type = SocialType.Friend;
        } else if ((ret = Blacks.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        })) != null) {
            ret.social_type = SocialType.Black;
        } else if ((ret = Applies.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        })) != null) {
            ret.social_type = SocialType.Apply;
        } else if ((ret = Contacts.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        })) != null) {
            ret.social_type = SocialType.Contact;
        } else if ((ret = Enemies.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        })) != null) {
            ret.social_type = SocialType.Enemy;
        } else if ((ret = Teammates.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        })) != null) {
            ret.social_type = SocialType.Teammate;
        }
        return ret;
    }

    /// <summary>
    /// Builds the context menu for a role: the same ordered lookup picks the relationship, and each
    /// relationship gets its own fixed set of items.
    /// </summary>
    public static SocialMenuItem[] GenMenuItem(int role_id) {
        SocialType socialType = SocialType.UnKnow;
        if (Friends.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            socialType = SocialType.Friend;
        } else if (Blacks.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            socialType = SocialType.Black;
        } else if (Applies.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            socialType = SocialType.Apply;
        } else if (Contacts.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            socialType = SocialType.Contact;
        } else if (Enemies.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            socialType = SocialType.Enemy;
        } else if (Teammates.Find(delegate(SocialBody socialbody) {
            return socialbody.id == role_id;
        }) != null) {
            socialType = SocialType.Teammate;
        }
        List<SocialMenuItem> menus = new List<SocialMenuItem>();
        switch (socialType) {
            case SocialType.Friend:
                // Friends get a remove-friend entry instead of add-friend; only Enemy gets
                // moveEnemy, and Black has no chat, mail or blacklist entries.
                menus.AddRange(new SocialMenuItem[] { SocialMenuItem.checkPlayer, SocialMenuItem.chat, SocialMenuItem.mail, SocialMenuItem.delFriend, SocialMenuItem.blackList, SocialMenuItem.copyName });
                break;
            case SocialType.Black:
                menus.AddRange(new SocialMenuItem[] { SocialMenuItem.checkPlayer, SocialMenuItem.addFriend, SocialMenuItem.copyName });
                break;
            case SocialType.Apply:
                menus.AddRange(new SocialMenuItem[] { SocialMenuItem.checkPlayer, SocialMenuItem.chat, SocialMenuItem.mail, SocialMenuItem.addFriend, SocialMenuItem.copyName });
                break;
            case SocialType.Contact:
                menus.AddRange(new SocialMenuItem[] { SocialMenuItem.checkPlayer, SocialMenuItem.chat, SocialMenuItem.mail, SocialMenuItem.addFriend, SocialMenuItem.copyName });
                break;
            case SocialType.Enemy:
                menus.AddRange(new SocialMenuItem[] { SocialMenuItem.checkPlayer, SocialMenuItem.chat, SocialMenuItem.mail, SocialMenuItem.moveEnemy, SocialMenuItem.addFriend, SocialMenuItem.blackList, SocialMenuItem.copyName });
                break;
            case SocialType.Teammate:
                menus.AddRange(new SocialMenuItem[] { SocialMenuItem.checkPlayer, SocialMenuItem.chat, SocialMenuItem.mail, SocialMenuItem.addFriend, SocialMenuItem.blackList, SocialMenuItem.copyName });
                break;
            default:
                // Roles found in no list get the same set as Teammate.
                menus.AddRange(new SocialMenuItem[] { SocialMenuItem.checkPlayer, SocialMenuItem.chat, SocialMenuItem.mail, SocialMenuItem.addFriend, SocialMenuItem.blackList, SocialMenuItem.copyName });
                break;
        }
        // The guild invite item is appended last, whatever the relationship, when
        // GuildManager.PlayerDuty tests true and its authorities include InvitePlayer.
        if (GuildManager.PlayerDuty && GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.InvitePlayer)) {
            menus.Add(SocialMenuItem.unionInvite);
        }
        return menus.ToArray();
    }
}
