/*
 * Serves as the static hub for the chat UI. Incoming chat messages are held in a queue until Init
 * has run, then handed to registered listeners in arrival order. A ChatMessage is laid out as rows
 * of text, emote, voice and hyperlink blocks that wrap at a given row width. Message text is
 * scanned one character at a time: tags matched by a registered hyperlink event become clickable
 * links, and '^' plus a two-character face name becomes an emote. On sending, placeholders made by
 * the Regist* methods are swapped back for encoded link strings, and '@name:' input redirects the
 * message to private chat. Init must run before messages are delivered; Free and Reset undo its
 * work.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 聊天系统UI处理,显示,以及交互
/// </summary>
public static class ChatSystemGUI
{
	/// <summary>
	/// Multiplier that maps a 0–255 byte channel into Unity's 0–1 float color range: 245 *
	/// per_color is about 0.961.
	/// </summary>
	public const float per_color = 0.003921569f;

	/// <summary>
	/// Chooses how GenerateMessageView steps through text. all_break measures and wraps one
	/// character at a time. word_break takes a run up to a space, '&lt;' or '^', so a word moves to
	/// the next row whole. A change affects every view built afterwards.
	/// </summary>
	public static TextBreakMode BreakMode = TextBreakMode.all_break;

	/// <summary>
	/// Built from bytes 245, 128, 3 through per_color, the same values as the TRUMPET channel's
	/// Color32 entry.
	/// </summary>
	public readonly static Color PlayerTitleColor = new Color(245f * per_color, 128f * per_color, 3f * per_color);
	/// <summary>
	/// Each color and its code are readonly and set during type initialization, so they stay in
	/// step.
	/// </summary>
	public readonly static string PlayerTitleColorCode = ViewBlock.ColorCode(PlayerTitleColor);
	public readonly static Color PlayerNameColor = new Color32(180, 201, 127, 255);
	public readonly static string PlayerNameColorCode = ViewBlock.ColorCode(PlayerNameColor);
	public readonly static Color SelfNameColor = new Color32(103, 118, 229, 255);
	public readonly static string SelfNameColorCode = ViewBlock.ColorCode(SelfNameColor);
	/// <summary>
	/// Created during type initialization, so the shader lookup happens the first time
	/// ChatSystemGUI is touched, not in Init.
	/// </summary>
	public readonly static Material MircophoneMaterial = new Material(Shader.Find("TalraLia/UI Effect/Clip Top"));

	/// <summary>
	/// 留给外部系统显示的消息类型及颜色定义
	/// 定义聊天字体颜色内置编码 : ColorCode(page80-81)
	/// </summary>
	public readonly static Dictionary<ChatMessageChannel, Color> messageChannelColor = new Dictionary<ChatMessageChannel, Color>()
    {	// 留给外部系统显示的消息类型及颜色定义 -----------------------名称 聊天频道 ID 字段 商用 允许修改颜色
        {ChatMessageChannel.EMSGTYPE_PRIVATE        , new Color32(141, 50, 171, 255)}, // 私聊		私聊无所谓颜色，不允许修改					
        {ChatMessageChannel.EMSGTYPE_NATIVE         , new Color32(138, 138, 138, 255)}, // 本地频道		灰色 偏黑 不允许修改			
        {ChatMessageChannel.EMSGTYPE_TEAM           , new Color32(35, 159, 255, 255)}, // 队伍频道 	蓝绿色 允许修改			
        {ChatMessageChannel.EMSGTYPE_GUILD          , new Color32(145, 255, 19, 255)}, // 公会频道 	浅绿色 允许修改	
        {ChatMessageChannel.EMSGTYPE_WORLD          , new Color32(191, 191, 191, 255)}, // 世界频道		偏白色 允许修改					
        {ChatMessageChannel.EMSGTYPE_SECT           , new Color32(63, 174, 76, 255)}, // 阵营频道		青绿色 允许修改						
        {ChatMessageChannel.EMSGTYPE_SYSTEM         , new Color32(255, 213, 16, 255)}, // 系统频道		美工色/淡黄 不允许修改						
        {ChatMessageChannel.EMSGTYPE_ACTIVITY       , new Color32(255, 213, 16, 255)}, // 活动频道 		美工色/淡黄 不允许修改			
        {ChatMessageChannel.EMSGTYPE_TRUMPET        , new Color32(245, 128, 3, 255)}, // 喇叭频道		亮橙色 允许修改					
        {ChatMessageChannel.EMSGTYPE_NOTICE         , new Color32(255, 213, 16, 255)}, // ... 无                       美工色/淡黄 不允许修改
		// ---mask--------------------------
        {ChatMessageChannel.EMSGTYPE_ALL            , Color.white},
    };

	/// <summary>
	/// 保存聊天频道对应通用字体颜色编码
	/// </summary>
	public readonly static Dictionary<ChatMessageChannel, string> messageChannelColorCode = new Dictionary<ChatMessageChannel, string>()
    {	// 留给外部系统显示的消息类型及颜色定义 -----------------------名称 聊天频道 ID 字段 商用 允许修改颜色
        {ChatMessageChannel.EMSGTYPE_PRIVATE        , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_PRIVATE])}, // 私聊		私聊无所谓颜色，不允许修改					
        {ChatMessageChannel.EMSGTYPE_NATIVE         , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_NATIVE])}, // 本地频道		灰色 偏黑 不允许修改			
        {ChatMessageChannel.EMSGTYPE_TEAM           , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_TEAM])}, // 队伍频道 	蓝绿色 允许修改			
        {ChatMessageChannel.EMSGTYPE_GUILD          , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_GUILD])}, // 公会频道 	浅绿色 允许修改	
        {ChatMessageChannel.EMSGTYPE_WORLD          , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_WORLD])}, // 世界频道		偏白色 允许修改					
        {ChatMessageChannel.EMSGTYPE_SECT           , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_SECT])}, // 阵营频道		青绿色 允许修改						
        {ChatMessageChannel.EMSGTYPE_SYSTEM         , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_SYSTEM])}, // 系统频道		美工色/淡黄 不允许修改						
        {ChatMessageChannel.EMSGTYPE_NOTICE         , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_NOTICE])}, // ... 无                       美工色/淡黄 不允许修改
        {ChatMessageChannel.EMSGTYPE_ACTIVITY       , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_ACTIVITY])}, // 活动频道 		美工色/淡黄 不允许修改			
        {ChatMessageChannel.EMSGTYPE_TRUMPET        , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_TRUMPET])}, // 喇叭频道		亮橙色 允许修改					
		// ---mask--------------------------
        {ChatMessageChannel.EMSGTYPE_ALL            , ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_ALL])},
    };

	/// <summary>
	/// Titles shown as '[title]' before local messages when GenerateMessageView is asked to attach
	/// the channel. A channel with no entry gets no prefix.
	/// </summary>
	public readonly static Dictionary<ChatMessageChannel, string> ChatChannelTitle = new Dictionary<ChatMessageChannel, string>()
    {
        {ChatMessageChannel.EMSGTYPE_PRIVATE, S._("私聊")},
        {ChatMessageChannel.EMSGTYPE_NATIVE, S._("本地")},
        {ChatMessageChannel.EMSGTYPE_TEAM, S._("队伍")},
        {ChatMessageChannel.EMSGTYPE_GUILD, S._("公会")},
        {ChatMessageChannel.EMSGTYPE_WORLD, S._("世界")},
        {ChatMessageChannel.EMSGTYPE_SECT, S._("阵营")},
        {ChatMessageChannel.EMSGTYPE_SYSTEM, S._("系统")},
        {ChatMessageChannel.EMSGTYPE_NOTICE, S._("公告")},
        {ChatMessageChannel.EMSGTYPE_ACTIVITY, S._("活动")},
        {ChatMessageChannel.EMSGTYPE_TRUMPET, S._("喇叭")},
        {ChatMessageChannel.EMSGTYPE_ALL, S._("综合")},
    };

    /// <summary>
    /// 外部监听聊天消息委托定义
    /// </summary>
    /// <param name="message">消息</param>
    public delegate void NewMessageDelegate(ChatMessage message);
	/// <summary>
	/// Multicast delegate built by AddMessageListener and RemoveMessageListener. AddMessage invokes
	/// it once per dequeued message, and Reset sets it to null, dropping every listener.
	/// </summary>
	private static NewMessageDelegate message_listeners = null;

	/// <summary>
	/// Overwritten from Config.ChatMsgBannedMask near the end of Init, so any value set before Init
	/// is lost.
	/// </summary>
	public static int ChatMsgBannedMask = 0; // 频道屏蔽标记位

	/// <summary>
	/// 允许修改屏蔽开关的聊天频道
	/// </summary>
	public static List<ChatMessageChannel> channel_can_banned = new List<ChatMessageChannel>()
    {
        ChatMessageChannel.EMSGTYPE_WORLD,
        ChatMessageChannel.EMSGTYPE_NATIVE,
        ChatMessageChannel.EMSGTYPE_TEAM,
        ChatMessageChannel.EMSGTYPE_GUILD,
        ChatMessageChannel.EMSGTYPE_SECT,
        ChatMessageChannel.EMSGTYPE_ACTIVITY,
    };

    /// <summary>
    /// Default style for GenerateMessageView. Width measuring in the text loop uses the caller's
    /// style when one is passed.
    /// </summary>
    public static GUIStyle textStyle = new GUIStyle();
    /// <summary>
    /// Replaced in Init by a copy of CommonText.str22leftStyles[0] with wrapping off and clipping
    /// on. Until then it is a default GUIStyle.
    /// </summary>
    public static GUIStyle editStyle = new GUIStyle();

    /// <summary>
    /// Size reserved for an emote block. Init sets both sides to 40 * Utils.scaleX, so emotes stay
    /// square; at scaleX 1.5 an emote is 60 by 60.
    /// </summary>
    static Vector2 imageSize = new Vector2(30.0f, 30.0f);
    /// <summary>
    /// Maps lowercased face texture names to the textures loaded from Resources 'UI/face'. It is
    /// null before Init and after Free, which is how Init knows to load them.
    /// </summary>
    public static Dictionary<string, Texture2D> faceTextures = null;
    /// <summary>
    /// Lowercased face names in load order. GenerateMessageView looks up the two characters after
    /// '^' here, so only faces whose names are two characters long can match.
    /// </summary>
    static List<string> faceList = new List<string>();

    /// <summary>
    /// Voice icon and bar textures with their scaled rects, loaded and sized in Init.
    /// </summary>
    public static Texture2D voice_icon = null;
    public static Rect voice_icon_rect = default(Rect);
    public static Texture2D voice_bar = null;
    public static Rect voice_bar_rect = default(Rect);

    /// <summary>
    /// Bounding size of the voice icon and bar. It is what the layout reserves for a voice block.
    /// </summary>
    public static Rect voice_view_rect = default(Rect);

    /// <summary>
    /// Maps placeholder text shown in the input box, such as '[3,Sword]', to the encoded link
    /// string that replaces it on send. The Regist* methods add entries; only Reset removes them.
    /// </summary>
    public static Dictionary<string, string> input_hyperlink_to_show = new Dictionary<string, string>();
	/// <summary>
	/// Advances with each placeholder added, so bracketed keys stay unique even when two entries
	/// share a name; Dictionary.Add throws on a duplicate key.
	/// </summary>
	public static int hyperlink_to_show_counter = 0;

    /// <summary>
    /// 聊天消息缓冲队列
    /// 系统UI没有初始化完成之前的聊天消息先放入队列，
    /// 待系统UI及数据加载完成后，按顺序出队进入消息处理流程
    /// 避免UI还没初始化好就开始处理消息的问题
    /// </summary>
    private static Queue<ChatMessage> msgBuffer = new Queue<ChatMessage>();

    /// <summary>
    /// 聊天系统与其子系统(包括:聊天、私聊、悄悄话、
    /// 聊天显示GUI、指挥显示GUI一致的初始化状态标记)
    /// </summary>
    private static bool bInited = false;

    /// <summary>
    /// 标记添加一条新的消息监听
    /// </summary>
    /// <param name="event_call">监听消息</param>
    public static void AddMessageListener(NewMessageDelegate event_call)
    {
        // Delegate combination: adding the same handler twice makes it run twice per message, and
        // removing it once leaves one copy.
        message_listeners += event_call;
    }

    /// <summary>
    /// Removes the message listeners.
    /// 移除一条消息监听
    /// </summary>
    /// <param name="event_call">监听消息</param>
    public static void RemoveMessageListener(NewMessageDelegate event_call)
    {
        // Removing a handler that was never added leaves the delegate unchanged. Removing the last
        // one makes it null, which AddMessage checks.
        message_listeners -= event_call;
    }

    /// <summary>
    /// 聊天系统与其子系统(包括:聊天、私聊、悄悄话、
    /// 聊天显示GUI、指挥显示GUI)是否已初始化
    /// </summary>
    public static bool Inited
    {
        get
        {
            // Set true only at the end of Init and cleared by Free; Reset leaves it as it is.
            return bInited;
        }
    }

	/// <summary>
	/// 重置清除聊天系统UI相关数据
	/// </summary>
	public static void Reset()
    {
        // With listeners dropped, messages arriving after a reset are dequeued with no one to
        // receive them until the GUIs register again.
        message_listeners = null;
        // Placeholders and their counter are cleared together, so new keys restart at '[0,...]'
        // without colliding with old ones.
        input_hyperlink_to_show.Clear();
        hyperlink_to_show_counter = 0;

        // Messages still waiting for Init are discarded here, not delivered.
        msgBuffer.Clear();
		ChatMainGUI.Instance.Reset();
		ChatRoomGUI.Instance.Reset();
		ChatMiniGUI.Instance.Reset();
		ChatBillboardGUI.Instance.Reset();
		ChatBubbleGUI.Instance.Reset();

        Debuger.Log("重置聊天系统UI数据");
	}

    public static void Init()
    {
        // Free sets textStyle to null, so an Init after Free needs a fresh style before setting
        // its fields.
        if (textStyle == null)
        {
            textStyle = new GUIStyle();
        }
        // The common font at size 20, anchored lower left, with word wrap off because
        // GenerateMessageView wraps by rowWidth itself.
        textStyle.font = CommonFont.commonFont;
        textStyle.fontSize = CommonFont.Size20;
        textStyle.alignment = TextAnchor.LowerLeft;
        textStyle.normal.textColor = Color.white;
        textStyle.wordWrap = false;

        editStyle = new UnityEngine.GUIStyle(CommonText.str22leftStyles[0]);
        editStyle.wordWrap = false;
        editStyle.clipping = UnityEngine.TextClipping.Clip;

        imageSize.x = 40.0f * Utils.scaleX;
        imageSize.y = 40.0f * Utils.scaleX;

		// The sub-GUIs are reset before resources load. ChatRoomGUI is reset by Reset but not
		// here.
		ChatMiniGUI.Instance.Reset();
		ChatMainGUI.Instance.Reset();
		ChatBillboardGUI.Instance.Reset();
        ChatBubbleGUI.Instance.Reset();

		// ----
        if (faceTextures == null)
        {
            // Runs only while the dictionary is null: on the first Init or the first after Free.
            // Names must stay unique after lowercasing, since Add throws on a duplicate key.
            faceTextures = new Dictionary<string, Texture2D>();
            var textures = UnityEngine.Resources.LoadAll<Texture2D>("UI/face");
            for (int i = 0; i < textures.Length; i++)
            {
                faceList.Add(textures[i].name.ToLower());
                faceTextures.Add(textures[i].name.ToLower(), textures[i]);
            }
        }

        // Loading with 'as Texture2D' yields null when the asset is missing or is not a texture.
        voice_icon = UnityEngine.Resources.Load("UI/ui_yuyin", typeof(Texture2D)) as Texture2D;
        voice_bar = UnityEngine.Resources.Load("UI/ui_lutiao", typeof(Texture2D)) as Texture2D;
        // At scaleX 1 the icon is 18×32 and the bar 166×28 offset by (9, 2). voice_view_rect then
        // takes the larger width and height, 166×32.
        voice_icon_rect = new Rect(0.0f, 0.0f, 18.0f * Utils.scaleX, 32.0f * Utils.scaleX);
        voice_bar_rect = new Rect(9.0f * Utils.scaleX, 2.0f * Utils.scaleX, 166.0f * Utils.scaleX, 28.0f * Utils.scaleX);
        voice_view_rect = new Rect(0.0f, 0.0f, Mathf.Max(voice_icon_rect.width, voice_bar_rect.width), Mathf.Max(voice_icon_rect.height, voice_bar_rect.height));

        // 注册超链接事件
        ChatSystemManager.RegistChatHyperlinkEvent(new PlayerHyperlinkEvent());
        // Registration order matters. AnalyseHyperlink picks the first registered event whose
        // TAG_HEAD starts the text, so a head that is a prefix of another must be registered after
        // it.
        ChatSystemManager.RegistChatHyperlinkEvent(new PropHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new PetHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new ColorHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new GuildHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new GuildResponseHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new TeamHyeperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new CSRoomHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new ServerHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new NPCHyperlinkEvent()); // NPC超链，包含传送类型的NPC
        ChatSystemManager.RegistChatHyperlinkEvent(new GoForwardHyperlinkEvent()); // 传送(趋向)超链UI
        ChatSystemManager.RegistChatHyperlinkEvent(new SendCoordinateHyperlinkEvent()); // 发送坐标超链
        ChatSystemManager.RegistChatHyperlinkEvent(new MonsterHyperlinkEvent()); // 怪物链接事件

        ChatMsgBannedMask = Config.ChatMsgBannedMask;

        // 聊天系统所有子系统（包括 聊天，私聊，悄悄话，聊天及指挥UI）
        // 初始化完成之后，才将bInited标记设为已初始化完成
        bInited = true;
    }

    public static void AddMessage(ChatMessage msg)
    {
        // Every message is queued first, even after Init, so anything buffered earlier is
        // delivered before the new one.
        msgBuffer.Enqueue(msg);
        if (!bInited)   // 聊天系统未初始化完成前的消息进行缓存，初始化之后再出队进入聊天消息处理流程
            return;

        // Drains the whole queue in FIFO order. With no listener attached, messages are still
        // dequeued and so are lost.
        while (msgBuffer.Count > 0)
        {
            var message = msgBuffer.Dequeue();
            if (message_listeners != null)
            {
                message_listeners(message);
            }
        }
    }

    /// <summary>
    /// Recognizes a hyperlink at the start of content, which begins at a '&lt;' in the message
    /// text. It returns the parsed link or null. length is set to the characters covered by head,
    /// payload and end tag; it excludes any signature, whose 8 characters the caller skips itself.
    /// </summary>
    static ChatHyperlink AnalyseHyperlink(bool has_sign, string content, out int length)
    {
        ChatHyperlinkEvent chat_hyperlink_event = null;

        string head = string.Empty;
        string end = string.Empty;

		foreach (var link_tags in ChatSystemManager.ChatHyperlinkEvents)
        {
            // The first registered event whose TAG_HEAD prefixes the text wins. With no match,
            // length stays 0 and the result is null.
            if (content.StartsWith(link_tags.TAG_HEAD))
            {
                head = link_tags.TAG_HEAD;
                end = link_tags.TAG_END;
                chat_hyperlink_event = link_tags;
                break;
            }
        }

        length = 0;
        if (chat_hyperlink_event != null)
        {
            // The end tag is searched from the start of content, so its first occurrence anywhere
            // in the rest of the message closes the link. Without one, the caller treats the '<'
            // as plain text.
            int index = content.IndexOf(end, 0);
            if (index == -1)
            {
                return null;
            }

            // For a 6-character head, payload '1f,1' and a 7-character end tag, index is 10 and
            // length 17.
            length = index + end.Length;
            // At least one payload character must sit between head and end tag; an empty link is
            // rejected.
            if (index != -1 && index > head.Length)
            {
                string sign = content.Substring(length);
                string all = content.Substring(0, length);
                if (has_sign)
                {
                    // When signed, the text right after the link must begin with the link's hash
                    // as 8 lowercase hex digits. The hash is computed over the UTF-8 bytes of
                    // head, payload and end tag with ChatMessage.str_sign_seed. A mismatch rejects
                    // the link.
                    uint hash = ChatMessage.GenSign(Encoding.UTF8.GetBytes(all), ChatMessage.str_sign_seed);
                    if (!sign.StartsWith(hash.ToString("x8")))
                    {
						Debuger.Log(all + " : " + sign + " auth failed!");
                        return null;
                    }
                }

                // The payload alone is split on commas into positional fields: id, bind, quality,
                // level, clone id and title id. Missing trailing fields keep the defaults below.
                all = content.Substring(head.Length, index - head.Length);
				string[] vsDatas = all.Split(',');
				if (vsDatas.Length > 0)
                {
                    // vsDatas[0]是超链内部唯一标识，物品为ID，宠物为宠物ID，玩家为玩家ID等等
                    long id = -1;		// 物品/宠物/玩家等等	ID	必有字段
                    string bind = string.Empty;		// 物品是否绑定	Bind	只在物品中存在
                    int quality = -1;	// 物品品质	Quality	只在物品中存在
                    int level = 0;		// 宠物/玩家	Level	只在宠物和玩家中存在
                    int iCloneId = -1;	// 玩家 Id 
                    int iTitleId = -1;	// 物品TitleId

                    try
                    {
                        bool neg = false;
                        // Numbers are hex with an optional minus. Every '-' in the field is
                        // removed and the parsed value negated, so '-1f' gives -31.
                        if (vsDatas[0].Contains("-"))
                        {
                            vsDatas[0] = vsDatas[0].Replace("-", string.Empty);
                            neg = true;
                        }
                        // Base-16 parsing throws on an empty or non-hex field; the catch below
                        // turns that into a null link.
                        id = Convert.ToInt64(vsDatas[0], 16);
                        id = neg ? -id : id;
                        if (vsDatas.Length > 1)
                        {
                            // Bind is kept as raw text, not parsed.
                            bind = vsDatas[1];
                        }
                        if (vsDatas.Length > 2)
                        {
                            neg = false;
                            if (vsDatas[2].Contains("-"))
                            {
                                vsDatas[2] = vsDatas[2].Replace("-", string.Empty);
                                neg = true;
                            }
                            // A base-16 Int32 accepts up to 8 hex digits; a longer value throws
                            // OverflowException, which is also caught below.
                            quality = Convert.ToInt32(vsDatas[2], 16);
                            quality = neg ? -quality : quality;
                        }
                        if (vsDatas.Length > 3)
                        {
                            neg = false;
                            if (vsDatas[3].Contains("-"))
                            {
                                vsDatas[3] = vsDatas[3].Replace("-", string.Empty);
                                neg = true;
                            }
                            level = Convert.ToInt32(vsDatas[3], 16);
                            level = neg ? -level : level;
                        }
                        if (vsDatas.Length > 4)
                        {
                            neg = false;
                            if (vsDatas[4].Contains("-"))
                            {
                                vsDatas[4] = vsDatas[4].Replace("-", string.Empty);
                                neg = true;
                            }
                            iCloneId = Convert.ToInt32(vsDatas[4], 16);
                            iCloneId = neg ? -iCloneId : iCloneId;
                        }
                        if (vsDatas.Length > 5)
                        {
                            neg = false;
                            if (vsDatas[5].Contains("-"))
                            {
                                vsDatas[5] = vsDatas[5].Replace("-", string.Empty);
                                neg = true;
                            }
                            iTitleId = Convert.ToInt32(vsDatas[5], 16);
                            iTitleId = neg ? -iTitleId : iTitleId;
                        }

                        // Position and size start at zero; GenerateMessageView assigns the rect
                        // once it knows where the link lands.
                        return new ChatHyperlink(0.0f, 0.0f, 0.0f, id, bind, quality, level, iCloneId, iTitleId, chat_hyperlink_event);
                    }
                    catch (Exception e)
                    {
                        // Parse errors are only logged. The caller then renders the '<' as an
                        // ordinary character and moves on by one.
                        Debuger.Log(e.Message);
                        return null;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Lays out one chat message as rows of ViewBlocks plus clickable hyperlink rects, wrapping
    /// when the next piece would pass rowWidth. A prefix comes first: channel title or server name,
    /// then player title, then sender name. After it comes either one voice block or the scanned
    /// text. cur_x, cur_y and cur_height track the pen position and current row height; maxWidth
    /// and maxHeight give the finished view's size.
    /// </summary>
    public static MessageView GenerateMessageView(
        ChatMessage chatMessage, float rowWidth, 
        bool attachChannel = false, bool indentation = false, bool attachName = false, 
        string player_title = null, GUIStyle text_style = null)
    {
        if (chatMessage == null)
        {
            return null;    // 未产生一条聊天信息
        }

        if (text_style == null)
        {
            // Whichever style ends up here is used for every measurement in this method and is
            // handed to the MessageView.
            text_style = textStyle;
        }

        // Indexing throws KeyNotFoundException for a channel missing from messageChannelColorCode,
        // so every channel shown here needs a color entry.
        string color_code = messageChannelColorCode[chatMessage.channel];

        MessageView messageView = new MessageView(text_style);
        messageView.message = chatMessage;

        GUIContent guiContent = new GUIContent();

        // 一个字符的宽度
        float one_char_width = text_style.CalcSize(new GUIContent(S._("yY歪"))).y;    // 不同宽度的字符
        float cur_x = 0;     // 进行绘制的当前字幕的x坐标位置
        float cur_y = 0.0f;     // 进行绘制的当前字幕的y坐标位置
        float cur_height = one_char_width;    // 进行绘制的当前字幕的高度
        float indentation_x = 0.0f;

        // The first block holds the whole prefix; later pieces either append to the current block
        // or start new ones.
        ViewBlock viewBlock = new ViewBlock(cur_x, cur_y, cur_height);
        messageView.viewBlocks.Add(viewBlock);

        // 添加每条聊天信息代表的服务器标记
        if (chatMessage.senderServerID == -1)
        {
            // 本地消息，暂无来源服务器，基本是本地系统消息，对应的频道为系统频道
            if (attachChannel && ChatChannelTitle.ContainsKey(chatMessage.channel))
            {
                // Local messages (server id -1) get a channel tag only when asked and when the
                // channel has a title. The color tag is left open, so '</color>' is added only for
                // measuring.
                viewBlock.content += ViewBlock.ColorTextS(string.Format("[{0}]", ChatChannelTitle[chatMessage.channel]), color_code);
                guiContent.text = viewBlock.content + "</color>";
                viewBlock.rect.width = text_style.CalcSize(guiContent).x;
                cur_x = viewBlock.rect.xMax;

                messageView.maxWidth = Mathf.Max(messageView.maxWidth, cur_x);
            }
        }
        else
        {
            // 服务器消息，标记来源服务器名字
            ServerInfo serverInfo = Control.messageHandler.GetServerList().GetServerByID(chatMessage.senderServerID);
            // Messages from a server get the server name instead, whatever attachChannel says. An
            // unknown server id adds nothing.
            if (serverInfo != null)
            {
                viewBlock.content += ViewBlock.ColorTextS(string.Format("[{0}]", serverInfo.name), color_code);
                guiContent.text = viewBlock.content + "</color>";
                viewBlock.rect.width = text_style.CalcSize(guiContent).x;
                cur_x = viewBlock.rect.xMax;

                messageView.maxWidth = Mathf.Max(messageView.maxWidth, cur_x);
            }
        }

        if (player_title != null && player_title.Length > 0)
        {
            // 玩家称谓
            viewBlock.content += "</color>";
            // The channel color is closed before the title, which is appended exactly as given.
            viewBlock.content += player_title;

            guiContent.text = viewBlock.content;
            viewBlock.rect.width = text_style.CalcSize(guiContent).x;
            cur_x = viewBlock.rect.xMax;

            messageView.maxWidth = Mathf.Max(messageView.maxWidth, cur_x);
        }

        // The sender name is added only when asked, never for system messages, and only for a
        // positive sender id.
        if (attachName && chatMessage.channel != ChatMessageChannel.EMSGTYPE_SYSTEM && chatMessage.senderID > 0)
        {
            // The name link starts at the prefix's right edge with zero width. The branches below
            // widen it; for a private message sent by the local player they also shift it past
            // '对', so only the recipient name is covered.
            ChatHyperlink hyperlink = new ChatHyperlink(cur_x, cur_y, cur_height, -1, string.Empty, -1, 0, -1, -1, null);
            // Uses the event registered with head '<wanj>' for the name link.
            hyperlink.chat_hyperlink_event = ChatSystemManager.ChatHyperlinkEvents.Find((item) => { return item.TAG_HEAD == "<wanj>"; });
            // The link rect is recorded only if the event allows cross-server use, the message is
            // local, or the sender is on the current login server. Otherwise the name is still
            // shown.
            if (hyperlink.chat_hyperlink_event.CAN_CROSS_SERVER || chatMessage.senderServerID == -1 || chatMessage.senderServerID == Control.messageHandler.GetServerList().GetCurLoginSever().id)
            {
                messageView.hyperlinks.Add(hyperlink);
            }
            if (viewBlock.content.Length > 0 && !viewBlock.content.EndsWith("</color>"))
            {
                // 玩家发言与频道框颜色分开
                viewBlock.content += "</color>";
            }

            if (chatMessage.channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                Debuger.Log("chatMessage.senderID:" + chatMessage.senderID + "  chatMessage.recverID:" + chatMessage.recverID);
                // When the local player sent it, the link targets the recipient, with -1 for
                // profession and 0 for server. Otherwise it targets the sender, with their
                // profession and server.
                if (chatMessage.senderID == PlayerManager.player.id)
                {
                    string recverName = '[' + chatMessage.recverName + ']';
                    guiContent.text = S._("对");
                    hyperlink.rect.x += text_style.CalcSize(guiContent).x;
                    guiContent.text = recverName;
                    hyperlink.rect.width += text_style.CalcSize(guiContent).x;
                    hyperlink.SetData(chatMessage.recverID, chatMessage.recverName, -1, 0, -1, -1);
                    // Ends with the channel color tag still open after '说:', so following text
                    // inherits it until a block closes it.
                    viewBlock.content += string.Format(S._("<color={0}>对</color><color={1}>{2}</color><color={3}>说:"),
                        color_code, PlayerNameColorCode, recverName, color_code);
                }
                else
                {
                    string senderName = '[' + chatMessage.senderName + ']';
                    guiContent.text = senderName;
                    hyperlink.rect.width += text_style.CalcSize(guiContent).x;
                    hyperlink.SetData(chatMessage.senderID, chatMessage.senderName, (int)chatMessage.senderProfession, chatMessage.senderServerID, -1, -1);
                    viewBlock.content += string.Format(S._("<color={0}>{1}</color><color={2}>对我说:"),
                        PlayerNameColorCode, senderName, color_code);
                }
            }
            else
            {
                string senderName = '[' + chatMessage.senderName + ']';
                guiContent.text = senderName;
                hyperlink.rect.width += text_style.CalcSize(guiContent).x;
                hyperlink.SetData(chatMessage.senderID, chatMessage.senderName, (int)chatMessage.senderProfession, chatMessage.senderServerID, -1, -1);
                // The player's own name uses SelfNameColorCode and others use PlayerNameColorCode.
                // The ':' opens the channel color for the text that follows.
                if (chatMessage.senderID == PlayerManager.player.id)
                {
                    viewBlock.content = viewBlock.content
                        + ViewBlock.ColorTextSE(senderName, SelfNameColorCode)
                        + ViewBlock.ColorTextS(":", color_code);
                }
                else
                {
                    viewBlock.content = viewBlock.content
                        + ViewBlock.ColorTextSE(senderName, PlayerNameColorCode)
                        + ViewBlock.ColorTextS(":", color_code);
                }
            }
            // The whole prefix block is remeasured as one string, and that width replaces the
            // partial widths set above.
            guiContent.text = viewBlock.content + "</color>";
            viewBlock.rect.width = text_style.CalcSize(guiContent).x;
            cur_x = viewBlock.rect.xMax;

            messageView.maxWidth = Mathf.Max(messageView.maxWidth, cur_x);
        }


        // ok,所有前处理完毕，记录缩进偏移
        if (indentation)
        {
            // With indentation, wrapped rows start under the end of the prefix instead of at x 0.
            indentation_x = cur_x;
        }

        if (chatMessage.voice_data)
        {
            // A voice message shows no text, only one voice block after the prefix.
            if (viewBlock.content.Length > 0 && !viewBlock.content.EndsWith("</color>"))
            {
                // 玩家发言与频道框颜色分开
                viewBlock.content += "</color>";
            }

            // 如果可以换行就换行(语音)
            if (viewBlock.rect.xMax + voice_view_rect.width > rowWidth)
            {
                // The prefix block is not split. If the voice block would pass rowWidth, it starts
                // a new row at the indent.
                messageView.maxWidth = Mathf.Max(messageView.maxWidth, viewBlock.rect.xMax);
                cur_x = indentation_x;
                cur_y += cur_height;
            }
            // 根据 语音块与文字阻块 的 高度以及行距 ， 从而调整上一行的矩阵高度
            cur_height = voice_view_rect.height + 2;
            // Raises every block on the voice row to the voice height, walking back from the
            // newest block until one has another y; this relies on blocks being appended row by
            // row. Links on that row get the same treatment below. cur_height is 2 more than the
            // voice height, so the next row sits 2 px lower.
            for (int i = messageView.viewBlocks.Count - 1; i >= 0; i--)
            {
                if (messageView.viewBlocks[i].rect.y == cur_y)
                {
                    messageView.viewBlocks[i].rect.height = voice_view_rect.height;
                }
                else
                {
                    break;
                }
            }
            for (int i = messageView.hyperlinks.Count - 1; i >= 0; i--)
            {
                if (messageView.hyperlinks[i].rect.y == cur_y)
                {
                    messageView.hyperlinks[i].rect.height = voice_view_rect.height;
                }
                else
                {
                    break;
                }
            }

            viewBlock = new ViewBlock(cur_x, cur_y, cur_height);
            messageView.viewBlocks.Add(viewBlock);

            viewBlock.voice_data = chatMessage.voice_data;
            viewBlock.type = ViewBlockType.Voice;
            viewBlock.rect.width = voice_view_rect.width;
            viewBlock.rect.height = voice_view_rect.height;
            // Duration is data length over frequency times channels: 88200 at 44100 Hz with 2
            // channels gives '1.0s'.
            viewBlock.content = string.Format("{0:F1}s",
                ((float)chatMessage.voice_data.data.Length / (chatMessage.voice_data.frequency * chatMessage.voice_data.channels)));

            cur_x = viewBlock.rect.xMax;
        }
        else
        {
            // With no text, the view holds only the prefix and is returned at once.
            if (chatMessage.messageText == null ||
                chatMessage.messageText.Length == 0)
            {
                return messageView;
            }
            // Newlines are removed from the message itself, so the caller's ChatMessage keeps the
            // stripped text.
            chatMessage.messageText = chatMessage.messageText.Replace("\n", string.Empty);

            if (BreakMode == TextBreakMode.word_break)
            {
                // The trailing space makes the last word end at a delimiter like the others; it is
                // also written back into the message.
                chatMessage.messageText += ' ';
            }

            int length = chatMessage.messageText.Length;
            // i advances by whatever each branch consumed: a whole link, three characters for an
            // emote, or one character or word.
            for (int i = 0; i < length; )
            {
                if (chatMessage.messageText[i] == '<')
                {
                    int hyper_link_length = 0;
                    // A '<' that does not start a valid link falls through to the plain-text path
                    // below.
                    ChatHyperlink hyperlink = AnalyseHyperlink(chatMessage.hasSign, chatMessage.messageText.Substring(i), out hyper_link_length);
                    if (hyperlink != null)
                    {
                        // Link width is measured on its bracketed display text '[name]', not on
                        // the raw tag.
                        guiContent.text = '[' + hyperlink.sSecond + ']';

                        Vector2 hyper_link_size = text_style.CalcSize(guiContent);

                        if (viewBlock.content.Length > 0 && !viewBlock.content.EndsWith("</color>"))
                        {
                            // 玩家发言与频道框颜色分开
                            viewBlock.content += "</color>";
                        }

                        // 如果可以换行就换行(链接)
                        if (viewBlock.rect.xMax + hyper_link_size.x > rowWidth)
                        {
                            // A link is never split. If it would pass rowWidth, it moves to a
                            // fresh block at the indent on the next row.
                            messageView.maxWidth = Mathf.Max(messageView.maxWidth, viewBlock.rect.xMax);
                            cur_x = indentation_x;
                            cur_y += cur_height;
                            cur_height = one_char_width;

                            viewBlock = new ViewBlock(cur_x, cur_y, cur_height);
                            messageView.viewBlocks.Add(viewBlock);
                        }
                        hyperlink.rect = new Rect(cur_x, cur_y, hyper_link_size.x, cur_height);
                        // Same cross-server rule as the name link; a link that fails it is still
                        // drawn as colored text.
                        if (hyperlink.chat_hyperlink_event.CAN_CROSS_SERVER || chatMessage.senderServerID == -1 || chatMessage.senderServerID == Control.messageHandler.GetServerList().GetCurLoginSever().id)
                        {
                            messageView.hyperlinks.Add(hyperlink);
                        }
                        // The event may supply its own color; an empty string falls back to the
                        // channel color.
                        string str_color = hyperlink.chat_hyperlink_event.TextColor(hyperlink);
                        if (str_color.Length == 0) str_color = color_code;
                        viewBlock.content += ViewBlock.ColorTextSE('[' + hyperlink.sSecond + ']', str_color);

                        // Width is added rather than remeasured, so the block's width is the sum
                        // of its pieces until a text word remeasures it.
                        viewBlock.rect.width += hyper_link_size.x;
                        viewBlock.rect.height = cur_height;
                        cur_x = viewBlock.rect.xMax;

                        messageView.maxWidth = Mathf.Max(messageView.maxWidth, cur_x);

                        if (chatMessage.hasSign)
                        {
                            // A signed link is followed by its 8 hex signature characters, which
                            // are skipped so they never show.
                            i += hyper_link_length + 8;
                        }
                        else
                        {
                            i += hyper_link_length;
                        }

                        continue;
                    }
                }
                else if (chatMessage.messageText[i] == '^' && (i + 2) < length)
                {
                    // '^' plus the next two characters, lowercased, names an emote; the (i + 2) <
                    // length test ensures both characters exist. A '^' with no matching face is
                    // ordinary text.
                    string suspect_face = chatMessage.messageText.Substring(i + 1, 2).ToLower();
                    int face_index = faceList.IndexOf(suspect_face);
                    if (face_index != -1)
                    {
                        // 添加表情节点及表情节点排版
                        cur_x = cur_x + 3;
                        // An emote gets its own block. An empty current block is reused rather
                        // than left behind. cur_x was first moved 3 px right as spacing.
                        if (viewBlock.content.Length > 0)
                        {
                            if (!viewBlock.content.EndsWith("</color>"))
                            {
                                // 玩家发言与频道框颜色分开
                                viewBlock.content += "</color>";
                            }
                            viewBlock = new ViewBlock(cur_x, cur_y, imageSize.y);
                            messageView.viewBlocks.Add(viewBlock);
                        }
                        viewBlock.type = ViewBlockType.Image;
                        viewBlock.content = suspect_face;

                        // 如果可以换行就换行(表情)
                        if (cur_x + imageSize.x > rowWidth)
                        {
                            // If the emote does not fit, it moves to the indent on the next row.
                            // Otherwise, a row shorter than the emote has all its blocks and links
                            // raised to the emote height.
                            messageView.maxWidth = Mathf.Max(messageView.maxWidth, cur_x);
                            cur_x = indentation_x;
                            cur_y += cur_height;
                        }
                        else if (cur_height < imageSize.y)
                        {
                            for (int j = messageView.viewBlocks.Count - 1; j >= 0; j--)
                            {
                                if (messageView.viewBlocks[j].rect.y == cur_y)
                                {
                                    messageView.viewBlocks[j].rect.height = imageSize.y;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            for (int j = messageView.hyperlinks.Count - 1; j >= 0; j--)
                            {
                                if (messageView.hyperlinks[j].rect.y == cur_y)
                                {
                                    messageView.hyperlinks[j].rect.height = imageSize.y;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        // The emote block and the row height are the image height plus 2, so the
                        // next row sits 2 px below the image.
                        cur_height = imageSize.y + 2;
                        viewBlock.rect.x = cur_x;
                        viewBlock.rect.y = cur_y;
                        viewBlock.rect.height = cur_height;
                        viewBlock.rect.width = imageSize.x;
                        cur_x += viewBlock.rect.width;

                        // 添加表情节点排版逻辑
                        viewBlock = new ViewBlock(cur_x, cur_y, imageSize.y);
                        // A fresh empty block follows the emote, so text after it does not append
                        // to the image block.
                        messageView.viewBlocks.Add(viewBlock);

                        // Skips the '^' and the two-character code.
                        i += 3;

                        continue;
                    }
                }


                // all_break takes one character per step.
                int increase_length = 1;
                if (BreakMode == TextBreakMode.word_break)
                {
                    char[] del_chars = { ' ', '<', '^' };
                    // Takes up to and including the next space, or up to but not including the next
                    // '<' or '^'. If none remains, the Max keeps the step at 1 character, and the
                    // Min stops it at the end of the string.
                    int del_index = chatMessage.messageText.IndexOfAny(del_chars, i);
                    // In 'ab cd' at i 0 the space is at 2, giving 3 characters ('ab '). In 'ab^xy'
                    // the '^' at 2 gives 2 ('ab'). A '<' at i itself gives 0, which is raised to
                    // 1.
                    increase_length = Mathf.Min(Mathf.Max(1, del_index - i + ((del_index >= 0 && chatMessage.messageText[del_index] == ' ') ? 1 : 0)), chatMessage.messageText.Length - i);
                }

                string word = chatMessage.messageText.Substring(i, increase_length);
                guiContent.text = word;
                // Measured with text_style, so a custom style passed by the caller is used to
                // decide wrapping.
                float max_width = viewBlock.rect.xMax + text_style.CalcSize(guiContent).x;
                // A word that does not fit opens a new row. A word wider than rowWidth on its own
                // still lands on the new row and extends past rowWidth, and maxWidth then records
                // that width.
                if (max_width > rowWidth)
                {
                    if (viewBlock.content.Length > 0 && !viewBlock.content.EndsWith("</color>"))
                    {
                        // 玩家发言与频道框颜色分开
                        viewBlock.content += "</color>";
                    }

                    // The new block starts with an opened channel color tag, so the tag check
                    // below does not add another.
                    viewBlock = new ViewBlock(0.0f, 0.0f, 0.0f);
                    viewBlock.content = ViewBlock.ColorTextS(string.Empty, color_code);
                    messageView.viewBlocks.Add(viewBlock);

                    cur_x = indentation_x;
                    cur_y += cur_height;
                    cur_height = one_char_width;

                    viewBlock.rect.x = cur_x;
                    viewBlock.rect.y = cur_y;
                    viewBlock.rect.width = 0.0f;
                }
                // Reopens the channel color when the block is empty or its last tag was closed,
                // for example after a link or the sender name.
                if (viewBlock.content.Length == 0 ||
                    viewBlock.content.EndsWith("</color>"))
                {
                    viewBlock.content += ViewBlock.ColorTextS(string.Empty, color_code);
                }
                viewBlock.content += word;

                // The whole block is remeasured with the tag closed, instead of summing word
                // widths.
                guiContent.text = viewBlock.content + "</color>";
                viewBlock.rect.width = text_style.CalcSize(guiContent).x;
                viewBlock.rect.height = cur_height;
                cur_x = viewBlock.rect.xMax;

                i += increase_length;

                messageView.maxWidth = Mathf.Max(messageView.maxWidth, viewBlock.rect.xMax);
            }
            // Closes the final block's open color tag so its markup is balanced before drawing.
            if (viewBlock.content.Length > 0 && !viewBlock.content.EndsWith("</color>"))
            {
                // 玩家发言与频道框颜色分开
                viewBlock.content += "</color>";
            }
        }
        // Total height is the top of the last row plus that row's height: two text rows of 22 give
        // 22 + 22 = 44.
        messageView.maxHeight = cur_y + cur_height;
        messageView.maxWidth = Mathf.Max(messageView.maxWidth, cur_x);
        return messageView;
    }

    /// <summary>
    /// Values for BreakMode; GenerateMessageView shows how each one advances through text.
    /// </summary>
    public enum TextBreakMode : int
    {
        all_break = 0,
        word_break = 1,
    }

    /// <summary>
    /// Forwards the click to the event stored on the link when it was parsed or laid out.
    /// </summary>
    public static void HandleLinkClicked(ChatHyperlink hyperlink)
    {
        hyperlink.chat_hyperlink_event.OnClick(hyperlink);
    }

    /// <summary>
    /// Validates and sends the input line. content, channel, target_id and target_name are ref
    /// parameters, so the input UI sees the cleared text and any redirected channel or target.
    /// </summary>
    public static void SendChatMessage(ref string content, ref ChatMessageChannel channel, ref int target_id, ref string target_name, ChatSystemManager.SendMessageFailedDelegate on_send_failed)
    {
		if (ChatSystemManager.IsSendingMessage)
        {
            // Refuses while a send is still in progress, leaving the input unchanged.
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您发送消息过于频繁,请稍后再试"), Color.red));
            return;
        }
		// Only trailing whitespace is trimmed, and the trimmed text is written back to the caller.
		content = content.TrimEnd();
		// 跳过空白字符
		if (content.Length == 0)
		{
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("无法发送空白字符")));
            return;
		}

        bool is_input_private = false;
        long input_private_id = -1;
        string input_private_name = string.Empty;

        // 输入的消息以@开始，无论当前窗口是什么频道都变为私聊频道
        if (content.StartsWith("@"))
        {
            // '@Bob:hi' becomes a private message to 'Bob' with text 'hi'. The ':' must follow at
            // least one name character, so '@:hi' is sent unchanged on the current channel.
            int first_reason = content.IndexOf(':');
            if (first_reason > 1)
            {
                input_private_name = content.Substring(1, first_reason - 1);
                content = content.Substring(first_reason + 1);

                channel = ChatMessageChannel.EMSGTYPE_PRIVATE;
                is_input_private = true;
            }
        }

        // A private message with no target name falls back to the local channel. A name other than
        // the current target replaces the target with id -1, so the message is addressed by name.
        if (channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
        {
            // 输入非@消息, 或者 发送的私聊对象是悄悄话界面私聊对象
            if (!is_input_private)
            {
                input_private_name = target_name;
            }

            // Checked first, so '@' followed by the player's own name is refused as well.
            if (input_private_name == PlayerManager.player.strName)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("不能向自己发送私聊消息"), Color.red));
                return;
            }
            else if (input_private_name.Length > 0 && input_private_name == target_name)
            {
                // The stored id is used only when the name matches the current target.
                input_private_id = target_id;
            }
            else if (input_private_name.Length > 0)
            {
                target_name = input_private_name;
                target_id = -1;
            }
            else
            {
                target_name = string.Empty;
                target_id = -1;
                channel = ChatMessageChannel.EMSGTYPE_NATIVE;
            }
        }

        // 替换发送内容的普通文本形式超链为标准超链形式
        string message_content = content;
        // Each placeholder from the Regist* methods found in the text is swapped for its encoded
        // link; content itself keeps the text as typed.
        foreach (string hyper_link in input_hyperlink_to_show.Keys)
        {
            if (message_content.Contains(hyper_link))
            {
                message_content = message_content.Replace(hyper_link, input_hyperlink_to_show[hyper_link]);
            }
        }

        // On failure, content keeps its trimmed form with any '@name:' removed, so the player can
        // retry.
        if (ChatSystemManager.SendChatMessage(true, message_content, channel, input_private_id, input_private_name, null, on_send_failed))
        {
            // 发送成功后清空输入内容
            content = string.Empty;
        }

        return;
    }

    // 释放聊天系统UI相关的数据与资源
    public static void Free()
    {
		// Clearing the flag first makes AddMessage buffer again until the next Init.
		bInited = false;
		// Init rebuilds the style when it finds it null.
		textStyle = null;

        // 释放表情资源
        if (faceTextures != null)
        {
            foreach (var texture in faceTextures.Values)
            {
                // Each face texture is unloaded and the dictionary set to null, which makes the
                // next Init load them again.
                Resources.UnloadAsset(texture);
            }
            faceTextures.Clear();
            faceTextures = null;
        }
    }

    /// <summary>
    /// Adds the player to the chat room GUI and opens it.
    /// </summary>
    public static void SetToPrivateChat(int playerID, string playerName, byte profession)
    {
        ChatRoomGUI.Instance.AddChatMember(playerID, playerName, profession);
        Control.guiManager.OpenGUI(ChatRoomGUI.Instance);
    }

    /// <summary>
    /// Builds the encoded prop link and returns the short placeholder the input box shows for it;
    /// SendChatMessage swaps it back. The player id is cast to int for the link. A null prop
    /// returns null and registers nothing.
    /// </summary>
    public static string RegistPropInfo(Props prop)
    {
        if (prop == null)
        {
            return null;
        }
        string message_content = ChatMessage.PropString(prop.id, prop.strName, 
            prop.iPropsId,prop.iQuality, (int)PlayerManager.player.id  );

        // With counter 3 and a prop named 'Sword', the key is '[3,Sword]'.
        string show_content = string.Format("[{0},{1}]", hyperlink_to_show_counter, prop.strName);
        input_hyperlink_to_show.Add(show_content, message_content);
        hyperlink_to_show_counter++;
        return show_content;
    }

    /// <summary>
    /// Same pattern as RegistPropInfo, for a pet link keyed on the pet's name.
    /// </summary>
    public static string RegistPetInfo(string name, int role, int pet, int quality)
    {
        string message_content = ChatMessage.PetString(pet, name, role, quality);

        string show_content = string.Format("[{0},{1}]", hyperlink_to_show_counter, name);
        input_hyperlink_to_show.Add(show_content, message_content);
        hyperlink_to_show_counter++;
        return show_content;
    }

    /// <summary>
    /// Same pattern for a player link, passing fixed 0 and -1 for the last two fields.
    /// </summary>
    public static string RegistPlayerInfo(int role_id, string name)
    {
        string message_content = ChatMessage.PlayerString(role_id, name, 0, -1);

        string show_content = string.Format("[{0},{1}]", hyperlink_to_show_counter, name);
        input_hyperlink_to_show.Add(show_content, message_content);
        hyperlink_to_show_counter++;
        return show_content;
    }

    /// <summary>
    /// Same pattern for a team link; tip_sting is both encoded and shown as the placeholder text.
    /// </summary>
    public static string RegistTeamInfo(int team_id, int scene_id, string tip_sting)
    {
        string message_content = ChatMessage.TeamString(team_id, scene_id, tip_sting);

        string show_content = string.Format("[{0},{1}]", hyperlink_to_show_counter, tip_sting);
        input_hyperlink_to_show.Add(show_content, message_content);
        hyperlink_to_show_counter++;
        return show_content;
    }

    /// <summary>
    /// Same pattern for a guild link, shown under the guild name.
    /// </summary>
    public static string RegistGuildInfo(long guild_id, string guild_name)
    {
        string message_content = ChatMessage.GuildString(guild_id, guild_name);

        string show_content = string.Format("[{0},{1}]", hyperlink_to_show_counter, guild_name);
        input_hyperlink_to_show.Add(show_content, message_content);
        hyperlink_to_show_counter++;
        return show_content;
    }

    /// <summary>
    /// The placeholder has no name, only the counter and the translated prompt, for example
    /// '[2,点击响应]'.
    /// </summary>
    public static string RegistGuildRespInfo(long guild_id)
    {
        string message_content = ChatMessage.GuildResponseString(guild_id);

        string show_content = string.Format(S._("[{0},点击响应]"), hyperlink_to_show_counter);
        input_hyperlink_to_show.Add(show_content, message_content);
        hyperlink_to_show_counter++;
        return show_content;
    }

    /// <summary>
    /// Keys on scene name and rounded x and z, not on the counter: position (12.6, 0, 40.2) in
    /// 'Town' gives 'Town(13,40)'. The same spot again returns the existing key without adding.
    /// Points differing only in y or line_id share the first mapping.
    /// </summary>
    public static string RegistCoordInfo(int scene_id, string scene_name, Vector3 position, int line_id)
    {
        string message_content = ChatMessage.CoordinateString(scene_id, scene_name, position, line_id);

        string show_content = string.Format("{0}({1:F0},{2:F0})", scene_name, position.x, position.z);
		if (!input_hyperlink_to_show.ContainsKey(show_content))
		{
			input_hyperlink_to_show.Add(show_content, message_content);
			hyperlink_to_show_counter++;
		}
        return show_content;
    }

    /// <summary>
    /// Guarded by ContainsKey like RegistCoordInfo, but the key includes the counter, which
    /// advances only when an entry is added.
    /// </summary>
    public static string RegistColorInfo(string content, uint clr)
    {
        string message_content = ChatMessage.ColorString(clr, content);

        string show_content = string.Format("[{0},{1}]", hyperlink_to_show_counter, content);
		if (!input_hyperlink_to_show.ContainsKey(show_content))
		{
			input_hyperlink_to_show.Add(show_content, message_content);
			hyperlink_to_show_counter++;
		}
        return show_content;
    }

    // 必须连长度也一并即使更改，所以传引用并不好适用
    public static string CutStringEN(string str, int length)
    {
        // Truncates to a weighted budget where characters in U+2E80–U+FE4F, the CJK ranges, count
        // 3 and all others 1. The cut falls before the character that would exceed the budget:
        // 'ab中文' with length 5 counts 1, 2, 5, 8 and returns 'ab中'.
        int count = 0;
        for (int i = 0, j = str.Length; i < j; ++i)
        {
            int chr = str[i];
            count += (chr >= 0x2E80 && chr <= 0xFE4F) ? 3 : 1;
            if (count > length)
            {
                str = str.Remove(i);
                break;
            }
        }
        return str;
    }
    /// <summary>
    /// Same weighting as CutStringEN, summed over the whole string: 'ab中' gives 5.
    /// </summary>
    public static int StringLengthEN(string str)
    {
        int count = 0;
        for (int i = 0; i < str.Length; i++)
        {
            int chr = str[i];
            count += (chr >= 0x2E80 && chr <= 0xFE4F) ? 3 : 1;
        }

        return count;
    }

    /// <summary>
    /// Half the weighted length, rounded down by integer division: 'ab中' gives 5 / 2 = 2.
    /// </summary>
    public static int StringLengthCH(string str)
    {
        int count = 0;
        for (int i = 0; i < str.Length; i++)
        {
            int chr = str[i];
            count += (chr >= 0x2E80 && chr <= 0xFE4F) ? 3 : 1;
        }

        return count / 2;
    }

    /// <summary>
    /// Scratch list reused by GetShowChannels. It is cleared on each call, and callers get an array
    /// copy, so later calls don't change earlier results.
    /// </summary>
    static List<ChatMessageChannel> showChannals = new List<ChatMessageChannel>();

    /// <summary>
    /// Lists the chat tabs a message on msgChannel appears in: ALL first, plus a tab for the listed
    /// cases. NOTICE goes to the SYSTEM tab, giving [ALL, SYSTEM]. Channels with no case, such as
    /// SECT or TRUMPET, appear only under ALL.
    /// </summary>
    private static ChatMessageChannel[] GetShowChannels(ChatMessageChannel msgChannel)
    {
        showChannals.Clear();

        // 所有消息都添加到综合频道
        showChannals.Add(ChatMessageChannel.EMSGTYPE_ALL);

        switch (msgChannel)
        {
            case ChatMessageChannel.EMSGTYPE_ALL:
                {
                    break;
                }
            case ChatMessageChannel.EMSGTYPE_WORLD:
                {
                    showChannals.Add(ChatMessageChannel.EMSGTYPE_WORLD);
                    break;
                }
            case ChatMessageChannel.EMSGTYPE_PRIVATE:
                {
                    showChannals.Add(ChatMessageChannel.EMSGTYPE_PRIVATE);
                    break;
                }
            case ChatMessageChannel.EMSGTYPE_NATIVE:
                {
                    showChannals.Add(ChatMessageChannel.EMSGTYPE_NATIVE);
                    break;
                }
            case ChatMessageChannel.EMSGTYPE_SYSTEM:
            case ChatMessageChannel.EMSGTYPE_NOTICE:
                {
                    showChannals.Add(ChatMessageChannel.EMSGTYPE_SYSTEM);
                    break;
                }
            case ChatMessageChannel.EMSGTYPE_TEAM:
                {
                    showChannals.Add(ChatMessageChannel.EMSGTYPE_TEAM);
                    break;
                }
            case ChatMessageChannel.EMSGTYPE_GUILD:
                {
                    showChannals.Add(ChatMessageChannel.EMSGTYPE_GUILD);
                    break;
                }
            case ChatMessageChannel.EMSGTYPE_ACTIVITY:
                {
                    showChannals.Add(ChatMessageChannel.EMSGTYPE_ACTIVITY);
                    break;
                }
        }

        return showChannals.ToArray();
    }

    /// <summary>
    /// Draws a button and reports a click only when no other GUI is open and the input manager's
    /// state allows it. GUI.Button runs first, so the button is drawn either way. An accepted click
    /// also sets SceneManager.isTouchGUIButton.
    /// </summary>
    static bool GUIButton(Rect rc, string str, GUIStyle gs)
    {
        bool isReady = !Control.guiManager.IsHaveOpenGUI() && Control.inputManager.GetState();
        if (GUI.Button(rc, str, gs) && isReady)
        {
            SceneManager.isTouchGUIButton = true;
            return true;
        }
        return false;
    }
}
