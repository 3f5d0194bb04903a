/*
 * Lists the faction welfare entries as a scrolling panel inside the child area of a HordeMainGUI.
 * Init works out where that area sits on screen, requests the entry list and builds the slider;
 * the reply reaches InitData, which reads the entries from the message, sets the scroll height and
 * loads each icon. In Window, the open button and the icon button record the clicked entry and
 * raise events 1 and 2, and GUIEvent picks a response from that entry's id or shows its
 * explanation text. Close frees the layout and icons and then clears the entries.
 */
using System;
using UnityEngine;

public class HordeWelfareGUI : IGUI
{
	/// <summary>
	/// The values match the entry ids 1 and 2 that GUIEvent handles.
	/// </summary>
	private enum HordeWelfareType
	{
		hordeTreasure = 1,
		hordeStore
	}

	private GUIResource guiRes;

	private GuiData gdata;

	private HordeMainGUI hordeMainGUI;

	public HordeManager.HordeWelfare[] hordeWelfare;

	private HordeManager.HordeWelfare currentSelectWelfare;

	private SliderControl slider;

	private float totalHeight;

	private float y;

	/// <summary>
	/// Screen offset of the parent's child area: parent x 100 plus SonGUIRect.x 20 gives 120. Only
	/// the slider needs it, because it works in screen coordinates while Window draws inside
	/// groups.
	/// </summary>
	private int TEMP_X;

	private int TEMP_Y;

	public HordeWelfareGUI(HordeMainGUI horde)
	{
		this.hordeMainGUI = horde;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_HordeWelfareGUI;
		this.guiRes = new GUIResource("HordeWelfareGUI", true, 0, 0);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// The layout origin is cast to int, so any fractional part is dropped.
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.TEMP_X = (int)this.hordeMainGUI.GetGUIData().x + (int)this.hordeMainGUI.SonGUIRect.x;
		this.TEMP_Y = (int)this.hordeMainGUI.GetGUIData().y + (int)this.hordeMainGUI.SonGUIRect.y;
		// The request is sent before totalHeight is computed. If the reply has not filled
		// hordeWelfare yet, InitData sets the scroll height when it arrives.
		Control.hordeManager.HandleHordeWelfareInit(true, null);
		if (this.hordeWelfare != null)
		{
			this.totalHeight = this.hordeWelfare.Length * this.guiRes.rects[48].height;
		}
		this.slider = new SliderControl(new Rect(this.guiRes.rects[47].x + this.TEMP_X, this.guiRes.rects[47].y + this.TEMP_Y, this.guiRes.rects[47].width, this.guiRes.rects[47].height), Control.inputManager, null);
	}

	private void LoadIcon()
	{
		if (this.hordeWelfare != null)
		{
			for (int i = 0; i < this.hordeWelfare.Length; i++)
			{
				if (this.hordeWelfare[i] != null)
				{
					// Each non-null entry's icon is loaded from its icon_file; Window draws only
					// icons that are not null.
					this.hordeWelfare[i].icon = Resource.GetIcon(this.hordeWelfare[i].icon_file, 1, 1, false, false);
				}
			}
		}
	}

