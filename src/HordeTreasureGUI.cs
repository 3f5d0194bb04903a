/*
 * Builds and runs a window that shows treasure data: two stock counters, a percentage rate, a
 * remaining count, a cost against the player's iRongYu, a scrollable list of props, and a
 * scrollable log. Init lays out the window from a GUIResource and calls
 * Control.hordeManager.HandleHordeTreasureInit. InitData later reads a Message into hordeTreasure,
 * sets the list height and loads the icons. Each frame, Action turns input into scroll offsets and
 * close clicks, and Draw uses those offsets. Button clicks go through GUIEvent as integer codes.
 * Close calls Free, which releases the resource and the icons and clears the state, so Draw and
 * Action do nothing afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class HordeTreasureGUI : IGUI
{
	public const int _ID = 1257;
	/// <summary>
	/// Layout resource whose rects and images are addressed by fixed slot numbers. A rect is
	/// sometimes drawn with another slot's image, for example rects[54] with images[46].
	/// </summary>
	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// Stays null until InitData runs, unless it is assigned from outside. While it is null, Draw
	/// shows zero placeholders and a disabled draw button.
	/// </summary>
	public HordeManager.HordeTreasure hordeTreasure;

	public float logWidth;

	/// <summary>
	/// Row that was clicked in the prop list. Draw sets it just before it raises event 5, which
	/// reads its id.
	/// </summary>
	private HordeManager.HordeTreasure.TreasureProp selectProp;

	private SliderControl slider;

	/// <summary>
	/// Full height of the prop list: row count times the row height in rects[26]. For example, 5
	/// props with 60-pixel rows give 300.
	/// </summary>
	private float totalHeight;

	/// <summary>
	/// Scroll offset returned by the slider in Action. Draw uses it as the top of the inner list
	/// group.
	/// </summary>
	private float y;

	public Slide logSlide;

	private int iClickPropId;

	private int iClickLogMsgEvent;

	private int iClickX;

	private int iClickY;

	private string strSelectedPlayer;

	/// <summary>
	/// guiRes is only created in Init, so call this after Init.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		// The window rect comes straight from the resource's size and origin, and the window
		// starts hidden until Open.
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_HordeTreasureGUI;
		this.guiRes = new GUIResource("HordeTreasureGUI", true, -1, -1);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.gdata.x = this.guiRes.ox;
		this.gdata.y = this.guiRes.oy;
		// Log text width is the log area (rects[32]) less a 16-pixel margin.
		this.logWidth = this.guiRes.rects[32].width - 16f;
		Control.hordeManager.HandleHordeTreasureInit(true, null);
		// HandleHordeTreasureInit does not fill hordeTreasure here, so this branch only matters if
		// the field was already set.
		if (this.hordeTreasure != null && this.hordeTreasure.props != null)
		{
			// The height is set only if treasure data exists when Init runs. InitData
			// recalculates it when it later replaces the list.
			this.totalHeight = this.hordeTreasure.props.Count * this.guiRes.rects[26].height;
		}
		// The slider takes screen coordinates, because it reads mouse input. The group-local
		// rects[27] is therefore shifted by the window origin. Drawing uses the unshifted rect
		// inside the window group.
		this.slider = new SliderControl(new Rect(this.guiRes.rects[27].x + this.gdata.x, this.guiRes.rects[27].y + this.gdata.y, this.guiRes.rects[27].width, this.guiRes.rects[27].height), Control.inputManager, null);
		// The log scroller uses the same screen-space shift applied to the log area rects[32].
		this.logSlide = new Slide(new Rect(this.guiRes.rects[32].x + this.gdata.x, this.guiRes.rects[32].y + this.gdata.y, this.guiRes.rects[32].width, this.guiRes.rects[32].height), Control.inputManager, -1f, SlideType.UpDown, 1000f);
	}

	/// <summary>
	/// Fetches a texture for each non-null prop and stores it on the prop. Draw skips the icon for
	/// any prop whose iconTex is null.
	/// </summary>
	private void LoadIcon()
	{
		if (this.hordeTreasure == null)
		{
			return;
		}
		if (this.hordeTreasure.props == null)
		{
			return;
		}
		for (int i = 0; i < this.hordeTreasure.props.Count; i++)
		{
			if (this.hordeTreasure.props[i] != null)
			{
				this.hordeTreasure.props[i].iconTex = Resource.GetIcon(this.hordeTreasure.props[i].icon, 1, 1, false, false);
			}
		}
	}

	/// <summary>
	/// Releases icons by name, so the props list must still be present. That is why Free calls this
	/// before it clears hordeTreasure.
	/// </summary>
	private void FreeIcon()
	{
		if (this.hordeTreasure == null)
		{
			return;
		}
		if (this.hordeTreasure.props == null)
		{
			return;
		}
		for (int i = 0; i < this.hordeTreasure.props.Count; i++)
		{
			if (this.hordeTreasure.props[i] != null)
			{
				Resource.FreeIcon(this.hordeTreasure.props[i].icon);
			}
		}
	}

	/// <summary>
	/// Order matters here: FreeIcon runs before hordeTreasure is cleared, otherwise the icon names
	/// would be lost. logSlide is not cleared, so it is kept.
	/// </summary>
	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		if (this.gdata != null)
		{
			this.gdata = null;
		}
		this.FreeIcon();
		this.hordeTreasure = null;
		this.slider = null;
	}

	/// <summary>
	/// Only shows the window. Init must have run first, since gdata is created there.
	/// </summary>
	public void Open()
	{
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
		// Input is handled only while the window is shown and focused.
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus)
		{
			// A left click outside the window rect, in scaled screen coordinates, raises event 0,
			// which closes the window.
			if (Control.inputManager.GetMouseButtonDown(0) && !new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height).Contains(Control.inputManager.ScaledScreenMousePosition))
			{
				this.GUIEvent(0);
			}
			if (this.slider != null)
			{
				// The slider keeps the offset within the content height totalHeight, and the next
				// Draw uses it.
				this.y = this.slider.SliderUpDown(this.totalHeight, 0f, false);
			}
			this.logSlide.Update();
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			// Inside this group every guiRes rect is relative to the window origin.
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int id)
	{
		GUI.DrawTexture(this.guiRes.rects[44], this.guiRes.images[44]);
		GUI.DrawTexture(this.guiRes.rects[45], this.guiRes.images[45]);
		MyGUI.Label(this.guiRes.rects[103], S._("阵营宝库"), CommonText.str30middleStyles[0]);
		GUI.DrawTexture(this.guiRes.rects[46], this.guiRes.images[46]);
		GUI.DrawTexture(this.guiRes.rects[11], this.guiRes.images[11]);
		GUI.DrawTexture(this.guiRes.rects[54], this.guiRes.images[46]);
		GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[11]);
		GUI.DrawTexture(this.guiRes.rects[6], this.guiRes.images[46]);
		GUI.DrawTexture(this.guiRes.rects[8], this.guiRes.images[11]);
		GUI.DrawTexture(this.guiRes.rects[10], this.guiRes.images[10]);
		GUI.Label(this.guiRes.rects[3], S._("阵营银币库存："), CommonText.str22rightStyles[10]);
		GUI.Label(this.guiRes.rects[4], S._("阵营金币库存："), CommonText.str22rightStyles[10]);
		GUI.DrawTexture(this.guiRes.rects[15], this.guiRes.images[15]);
		GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[2]);
		GUI.Label(this.guiRes.rects[30], S._("宝库24小时日志"), CommonText.str22middleStyles[10]);
		GUI.Label(this.guiRes.rects[12], S._("抽到稀有物品概率："), CommonText.str18leftStyles[10]);
		GUI.Label(this.guiRes.rects[18], S._("剩余次数："), CommonText.str18leftStyles[10]);
		GUI.DrawTexture(this.guiRes.rects[49], this.guiRes.images[49]);
		if (this.hordeTreasure != null)
		{
			GUI.Label(this.guiRes.rects[17], this.hordeTreasure.jinbi.ToString(), CommonText.str20middleStyles[5]);
			GUI.Label(this.guiRes.rects[5], this.hordeTreasure.yinbi.ToString(), CommonText.str20middleStyles[5]);
			// The "0%" format multiplies by 100 and rounds to a whole number, so a rate of 0.256
			// shows as "26%".
			GUI.Label(this.guiRes.rects[14], string.Format("{0:0%}", this.hordeTreasure.rate), CommonText.str18middleStyles[5]);
			GUI.Label(this.guiRes.rects[19], this.hordeTreasure.leftCount.ToString(), CommonText.str18middleStyles[5]);
			GUI.Label(this.guiRes.rects[51], this.hordeTreasure.costRongyu.ToString() + "/" + PlayerManager.player.iRongYu, CommonText.str20middleStyles[5]);
			if (this.hordeTreasure.props != null)
			{
				GUI.BeginGroup(this.guiRes.rects[27]);
				// The outer group clips to the list viewport and the inner group is shifted by the
				// scroll offset. Its height is at least the viewport height, so a short list still
				// fills the area.
				GUI.BeginGroup(new Rect(0f, this.y, this.guiRes.rects[27].width, Mathf.Max(this.totalHeight, this.guiRes.rects[27].height)));
				for (int i = 0; i < this.hordeTreasure.props.Count; i++)
				{
					// Row rects are stored in window coordinates. Subtracting the list origin
					// makes them list-local, and each row moves down one row height; row 2 with
					// 60-pixel rows sits 120 lower.
					float x = -this.guiRes.rects[27].x;
					float y = -this.guiRes.rects[27].y + i * this.guiRes.rects[26].height;
					GUI.DrawTexture(new Rect(this.guiRes.rects[9].x + x, this.guiRes.rects[9].y + y, this.guiRes.rects[9].width, this.guiRes.rects[9].height), this.guiRes.images[9]);
					GUI.DrawTexture(new Rect(this.guiRes.rects[22].x + x, this.guiRes.rects[22].y + y, this.guiRes.rects[22].width, this.guiRes.rects[22].height), this.guiRes.images[22]);
					// pinzhi picks the quality background here and the name text style below, so
					// its value must be a valid index into both arrays.
					GUI.DrawTexture(new Rect(this.guiRes.rects[22].x + x, this.guiRes.rects[22].y + y, this.guiRes.rects[22].width, this.guiRes.rects[22].height), CommonTexture2.PropsColorBGSquare[(int)this.hordeTreasure.props[i].pinzhi]);
					if (this.hordeTreasure.props[i].iconTex != null)
					{
						GUI.DrawTexture(new Rect(this.guiRes.rects[22].x + x, this.guiRes.rects[22].y + y, this.guiRes.rects[22].width, this.guiRes.rects[22].height), this.hordeTreasure.props[i].iconTex);
					}
					GUI.Label(new Rect(this.guiRes.rects[23].x + x, this.guiRes.rects[23].y + y, this.guiRes.rects[23].width, this.guiRes.rects[23].height), this.hordeTreasure.props[i].name, CommonText.str22leftStyles[(int)this.hordeTreasure.props[i].pinzhi]);
					GUI.Label(new Rect(this.guiRes.rects[24].x + x, this.guiRes.rects[24].y + y, this.guiRes.rects[24].width, this.guiRes.rects[24].height), S._("剩余数量："), CommonText.str22leftStyles[10]);
					GUI.Label(new Rect(this.guiRes.rects[31].x + x, this.guiRes.rects[31].y + y, this.guiRes.rects[31].width, this.guiRes.rects[31].height), this.hordeTreasure.props[i].count.ToString(), CommonText.str22leftStyles[10]);
					// Only flag values 1 and 2 get a tag label; any other value draws none.
					if (this.hordeTreasure.props[i].flag == 1)
					{
						GUI.Label(new Rect(this.guiRes.rects[25].x + x, this.guiRes.rects[25].y + y, this.guiRes.rects[25].width, this.guiRes.rects[25].height), S._("普通"), CommonText.str26leftStyles[0]);
					}
					else if (this.hordeTreasure.props[i].flag == 2)
					{
						GUI.Label(new Rect(this.guiRes.rects[25].x + x, this.guiRes.rects[25].y + y, this.guiRes.rects[25].width, this.guiRes.rects[25].height), S._("稀有"), CommonText.str26leftStyles[5]);
					}
					// An invisible button covers the whole row. It selects the row only when the
					// slider reports IsClick as well as the button press.
					if (GUI.Button(new Rect(this.guiRes.rects[26].x + x, this.guiRes.rects[26].y + y, this.guiRes.rects[26].width, this.guiRes.rects[26].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.slider.IsClick)
					{
						this.selectProp = this.hordeTreasure.props[i];
						this.GUIEvent(5);
					}
				}
				GUI.EndGroup();
				GUI.EndGroup();
			}
			else
			{
				GUI.Label(this.guiRes.rects[27], S._("当前没有宝物信息！"), CommonText.str28middleStyles[5]);
			}
			if (this.hordeTreasure.logs != null && this.hordeTreasure.logs.Count > 0)
			{
				this.ShowTreasureLog();
			}
			else
			{
				GUI.Label(this.guiRes.rects[32], S._("当前没有日志信息！"), CommonText.str28middleStyles[5]);
			}
			// With draws left, the real button raises event 1. Otherwise a grey button is drawn,
			// and an invisible button on top of it raises event 4, the out-of-draws tip.
			if (this.hordeTreasure.leftCount > 0)
			{
				if (MyGUI.Button(this.guiRes.rects[20], S._("抽奖"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
				{
					this.GUIEvent(1);
				}
			}
			else
			{
				Graphics.DrawGrayTexture(this.guiRes.rects[20], CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(this.guiRes.rects[20], S._("抽奖"), CommonText.str24middleStyles[10]);
				if (MyGUI.Button(this.guiRes.rects[20], string.Empty, GUIStyle.none, default(Color)))
				{
					this.GUIEvent(4);
				}
			}
		}
		else
		{
			// Placeholder values for when no data has arrived. The grey draw button here has no
			// click handler.
			GUI.Label(this.guiRes.rects[51], 0 + "/" + PlayerManager.player.iRongYu, CommonText.str20middleStyles[5]);
			GUI.Label(this.guiRes.rects[14], 0 + "%", CommonText.str18middleStyles[5]);
			GUI.Label(this.guiRes.rects[19], "0", CommonText.str18middleStyles[5]);
			GUI.Label(this.guiRes.rects[17], "0", CommonText.str20middleStyles[5]);
			GUI.Label(this.guiRes.rects[5], "0", CommonText.str20middleStyles[5]);
			Graphics.DrawGrayTexture(this.guiRes.rects[20], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(this.guiRes.rects[20], S._("抽奖"), CommonText.str24middleStyles[10]);
		}
	}

	/// <summary>
	/// Draws the log as a virtual list. top and bottom start at the scroll position and advance by
	/// each message's height, and a message is drawn only if it overlaps the visible band from 0 to
	/// the area height. With the scroll position at -100 and 40-pixel messages, message 0 spans
	/// -100 to -60 and is skipped, while message 2 spans -20 to 20 and is drawn.
	/// </summary>
	private void ShowTreasureLog()
	{
		if (this.hordeTreasure.logs.Count <= 0)
		{
			return;
		}
		GUI.BeginGroup(this.guiRes.rects[32]);
		float top = this.logSlide.CurrSlidePos;
		float bottom = this.logSlide.CurrSlidePos;
		for (int i = 0; i < this.hordeTreasure.logs.Count; i++)
		{
			// The message view is rebuilt every frame at the log area's width, so its height can
			// follow the width.
			MessageView messageView = this.hordeTreasure.logs[i].View(this.guiRes.rects[32].width);
			bottom += messageView.maxHeight;
			if (bottom >= 0f)
			{
				if (top <= this.guiRes.rects[32].height)
				{
					messageView.Draw(top, bottom, true);
				}
			}
			top += messageView.maxHeight;
		}
		// Subtracting the start position leaves the summed height of all messages, for example 5
		// messages of 40 give 200. This is the scroll range for the next frame.
		this.logSlide.MaxLength = top - this.logSlide.CurrSlidePos;
		this.logSlide.DrawSlideBar(this.guiRes.rects[32], 10f, null);
		GUI.EndGroup();
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded on the manager before the focus and input check, so it is
		// stored even when the event is then ignored.
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		// Codes: 0 closes the window, 1 sends the draw request, 2 and 3 act on the recorded click
		// fields, 4 shows the no-draws-left tip, and 5 views the selected prop.
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_HordeTreasureGUI);
		}
		else if (eventType == 1)
		{
			Control.hordeManager.HandleSweepstake(true, null);
		}
		else if (eventType == 2)
		{
			if (this.iClickPropId > 0)
			{
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, this.iClickPropId, -1, null, new EnumMenu[0]);
			}
		}
		else if (eventType == 3)
		{
			if (this.iClickLogMsgEvent > 0)
			{
				// Clicking your own name in the log opens no menu.
				if (this.iClickLogMsgEvent == PlayerManager.player.id)
				{
					return;
				}
				SocialBody socialBody = new SocialBody();
				socialBody.id = this.iClickLogMsgEvent;
				socialBody.name = this.strSelectedPlayer;
				// The menu is anchored at the recorded click position, and the menu's choices come
				// back through OnMenuCallBack with this SocialBody.
				Control.guiManager.OpenGUI(new GameMenuGUI(new Vector2((float)this.iClickX, (float)this.iClickY), socialBody, new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[1].ToArray(), string.Format("LV{0} {1}", socialBody.level, socialBody.name)));
			}
		}
		else if (eventType == 4)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("今日抽奖次数已用完，请明日再来！"), CommonText.textColors[7], false));
		}
		else if (eventType == 5)
		{
			// selectProp is set by the row button in Draw just before this event is raised.
			Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, this.selectProp.id, -1, null, new EnumMenu[0]);
		}
	}

	/// <summary>
	/// Also switches the log scroller on or off, so it stops taking input while another window has
	/// focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		this.logSlide.Enable = ok;
	}

	public int CurrentClickButton()
	{
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return this.gdata;
	}

	/// <summary>
	/// obj is the SocialBody handed to GameMenuGUI in GUIEvent. Each menu item is passed to the
	/// matching manager. Adding a friend and adding to the block list differ only in the argument 1
	/// or 2.
	/// </summary>
	private void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
	{
		SocialBody target = (SocialBody)obj;
		switch (item)
		{
		case SocialMenuItem.checkPlayer:
			Control.playerManager.RequestOtherPlayerData(true, target.id, null);
			return;
		case SocialMenuItem.chat:
			ChatSystemGUI.SetToPrivateChat(target.id, target.name, target.profession);
			return;
		case SocialMenuItem.addFriend:
			SocialManager.Add(true, target.name, target.id, 1, null);
			return;
		case SocialMenuItem.blackList:
			SocialManager.Add(true, target.name, target.id, 2, null);
			return;
		case SocialMenuItem.mail:
			SocialGUI.WriteMailToPlayer(target.id, target.name, null);
			return;
		case SocialMenuItem.copyName:
			// Appends the name to the chat input rather than replacing it, then opens the chat
			// window.
			ChatMainGUI.Instance.InputContent += target.name;
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// The reads must follow the message layout exactly, because one read out of order shifts every
	/// value after it. The layout is a short, int, float, two ints and a short prop count. Each
	/// prop then has an int, two strings, a byte, an int and a byte. Next comes a short log count,
	/// and each log has a byte, a long, a string and a short item count. Each item has the same
	/// fields as a prop, minus the icon string.
	/// </summary>
	public void InitData(Message reMsg)
	{
		this.hordeTreasure = null;
		this.hordeTreasure = new HordeManager.HordeTreasure();
		this.hordeTreasure.logs = new List<HordeManager.HordeTreasuryLog>();
		this.hordeTreasure.leftCount = reMsg.GetShort();
		this.hordeTreasure.costRongyu = reMsg.GetInt();
		this.hordeTreasure.rate = reMsg.GetFloat();
		Debuger.LogError("hordeTreasure.rate: " + this.hordeTreasure.rate);
		this.hordeTreasure.jinbi = reMsg.GetInt();
		this.hordeTreasure.yinbi = reMsg.GetInt();
		int propCount = (int)reMsg.GetShort();
		// A prop count of zero leaves props null. Draw then shows the empty-list label, and
		// totalHeight becomes 0.
		if (propCount > 0)
		{
			this.hordeTreasure.props = new List<HordeManager.HordeTreasure.TreasureProp>();
			for (int i = 0; i < propCount; i++)
			{
				HordeManager.HordeTreasure.TreasureProp treasureProp = new HordeManager.HordeTreasure.TreasureProp();
				treasureProp.id = reMsg.GetInt();
				treasureProp.name = reMsg.GetString();
				treasureProp.icon = reMsg.GetString();
				treasureProp.pinzhi = reMsg.GetByte();
				treasureProp.count = reMsg.GetInt();
				treasureProp.flag = reMsg.GetByte();
				Debuger.LogError("treasureProp.flag: " + treasureProp.flag);
				this.hordeTreasure.props.Add(treasureProp);
			}
		}
		this.totalHeight = (this.hordeTreasure.props != null) ? (this.hordeTreasure.props.Count * this.guiRes.rects[26].height) : 0f;
		int logCount = (int)reMsg.GetShort();
		Debuger.LogError("logCount: " + logCount);
		if (logCount > 0)
		{
			for (int j = 0; j < logCount; j++)
			{
				HordeManager.HordeTreasuryLog hordeTreasuryLog = new HordeManager.HordeTreasuryLog();
				hordeTreasuryLog.flag = reMsg.GetByte();
				hordeTreasuryLog.obj_id = reMsg.GetLong();
				hordeTreasuryLog.obj_name = reMsg.GetString();
				int itemCount = (int)reMsg.GetShort();
				if (itemCount > 0)
				{
					for (int k = 0; k < itemCount; k++)
					{
						HordeManager.HordeTreasure.TreasureProp treasureProp2 = new HordeManager.HordeTreasure.TreasureProp();
						treasureProp2.id = reMsg.GetInt();
						treasureProp2.name = reMsg.GetString();
						treasureProp2.pinzhi = reMsg.GetByte();
						treasureProp2.count = reMsg.GetInt();
						treasureProp2.flag = reMsg.GetByte();
						hordeTreasuryLog.baowu.Add(treasureProp2);
					}
				}
				this.hordeTreasure.logs.Add(hordeTreasuryLog);
			}
		}
		// Icons are loaded only after the whole prop list has been read, since LoadIcon walks that
		// list.
		this.LoadIcon();
	}

	public void SetIconNum(HordeManager.HordeTreasure.TreasureProp treasureProp, int num)
	{
		// Only prop ids below 128 are checked. A match with economic value slot 12 sets jinbi,
		// slot 13 sets yinbi, and any other id changes nothing. hordeTreasure must already exist.
		if (treasureProp.id < 128)
		{
			if (treasureProp.id == (int)EnumManager.iEnumEconomicValue[12])
			{
				this.hordeTreasure.jinbi = num;
				return;
			}
			if (treasureProp.id == (int)EnumManager.iEnumEconomicValue[13])
			{
				this.hordeTreasure.yinbi = num;
			}
		}
	}
}
