/*
 * Shows a fixed arena inspire panel. Init builds the GuiData and loads the layout and textures
 * from a GUIResource. Draw renders the panel inside a group at the layout origin on every frame
 * while it is shown, and button clicks are routed through GUIEvent. The texts and cost figures are
 * constants. The four inspire buttons only log a message besides the click sound, and only the
 * close button asks the GUI manager to close the panel. Init must run before Open, SetFoucs or
 * GUIEvent, since those dereference gdata. Close nulls both gdata and guiRes, so Draw stops
 * drawing afterward.
 */
using UnityEngine;

//斗技擂台鼓舞
public class ArenaInspireGUI : IGUI {
	
	/// <summary>
	/// Position, size, visibility and focus of this panel. It becomes null after Close, which is
	/// the condition Draw checks to skip drawing.
	/// </summary>
	GuiData gdata;
	
	//GUI资源对象
	GUIResource guiRes;
	
	public ArenaInspireGUI(){}
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = (int)EnumGUI.bsGUIext_arena_jewu_inspire;
		
		// The layout name selects the resource whose rects and images Window indexes by EnumOther.
		// The window origin and size come from this resource, not from the screen size.
		guiRes = new GUIResource("ArenaInspireGUI");
				
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		gdata.width  =  guiRes.width;
		gdata.height =  guiRes.height;
	}
	
	//设置自身GUI的资源到GUIManager,由GUIManager统一资源,统一释放
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	public void Close()
	{
		// Clearing gdata first turns Draw into a no-op. Nulling guiRes after Free means a second
		// Close does not free it again.
		gdata = null;
		if( guiRes != null )
		{
			guiRes.Free();
			guiRes = null;
		}				
	}
	public void Action(){}
	public void Draw()
	{
		if( gdata != null && gdata.isShow)
		{
			// The group offsets and clips drawing, so every rect in guiRes.rects is relative to
			// the panel's top-left corner (gdata.x, gdata.y).
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			Window(gdata.id); 
			GUI.EndGroup();				
		}
	}
    //主窗口
    void Window(int windowID)
    {
		// Draw order is paint order: the background comes first, then the logo and decorations, so
		// later textures cover earlier ones where they overlap.
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.bg],guiRes.images[(int)EnumOther.bg]);
		
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.logo],guiRes.images[(int)EnumOther.logo]);	
		
		// The img_7 texture is stamped into four different rects. To move one slot, edit its rect
		// in the layout resource, not the image.
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_7],guiRes.images[(int)EnumOther.img_7]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_8],guiRes.images[(int)EnumOther.img_7]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_9],guiRes.images[(int)EnumOther.img_7]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_10],guiRes.images[(int)EnumOther.img_7]);
		
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_11],guiRes.images[(int)EnumOther.img_11]);
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_12],guiRes.images[(int)EnumOther.img_12]);
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_13],guiRes.images[(int)EnumOther.img_13]);
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_14],guiRes.images[(int)EnumOther.img_14]);	
		
		// Same pattern as above: the img_3 texture fills four rects, img_3 to img_6.
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_3],guiRes.images[(int)EnumOther.img_3]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_4],guiRes.images[(int)EnumOther.img_3]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_5],guiRes.images[(int)EnumOther.img_3]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_6],guiRes.images[(int)EnumOther.img_3]);	
		
		// The textures img_19, img_20 and img_21 are reused in order as one set of three. The set
		// is drawn in four rows of rects: 19–21, 22–24, 25–27 and 29/31/32.
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_19],guiRes.images[(int)EnumOther.img_19]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_20],guiRes.images[(int)EnumOther.img_20]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_21],guiRes.images[(int)EnumOther.img_21]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_22],guiRes.images[(int)EnumOther.img_19]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_23],guiRes.images[(int)EnumOther.img_20]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_24],guiRes.images[(int)EnumOther.img_21]);
		
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_25],guiRes.images[(int)EnumOther.img_19]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_26],guiRes.images[(int)EnumOther.img_20]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_27],guiRes.images[(int)EnumOther.img_21]);	
		
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_29],guiRes.images[(int)EnumOther.img_19]);	
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_31],guiRes.images[(int)EnumOther.img_20]);
		GUI.DrawTexture(guiRes.rects[(int)EnumOther.img_32],guiRes.images[(int)EnumOther.img_21]);	

		// Row titles and descriptions go through S._ before drawing. The numeric cost labels
		// further down are plain literals and do not.
		GUI.Label(guiRes.rects[(int)EnumOther.img_30],S._("鼓舞"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_33],S._("战力"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_34],S._("小补给"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_35],S._("中补给"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_36],S._("大补给"),CommonText.str20middleStyles[0]);
		
		GUI.Label(guiRes.rects[(int)EnumOther.img_37],S._("随机强化战力"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_38],S._("恢复10%生命值"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_39],S._("恢复20%生命值"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_40],S._("恢复30%生命值"),CommonText.str20middleStyles[0]);
		
		GUI.Label(guiRes.rects[(int)EnumOther.img_41],S._("消耗"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_42],S._("消耗"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_43],S._("消耗"),CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_44],S._("消耗"),CommonText.str20middleStyles[0]);
		
		// Each of the four rows shows the same three figures, 1000, 10000 and 100000, in the rect
		// groups img_45–47, 48–50, 51–53 and 54–56.
		GUI.Label(guiRes.rects[(int)EnumOther.img_45],"1000",CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_46],"10000",CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_47],"100000",CommonText.str20middleStyles[0]);
		
		GUI.Label(guiRes.rects[(int)EnumOther.img_48],"1000",CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_49],"10000",CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_50],"100000",CommonText.str20middleStyles[0]);

		GUI.Label(guiRes.rects[(int)EnumOther.img_51],"1000",CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_52],"10000",CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_53],"100000",CommonText.str20middleStyles[0]);
		
		GUI.Label(guiRes.rects[(int)EnumOther.img_54],"1000",CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_55],"10000",CommonText.str20middleStyles[0]);
		GUI.Label(guiRes.rects[(int)EnumOther.img_56],"100000",CommonText.str20middleStyles[0]);

		// Each button maps to one EnumButton value. GUIEvent receives that value only on the frame
		// in which MyGUI.Button reports a click.
		if(MyGUI.Button(guiRes.rects[(int)EnumOther.img_15],S._("鼓舞"), CommonStyle.buttonStyle,CommonText.outLineColors[1]))
		{
			GUIEvent((int)EnumButton.zhanli);
		}
		
		if(MyGUI.Button(guiRes.rects[(int)EnumOther.img_16],S._("鼓舞"), CommonStyle.buttonStyle,CommonText.outLineColors[1]))
		{
			GUIEvent((int)EnumButton.xiaobuji);
		}
		
		if(MyGUI.Button(guiRes.rects[(int)EnumOther.img_17],S._("鼓舞"), CommonStyle.buttonStyle,CommonText.outLineColors[1]))
		{
			GUIEvent((int)EnumButton.zhongbuji);
		}
		
		if(MyGUI.Button(guiRes.rects[(int)EnumOther.img_18],S._("鼓舞"), CommonStyle.buttonStyle,CommonText.outLineColors[1]))
		{
			GUIEvent((int)EnumButton.dabuji);
		}
		
		// The close button uses its own return-button style with no text. Window returns as soon
		// as the close event has been handled.
		if(GUI.Button(guiRes.rects[(int)EnumOther.close],string.Empty,CommonStyle.returnButtonStyle))
		{
			GUIEvent((int)EnumButton.close);
			return;
		}
    }
	//事件
	public void GUIEvent(int eventType)
	{
		// The event type is stored on the manager before the focus check, so it is recorded even
		// when the click is then ignored.
		Control.guiManager.currentGUIEventType = eventType;
		// A click is acted on only while this panel has focus and the input manager's GetState
		// returns true. Otherwise no sound plays and no case runs.
		if(gdata.isFocus && Control.inputManager.GetState())
		{
			Control.audioManager.PlaySound("yx_ui_dianji");
	        switch(eventType)
	        {
				case (int)EnumButton.close:
					
					// Closing goes through the GUI manager using this panel's id rather than
					// calling Close directly.
					Control.guiManager.CloseGUI((int)EnumGUI.bsGUIext_arena_jewu_inspire);
					break;
				case (int)EnumButton.zhanli:
					Debuger.Log("战力鼓舞！");
					break;
				case (int)EnumButton.xiaobuji:
					Debuger.Log("小补给鼓舞！");
					break;
				case (int)EnumButton.zhongbuji:
					Debuger.Log("中补给鼓舞！");
					break;
				case (int)EnumButton.dabuji:
					Debuger.Log("大补给鼓舞！");
					break;
	        }
		}
	}
	public void Open()
	{
		// Open only sets the visibility flag. gdata must already exist, so Init has to run first.
		gdata.isShow =  true;
	}
	/// <summary>
	/// No click index is tracked and no hint box is drawn. These members only satisfy IGUI.
	/// </summary>
	public int  CurrentClickButton(){ return 0;}
	public void DrawHintBox(Rect targetposition,bool showme, HintType type){ }
	public GuiData GetGUIData(){ return gdata;}
	public void SetFoucs(bool ok)
	{
		// Focus gates GUIEvent, but Draw does not check it, so an unfocused panel is still drawn
		// while ignoring clicks.
		gdata.isFocus = ok;
	}	
}
