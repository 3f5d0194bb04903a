/*
 * Hosts a tabbed panel whose three tabs each show a child GUI drawn inside one shared sub-rect.
 * Two indices drive it: iSelectTitle follows the selection grid every frame, while
 * iStoreSelectTitle is the committed tab whose child gets Action and Draw calls. When they differ,
 * Window raises event 1, and GUIEvent commits the new index and lazily creates that child.
 * Children persist once created, follow the parent's focus changes and are all closed when the
 * panel is freed.
 */
using System;
using UnityEngine;


public class HordeMainGUI : IGUI
{
	public const int _ID = (int)GUIID.HordeMainGUI;
	private GUIResource guiRes;
	
	private GuiData gdata;
	
	private int iSelectTitle;
	
	private int iStoreSelectTitle;
	
	public HordeWelfareGUI hordeWelfareGUI ;
	public HordeActivityGUI hordeActivityGUI ;
	public HordeOverViewGUI hordeOverViewGUI ;
	
	private string[] strTitles= new string[]{S._("福利"),S._("活动"),S._("总览")};
	
	/// <summary>
	/// Both indices start equal so Window sees no tab change on the first frame; Init then opens
	/// this tab's child.
	/// </summary>
	public HordeMainGUI (int iOpenSonGUI=0)
	{
		iSelectTitle=iOpenSonGUI;
		iStoreSelectTitle=iOpenSonGUI;
	}
	
	/// <summary>
	/// Indices 0 to 2 map to the three children, and any other index does nothing. An existing
	/// child is kept as it is, so returning to a tab shows its earlier state.
	/// </summary>
	public void OpenSonGUI(int iIndex)
	{
		switch(iIndex)
		{
			case 0:
				if(this.hordeWelfareGUI==null)
				{
					this.hordeWelfareGUI=new HordeWelfareGUI(this);
					this.hordeWelfareGUI.Init();
					this.hordeWelfareGUI.Open();
					this.hordeWelfareGUI.SetFoucs(true);
				}
			break;
			case 1:
				if(this.hordeActivityGUI==null)
				{
					this.hordeActivityGUI=new HordeActivityGUI(this);
					this.hordeActivityGUI.Init();
					this.hordeActivityGUI.Open();
					this.hordeActivityGUI.SetFoucs(true);
				}
			break;
			case 2:
				if(this.hordeOverViewGUI==null)
				{
					this.hordeOverViewGUI=new HordeOverViewGUI(this);
					this.hordeOverViewGUI.Init();
					this.hordeOverViewGUI.Open();
					this.hordeOverViewGUI.SetFoucs(true);
				}
			break;
		}
	}
	
	/// <summary>
	/// Unlike OpenSonGUI, this and the two methods below always build a new child and overwrite the
	/// field.
	/// </summary>
	public void OpenHordeWelfareGUI()
	{
		this.hordeWelfareGUI=new HordeWelfareGUI(this);
				    this.hordeWelfareGUI.Init();
				    this.hordeWelfareGUI.Open();
				    this.hordeWelfareGUI.SetFoucs(true);
	}
	
	public void OpenHordeActivityGUI()
	{
		this.hordeActivityGUI=new HordeActivityGUI(this);
				    this.hordeActivityGUI.Init();
				    this.hordeActivityGUI.Open();
				    this.hordeActivityGUI.SetFoucs(true);
	}
	
	public void OpenHordeOverViewGUI()
	{
		this.hordeOverViewGUI=new HordeOverViewGUI(this);
				    this.hordeOverViewGUI.Init();
				    this.hordeOverViewGUI.Open();
				    this.hordeOverViewGUI.SetFoucs(true);
	}
	
	private void FreeSonGUI()
	{
            if (this.hordeWelfareGUI!=null){
                this.hordeWelfareGUI.Close();
                this.hordeWelfareGUI=null;
            }
            if (this.hordeActivityGUI!=null){
                this.hordeActivityGUI.Close();
                this.hordeActivityGUI=null;
            }
            if (this.hordeOverViewGUI!=null){
                this.hordeOverViewGUI.Close();
                this.hordeOverViewGUI=null;
            }
	}
	
	private void ActionSonGUI(int index)
	{
		switch (index)
		{
			case 0:
				if(this.hordeWelfareGUI!=null)
				    this.hordeWelfareGUI.Action();
			break;
			case 1:
				if(this.hordeActivityGUI!=null)
				    this.hordeActivityGUI.Action();
			break;
			case 2:
				if(this.hordeOverViewGUI!=null)
				    this.hordeOverViewGUI.Action();
			break;
		}
	}	
	
