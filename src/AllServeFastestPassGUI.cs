/*
 * A single-instance panel listing fastest-clear records taken from a Crossing's bpData, followed
 * by the refresh and ranking rules text. Each record forms a row whose elements reuse template
 * rects shifted down by j times the height of rect 12. An empty record array shows one "none" row
 * instead. A mouse press outside the panel raises event 1, which closes the current GUI.
 */
using System;
using UnityEngine;

public class AllServeFastestPassGUI : IGUI
{
	private GuiData gData;
	private GUIResource guiRes;
	private BestPassData[] allData;
	private Rect outRect;
	private string strBestDesc;
	private static AllServeFastestPassGUI fastestPassGUI;

	public AllServeFastestPassGUI()
	{
	}

	public AllServeFastestPassGUI(Crossing cro)
	{
		this.allData = cro.bpData;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gData = new GuiData();
		this.gData.isShow = false;
		this.gData.id = GUIDef.GUI_AllServeFastestPassGUI;
		this.gData.isSingleUI = true;
		this.guiRes = new GUIResource("AllServeFastestPassGUI", true, -1, -1);
		this.gData.width = this.guiRes.width;
		this.gData.height = this.guiRes.height;
		this.gData.x = (float)(Screen.width - this.gData.width) / 2f;
		this.gData.y = (float)(Screen.height - this.gData.height) / 2f;
		// The outside-click test uses this rect in screen coordinates, the same position Draw uses
		// for its group.
		this.outRect = new Rect(this.gData.x, this.gData.y, this.gData.width, this.gData.height);
		this.strBestDesc = S._("全服最速通关时间每天凌晨3:00刷新，若具有新的纪录产生，新纪录创造者将获得奖励（奖励通关邮件发放）\n最速通关按照通关时间排序，若通关时间相同，则再根据玩家队伍总战力排序（战力低的在前）\n最速通关队伍若打破了自己的原纪录，也将能获得最速通关奖励");
	}

	public void Open()
	{
		this.gData.isShow = true;
	}

	public void Close()
	{
		this.gData.isShow = false;
		AllServeFastestPassGUI.fastestPassGUI = null;
		this.gData.isFocus = false;
		this.gData = null;
		// gData is nulled before freeing resources, so Draw and Action stop drawing and responding
		// from this point.
		this.guiRes.Free();
	}

	public void Action()
	{
		if (this.gData != null && this.gData.isFocus && Control.inputManager.GetMouseButtonDown(0) && !this.outRect.Contains(Control.inputManager.ScaledScreenMousePosition))
		{
			this.GUIEvent(1);
			return;
		}
	}

	public void Draw()
	{
		if (this.gData != null && this.gData.isShow)
		{
			GUI.BeginGroup(new Rect(this.gData.x, this.gData.y, this.gData.width, this.gData.height));
			this.Window(this.gData.id);
			GUI.EndGroup();
		}
	}

	private void Window(int window)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[1], this.guiRes.images[1], 10);
		GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[2]);
		GUI.Label(this.guiRes.rects[6], S._("最速通关"), CommonText.str26middleStyles[0]);
		// With no records the loop runs once (i = 0), drawing a single placeholder row.
		if (this.allData.Length == 0)
		{
			for (int i = 0; i < 1; i++)
			{
				GUI.DrawTexture(new Rect(this.guiRes.rects[3].x, this.guiRes.rects[3].y + (float)i * this.guiRes.rects[12].height, this.guiRes.rects[3].width, this.guiRes.rects[3].height), this.guiRes.images[3]);
				GUI.Label(new Rect(this.guiRes.rects[4].x, this.guiRes.rects[4].y + (float)i * this.guiRes.rects[12].height, this.guiRes.rects[4].width, this.guiRes.rects[4].height), S._("暂无"), CommonText.str30middleStyles[7]);
			}
		}
		else
		{
			// For example, record index 2 with a rect 12 height of 80 is drawn 160 below the first
			// row.
			for (int j = 0; j < this.allData.Length; j++)
			{
				GUI.DrawTexture(new Rect(this.guiRes.rects[3].x, this.guiRes.rects[3].y + (float)j * this.guiRes.rects[12].height, this.guiRes.rects[3].width, this.guiRes.rects[3].height), this.guiRes.images[3]);
				GUI.DrawTexture(new Rect(this.guiRes.rects[8].x, this.guiRes.rects[8].y + (float)j * this.guiRes.rects[12].height, this.guiRes.rects[8].width, this.guiRes.rects[8].height), this.guiRes.images[8]);
				// The profession icon is layered over frame image 8 at the same rect. The
				// profession value is cast to an index into ProfessorIcon.
				GUI.DrawTexture(new Rect(this.guiRes.rects[8].x, this.guiRes.rects[8].y + (float)j * this.guiRes.rects[12].height, this.guiRes.rects[8].width, this.guiRes.rects[8].height), CommonIcon.ProfessorIcon[(int)this.allData[j].iProfession]);
				GUI.Label(new Rect(this.guiRes.rects[9].x, this.guiRes.rects[9].y + (float)j * this.guiRes.rects[12].height, this.guiRes.rects[9].width, this.guiRes.rects[9].height), this.allData[j].role_name, CommonText.str20leftStyles[4]);
				GUI.Label(new Rect(this.guiRes.rects[10].x, this.guiRes.rects[10].y + (float)j * this.guiRes.rects[12].height, this.guiRes.rects[10].width, this.guiRes.rects[10].height), string.Format(S._("通关等级：{0}"), this.allData[j].role_level), CommonText.str18leftStyles[0]);
				GUI.Label(new Rect(this.guiRes.rects[11].x, this.guiRes.rects[11].y + (float)j * this.guiRes.rects[12].height, this.guiRes.rects[11].width, this.guiRes.rects[11].height), string.Format(S._("通关战力：{0}"), this.allData[j].role_zhanli), CommonText.str18leftStyles[0]);
			}
		}
		GUI.Label(this.guiRes.rects[13], this.strBestDesc, CommonText.str16leftStyles[7]);
	}

	private Rect OffsetRect(Rect rect, Vector2 pos)
	{
		return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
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
		return this.gData;
	}

	/// <summary>
	/// Unlike the other event handlers, this one does not check focus or input state. CloseGUI is
	/// called with no id.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		if (eventType == 1)
		{
			Control.guiManager.CloseGUI();
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gData.isFocus = ok;
	}
}
