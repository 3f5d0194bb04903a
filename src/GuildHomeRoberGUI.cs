/*
 * Shows the guild home robber window: a total wave count and a scrollable grid of robbers from
 * GuildManager.GuildHomeRobers, three to a row. Open requests the robber data and shows the
 * window, and Draw reads the shared list each frame. Close frees the window resources and every
 * robber icon. Action updates the Slide and closes the window on a click outside it, and SetFoucs
 * copies focus into the Slide.
 */
using UnityEngine;
using System;

public class GuildHomeRoberGUI : IGUI
{
	private GuiData guiData;
	private GUIResource guiRes;
	private Slide slide;

	public GuildHomeRoberGUI()
	{
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		guiRes = new GUIResource("GuildHomeRoberGUI");
		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = GuiId.GuildHomeRoberGUI;
		guiData.x = guiRes.ox;
		guiData.y = guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;
		// The scroller area is rects[28] moved to its screen position by the window origin, while
		// drawing uses rects[28] inside the window group.
		slide = new Slide(OffsetRect(guiRes.rects[28], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
	}

	private Rect OffsetRect(Rect src, float x, float y)
	{
		src.x += x;
		src.y += y;
		return src;
	}

	public void Open()
	{
		GuildManager.GetGuildHomeRobberData();
		guiData.isShow = true;
	}

	public void Close()
	{
		guiData.isShow = false;
		guiRes.Free();
		for (int i = 0; i < GuildManager.GuildHomeRobers.Count; i++) {
			GuildManager.GuildHomeRobers[i].FreeIcon();
		}
	}

	public void Action()
	{
		if (guiData.isShow && guiData.isFocus) {
			slide.Update();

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

	private void WindowFunc(int id)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[25], guiRes.images[25], 30);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[156], guiRes.images[156], 20);
		// The rects[8] frame reuses the images[156] texture.
		Graphics.DrawTextureWithPixBorder(guiRes.rects[8], guiRes.images[156], 20);
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
		MyGUI.Label(guiRes.rects[41], S._("家园强盗"), CommonText.str28middleStyles[0]);
		GUI.Label(guiRes.rects[53], string.Format(S._("强盗总波数：{0}"), GuildManager.RoberWaveCount), CommonText.str22middleStyles[7]);

		GUI.BeginGroup(guiRes.rects[28]);
		float llx = -guiRes.rects[28].x;
		float yyy = slide.CurrSlidePos - guiRes.rects[28].y;
		for (int i = 0; i < GuildManager.GuildHomeRobers.Count; ++i) {
			// The cell position comes from the index: the column is i % 3 times the cell width,
			// and the row is i / 3 times the cell height, both relative to the grid group. For i =
			// 4 that is column 1, row 1. These assignments replace the values set before the loop.
			llx = (i % 3) * guiRes.rects[29].width - guiRes.rects[28].x;
			yyy = slide.CurrSlidePos - guiRes.rects[28].y + (i / 3) * guiRes.rects[29].height;

			// The cell background is picked from a shared texture table, indexed by the robber's
			// type.
			GUI.DrawTexture(OffsetRect(guiRes.rects[26], llx, yyy), CommonTexture2.MonsterColorBGSquare[GuildManager.GuildHomeRobers[i].type]);

			if (GuildManager.GuildHomeRobers[i].Icon) {
				GUI.DrawTexture(OffsetRect(guiRes.rects[9], llx, yyy), GuildManager.GuildHomeRobers[i].Icon);
			}

			GUI.DrawTexture(OffsetRect(guiRes.rects[33], llx, yyy), guiRes.images[33]);
			GUI.Label(OffsetRect(guiRes.rects[39], llx, yyy), string.Format(S._("{0}级"), GuildManager.GuildHomeRobers[i].level), CommonText.str16middleStyles[0]);

			MyGUI.Label(OffsetRect(guiRes.rects[42], llx, yyy), GuildManager.GuildHomeRobers[i].name, CommonText.str18middleStyles[0]);
		}

		// The scroll length is the row count, rounded up, times the row height. For example, 7
		// robbers make 2 full rows plus 1 partial row, so 3 rows.
		slide.MaxLength = (GuildManager.GuildHomeRobers.Count / 3 + (GuildManager.GuildHomeRobers.Count % 3 > 0 ? 1 : 0)) * guiRes.rects[29].height;
		slide.DrawSlideBar(guiRes.rects[28], 10f);
		GUI.EndGroup();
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

	public void SetFoucs(bool ok)
	{
		guiData.isFocus = ok;
		slide.Enable = ok;
	}
}