	private void DrawSonGUI(int index)
	{
		switch (index)
		{
			case 0:
				if(this.hordeWelfareGUI!=null)
				    this.hordeWelfareGUI.Draw();
			break;
			case 1:
				if(this.hordeActivityGUI!=null)
				    this.hordeActivityGUI.Draw();
			break;
			case 2:
				if(this.hordeOverViewGUI!=null)
				    this.hordeOverViewGUI.Draw();
			break;
		
		}
	}	
	
	private void SetSonGUIFoucs(bool ok)
	{
		if(this.hordeWelfareGUI!=null)
		    this.hordeWelfareGUI.SetFoucs(ok);
		if(this.hordeActivityGUI!=null)
		    this.hordeActivityGUI.SetFoucs(ok);
		if(this.hordeOverViewGUI!=null)
		    this.hordeOverViewGUI.SetFoucs(ok);
	}
	
	/// <summary>
	/// Children are drawn inside a group at this rect, so their coordinates are relative to its
	/// corner.
	/// </summary>
	public Rect SonGUIRect
	{
		get
		{
		    return this.guiRes.rects [36];
		}
	}	
	
	public void SetGUIResourceList ()
	{
		Control.guiManager.guiResources.Add (this.guiRes);
	}
	
	public void Init ()
	{
		this.gdata = new GuiData ();
		this.gdata.isShow = false;
		this.gdata.id = (int)GUIID.HordeMainGUI;
		this.guiRes = new GUIResource ("HordeMainGUI", true);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// Centers the panel on screen: with a 1280x720 screen and an 800x600 panel, x = 240 and y
		// = 60.
		this.gdata.x = (Screen.width - this.gdata.width) / 2f;
		this.gdata.y = (Screen.height - this.gdata.height) / 2f;

		this.OpenSonGUI(this.iStoreSelectTitle);
	}
	
	private void Free ()
	{
		if (this.guiRes != null) {
			this.guiRes.Free ();
			this.guiRes = null;
		}

		this.gdata = null;
		// Nulling the child fields means a later Init recreates the children through OpenSonGUI's
		// null checks instead of reusing closed ones.
		this.FreeSonGUI();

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
		 
		
		// Input goes only to the committed tab's child; the others stay alive but idle.
		this.ActionSonGUI(this.iStoreSelectTitle);
	}
	
	public void Draw ()
	{
		if (this.gdata == null || !this.gdata.isShow) {
			return;
		}
		GUI.BeginGroup (new Rect (this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
		
		this.Window (this.gdata.id);

		
		GUI.EndGroup ();
	}
	
	private void Window (int id)
	{
		GUI.DrawTexture (this.guiRes.rects [19], this.guiRes.images [19]);
		
		MyGUI.Label (this.guiRes.rects [30], S._("阵营"), CommonText.str30leftStyles [0]);
		
		if (GUI.Button (this.guiRes.rects [2]  , "" , CommonStyle.returnButtonStyle)) {
			this.GUIEvent ((int)GUIEventType.EXIT);
			// Returning here skips drawing the child and the tab grid for this frame.
			return;
		}

		GUI.BeginGroup(this.guiRes.rects [36]);
		this.DrawSonGUI(this.iStoreSelectTitle);
		GUI.EndGroup();
		
		//选项卡中必须将按钮的位置和选择项的大小定死
		bool enabled = GUI.enabled;
		if (this.gdata != null) {
			// Tabs can only be changed while this panel has focus and input is allowed. The
			// previous enabled state is restored right after, so later controls are unaffected.
			GUI.enabled = enabled && this.gdata.isFocus && Control.inputManager.GetState ();
		}
		this.iSelectTitle = MyGUI.SelectionGrid (this.guiRes.rects [16], this.iSelectTitle, this.strTitles, 1 , CommonStyle.buttonStyle3, Color.black);
		GUI.enabled = enabled;
		
		// If GUIEvent rejects the change, the indices stay different and the event is raised again
		// on each later frame until it is accepted.
		if(this.iSelectTitle!=this.iStoreSelectTitle)
		{
			this.GUIEvent(1);	
		}
	}
	
	public void GUIEvent (int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		
		if (!this.gdata.isFocus || !Control.inputManager.GetState ()) {
			return;
		}

		if (eventType == (int)GUIEventType.EXIT) {
			Control.guiManager.CloseGUI (GUIID.HordeMainGUI);
		}
		else if(eventType==1)
		{
			Control.audioManager.PlaySound ("yx_ui_tabqiehuan", 0f, 0f);
			this.iStoreSelectTitle=this.iSelectTitle;
			// The child is created only on the first visit to its tab.
			this.OpenSonGUI(this.iStoreSelectTitle);
		}
	}
	
	public void SetFoucs (bool ok)
	{
		this.gdata.isFocus = ok;
		// Focus is pushed to every existing child, not just the visible one.
		this.SetSonGUIFoucs(ok);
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
