/*
 * Shows the guild home boss window, with two panels built by DrawBossInfo. The upper panel uses
 * GuildManager.GuildHomeBosses with CurrentSpaCount and is labelled as yesterday's; the lower one
 * uses TodayGuildHomeBosses with TodaySpaCount and is labelled as today's. Each panel draws a
 * progress bar of spa uses with a marker for each boss at its required count. Each also has an
 * attack button whose behaviour depends on the panel and on whether the first boss's requirement
 * is reached. The boss data is requested once in Init, not in Open, and Close frees the icons of
 * both lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuildHomeBossGUI : IGUI
{
	private GuiData guiData;
	private GUIResource guiRes;

	private float fTodayStartY;

	private int max_spa_level = 1;

	public GuildHomeBossGUI()
	{
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		guiRes = new GUIResource("GuildHomeBossGUI");
		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = GuiId.GuildHomeBossGUI;
		guiData.x = guiRes.ox;
		guiData.y = guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;
		fTodayStartY = guiRes.rects[7].y + guiRes.rects[7].height;


		// The data request happens in Init. Open only shows the window, and WindowFunc skips any
		// panel whose list is still empty.
		GuildManager.GetGuildHomeBossData();
	}

	private Rect OffsetRect(Rect src, float x, float y)
	{
		src.x += x;
		src.y += y;
		return src;
	}

	public void Open()
	{
		guiData.isShow = true;
	}

	public void Close()
	{
		guiData.isShow = false;
		guiRes.Free();
		// Icons of both boss lists are freed, because both panels draw them.
		for (int i = 0; i < GuildManager.GuildHomeBosses.Count; ++i)
			GuildManager.GuildHomeBosses[i].FreeIcon();

		for (int i = 0; i < GuildManager.TodayGuildHomeBosses.Count; ++i)
			GuildManager.TodayGuildHomeBosses[i].FreeIcon();
	}

	public void Action()
	{
		if (guiData.isShow && guiData.isFocus) {
			if (Control.inputManager.GetMouseButtonDown(0)) {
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

	/// <summary>
	/// Centers rt horizontally on fStartX and shifts it down by fOffsetY. For a rect 60 wide and
	/// fStartX 200, the result starts at x 170.
	/// </summary>
	private Rect NewPositionRect(Rect rt, float fStartX, float fOffsetY)
	{
		//居中对齐BossX
		return new Rect(fStartX - rt.width / 2, rt.y + fOffsetY, rt.width, rt.height);
	}

	/// <summary>
	/// Needs a non-empty list, because it reads the last boss to scale the bar; WindowFunc checks
	/// the count before calling. A posType of 0 draws the upper panel, and any other value draws
	/// the lower one.
	/// </summary>
	private void DrawBossInfo(List<GuildHomeMonster> bosses, Int16 SpaCount, byte posType)
	{
		float startYPosOffset = 0;
		string name_spa_count = "";
		switch (posType) {
		case 0:
			startYPosOffset = 0;
			name_spa_count = string.Format(S._("昨日温泉使用次数：{0}"), SpaCount);
			break;
		default:
			// The lower panel starts one panel background plus one title strip further down.
			startYPosOffset = guiRes.rects[156].height + guiRes.rects[7].height;
			name_spa_count = string.Format(S._("今日温泉使用次数：{0}"), SpaCount);
			break;
		}

		Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[156], 0, startYPosOffset), guiRes.images[156], 10);

		GUI.DrawTexture(OffsetRect(guiRes.rects[12], 0, startYPosOffset), guiRes.images[12]);

		GUI.Label(OffsetRect(guiRes.rects[59], 0, startYPosOffset), name_spa_count, CommonText.str20middleStyles[0]);

		GUI.DrawTexture(OffsetRect(guiRes.rects[45], 0, startYPosOffset), guiRes.images[45]);

		int bossCount = bosses.Count;
		// The last boss's spa_count_req is used as the full bar length. With a bar 300 wide and a
		// last requirement of 30, each use is 10 pixels, so 12 uses fill 120.
		float per_width = guiRes.rects[45].width / bosses[bossCount - 1].spa_count_req;

		// Clamping keeps the fill inside the bar. The boss checks below compare against this
		// clamped value, which can still reach the last requirement.
		SpaCount = (Int16)Mathf.Min(SpaCount, bosses[bossCount - 1].spa_count_req);
		GUI.DrawTexture(new Rect(guiRes.rects[45].x, guiRes.rects[45].y + startYPosOffset, per_width * SpaCount, guiRes.rects[45].height), guiRes.images[49]);

		// The attack counts as possible once the first boss's requirement is reached.
		bool bSpCount = SpaCount >= bosses[0].spa_count_req ? true : false;
		// In the upper panel the button can always be pressed: it either reports too few uses or
		// asks for confirmation through OpenHomeBossAsk. In the lower panel it can be pressed only
		// once the requirement is met, and then shows a tip; otherwise it is drawn grayed.
		if (posType == 0) {
			if (MyGUI.Button(OffsetRect(guiRes.rects[28], 0, startYPosOffset), S._("讨伐"), CommonStyle.buttonStyle)) {
				if (!bSpCount) {
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("昨日公会温泉使用次数不足，未激怒下游的BOSS")));
				} else {
					Control.guiManager.OpenGUI(new QuestionGUI(S._("注意:每天只有一次讨伐BOSS的机会!是否现在就开启家园BOSS战?"), new OpenHomeBossAsk()));
				}
			}
		} else {
			if (bSpCount) {
				if (MyGUI.Button(OffsetRect(guiRes.rects[28], 0, startYPosOffset), S._("讨伐"), CommonStyle.buttonStyle)) {
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("BOSS正火冒三丈的赶来，预计明日到达家园")));
				}
			} else {
				Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[28], 0, startYPosOffset), CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(OffsetRect(guiRes.rects[28], 0, startYPosOffset), S._("讨伐"), CommonText.str24middleStyles[10]);
			}
		}

		for (int i = 0; i < bosses.Count; ++i) {
			// Each boss marker is centered at its requirement's point on the bar. A requirement of
			// 20 at 10 pixels per use sits 200 past the bar's left edge.
			float fX = per_width * bosses[i].spa_count_req + guiRes.rects[45].x;
			// Reached bosses are drawn in color, with a name style chosen by position: the first
			// and second each have their own style, and the rest share one. Unreached bosses are
			// drawn grayed.
			if (SpaCount >= bosses[i].spa_count_req) {
				GUI.DrawTexture(NewPositionRect(guiRes.rects[58], fX, startYPosOffset), guiRes.images[58]);
				GUI.DrawTexture(NewPositionRect(guiRes.rects[14], fX, startYPosOffset), guiRes.images[14]);
				GUI.DrawTexture(NewPositionRect(guiRes.rects[14], fX, startYPosOffset), bosses[i].Icon);
				GUI.DrawTexture(NewPositionRect(guiRes.rects[15], fX, startYPosOffset), guiRes.images[15]);

				switch (i) {
				case 0:
					MyGUI.Label(NewPositionRect(guiRes.rects[29], fX, startYPosOffset), bosses[i].name, CommonText.str18middleStyles[3]);
					break;
				case 1:
					MyGUI.Label(NewPositionRect(guiRes.rects[29], fX, startYPosOffset), bosses[i].name, CommonText.str18middleStyles[4]);
					break;
				default:
					MyGUI.Label(NewPositionRect(guiRes.rects[29], fX, startYPosOffset), bosses[i].name, CommonText.str18middleStyles[5]);
					break;
				}
				
			} else {
				Graphics.DrawGrayTexture(NewPositionRect(guiRes.rects[58], fX, startYPosOffset), guiRes.images[58]);
				Graphics.DrawGrayTexture(NewPositionRect(guiRes.rects[14], fX, startYPosOffset), guiRes.images[14]);
				Graphics.DrawGrayTexture(NewPositionRect(guiRes.rects[14], fX, startYPosOffset), bosses[i].Icon);
				Graphics.DrawGrayTexture(NewPositionRect(guiRes.rects[15], fX, startYPosOffset), guiRes.images[15]);

				GUI.Label(NewPositionRect(guiRes.rects[29], fX, startYPosOffset), bosses[i].name, CommonText.str18middleStyles[9]);
			}
			
			GUI.Label(NewPositionRect(guiRes.rects[27], fX, startYPosOffset), string.Format(S._("{0}级"), bosses[i].level), CommonText.str16middleStyles[0]);

			GUI.Label(NewPositionRect(guiRes.rects[52], fX, startYPosOffset), bosses[i].spa_count_req.ToString(), CommonText.str20middleStyles[0]);
		}
	}

	private void WindowFunc(int id)
	{

		Graphics.DrawTextureWithPixBorder(guiRes.rects[25], guiRes.images[25], 10);

		GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);

		GUI.Label(guiRes.rects[155], S._("家园BOSS"), CommonText.str22middleStyles[0]);

		if (GuildManager.GuildHomeBosses.Count > 0) {
			DrawBossInfo(GuildManager.GuildHomeBosses, GuildManager.CurrentSpaCount, 0);
		}

		if (GuildManager.TodayGuildHomeBosses.Count > 0) {
			DrawBossInfo(GuildManager.TodayGuildHomeBosses, GuildManager.TodaySpaCount, 1);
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
	/// This window has no scroller, so focus only updates guiData.isFocus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		guiData.isFocus = ok;
	}
}
