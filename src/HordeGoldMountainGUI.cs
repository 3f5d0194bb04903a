/*
 * Shows a fixed panel with two mountain targets, each with an icon, descriptive labels and its own
 * attack button. Init must run first, because it builds the GuiData and loads the layout resource
 * whose rects and images Window indexes. A left click outside the panel and the on-screen buttons
 * both go through GUIEvent, which closes the panel through the GUI manager on EXIT. Close frees
 * the resource and drops gdata, so later Action and Draw calls return early.
 */
using UnityEngine;
using System;

public class HordeGoldMountainGUI : IGUI
{
	private GUIResource guiRes;
	
	private GuiData gdata;
	
	public HordeGoldMountainGUI ()
	{

	}
	
	/// <summary>
	/// Call this after Init, since guiRes is only created there.
	/// </summary>
	public void SetGUIResourceList ()
	{
		Control.guiManager.guiResources.Add (this.guiRes);
	}
	
	public void Init ()
	{
		this.gdata = new GuiData ();
		this.gdata.isShow = false;
		this.gdata.id = (int)GUIID.HordeGoldMountainGUI;
		this.guiRes = new GUIResource ("HordeGoldMountainGUI", true);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// The resource origin is a float and is truncated to whole pixels here, so an ox of 120.7
		// places the panel at x = 120.
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;

	}
	
	private void Free ()
	{
		if (this.guiRes != null) {
			this.guiRes.Free ();
			this.guiRes = null;
		}

		this.gdata = null;

	}
	
	public void Open ()
	{
		this.gdata.isShow = true;
	}
	
	public void Close ()
	{
		this.Free ();
	}
	
	public void Action ()
	{
		if (this.gdata == null || !this.gdata.isShow || !this.gdata.isFocus) {
			return;
		}
		Vector2 screenMousePosition = Control.inputManager.ScaledScreenMousePosition;
		if (!Control.inputManager.GetMouseButtonDown (0)) {
		} 
		else {
			// The hit test uses the panel's rect in the same scaled coordinates as the mouse: for
			// a panel at 100,50 sized 400x300, a click at 600,200 falls outside and closes it.
			Rect rect = new Rect (this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
			bool isInside = rect.Contains (screenMousePosition);
			bool isOutside = !isInside;
			if (isOutside) {
				this.GUIEvent ((int)GUIEventType.EXIT);
				return;
			}
		}
	}
	
	public void Draw ()
	{
		if (this.gdata == null || !this.gdata.isShow) {
			return;
		}
		// The group makes every rect indexed in Window relative to the panel's top-left corner.
		GUI.BeginGroup (new Rect (this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
		
		this.Window (this.gdata.id);

		
		GUI.EndGroup ();
	}
	
	private void Window (int id)
	{
		GUI.DrawTexture (this.guiRes.rects[3], this.guiRes.images[3]);
				
		GUI.DrawTexture (this.guiRes.rects[56], this.guiRes.images[56]);
		
		GUI.DrawTexture (this.guiRes.rects[4], this.guiRes.images[56]);

		GUI.DrawTexture (this.guiRes.rects[5], this.guiRes.images[5]); //金山图标

		GUI.DrawTexture (this.guiRes.rects[6], this.guiRes.images[6]); //银山图标
		
		GUI.Label (this.guiRes.rects[81]  , S._("金山：龙渊谷底") , CommonText.str24middleStyles[5]);

		GUI.Label (this.guiRes.rects[7]  , S._("银山：十寒之地") , CommonText.str24middleStyles[10]);
		GUI.DrawTexture (this.guiRes.rects[37], this.guiRes.images[37]); //分割线
		GUI.Label (this.guiRes.rects[9]  , S._("简介：天空妖族的地盘，攻占难度大，") , CommonText.str16middleStyles[10]);

		GUI.DrawTexture (this.guiRes.rects[10], this.guiRes.images[37]); //分割线
		GUI.Label (this.guiRes.rects[11]  , S._("每天产出大量金币，较高概率产出阵营宝物。") , CommonText.str16middleStyles[10]);
		GUI.Label (this.guiRes.rects[12]  , S._("简介：巨熊的地盘，攻占难度中等，") , CommonText.str16middleStyles[10]);
		GUI.Label (this.guiRes.rects[13]  , S._("每天产出大量银币，中等概率产出阵营宝物。") , CommonText.str16middleStyles[10]);
		
		

		if (MyGUI.Button (this.guiRes.rects [8] , S._("攻占") , CommonStyle.buttonStyle , CommonText.outLineColors [1])) {
			GUIEvent (1);
		}
		
		if (MyGUI.Button (this.guiRes.rects [1] , S._("攻占") , CommonStyle.buttonStyle , CommonText.outLineColors [1])) {
			GUIEvent (2);
		}


	}

	
	public void GUIEvent (int eventType)
	{
		// The type is recorded on the manager before the focus and input check, so it is stored
		// even when the event is then ignored.
		Control.guiManager.currentGUIEventType = eventType;

		if (!this.gdata.isFocus || !Control.inputManager.GetState ()) {
			return;
		}
		
		Control.audioManager.PlaySound ("yx_ui_dianji", 0f, 0f);

		// Only EXIT leads to further action here; the attack buttons' types 1 and 2 end after the
		// click sound.
		if (eventType == (int)GUIEventType.EXIT) {
			Control.guiManager.CloseGUI (GUIID.HordeGoldMountainGUI);
			return;
		}

	}



	public void SetFoucs (bool ok)
	{
		this.gdata.isFocus = ok;
	}


	public int CurrentClickButton ()
	{
		return 0;
	}

	public void DrawHintBox (Rect targetposition, bool showme, HintType type)
	{

	}



	public GuiData GetGUIData ()
	{
		return this.gdata;
	}


	
}