	private void FreeIcon()
	{
		if (this.hordeWelfare != null)
		{
			for (int i = 0; i < this.hordeWelfare.Length; i++)
			{
				if (this.hordeWelfare[i] != null)
				{
					Resource.FreeIcon(this.hordeWelfare[i].icon_file);
				}
			}
		}
	}

	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		// Must run before hordeWelfare is cleared, since it walks the entries to find which icon
		// files to release.
		this.FreeIcon();
		this.gdata = null;
		this.hordeWelfare = null;
		this.currentSelectWelfare = null;
		this.slider = null;
	}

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
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus && this.slider != null)
		{
			// Only updates the scroll offset; the list itself does not change here.
			this.y = this.slider.SliderUpDown(this.totalHeight, 0f, false);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int id)
	{
		if (this.hordeWelfare != null && this.hordeWelfare.Length > 0)
		{
			GUI.BeginGroup(this.guiRes.rects[47]);
			// The inner group is at least as tall as the viewport, so a short list still fills the
			// clipping area.
			GUI.BeginGroup(new Rect(0f, this.y, this.guiRes.rects[47].width, Mathf.Max(this.guiRes.rects[47].height, this.totalHeight)));
			for (int i = 0; i < this.hordeWelfare.Length; i++)
			{
				float rowX = -this.guiRes.rects[47].x;
				// Row positions subtract the viewport origin because the groups start at the
				// viewport's corner, then add one rects[48] row height per index.
				float rowY = -this.guiRes.rects[47].y + i * this.guiRes.rects[48].height;
				GUI.DrawTexture(new Rect(this.guiRes.rects[35].x + rowX, this.guiRes.rects[35].y + rowY, this.guiRes.rects[35].width, this.guiRes.rects[35].height), this.guiRes.images[35]);
				if (this.hordeWelfare[i].icon != null)
				{
					GUI.DrawTexture(new Rect(this.guiRes.rects[20].x + rowX, this.guiRes.rects[20].y + rowY, this.guiRes.rects[20].width, this.guiRes.rects[20].height), this.hordeWelfare[i].icon);
				}
				Graphics.DrawShockTexture(Utils.OffsetRect(this.guiRes.rects[34], rowX, rowY), this.guiRes.images[34], 1.5f, 10f);
				GUI.Label(new Rect(this.guiRes.rects[13].x + rowX, this.guiRes.rects[13].y + rowY, this.guiRes.rects[13].width, this.guiRes.rects[13].height), this.hordeWelfare[i].desc, CommonText.str22leftStyles[0]);
				// Both buttons store the clicked entry first, since GUIEvent reads
				// currentSelectWelfare rather than an index.
				if (MyGUI.Button(new Rect(this.guiRes.rects[18].x + rowX, this.guiRes.rects[18].y + rowY, this.guiRes.rects[18].width, this.guiRes.rects[18].height), S._("打开"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.slider.IsClick)
				{
					this.currentSelectWelfare = this.hordeWelfare[i];
					this.GUIEvent(1);
				}
				if (GUI.Button(Utils.OffsetRect(this.guiRes.rects[20], rowX, rowY), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.slider.IsClick)
				{
					this.currentSelectWelfare = this.hordeWelfare[i];
					this.GUIEvent(2);
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			if (this.slider.isNeedDrawTopShade)
			{
				GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
			}
			if (this.slider.isNeedDrawEndShade)
			{
				GUI.DrawTexture(this.guiRes.rects[22], this.guiRes.images[22]);
			}
		}
	}

	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		// The click sound plays for every event that passes the focus check, including events that
		// open nothing.
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		if (eventType == 1)
		{
			// Entry id 1 only shows a short tip; id 2 opens the NPC shop for the entry's npcID.
			// Other ids produce no response.
			if (this.currentSelectWelfare.id == 1)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("暂未开放，敬请期待！"), false));
			}
			else if (this.currentSelectWelfare.id == 2)
			{
				Control.guiManager.OpenGUI(new NPCBusinessGUI(this.currentSelectWelfare.npcID, S._("阵营商店")));
			}
		}
		else if (eventType == 2)
		{
			// Event 2 shows the entry's longer context text with its name as the title.
			Control.guiManager.OpenGUI(new ExplainGUI(this.currentSelectWelfare.context, this.currentSelectWelfare.name, 1f));
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.slider != null)
		{
			this.slider.SetFoucs(ok);
		}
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

	public void InitData(Message reMsg)
	{
		// The reads must follow the message's field order: a short count, then for each entry an
		// int id, four strings, two shorts and an int npcID.
		short count = reMsg.GetShort();
		// A count of zero or less keeps any entries already loaded instead of clearing them.
		if (count > 0)
		{
			this.hordeWelfare = new HordeManager.HordeWelfare[count];
			for (int i = 0; i < count; i++)
			{
				HordeManager.HordeWelfare hordeWelfare = new HordeManager.HordeWelfare();
				hordeWelfare.id = reMsg.GetInt();
				hordeWelfare.name = reMsg.GetString();
				hordeWelfare.icon_file = reMsg.GetString();
				hordeWelfare.desc = reMsg.GetString();
				hordeWelfare.context = reMsg.GetString();
				hordeWelfare.xuqiu_dengji = reMsg.GetShort();
				hordeWelfare.xuqiu_zhongcheng = reMsg.GetShort();
				hordeWelfare.npcID = reMsg.GetInt();
				this.hordeWelfare[i] = hordeWelfare;
			}
		}
		if (this.hordeWelfare != null)
		{
			// Sets the scroll height, for example 4 entries with 120-pixel rows give 480; it reads
			// guiRes, so the reply must arrive after Init and before Close.
			this.totalHeight = this.hordeWelfare.Length * this.guiRes.rects[48].height;
		}
		this.LoadIcon();
	}
}
