/*
 * Shows a scrollable window that lists guild war flags, one row for each entry in
 * GuildManager.GuildFlags. Each row shows the flag's owner, plunder requirement, grab cost, buff
 * slot and a grab button. Open asks GuildManager for the flag list and then shows the window. Draw
 * reads that shared list every frame, so rows appear once the list is filled. Action drives the
 * Slide scroller and closes the window on a click outside it, and SetFoucs turns the Slide on and
 * off with focus. Confirming a grab goes through a QuestionGUI, whose GrabFlagEvent sends the
 * request with the chosen flag id.
 */
using UnityEngine;
using System;

public class GuildFlagsGUI : IGUI
{
	private GuiData guiData;
	private GUIResource guiRes;
	/// <summary>
	/// Vertical scroller for the flag list. Its position shifts every row drawn in WindowFunc, and
	/// its length is reset each frame from the row count.
	/// </summary>
	private Slide slide;

	public GuildFlagsGUI()
	{
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		guiRes = new GUIResource("GuildFlagsGUI");
		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = GuiId.GuildFlagsGUI;
		guiData.x = guiRes.ox;
		guiData.y = guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;

		// The Slide gets rects[6] moved by the window origin, so its area matches the list's place
		// on screen. WindowFunc draws the same rect unshifted inside the window group.
		slide = new Slide(OffsetRect(guiRes.rects[6], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
	}

	/// <summary>
	/// Rect is a struct, so src is a copy and the caller's rect, such as an entry of guiRes.rects,
	/// is left unchanged.
	/// </summary>
	private Rect OffsetRect(Rect src, float x, float y)
	{
		src.x += x;
		src.y += y;
		return src;
	}

	public void Open()
	{
		// The request comes before the window is shown. Draw only reads GuildManager.GuildFlags,
		// so while the list is empty no rows are drawn.
		GuildManager.GetGuildFlags();
		guiData.isShow = true;
	}

	public void Close()
	{
		guiData.isShow = false;
		// Frees the window's textures and then each flag's icon. The flag list itself is not
		// cleared here.
		guiRes.Free();
		for (int i = 0; i < GuildManager.GuildFlags.Count; i++) {
			GuildManager.GuildFlags[i].FreeIcon();
		}
	}

	public void Action()
	{
		// Scrolling and click-outside handling run only while the window is both shown and
		// focused.
		if (guiData.isShow && guiData.isFocus) {
			slide.Update();

			if (Control.inputManager.GetMouseButtonDown(0)) {
				// A press outside the window bounds sets SceneManager.isTouchGUIButton and closes
				// the window. The return skips the rest of Action for this frame.
				if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition)) {
					SceneManager.isTouchGUIButton = true;
					Control.guiManager.CloseGUI(this);
					return;
				}
			}
		}
	}

	public void Draw()
	{
		if (guiData != null && guiData.isShow) {
			GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
			WindowFunc(guiData.id);
			GUI.EndGroup();
		}
	}

