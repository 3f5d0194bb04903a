/*
 * Keeps client-side chat state and handles chat network traffic: it builds outgoing text, trumpet
 * and voice requests, parses server replies and pushed messages into ChatMessage objects, and
 * hands each one to ChatSystemGUI.AddMessage. Most protocol methods work in both directions
 * through an isReq flag: true builds and sends a Message with a fixed id, and false reads a reply
 * from the passed Message in a fixed field order. Static fields carry state from a request to its
 * reply, such as the last sent text, the pending failure callback and voice clips waiting for
 * acknowledgment. Init's reply fills in the cooldowns, the voice switch and the trumpet item, and
 * Reset clears part of this state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ChatSystemManager
{
	public delegate void SendMessageFailedDelegate(string content);

	// 发送消息来自哪个私聊对象
	public static string sLastChatPlayerName = string.Empty;
	/// <summary>
	/// Set together with the name above when a private text or voice request is sent, before the
	/// server confirms it; -1 is the value Reset restores.
	/// </summary>
	public static long lLastChatPlayerID     = -1L;

	// 发送失败以后可以重发
	public static string           LastSentContent = string.Empty;
	/// <summary>
	/// Assigned on every voice send request and not cleared by Reset, so it keeps the most recent
	/// clip even after a failed reply.
	/// </summary>
	public static VoiceManager.VoiceData LastSentVoice   = null;

	/// <summary>
	/// Single slot shared by SendChatMessage, SendTrumpetMessage and SendVoiceMessage. A send
	/// request stores its callback here and the matching reply clears it. A second request sent
	/// before the first reply replaces it, so that reply invokes the newer callback.
	/// </summary>
	private static SendMessageFailedDelegate on_message_sent_failed = null;

	/// <summary>
	/// True only between a send request that passed a non-null callback and the reply that clears
	/// it; a send made without a callback leaves this false even while the reply is pending.
	/// </summary>
	public static bool IsSendingMessage
	{
		get { return on_message_sent_failed != null; }
	}

	
	#region Protocol

	/// <summary>
	/// Prefix tags that HandleSystemMessage looks for at the start of a system message's tag
	/// string. A matching tag is stripped and sets the message's channel. No key is a prefix of
	/// another, so at most one can match.
	/// </summary>
	static readonly Dictionary<string, ChatMessageChannel> systemMsgTag = new Dictionary<string, ChatMessageChannel>()
	{
		{ "<private>",  ChatMessageChannel.EMSGTYPE_PRIVATE  },
		{ "<native>",   ChatMessageChannel.EMSGTYPE_NATIVE   },
		{ "<team>",     ChatMessageChannel.EMSGTYPE_TEAM     },
		{ "<guild>",    ChatMessageChannel.EMSGTYPE_GUILD    },
		{ "<world>",    ChatMessageChannel.EMSGTYPE_WORLD    },
		{ "<camp>",     ChatMessageChannel.EMSGTYPE_CAMP     },
		{ "<system>",   ChatMessageChannel.EMSGTYPE_SYSTEM   },
		{ "<notify>",   ChatMessageChannel.EMSGTYPE_NOTICE	 },
		{ "<activity>", ChatMessageChannel.EMSGTYPE_ACTIVITY },
		{ "<trumpet>",  ChatMessageChannel.EMSGTYPE_TRUMPET  },
	};

	// 聊天内容发送限制设置200字节约为63汉字
	private static int inputStringLimitEN = 200;

	/// <summary>
	/// Read-only view of the 200 limit; nothing in this class applies it to outgoing text.
	/// </summary>
	public static int InputStringLimitEN
	{
		get { return inputStringLimitEN; }
	}

	/// <summary>
	/// Casts the wire value to the enum and returns it only when it is one of the ten listed
	/// channels; any other id, for example one the server adds later, becomes EMSGTYPE_ALL. Init
	/// relies on this, so an unknown id there is stored under EMSGTYPE_ALL.
	/// </summary>
	public static ChatMessageChannel Protocol2Channel( short id )
	{
		if (ChatMessageChannel.EMSGTYPE_PRIVATE == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_PRIVATE;

		if (ChatMessageChannel.EMSGTYPE_NATIVE == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_NATIVE;

		if (ChatMessageChannel.EMSGTYPE_TEAM == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_TEAM;

		if (ChatMessageChannel.EMSGTYPE_GUILD == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_GUILD;

		if (ChatMessageChannel.EMSGTYPE_WORLD == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_WORLD;

		if (ChatMessageChannel.EMSGTYPE_CAMP == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_CAMP;

		if (ChatMessageChannel.EMSGTYPE_SYSTEM == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_SYSTEM;

		if (ChatMessageChannel.EMSGTYPE_NOTICE == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_NOTICE;

		if (ChatMessageChannel.EMSGTYPE_ACTIVITY == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_ACTIVITY;

		if (ChatMessageChannel.EMSGTYPE_TRUMPET == (ChatMessageChannel)id)
			return ChatMessageChannel.EMSGTYPE_TRUMPET;

		return ChatMessageChannel.EMSGTYPE_ALL;
	}

	/// <summary>
	/// For the ten listed channels this is a plain cast back to the enum's numeric value. Anything
	/// else, including EMSGTYPE_ALL and the -1 key used in the tables, is sent as the WORLD value,
	/// so the conversion does not round-trip with Protocol2Channel for those inputs.
	/// </summary>
	public static short Channel2Protocol( ChatMessageChannel chn )
	{
		if ( chn == ChatMessageChannel.EMSGTYPE_PRIVATE) { return (short)ChatMessageChannel.EMSGTYPE_PRIVATE; }
		if ( chn == ChatMessageChannel.EMSGTYPE_NATIVE) { return (short)ChatMessageChannel.EMSGTYPE_NATIVE; }
		if ( chn == ChatMessageChannel.EMSGTYPE_TEAM) { return (short)ChatMessageChannel.EMSGTYPE_TEAM; }
		if ( chn == ChatMessageChannel.EMSGTYPE_GUILD) { return (short)ChatMessageChannel.EMSGTYPE_GUILD; }
		if ( chn == ChatMessageChannel.EMSGTYPE_WORLD) { return (short)ChatMessageChannel.EMSGTYPE_WORLD; }
		if ( chn == ChatMessageChannel.EMSGTYPE_CAMP) { return (short)ChatMessageChannel.EMSGTYPE_CAMP; }
		if ( chn == ChatMessageChannel.EMSGTYPE_SYSTEM) { return (short)ChatMessageChannel.EMSGTYPE_SYSTEM; }
		if ( chn == ChatMessageChannel.EMSGTYPE_NOTICE) { return (short)ChatMessageChannel.EMSGTYPE_NOTICE; }
		if ( chn == ChatMessageChannel.EMSGTYPE_ACTIVITY) { return (short)ChatMessageChannel.EMSGTYPE_ACTIVITY; }
		if ( chn == ChatMessageChannel.EMSGTYPE_TRUMPET) { return (short)ChatMessageChannel.EMSGTYPE_TRUMPET; }
		{ return (short)ChatMessageChannel.EMSGTYPE_WORLD; }
	}


	// 各频道是否允许语音聊天
	public static readonly Dictionary< ChatMessageChannel, bool > VoiceChatChannelFlag = new Dictionary< ChatMessageChannel, bool > 
	{
		{ (ChatMessageChannel)(-1), false   },
		{ ChatMessageChannel.EMSGTYPE_PRIVATE,   true },
		{ ChatMessageChannel.EMSGTYPE_NATIVE,    false },
		{ ChatMessageChannel.EMSGTYPE_TEAM,      true },
		{ ChatMessageChannel.EMSGTYPE_GUILD,     true },
		{ ChatMessageChannel.EMSGTYPE_WORLD,     false },
		{ ChatMessageChannel.EMSGTYPE_CAMP,      false },
		{ ChatMessageChannel.EMSGTYPE_SYSTEM,    false },
		{ ChatMessageChannel.EMSGTYPE_NOTICE,    false },
		{ ChatMessageChannel.EMSGTYPE_ACTIVITY,  false },
        { ChatMessageChannel.EMSGTYPE_TRUMPET,   false },
	};

	// 发言频率时间限制
	public static Dictionary< ChatMessageChannel, float > SendMsgCD = new Dictionary< ChatMessageChannel, float >
	{
		{ ChatMessageChannel.EMSGTYPE_PRIVATE,	1.0f	},
		{ ChatMessageChannel.EMSGTYPE_NATIVE,	5.0f	},
		{ ChatMessageChannel.EMSGTYPE_TEAM,		1.0f	},
		{ ChatMessageChannel.EMSGTYPE_GUILD,	1.0f	},
		{ ChatMessageChannel.EMSGTYPE_WORLD,	20.0f	},
		{ ChatMessageChannel.EMSGTYPE_CAMP,		1.0f	},
		{ ChatMessageChannel.EMSGTYPE_SYSTEM,	0.0f	},
		{ ChatMessageChannel.EMSGTYPE_NOTICE,	0.0f	},
		{ ChatMessageChannel.EMSGTYPE_ACTIVITY,	5.0f	},
		{ ChatMessageChannel.EMSGTYPE_TRUMPET,  20.0f   },
		{ (ChatMessageChannel)(-1),               0.0f  }
	};

	/// <summary>
	/// Time.time of the last confirmed send per channel. A start value of -30 places every channel
	/// 30 seconds in the past at Time.time 0, which is more than the largest default cooldown above
	/// (20). SendChatMessage and SendVoiceMessage update the entry for the channel echoed in a
	/// successful reply, while SendTrumpetMessage updates the trumpet entry when the request is
	/// sent.
	/// </summary>
	public static Dictionary< ChatMessageChannel, float > LastSendTime = new Dictionary< ChatMessageChannel, float >
	{
		{ ChatMessageChannel.EMSGTYPE_PRIVATE, -30.0f	},
		{ ChatMessageChannel.EMSGTYPE_NATIVE,  -30.0f	},
		{ ChatMessageChannel.EMSGTYPE_TEAM,    -30.0f	},
		{ ChatMessageChannel.EMSGTYPE_GUILD,   -30.0f	},
		{ ChatMessageChannel.EMSGTYPE_WORLD,   -30.0f	},
		{ ChatMessageChannel.EMSGTYPE_CAMP,    -30.0f	},
		{ ChatMessageChannel.EMSGTYPE_SYSTEM,  -30.0f	},
		{ ChatMessageChannel.EMSGTYPE_NOTICE,  -30.0f	},
		{ ChatMessageChannel.EMSGTYPE_ACTIVITY,-30.0f	},
		{ ChatMessageChannel.EMSGTYPE_TRUMPET, -30.0f   },
		{ (ChatMessageChannel)(-1),            -30.0f  }
	};


	#endregion

	#region 协议末尾的消息类型，类型：字符串，表示消息所针对的对象
	
	/// <summary>
	/// Parallel to systemMsgString by index: HandleSystemMessage replaces every occurrence of entry
	/// i in the message text with entry i of the other array, so the two arrays must stay the same
	/// length and in the same order.
	/// </summary>
	private static readonly string[] systemMsgType = new string[] 
	{
		"<pick>",			// 道具名
	};


	/// <summary>
	/// Replacement texts for systemMsgType, matched by position.
	/// </summary>
	private static readonly string[] systemMsgString = new string[] 
	{
		S._("获得了"),		// 道具名
	};
	
	#endregion
	
	#region 频道消息的级别，紧跟<system>符号，value表示billBoard的颜色，但是不显示

	/// <summary>
	/// Order matters: HandleSystemMessage stores the matched index plus one as billBoardLevel, so
	/// &lt;normal&gt; gives 1, &lt;service&gt; 2, &lt;emergency&gt; 3, and 0 means no level tag was
	/// found.
	/// </summary>
	private static readonly string[] systemMsgLevel = new string[]
	{
		"<normal>",			// 普通，显示为白色
		"<service>",		// 仅在GM在线时显示
		"<emergency>",		// 紧急，显示为红色
	};

    // 发送喇叭消息所需的道具
    private static Props trumpet_prop = null;
    /// <summary>
    /// Null until an Init reply carries a trumpet item id other than -1. While it is null,
    /// SendTrumpetMessage skips the item-count check.
    /// </summary>
    public static Props TrumpetProp { get { return trumpet_prop; } }

	#endregion

	#region 快捷语录
	
	/// <summary>
	/// Built-in defaults for slots 0–9. GetPhrases and EditPhrases overwrite them by index, and
	/// SendChatMessage checks values here so a quick phrase is never recorded in the sent history.
	/// </summary>
	public static Dictionary< short, string > phraseList = new Dictionary<short, string> 
	{
		{ 0, S._("跟我来!") },
		{ 1, S._("快!攻击!") },
		{ 2, S._("危险!快跑!") },
		{ 3, S._("稍等一会!") },
		{ 4, S._("对不起,我错了...") },
		{ 5, S._("兄弟我先行一步,告辞!") },
		{ 6, S._("大恩不言谢,在下自当铭记于心!") },
		{ 7, S._("与君搞基甚是畅快,我们加基友吧!") },
		{ 8, S._("不要正面肛,绕他菊花!") },
		{ 9, S._("这边顶不住了,请求支援!") }
	};
	
	#endregion

	#region 聊天超链点击事件处理
    
    /// <summary>
    /// Registered link handlers, at most one per TAG_HEAD value.
    /// </summary>
    private static List<ChatHyperlinkEvent> chat_hyperlink_events = new List<ChatHyperlinkEvent>();
    /// <summary>
    /// Returns the live list, so callers can change it without going through
    /// RegistChatHyperlinkEvent and its duplicate check.
    /// </summary>
    public static List<ChatHyperlinkEvent> ChatHyperlinkEvents {  get { return chat_hyperlink_events; } }
    /// <summary>
    /// Ignores null events and events whose head or end tag is empty. When a handler with the same
    /// TAG_HEAD already exists, the new one is dropped, so the first registration wins. Both tag
    /// strings must be non-null, because .Length is read on them.
    /// </summary>
    public static void RegistChatHyperlinkEvent(ChatHyperlinkEvent chat_tag_event)
    {
        if (chat_tag_event == null || chat_tag_event.TAG_HEAD.Length == 0 || chat_tag_event.TAG_END.Length == 0) return;
        var match = chat_hyperlink_events.Find(item => { return item.TAG_HEAD == chat_tag_event.TAG_HEAD; });
        if (match == null)
        {
            chat_hyperlink_events.Add(chat_tag_event);
        }
    }
	#endregion

	#region 私聊用户历史记录私有变量

	// 服务器下发：是否允许语音聊天
	private static bool is_enable_voice_chat = false;
	/// <summary>
	/// Set only from the Init reply byte (1 means enabled) and cleared by Reset.
	/// </summary>
	public static bool EnableVoiceChat { get { return is_enable_voice_chat; } }

	/// <summary>
	/// Guards Init so the base-parameter request is sent once per session. It becomes true only
	/// after a successful reply, and Reset sets it back to false.
	/// </summary>
	public static bool isGotBaseParam = false;

	// 每个玩家的消息发送历史
	private static Dictionary<long, LinkedList<string>> _history_sent_ = new Dictionary< long, LinkedList<string> >();
	/// <summary>
	/// Sent-text history of the current player, keyed by PlayerManager.player.id, so each character
	/// on the same client keeps a separate list. The first read for an id creates and stores an
	/// empty list, so the getter never returns null, but it needs PlayerManager.player to be set.
	/// </summary>
	public static LinkedList<string> history_sent
	{ 
		get 
		{ 
			// 发送消息记录
			if (!_history_sent_.ContainsKey(PlayerManager.player.id))
			{
				LinkedList<string> sent_list = new LinkedList<string>();
				_history_sent_.Add(PlayerManager.player.id, sent_list);
				return sent_list;
			}
			return _history_sent_[ PlayerManager.player.id ];
		}
	}


	#endregion

	/// <summary>
	/// Clears session flags, the pending failure callback and the last private target so Init will
	/// request base data again. Cooldown tables, quick phrases, sent history, hyperlink events, the
	/// voice cache, voice_counter and LastSentVoice keep their current values.
	/// </summary>
	public static void Reset()
	{
		on_message_sent_failed = null;

		sLastChatPlayerName = string.Empty;
		lLastChatPlayerID   = -1L;

		LastSentContent = string.Empty;

		is_enable_voice_chat = false;
        trumpet_prop = null;

		isGotBaseParam = false;

		Debuger.Log("重置聊天系统数据");
	}

	#region 基本协议头部

	// 基本设置协议头部
	public static void Init(bool isReq, Message msg)
	{
		// Request direction: the passed msg is ignored and a new message 3000 is created.
		if (isReq)
		{
            // Once a reply has been applied, later requests are skipped until Reset runs.
            if (isGotBaseParam) return;

			msg = new Message( 3000 );
			msg.Send();
			
			Debuger.Log("请求获取聊天基础数据");
		}
		else
		{
			// Reply layout for code 0: short count, then count pairs of (short channel, short
			// cooldown), a byte voice flag, an int item id, and the name and quality byte only
			// when the id is not -1.
			short msgCode = msg.GetShort();
			// Codes other than 0, -1 and -2 fall through without any action and leave
			// isGotBaseParam false.
			switch (msgCode)
			{
				case 0:
					{
						// A count of zero or less skips the loop and keeps the current cooldowns.
						short paramCount = msg.GetShort();
						for (int i = 0; i < paramCount; i++)
						{
                            // Unknown channel ids map to EMSGTYPE_ALL through Protocol2Channel, so
                            // they land on that key rather than failing.
                            ChatMessageChannel channel = Protocol2Channel(msg.GetShort());
                            // The cooldown arrives as a short and is widened to float, so a server
                            // value can only be whole seconds; for example 15 becomes 15.0f for
                            // the channel.
                            float value = msg.GetShort();
							if (SendMsgCD.ContainsKey(channel))
							{
								SendMsgCD[channel] = value;
							}
							else
							{
								SendMsgCD.Add(channel, value);
							}
						}

						// Any byte other than 1 disables voice chat.
						is_enable_voice_chat = (msg.GetByte() == 1);

                        // -1 means no trumpet item. In that case the name and quality fields are
                        // not read, and a trumpet_prop from an earlier reply is left as it was.
                        int prop_id = msg.GetInt();
                        if (prop_id != -1)
                        {
                            trumpet_prop = new Props();
                            trumpet_prop.iPropsId = prop_id;
                            trumpet_prop.strName = msg.GetString();
                            trumpet_prop.iQuality = msg.GetByte();
                        }
                        // Set only on the success path, so after -1 or -2 the next Init(true, …)
                        // asks the server again.
                        isGotBaseParam = true;

                        Debuger.Log("收到聊天基本参数:" + paramCount + " cs_chat_prop:" + trumpet_prop);
						break;
					}
				// Failure codes show a red tip and leave all cached parameters untouched.
				case -1:
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f,S._("获取聊天基本参数失败(错误码:-1)"),Color.red));
						return;
					}
				case -2:
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f,S._("获取聊天基本参数失败,服务器错误(错误码:-2)"),Color.red));
						return;
					}
			}
		}
		
	}
	
	#endregion
	
	#region 快捷短语协议
	
	/// <summary>
	/// Requests the server's quick phrases with message 3001, or applies the reply: code 0 carries
	/// a short count followed by (short index, string text) pairs.
	/// </summary>
	public static void GetPhrases( bool isReq = true, Message reMsg = null )
	{
		if (isReq)
		{
			reMsg = new Message(3001);
			reMsg.Send();
		}
		else
		{
			short code = reMsg.GetShort();
			switch (code)
			{
			case 0:
					// 指定index设置快捷语录
					short phraseCount = reMsg.GetShort();
					// Only a full set of ten clears the table first. A smaller count updates just
					// the listed indices and keeps the other entries, whether they are defaults or
					// earlier server values.
					if (phraseCount == 10)
					{
					    phraseList.Clear();
					}
					// A duplicate index later in the same reply overwrites the earlier one.
					for ( short i = 0; i < phraseCount; i++)
					{
						short index = reMsg.GetShort();
						string sPhrase = reMsg.GetString();
						if (!phraseList.ContainsKey(index))
						{
							phraseList.Add(index, sPhrase);
						}
						else
						{
							phraseList[index] = sPhrase;
						}
						Debuger.Log("收到快捷语反馈->index:" + index + ",text:" + sPhrase);
					}
				break; 
		    case -1:
		        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("获取快捷短语失败!(错误码:-1)"), Color.red));
		        break;

		    case -2:
		        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("获取快捷短语失败,服务器错误!(错误码:-2)"), Color.red));
		        break;

		    // -3 empties the table, leaving no quick phrases at all, not even the defaults.
		    case -3:
		        phraseList.Clear();
		        break;
			}
		}
	}

	/// <summary>
	/// Request direction sends message 3002 with the slot index and new text. The reply always
	/// carries code, index and text in that order, and the index and text are read before the code
	/// is checked, so the parameters are overwritten by the echoed values.
	/// </summary>
	public static void EditPhrases( bool isReq, short index, string phrase, Message reMsg)
	{
		if (isReq)
		{
            reMsg = new Message( 3002 );
            reMsg.PutShort(index);
            reMsg.PutString(phrase);
            reMsg.Send();

            // Passes 13002 to EnableSendingStatus right after the 3002 request is sent.
            MessageHandler.EnableSendingStatus( 13002 );
		}
		else
		{
			short msgCode = reMsg.GetShort();

            // Read even for failure codes, so the reply must include these fields in every case or
            // the reads go out of step.
            index = reMsg.GetShort();
            phrase = reMsg.GetString();

			switch (msgCode)
			{
				case 0:
                    phraseList[index] = phrase;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("编辑快捷短语成功!"), Color.red));
					break;
				case -1:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("编辑快捷短语失败!(错误码:-1)"), Color.red));
					break;
				case -2:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f,S._("编辑快捷短语失败,服务器错误!(错误码:-2)"),Color.red));
					break;
				case -3:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("编辑快捷短语失败,索引错误!"), Color.red));
					break;
				case -4:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("编辑快捷短语失败,快捷语长度太长!"), Color.red));
					break;
				
			}
		}
	}
	#endregion

	#region 系统内建协议

    // 发送ChatPlayer消息, 道具引用tag组件
	public static void HandleLoaclMessage(string sMsg, Props prop, int propPos, ChatMessageChannel channel, bool showInBillboard = false)
    {
        // -1 places the item tag before the last character. For "abc" this gives position 2, so
        // the result is "ab" + tag + "c". An empty sMsg would give -1, which string.Insert
        // rejects, so callers must pass text with at least one character.
        if (propPos == -1)
        {
            propPos = sMsg.Length - 1;
        }

        // With no item the text goes through unchanged.
        if ( prop != null )
        {
            string propString = ChatMessage.PropString(prop.id, prop.strName, prop.iPropsId, prop.iQuality);
            sMsg = sMsg.Insert(propPos, propString);
        }

        // Resolves to the (string, channel, bool) overload, which builds the ChatMessage and shows
        // it.
        HandleLoaclMessage(sMsg, channel, showInBillboard);
    }

    // 发送道具聊天TAG字符串
    public static string GetPropString(Props prop)
    {
        // Item tag followed by "x" and the current stack count; for a stack of 5 this appends
        // "x5". prop must not be null.
        return ChatMessage.PropString(prop.id, prop.strName, prop.iPropsId, prop.iQuality) + "x" + prop.iCurStack.ToString();
    }

    /// <summary>
    /// Convenience form that always inserts the item before the last character.
    /// </summary>
    public static void HandleLoaclMessage(string sMsg, Props prop, ChatMessageChannel channel, bool showInBillboard = false)
    {
        HandleLoaclMessage(sMsg, prop, -1, channel, showInBillboard);
    }

	// 发送ChatSys消息
	public static void HandleLoaclMessage(string sMsg, ChatMessageChannel channel, bool showInBillboard)
	{
		// Builds a client-only message that never goes to the server; it appears in the chat
		// window like a received one.
		ChatMessage msg = new ChatMessage();
		msg.channel = channel;
		// Seconds since game start, cut down to an int, whereas network handlers use the time the
		// server sends.
		msg.recvTime = (int)Time.time;
		msg.messageText = sMsg;
		// Converts the flag to a billboard level: true gives 1 and false gives 0.
		msg.billBoardLevel = (byte)(showInBillboard ? 1 : 0);
		
		Debuger.Log(msg.messageText);

		ChatSystemGUI.AddMessage(msg);
	}

	/// <summary>
	/// Same as the bool overload but takes the billboard level directly. A call with a bool third
	/// argument picks the other overload, and a call with only the text defaults to
	/// ChatMessageChannel.System with level 0.
	/// </summary>
	public static void HandleLoaclMessage(string sMsg, ChatMessageChannel channel = ChatMessageChannel.System, byte billBoardLevel = 0)
	{
		ChatMessage msg = new ChatMessage();
		msg.channel = channel;
		msg.recvTime = (int)Time.time;
		msg.messageText = sMsg;
		msg.billBoardLevel = billBoardLevel;

		Debuger.Log(msg.messageText);

		ChatSystemGUI.AddMessage(msg);
	}

	/// <summary>
	/// Passes an already built message straight to the chat window.
	/// </summary>
	public static void AddMessage(ChatMessage chatMessage)
	{
		ChatSystemGUI.AddMessage(chatMessage);
	}
	
	#endregion

	#region 玩家频道协议
	
	// 自定义频道信息发送
	public static void HandleChatMessage(Message msg)
	{
		// Reads a pushed player message. The field order is channel short, receiver id, sender id,
		// sender name, profession byte, time int and text, and changing it would misread every
		// field that follows.
		ChatMessage msgRecv = new ChatMessage();

		// Receiver name is not on the wire. The local player's name is used, since pushed messages
		// are addressed to this client.
		msgRecv.recverName = PlayerManager.player.strName;
		// Unknown channel ids display under EMSGTYPE_ALL.
		msgRecv.channel = Protocol2Channel(msg.GetShort());
		msgRecv.recverID = msg.GetLong();
		msgRecv.senderID = msg.GetLong();
		msgRecv.senderName = msg.GetString();
		msgRecv.senderProfession = msg.GetByte();

		msgRecv.recvTime = msg.GetInt();
		msgRecv.messageText = msg.GetString();

        // 去除名字中的换行符
        msgRecv.senderName = msgRecv.senderName.Replace("\n", string.Empty);

		// Newlines are already stripped from the sender name at this point, so a name cannot break
		// the chat line across rows.
		ChatSystemGUI.AddMessage(msgRecv);
	}
    #endregion

    #region 系统频道消息

    // 系统频道信息发送
    public static void HandleSystemMessage(Message msg)
	{
		// Wire order: channel short, receiver id, time int, tag string and text string.
		ChatMessage msgRecv = new ChatMessage();
		msgRecv.recverName = PlayerManager.player.strName;
		// The channel short must still be read to keep the reads aligned, even though the next
		// line replaces its value.
		msgRecv.channel = Protocol2Channel(msg.GetShort());
		// Defaults to the system channel. A recognized prefix tag in messageTags can replace it
		// below.
		msgRecv.channel = ChatMessageChannel.EMSGTYPE_SYSTEM;

		msgRecv.recverID = msg.GetLong();
		msgRecv.recvTime = msg.GetInt();
		msgRecv.messageTags = msg.GetString();
		msgRecv.messageText = msg.GetString();
		msgRecv.hasSign = false;

		// Example: tags "<team><emergency>" match "<team>", so the channel becomes EMSGTYPE_TEAM
		// and "<emergency>" is left for the level check. Only the first matching tag is removed.
		foreach (string tagString in systemMsgTag.Keys)
		{
			if (msgRecv.messageTags.StartsWith(tagString))
			{
				msgRecv.messageTags = msgRecv.messageTags.Remove(0, tagString.Length);
				msgRecv.channel = systemMsgTag[ tagString ];
				break;
			}
		}
		
		// Must run after the channel tag is stripped, because the level tag is matched only at the
		// start of what remains. Continuing the example, "<emergency>" is index 2, so
		// billBoardLevel becomes 3 and the tags end up empty. Without a match the level keeps its
		// default.
		for (byte i = 0; i < systemMsgLevel.Length; ++i)
		{
			if (msgRecv.messageTags.StartsWith(systemMsgLevel[i]))
			{
				msgRecv.messageTags = msgRecv.messageTags.Remove(0, systemMsgLevel[i].Length);
				msgRecv.billBoardLevel = (byte)(i + 1);
				break;
			}
		}
		
		// 转换协议中的类型标签
        for (int i = 0; i < systemMsgType.Length; i++)
        {
            // Replaces every occurrence of each type tag, not only the first.
            msgRecv.messageText = msgRecv.messageText.Replace(systemMsgType[i], systemMsgString[i]);
        }
		
		ChatSystemGUI.AddMessage(msgRecv);
	}
	
	#endregion
	
	#region 发送ChatMessage协议
	
	// 玩家消息发送
	public static bool SendChatMessage(bool isReq, string sMessage, ChatMessageChannel channel, long targetID, string targetName, Message msg, SendMessageFailedDelegate on_sent_failed)
	{
		// Returns true when the text was consumed, either sent or handled as a GM command, and
		// false when it was rejected locally. In that case no request is sent and no callback is
		// stored.
		if (isReq)
		{
			//发送限制，防止数据溢出

            if (sMessage.Length < 1)
            {
                // Only empty text is rejected here; no length limit is applied.
                return false;
            }

            // GM命令消息拦截
            if (Control.gmSystemManager.IsGMInfo(sMessage, true))
            {
                // Text recognized as a GM command returns true without sending a chat message, and
                // the last target, LastSentContent and the callback are left unchanged.
                return true;
            }

            // Private messages need a recipient name; the id is not checked here.
            if (channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                if (targetName == null || targetName.Length <= 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("没有私聊对象"), false));
                    return false;
                }
            }

            // Guild chat is blocked locally when the player has no guild.
            if (channel == ChatMessageChannel.EMSGTYPE_GUILD && GuildManager.PlayerGuild == null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您当前没有公会!"), Color.red));
                return false;
            }

			// 发送消息
			if (targetName == null) targetName = string.Empty;

			// Wire order: channel short, target long, target name and text. targetName has already
			// been turned into an empty string if it was null, because PutString gets it in every
			// case.
			msg = new Message(3003);
            // 服务器端的频道枚举值与客户端的枚举值不相同，这里加上协议转换
			msg.PutShort(Channel2Protocol(channel));
			msg.PutLong(targetID);
			msg.PutString(targetName);
			msg.PutString(sMessage);
			msg.Send();

			// 记录发送目标
			if (channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
			{
				sLastChatPlayerName = targetName;
				lLastChatPlayerID = targetID;
			}

			// Kept so the reply handler can restore the hyperlink text, pass it to the failure
			// callback and record it in history.
			LastSentContent = sMessage;
            // Replaces any callback still waiting from an earlier send.
            on_message_sent_failed = on_sent_failed;

			return true;
		}
		else
		{
			// 发送消息结果
			short sMsgCode = msg.GetShort();
			// Every non-zero code shows a tip. Unlisted codes use the generic failure text, and
			// code 0 shows nothing.
			switch (sMsgCode)  
			{
				case 0:
                    break;
				case -1:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("消息发送失败(错误码:-1)"), Color.red));
					break;
				
				case -2:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误! 消息发送失败(错误码:-2)"), Color.red));
					break;
				case -3:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您当前没有公会"), Color.red));
					break;
				case -4:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您当前没有队伍"), Color.red));
					break;
				
				case -100:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您发送消息过于频繁,请稍后再试"), Color.red));
					break;
				case -101:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("对方玩家不在线"), Color.red));
					break;
				case -102:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您已被对方添加到黑名单"), Color.red));
					break;
				case -103:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您已被禁言,无法发送消息"), Color.red));
					break;
				case -104:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("活动已结束"), Color.red));
					break;
				case -105:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("所需道具不足"), Color.red));
					break;

				default:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("消息发送失败"), Color.red));
					break;
			}


			// 根据消息反馈做成测试结果
			ChatMessage chatMessage = new ChatMessage();

			// The echo fields are read even when the code reports failure, so the server must
			// include them in every reply.
			chatMessage.senderName = PlayerManager.player.strName;

			// The channel comes from the echo, not from the request, and the cooldown below is
			// keyed on this value.
			chatMessage.channel = Protocol2Channel(msg.GetShort());
			chatMessage.recverID = msg.GetLong();
			chatMessage.recverName = msg.GetString();
			chatMessage.senderID = msg.GetLong();
			chatMessage.recvTime = msg.GetInt();
			chatMessage.messageText = msg.GetString();

			Debuger.Log("SendChatMessage : Res->chatMessage.messageText:"+chatMessage.messageText);

            // 重置超链接发送名称到显示内容
            foreach (string show_text in ChatSystemGUI.input_hyperlink_to_show.Keys)
            {
                // input_hyperlink_to_show maps the text shown in the input box to the content that
                // was sent. Each sent content is turned back into its shown text. For example, if
                // key "A" maps to value "B", every "B" in LastSentContent becomes "A", so retries
                // and history hold the version the player typed.
                string hyperlink_content = ChatSystemGUI.input_hyperlink_to_show[show_text] as string;
                // Runs before the failure branch, so the failure callback also receives the
                // restored text.
                if (LastSentContent.Contains(hyperlink_content))
                {
                    LastSentContent = LastSentContent.Replace(hyperlink_content, show_text);
                }
            }

            // 发送失败记录
			if (sMsgCode != 0)
			{
                // The callback gets the restored text, which lets the caller put it back into the
                // input for a resend.
                if (on_message_sent_failed != null)
                {
                    // 超过频率后发送ACK的失败消息
                    on_message_sent_failed(LastSentContent);
                }
                // Cleared on failure and on success, which turns IsSendingMessage back to false.
                on_message_sent_failed = null;

				return false;
			}
			on_message_sent_failed = null;

            // 更新频道CD计时器
            LastSendTime[chatMessage.channel] = Time.time;

			// 消息记录的更新
			// 刷新列表顺序
			LinkedListNode<string> node = history_sent.Find(LastSentContent);
			// 删除旧的记录
			if (node != null) history_sent.Remove(LastSentContent);
			// 添加新纪录
			if ( ! phraseList.ContainsValue(LastSentContent) ) history_sent.AddFirst( LastSentContent );
			// 删除过量的记录
			if (history_sent.Count > 10) history_sent.RemoveLast();

			// 消息记录的更新
			List<string> remove_list = new List<string>( ChatSystemGUI.input_hyperlink_to_show.Keys );
			// After the history update, walks every kept entry and removes from remove_list each
			// hyperlink key that some entry still contains. Keys left in remove_list appear in no
			// kept history entry and are deleted from input_hyperlink_to_show, so a mapping lives
			// only as long as some history line uses it.
			node = history_sent.Last;
			// Walks from oldest to newest. The order does not change the result, because a key
			// only has to be found in one entry.
			while ( node != null)
			{
				foreach (string hyperlink in ChatSystemGUI.input_hyperlink_to_show.Keys)
				{
					if (node.Value.Contains(hyperlink))
					{
						remove_list.Remove(hyperlink);
					}
				}
				node = node.Previous;
			}
			// Removal happens after the scan, because the map cannot be changed while its Keys are
			// being enumerated.
			foreach (string remove_hyperlink in remove_list)
			{
				ChatSystemGUI.input_hyperlink_to_show.Remove(remove_hyperlink);
			}

			remove_list.Clear();

			// 处理私聊返回协议
			ChatSystemGUI.AddMessage(chatMessage);
            // A confirmed private message passes the recipient's name and id to SocialManager.Add.
            if (chatMessage.channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                // 添加好友。。
                SocialManager.Add(true, chatMessage.recverName, (int)chatMessage.recverID, 4, null);
            }

			return true;
		}
    }

    #region 喇叭聊天

    /// <summary>
    /// Trumpet variant of SendChatMessage with message 3006, which carries only the text. It has no
    /// channel or target checks, and it sets the trumpet cooldown time when the request is sent,
    /// not when the reply confirms it.
    /// </summary>
    public static bool SendTrumpetMessage(bool isReq, string sMessage, Message msg, SendMessageFailedDelegate on_sent_failed)
    {
        if (isReq)
        {
            //发送限制，防止数据溢出
            if (sMessage.Length < 1)
            {
                return false;
            }

            // GM命令消息拦截
            if (Control.gmSystemManager.IsGMInfo(sMessage, true))
            {
                return true;
            }

            // 发送喇叭道具是否足够
            if (trumpet_prop != null && Control.packageManager.GetPropsMoneyCountByID(trumpet_prop.iPropsId, 1) < 1)
            {
                // Builds a colored notice from the item name. The color is looked up in
                // CommonText.textColors by the item quality read in Init, so that quality must be
                // a valid index.
                string link = ViewBlock.ColorText(string.Format("[{0}]", trumpet_prop.strName), CommonText.textColors[trumpet_prop.iQuality]);
                string lack_content = string.Format("{0}{1}", ViewBlock.ColorText(S._("您缺少"), CommonText.textColors[9]), link);
                Control.guiManager.OpenGUI(new TipsInfoGUI(3.0f, lack_content, Color.white));
                return false;
            }


            // 发送消息
            msg = new Message(3006);
            // Only the text is sent; there is no channel or target field.
            msg.PutString(sMessage);
            msg.Send();

            // 记录发送时间
            LastSendTime[ChatMessageChannel.EMSGTYPE_TRUMPET] = Time.time;
            // The text and callback are stored the same way as for normal chat so the reply can
            // restore hyperlinks and report failure.
            LastSentContent = sMessage;
            on_message_sent_failed = on_sent_failed;

            return true;
        }
        else
        {
            // 发送消息结果
            short sMsgCode = msg.GetShort();
            switch (sMsgCode)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("发送消息失败(错误码:-1)"), Color.red));
                    break;

                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("发送消息失败,服务器错误(错误码:-2)"), Color.red));
                    break;

                case -100:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您发送消息过于频繁,请稍后再试"), Color.red));
                    break;
                case -101:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("对方玩家不在线"), Color.red));
                    break;
                case -102:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您已被对方添加到黑名单"), Color.red));
                    break;
                case -103:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您已被禁言,无法发送消息"), Color.red));
                    break;
                case -104:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("活动已结束"), Color.red));
                    break;
                case -105:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("所需道具不足"), Color.red));
                    break;

                default:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("消息发送失败"), Color.red));
                    break;
            }


            // 根据消息反馈做成测试结果
            ChatMessage chatMessage = new ChatMessage();

            // Reply echo order: channel short, sender id, time and text. The server id is taken
            // locally from the last server in the list, and no sender name is set.
            chatMessage.channel = Protocol2Channel(msg.GetShort());
            // Not on the wire; it is filled in from the client's server list.
            chatMessage.senderServerID = MessageHandler.serverList.LastServerID();
            chatMessage.senderID = msg.GetLong();
            chatMessage.recvTime = msg.GetInt();
            chatMessage.messageText = msg.GetString();

            // 重置超链接发送名称到显示内容
            foreach (string show_text in ChatSystemGUI.input_hyperlink_to_show.Keys)
            {
                // Same hyperlink restoration as in SendChatMessage, run before the failure check
                // so the callback gets the restored text.
                string hyperlink_content = ChatSystemGUI.input_hyperlink_to_show[show_text] as string;
                if (LastSentContent.Contains(hyperlink_content))
                {
                    LastSentContent = LastSentContent.Replace(hyperlink_content, show_text);
                }
            }

            // 发送失败记录
            if (sMsgCode != 0)
            {
                if (on_message_sent_failed != null)
                {
                    // 超过频率后发送ACK的失败消息
                    on_message_sent_failed(LastSentContent);
                }
                on_message_sent_failed = null;

                return false;
            }
            on_message_sent_failed = null;

            // 消息记录的更新
            List<string> remove_list = new List<string>();
            // Unlike normal chat, trumpet messages do not go into history, so only hyperlinks
            // present in this message's restored text are kept and every other mapping is dropped.
            foreach (string hyperlink in ChatSystemGUI.input_hyperlink_to_show.Keys)
            {
                if (! LastSentContent.Contains(hyperlink))
                {
                    remove_list.Add(hyperlink);
                }
            }

            // Deletion happens after the scan for the same enumeration reason as in
            // SendChatMessage.
            foreach (string remove_hyperlink in remove_list)
            {
                ChatSystemGUI.input_hyperlink_to_show.Remove(remove_hyperlink);
            }

            remove_list.Clear();

            // 显示发送的喇叭消息
            ChatSystemGUI.AddMessage(chatMessage);
            return true;
        }
    }

    /// <summary>
    /// Reads a pushed trumpet message. The channel is fixed to trumpet, and the wire carries sender
    /// id, name, server id int, profession byte, time and text, in that order.
    /// </summary>
    public static void HandleTrumpetMessage(Message msg)
    {
        ChatMessage msgRecv = new ChatMessage();

        msgRecv.channel = ChatMessageChannel.EMSGTYPE_TRUMPET;
        msgRecv.senderID = msg.GetLong();
        msgRecv.senderName = msg.GetString();
        msgRecv.senderServerID = msg.GetInt();
        msgRecv.senderProfession = msg.GetByte();
        msgRecv.recvTime = msg.GetInt();
        msgRecv.messageText = msg.GetString();

        // 去除名字中的换行符
        msgRecv.senderName = msgRecv.senderName.Replace("\n", string.Empty);

        ChatSystemGUI.AddMessage(msgRecv);
    }
    #endregion

    #endregion

	#region 发送语音消息

    // 发送语音消息
    private static int voice_counter = 0;
    /// <summary>
    /// Clips waiting for the server's reply, keyed by the counter value sent in the request.
    /// </summary>
    private static Dictionary<int, VoiceManager.VoiceData> voice_cache = new Dictionary<int, VoiceManager.VoiceData>();
    /// <summary>
    /// Sends a recorded clip with message 3090, or on reply shows the clip from the cache. The
    /// request gets the same local checks as text chat except the GM check and the empty-text test,
    /// which is replaced by a null or zero-sample check.
    /// </summary>
    public static bool SendVoiceMessage(bool isReq, VoiceManager.VoiceData voice_data, ChatMessageChannel channel, long targetID, string targetName, Message msg = null, SendMessageFailedDelegate on_sent_failed = null)
	{
		if (isReq)
		{
            // A clip with zero samples counts as empty and is rejected before anything is stored.
            if (voice_data == null || voice_data.samples == 0)
            {
                return false;
            }

			if (channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                if (targetName == null || targetName.Length <= 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("没有私聊对象"), false));
                    return false;
                }
            }

            if (channel == ChatMessageChannel.EMSGTYPE_GUILD && GuildManager.PlayerGuild == null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您当前没有公会!"), Color.red));
                return false;
            }

			// 发送消息
			if (targetName == null) targetName = string.Empty;

			// Wire order: channel, target id, target name, clip id, channels, frequency, samples
			// and the compressed data array.
			msg = new Message( 3090 );
			msg.PutShort(Channel2Protocol(channel));
			msg.PutLong(targetID);
			msg.PutString(targetName);

            // Pre-increment, so the first clip gets id 1. The counter is not touched by Reset, so
            // ids keep growing across sessions.
            msg.PutInt(++voice_counter);
            msg.PutInt(voice_data.channels);
            msg.PutInt(voice_data.frequency);
            msg.PutInt(voice_data.samples);
            // The sample data is compressed with voiceManager, and the receiving side uses
            // Decompress to reverse it.
            msg.PutArray(Control.voiceManager.Compress(voice_data.data));
			
			msg.Send();

			// 记录发送目标
			if (channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
			{
				sLastChatPlayerName = targetName;
				lLastChatPlayerID = targetID;
			}
			
			// Stored before the cache entry, so the last clip stays reachable even after its cache
			// entry is removed.
			LastSentVoice = voice_data;
            // Uses the counter value after the increment, which matches the id just sent.
            // Dictionary.Add throws if that id is already present.
            voice_cache.Add(voice_counter, voice_data);
            on_message_sent_failed = on_sent_failed;

			return true;
		}
		else
		{
			// 发送消息结果
			short sMsgCode = msg.GetShort();
			switch (sMsgCode)  
			{
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("消息发送失败(错误码:-1)"), Color.red));
                    break;

                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("服务器错误! 消息发送失败(错误码:-2)"), Color.red));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您当前没有公会"), Color.red));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您当前没有队伍"), Color.red));
                    break;

                case -100:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您发送消息过于频繁,请稍后再试"), Color.red));
                    break;
                case -101:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("对方玩家不在线"), Color.red));
                    break;
                case -102:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您已被对方添加到黑名单"), Color.red));
                    break;
                case -103:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您已被禁言,无法发送消息"), Color.red));
                    break;
                case -104:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("活动已结束"), Color.red));
                    break;
                case -105:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("所需道具不足"), Color.red));
                    break;

                default:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("消息发送失败"), Color.red));
                    break;
			}


			// 根据消息反馈做成测试结果
			ChatMessage chatMessage = new ChatMessage();

			chatMessage.senderName = PlayerManager.player.strName;

			// Echo order: channel, receiver id, receiver name, sender id, time and the clip id.
			// These fields are read before the code is checked, so a failed reply must still carry
			// them.
			chatMessage.channel = Protocol2Channel(msg.GetShort());
			chatMessage.recverID = msg.GetLong();
			chatMessage.recverName = msg.GetString();
			chatMessage.senderID = msg.GetLong();
			chatMessage.recvTime = msg.GetInt();

			// The id has to be read before the failure check so the cache entry is also removed on
			// failure.
			int voice_msg_id = msg.GetInt();
            // The reply carries back the counter value sent with the request, which is how the
            // locally kept clip is found again; an id missing from the cache makes the indexer
            // throw. Entries are added on every send and removed here once the reply arrives.
            chatMessage.voice_data = voice_cache[voice_msg_id];
            voice_cache.Remove(voice_msg_id);

            Debuger.Log("SendVoiceMessage : Res->voice_id:" + voice_msg_id);

            // 发送失败记录
			if (sMsgCode != 0)
			{
                // Unlike text chat, the failure callback receives the clip id as a string, not any
                // message text.
                if (on_message_sent_failed != null)
                {
                    // 超过频率后发送ACK的失败消息
                    on_message_sent_failed(voice_msg_id.ToString());
                }
                on_message_sent_failed = null;

				return false;
			}
            on_message_sent_failed = null;

            // 更新频道CD计时器
            LastSendTime[chatMessage.channel] = Time.time;

			// 处理私聊返回协议
			ChatSystemGUI.AddMessage(chatMessage);
            // As with text chat, the peer of a confirmed private voice message is passed to
            // SocialManager.Add.
            if (chatMessage.channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                // 添加好友。。
                SocialManager.Add(true, chatMessage.recverName, (int)chatMessage.recverID, 4, null);
            }

			return true;
		}
    }

    // 接受语音消息
    public static void HandleVoiceMessage(Message msg)
    {
        // Reads a pushed voice message: the same header as text chat up to the time field, then
        // channels, frequency, samples and the compressed sample array.
        ChatMessage msgRecv = new ChatMessage();

        // Unknown channel ids display under EMSGTYPE_ALL.
        msgRecv.channel = Protocol2Channel(msg.GetShort());
        msgRecv.recverID = msg.GetLong();
        msgRecv.senderID = msg.GetLong();
        msgRecv.senderName = msg.GetString();
        msgRecv.senderProfession = msg.GetByte();
        msgRecv.recvTime = msg.GetInt();

        // A new VoiceData is built for each received clip, so messages do not share sample
        // buffers.
        VoiceManager.VoiceData voice_data = new VoiceManager.VoiceData();
        voice_data.channels = msg.GetInt();
        voice_data.frequency = msg.GetInt();
        voice_data.samples = msg.GetInt();

        // The array is read after the three int fields; the order has to match what
        // SendVoiceMessage writes for the receiver.
        byte[] compressed_buffer = msg.GetArray();
        // Reverses the Compress step applied by the sender before the clip is attached to the
        // message.
        voice_data.data = Control.voiceManager.Decompress(compressed_buffer);
        msgRecv.voice_data = voice_data;

        ChatSystemGUI.AddMessage(msgRecv);
    }

	#endregion
}
