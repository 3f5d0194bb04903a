/*
 * Shows the recharge window: a VIP progress panel when the static VIP flag is set, and a
 * scrollable three-column grid of the items held by the recharge manager. Init must run first,
 * since it loads the layout rects, sizes the scroll content and builds the slider. Each frame,
 * Action handles closing and reads the scroll offset, and Draw uses that offset to shift the item
 * grid. Every button goes through GUIEvent: code 1 closes the window, 2 opens the VIP description,
 * and 3 requests an order for the item id held in tempID. Close releases the resource and nulls
 * gdata, which turns Action and Draw into no-ops.
 */
using UnityEngine;
using ComponentEngine;

public class RechargeGUI:IGUI {
	private GuiData gdata;
	private GUIResource guiRes;
	
	/// <summary>
	/// Amount the list area grows upward when the VIP panel is hidden, taken from the height of
	/// rect 6; zero when the panel is shown.
	/// </summary>
	private float shiftHeight;
	private SliderControl sliderControl;
	private float sliderY;
	private float sideHeight;
	
	private float gapWidth;
	private float gapHeight;
	private Rect rectClose;
	
	/// <summary>
	/// Id of the item whose button was last pressed; event 3 reads it in GUIEvent.
	/// </summary>
	private int tempID;
	
	/// <summary>
	/// v1 to v8 are the first cell's sub-element positions relative to list rect 7; other cells add
	/// x*gapWidth and y*gapHeight to them.
	/// </summary>
	private Vector2 v1;
	private Vector2 v2;
	private Vector2 v3;
	private Vector2 v4;
	private Vector2 v5;
	private Vector2 v6;
	private Vector2 v7;
	private Vector2 v8;
	/// <summary>
	/// One or two description lines from the module text split on '|'; stays null when that text is
	/// null or "~".
	/// </summary>
	private string[] rechargeDescs;
	
	public RechargeGUI() {
	}
	
	/// <summary>
	/// Requires Init to have run, because guiRes is only assigned there.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init() {
		gdata = new GuiData();
		gdata.id = GUIDef.GUI_RechargeGUI;
		guiRes = new GUIResource("RechargeGUI",true);
		
		gdata.x = (int) guiRes.ox;
		gdata.y = (int) guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		
		// The flag is read here only for the layout shift, while Window checks it again on every
		// frame to decide whether to draw the VIP panel.
		if (FightGUI.isNeedShowVIP) {
			shiftHeight = 0f;
		} else {
			shiftHeight = guiRes.rects[6].height;
		}
		
		gapWidth = guiRes.rects[8].width;
		gapHeight = guiRes.rects[8].height;
		
		rectClose = new Rect(gdata.x,gdata.y,gdata.width,gdata.height);
		// The slider rect is offset by the window position into screen space, because it is tested
		// against the mouse; it is grown upward by shiftHeight just like the list group in Window.
		sliderControl = new SliderControl(new Rect(guiRes.rects[7].x+gdata.x,guiRes.rects[7].y+gdata.y-shiftHeight,
		                                           guiRes.rects[7].width,guiRes.rects[7].height+shiftHeight),Control.inputManager,gdata);
		// Scroll content height is rows times gapHeight, where (count+2)/3 rounds the row count
		// up: 7 items give 9/3 = 3 rows, 0 items give 0. It is computed once, so items added later
		// do not extend the scroll range.
		sideHeight = (Control.rechargeManager.rechargeItems.Count+2)/3*gapHeight;
		
		v1 = new Vector2(guiRes.rects[13].x-guiRes.rects[7].x,guiRes.rects[13].y-guiRes.rects[7].y);
		v2 = new Vector2(guiRes.rects[12].x-guiRes.rects[7].x,guiRes.rects[12].y-guiRes.rects[7].y);
		v3 = new Vector2(guiRes.rects[14].x-guiRes.rects[7].x,guiRes.rects[14].y-guiRes.rects[7].y);
		v4 = new Vector2(guiRes.rects[15].x-guiRes.rects[7].x,guiRes.rects[15].y-guiRes.rects[7].y);
		v5 = new Vector2(guiRes.rects[16].x-guiRes.rects[7].x,guiRes.rects[16].y-guiRes.rects[7].y);
		v6 = new Vector2(guiRes.rects[18].x-guiRes.rects[7].x,guiRes.rects[18].y-guiRes.rects[7].y);
		v7 = new Vector2(guiRes.rects[19].x-guiRes.rects[7].x,guiRes.rects[19].y-guiRes.rects[7].y);
		v8 = new Vector2(guiRes.rects[17].x-guiRes.rects[7].x,guiRes.rects[17].y-guiRes.rects[7].y);
		
