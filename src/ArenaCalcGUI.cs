/*
 * A centred result dialog for an arena match, with a win or loss image chosen by the static
 * isWiner flag, a note about rewards and a confirm button. Confirm raises event 1: inside an arena
 * scene it exits the checkpoint, otherwise it just closes this dialog. Close resets isWiner to
 * false.
 */
using System;
using UnityEngine;

public class ArenaCalcGUI : IGUI
{
	public static bool isWiner = false;
	private GuiData gdata;
	private GUIResource guiRes;

	public ArenaCalcGUI()
	{
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_ArenaCalcGUI;
		this.guiRes = new GUIResource("ArenaCalcGUI", true, 0, 0);
		// Centred and truncated to whole pixels. For example, a 1280 screen and a 500-wide layout
		// give x = 390.
		this.gdata.x = (float)((int)((float)Screen.width * 0.5f - (float)this.guiRes.width * 0.5f));
		this.gdata.y = (float)((int)((float)Screen.height * 0.5f - (float)this.guiRes.height * 0.5f));
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Close()
	{
		this.gdata = null;
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		// Resetting the flag makes a later open show the loss image unless isWiner is set to true
		// again.
		ArenaCalcGUI.isWiner = false;
	}

	public void Action()
	{
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus)
		{
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			this.gdata.OnStatus();
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int windowID)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[1], this.guiRes.images[1], 30);
		// The same rect shows image 2 for a win or image 6 for a loss.
		if (ArenaCalcGUI.isWiner)
		{
			GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[2]);
		}
		else
		{
			GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[6]);
		}
		GUI.Label(this.guiRes.rects[34], S._("擂台奖励将在擂台比赛结束后统一发放"), CommonText.str24middleStyles[16]);
		if (MyGUI.Button(this.guiRes.rects[4], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(1);
		}
	}

	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		// The click sound plays only for events that pass the focus and input check.
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_ArenaCalcGUI);
			return;
		}
		if (eventType != 1)
		{
			return;
		}
		// In an arena scene, leaving the checkpoint replaces closing the dialog directly.
		if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EArena)
		{
			FubenManager.HandleExitCheckpoint(true, null);
		}
		else
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_ArenaCalcGUI);
		}
	}

	public void Open()
	{
		this.gdata.isShow = true;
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

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
	}
}