	private void WindowFunc(int id)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 40);

		GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);

		GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
		//公会战旗
		MyGUI.Label(guiRes.rects[155], S._("公会战旗"), CommonText.str28middleStyles[0]);

		//说明：对其它公会家园掠夺成功，可增加掠夺次数，满足掠夺次数方可夺旗！
		GUI.Label(guiRes.rects[2], S._("说明：对其它公会家园掠夺成功，可增加掠夺次数，满足掠夺次数方可夺旗！"), CommonText.str16middleStyles[16]);

		// The inner group clips the rows to the list area, and its origin becomes the corner of
		// rects[6].
		GUI.BeginGroup(guiRes.rects[6]);

		// Row rects are given in window coordinates, so x and y subtract the list area's corner,
		// and y also adds the scroll position. For example, with rects[6].y at 100, a row rect at
		// y 110 and CurrSlidePos 0, the first row draws at 10 inside the group.
		float x = -guiRes.rects[6].x;
		float y = slide.CurrSlidePos - guiRes.rects[6].y;

		for (int i = 0; i < GuildManager.GuildFlags.Count; i++) {
			if (GuildManager.GuildFlags[i].Icon) {
				GUI.DrawTexture(OffsetRect(guiRes.rects[3], x, y), GuildManager.GuildFlags[i].Icon);
			}

			//公会名
			MyGUI.Label(OffsetRect(guiRes.rects[9], x, y), GuildManager.GuildFlags[i].name, CommonText.str20middleStyles[5]);

			string grabed = S._("当前归属：");
			string grabnum = S._("掠夺次数：");

			// An owned flag needs plunder_num strictly greater than need_plunder_num, shown with
			// '>'. An unowned flag also accepts an equal count, shown with '≥'. Style 1 marks the
			// requirement as met and style 7 as not met, and having no player guild counts as not
			// met.
			if (GuildManager.GuildFlags[i].owner_guild_id > 0) {
				GUI.Label(OffsetRect(guiRes.rects[10], x, y), grabed+GuildManager.GuildFlags[i].owner_guild_name, CommonText.str20leftStyles[0]);

				if (GuildManager.PlayerGuild && GuildManager.PlayerGuild.plunder_num > GuildManager.GuildFlags[i].need_plunder_num) {
					GUI.Label(OffsetRect(guiRes.rects[12], x, y), grabnum +">"+ GuildManager.GuildFlags[i].need_plunder_num, CommonText.str20leftStyles[1]);
				} else {
					GUI.Label(OffsetRect(guiRes.rects[12], x, y), grabnum +">"+ GuildManager.GuildFlags[i].need_plunder_num, CommonText.str20leftStyles[7]);
				}
			} else {
				GUI.Label(OffsetRect(guiRes.rects[10], x, y), string.Format(S._("{0}无"),grabed), CommonText.str20leftStyles[0]);

				if (GuildManager.PlayerGuild && GuildManager.PlayerGuild.plunder_num >= GuildManager.GuildFlags[i].need_plunder_num) {
					GUI.Label(OffsetRect(guiRes.rects[12], x, y), grabnum +"≥"+ GuildManager.GuildFlags[i].need_plunder_num, CommonText.str20leftStyles[1]);
				} else {
					GUI.Label(OffsetRect(guiRes.rects[12], x, y), grabnum +"≥"+ GuildManager.GuildFlags[i].need_plunder_num, CommonText.str20leftStyles[7]);
				}
			}

			GUI.DrawTexture(OffsetRect(guiRes.rects[7], x, y), guiRes.images[7]);

			//花费
			if (GuildManager.GuildFlags[i].need_cost_type == 1) {
				GUI.DrawTexture(OffsetRect(guiRes.rects[15], x, y), guiRes.images[15]);
				if (GuildManager.PlayerGuild && GuildManager.PlayerGuild.gold_coin_num >= GuildManager.GuildFlags[i].need_cost_num) {
					GUI.Label(OffsetRect(guiRes.rects[17], x, y), GuildManager.GuildFlags[i].need_cost_num.ToString(), CommonText.str16middleStyles[5]);
				} else {
					GUI.Label(OffsetRect(guiRes.rects[17], x, y), GuildManager.GuildFlags[i].need_cost_num.ToString(), CommonText.str16middleStyles[7]);
				}
			} else {
				GUI.DrawTexture(OffsetRect(guiRes.rects[15], x, y), guiRes.images[11]);
				if (GuildManager.PlayerGuild && GuildManager.PlayerGuild.silver_coin_num >= GuildManager.GuildFlags[i].need_cost_num) {
					GUI.Label(OffsetRect(guiRes.rects[17], x, y), GuildManager.GuildFlags[i].need_cost_num.ToString(), CommonText.str16middleStyles[5]);
				} else {
					GUI.Label(OffsetRect(guiRes.rects[17], x, y), GuildManager.GuildFlags[i].need_cost_num.ToString(), CommonText.str16middleStyles[7]);
				}
			}


			// The grab button is live only when the player has a guild whose flag_id differs from
			// this flag's id. Otherwise a grayed button texture and a label are drawn in its
			// place.
			if (GuildManager.PlayerGuild && GuildManager.PlayerGuild.flag_id != GuildManager.GuildFlags[i].id) {
				// A press opens the confirmation only when slide.IsClick is true. The dialog text
				// and the GrabFlagEvent take this flag's cost, currency, name and id.
				if (MyGUI.Button(OffsetRect(guiRes.rects[38], x, y), S._("夺旗"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) {
					//是否确定花费n 金币（银币）的公会资金 夺取 xxx 旗帜 
					if (slide.IsClick)
						Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("您确定花费{0}{1}的公会资金\n夺取[{2}]?"), GuildManager.GuildFlags[i].need_cost_num,GuildManager.GuildFlags[i].need_cost_type==1?S._("金币"):S._("银币"), GuildManager.GuildFlags[i].name), new GrabFlagEvent(GuildManager.GuildFlags[i].id)));
				}
			} else {
				Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[38], x, y), CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(OffsetRect(guiRes.rects[38], x, y), S._("夺旗"), CommonText.str24middleStyles[10]);
			}

			GUI.DrawTexture(OffsetRect(guiRes.rects[20], x, y), guiRes.images[20]);
			// A positive buff_id draws the buff icon under a button that does nothing. Otherwise a
			// placeholder label is shown, and the button opens a tips dialog, again only when
			// slide.IsClick is true.
			if (GuildManager.GuildFlags[i].buff_id > 0) {
				if (GuildManager.GuildFlags[i].BuffIcon) {
					GUI.DrawTexture(OffsetRect(guiRes.rects[20], x, y), GuildManager.GuildFlags[i].BuffIcon);
				}
				if (GUI.Button(OffsetRect(guiRes.rects[20], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle)) {
				}
			} else {
				GUI.Label(OffsetRect(guiRes.rects[14], x, y), S._("暂无\nBUFF"), CommonText.str16middleStyles[9]);
				if (GUI.Button(OffsetRect(guiRes.rects[20], x, y), string.Empty, CommonStyle.rectEmptyButtonStyle)) {
					if (slide.IsClick)
						Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("公会战旗BUFF暂未开放，敬请期待！"), false));
				}
			}

			GUI.DrawTexture(OffsetRect(guiRes.rects[8], x, y), guiRes.images[8]);


			// Each row moves down by rects[4].height, which is the row pitch.
			y += guiRes.rects[4].height;
		
		}

		// The scroll length is reset every frame to the row count times the row pitch. For
		// example, 5 flags with a pitch of 120 give 600.
		slide.MaxLength = guiRes.rects[4].height * GuildManager.GuildFlags.Count;
		slide.DrawSlideBar(guiRes.rects[6], 10f);


		GUI.EndGroup();
	}
	//夺旗
	class GrabFlagEvent : IGUIEvent
	{
		/// <summary>
		/// Holds the flag id captured when the confirmation is created. It is -1 only until the
		/// constructor sets it.
		/// </summary>
		private int flag_id = -1;

		public GrabFlagEvent(int flag_id)
		{
			this.flag_id = flag_id;
		}

		public void ProcessOK()
		{
			// Sends the grab request for the captured id, then closes the question dialog by its
			// id. The flags window stays open.
			GuildManager.GrabGuildFlag(true, flag_id, null);
			Control.guiManager.CloseGUI(GuiId.QuestionGUI);
		}

		public void ProcessCancel()
		{
			Control.guiManager.CloseGUI(GuiId.QuestionGUI);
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

	public void GUIEvent(int eventType)
	{
	}

	/// <summary>
	/// Focus is copied into slide.Enable as well as into guiData.isFocus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		guiData.isFocus = ok;
		slide.Enable = ok;
	}
}