		string descStr = Control.fightGUI.GetModuleDetailDes(BtnFunc.shouchong);
		if (descStr != null && !descStr.Equals("~")) {
			rechargeDescs = descStr.Split('|');
		}
	}
	
	public void Open() { 
		Control.audioManager.PlaySound(AudioName.yx_ui_chuangkou2);
		gdata.isShow = true;
	}
	
	/// <summary>
	/// After this, gdata is null; SetFoucs dereferences gdata and sliderControl, so it needs an
	/// initialised window that has not been closed.
	/// </summary>
	public void Close() {
		gdata = null;
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		sliderControl = null;
		rechargeDescs = null;
	}
	
	public void Action() {
		if(gdata != null && gdata.isShow && gdata.isFocus) {
			Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
			// rectClose spans the whole window, so a press outside it closes through event 1; the
			// return skips the slider update for that frame.
			if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(pos)) {
				GUIEvent(1);
				return;
			}
			
			// The returned offset becomes the y of the inner list group in Window.
			sliderY = sliderControl.SliderUpDown(sideHeight,0);
		}
	}
	
	public void Draw() { 
		if(gdata != null && gdata.isShow)
		{
			// The group makes every rect in Window relative to the window's origin.
			GUI.BeginGroup (new Rect (gdata.x, gdata.y, gdata.width, gdata.height));
			Window (gdata.id);
			GUI.EndGroup ();
		}
	}

	private void Window(int windowID) {
		Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 80);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
		GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
			
		MyGUI.Label(guiRes.rects[37], S._("充值"), CommonText.str30middleStyles[0]);
		
		if (FightGUI.isNeedShowVIP) {
			Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[3], 20);
			GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
			// An invisible button over the VIP icon; the return stops drawing the rest of this
			// frame, including the item list.
			if (GUI.Button(guiRes.rects[1], string.Empty, GUIStyle.none)) {
				GUIEvent(2);
				return;
			}
			GUI.DrawTexture(guiRes.rects[61], CommonTexture2.VipIcon[VIPManager.iPlayerVIPLevel]);
			// When the recharged amount equals the threshold, the hint and the next-level icon are
			// skipped; the next icon is also skipped when the current level is the last entry in
			// VipIcon.
			if (VIPManager.iUpdateIngot != VIPManager.iRechargedIngot) {
				GUI.Label(guiRes.rects[34], string.Format(S._("再充值{0}钻石，可升为："), VIPManager.iUpdateIngot-VIPManager.iRechargedIngot), CommonText.str20middleStyles[12]);
				if (VIPManager.iPlayerVIPLevel+1 < CommonTexture2.VipIcon.Length) {
					GUI.DrawTexture(guiRes.rects[62], CommonTexture2.VipIcon[VIPManager.iPlayerVIPLevel+1]);
				}
			}
			GUI.DrawTexture(guiRes.rects[10],guiRes.images[10]);
			// The group width is the recharged fraction of the full bar, and it clips the
			// full-width fill texture: 30 of 100 on a 200-wide bar shows 60 px. The float cast
			// keeps the division from truncating.
			GUI.BeginGroup(new Rect(guiRes.rects[11].x,guiRes.rects[11].y,(float)VIPManager.iRechargedIngot/VIPManager.iUpdateIngot*guiRes.rects[11].width,guiRes.rects[11].height));
			GUI.DrawTexture(new Rect(0,0,guiRes.rects[11].width,guiRes.rects[11].height),guiRes.images[11]);
			GUI.EndGroup();
			GUI.Label(guiRes.rects[5], string.Format("{0}/{1}", VIPManager.iRechargedIngot, VIPManager.iUpdateIngot),CommonText.str14middleStyles[0]);
			// Only descriptions with one or two parts are drawn; any other count shows nothing.
			if (rechargeDescs != null) {
				if (rechargeDescs.Length == 1) {
					MyGUI.Label(guiRes.rects[48], rechargeDescs[0], CommonText.str16leftStyles[10]);
				} else if (rechargeDescs.Length == 2) {
					MyGUI.Label(guiRes.rects[48], string.Format("{0}\n{1}", rechargeDescs[0], rechargeDescs[1]), CommonText.str16leftStyles[10]);
				}	
			}
		}
		
		// The outer group clips to the visible list area, and the inner one is moved by sliderY
		// and made tall enough to hold every row.
		GUI.BeginGroup(new Rect(guiRes.rects[7].x,guiRes.rects[7].y-shiftHeight,guiRes.rects[7].width,guiRes.rects[7].height+shiftHeight));
		GUI.BeginGroup(new Rect(0,sliderY,guiRes.rects[7].width,guiRes.rects[7].height+shiftHeight+sideHeight));
		if (Control.rechargeManager.rechargeItems.Count > 0) {
			int x = 0;
			int y = 0;
			foreach(RechargeItem e in Control.rechargeManager.rechargeItems) {
				Graphics.DrawTextureWithPixBorder(new Rect(v1.x+x*gapWidth,v1.y+y*gapHeight,guiRes.rects[13].width,guiRes.rects[13].height),guiRes.images[13],10);
				
				GUI.DrawTexture(new Rect(v2.x+x*gapWidth,v2.y+y*gapHeight,guiRes.rects[12].width,guiRes.rects[12].height),guiRes.images[12]);
				
				MyGUI.Label(new Rect(v2.x+x*gapWidth,v2.y+y*gapHeight,guiRes.rects[12].width,guiRes.rects[12].height),e.name,CommonText.str22middleStyles[0]);
				if (e.iconTex != null) {
					// Types 0 and 3 draw only an icon at v7; every other type draws its icon at v4
					// plus the desc and tishi labels.
					if (e.type == 0) {
						GUI.DrawTexture(new Rect(v7.x+x*gapWidth,v7.y+y*gapHeight,guiRes.rects[19].width,guiRes.rects[19].height),e.iconTex);
					} else if (e.type == 3) {
						GUI.DrawTexture(new Rect(v7.x+x*gapWidth,v7.y+y*gapHeight,guiRes.rects[19].width,guiRes.rects[19].height),e.iconTex);
					} else {
						GUI.DrawTexture(new Rect(v4.x+x*gapWidth,v4.y+y*gapHeight,guiRes.rects[15].width,guiRes.rects[15].height),e.iconTex);
						GUI.Label(new Rect(v5.x+x*gapWidth,v5.y+y*gapHeight,guiRes.rects[16].width,guiRes.rects[16].height),e.desc,CommonText.str14leftStyles[16]);
						GUI.Label(new Rect(v6.x+x*gapWidth,v6.y+y*gapHeight,guiRes.rects[18].width,guiRes.rects[18].height),e.tishi,CommonText.str14leftStyles[9]);
					}
				}
				
				// State 0 gives a clickable button, and any other state draws a grayed image with
				// the price. Type 3 shows a fixed label instead of the price; both buttons store
				// the id and raise event 3.
				if (e.state == 0) {
					if (e.type != 3) {
						if (MyGUI.Button(new Rect(v8.x+x*gapWidth,v8.y+y*gapHeight,guiRes.rects[17].width,guiRes.rects[17].height),e.currencyName + " " +e.amount,CommonStyle.buttonStyle41,CommonText.outLineColors[2])){
							tempID = e.id;
							GUIEvent(3);
						}
					} else {
					   if (MyGUI.Button(new Rect(v8.x+x*gapWidth,v8.y+y*gapHeight,guiRes.rects[17].width,guiRes.rects[17].height),S._("其他金额"),CommonStyle.buttonStyle41,CommonText.outLineColors[2])){
						   tempID = e.id;
						   GUIEvent(3);
					   } 
					}
				} else {
					Graphics.DrawGrayTexture(new Rect(v8.x+x*gapWidth,v8.y+y*gapHeight,guiRes.rects[17].width,guiRes.rects[17].height),guiRes.images[17]);
					MyGUI.Label(new Rect(v8.x+x*gapWidth,v8.y+y*gapHeight,guiRes.rects[17].width,guiRes.rects[17].height),e.currencyName + " " +e.amount,CommonText.str20middleStyles[0]);
				}
				
				// Flag 1 draws the overlay image 14 at v3.
				if (e.flag == 1) {
					GUI.DrawTexture(new Rect(v3.x+x*gapWidth,v3.y+y*gapHeight,guiRes.rects[14].width,guiRes.rects[14].height),guiRes.images[14]);
				}
				
				// Wraps after the third column, which matches the three-per-row count used for
				// sideHeight.
				x++;
				if (x > 2) {
					x = 0;
					y++;
				}
			}	
		}	
		
		GUI.EndGroup();
		GUI.EndGroup();
		
		// Drawn after both list groups are closed, so the bar is neither scrolled nor clipped with
		// the items.
		if (sliderControl.IsNeedDrawBar) {
			GUI.Label(new Rect(sliderControl.SliderBarRect().x,sliderControl.SliderBarRect().y,sliderControl.SliderBarRect().width,sliderControl.SliderBarRect().height),string.Empty,CommonStyle.sliderBarStyle);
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
		return gdata;
	}
	
	public void GUIEvent(int eventType)
	{ 
		// A filterEvent of -1 lets every event through; otherwise only the matching code passes.
		if(gdata.filterEvent != -1 && gdata.filterEvent != eventType)
		{
			return;
		}
		// The event type is recorded even when the window is unfocused, because the focus check
		// comes after this.
		Control.guiManager.currentGUIEventType = eventType;		
		
		if (!gdata.isFocus) {
			return;
		}
		
		switch(eventType)
		{
		case 1:
			Control.guiManager.CloseGUI();
			break;
		case 2:
			// The VIP description window is opened before CloseGUI is called.
			Control.guiManager.OpenGUI(new VIPDesGUI(0));
			Control.guiManager.CloseGUI();
			break;
		case 3:
            // tempID was set by the item button that raised this event in the same frame.
            Control.rechargeManager.GetRechargeOrder(true,tempID, DeviceInterface.GetCountry(), null);
			break;
		}
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		sliderControl.SetFoucs(ok);
	}
}
