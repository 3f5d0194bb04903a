/*
 * Shows a prompt with a dimmed backdrop asking how to travel to a destination, using two image
 * buttons, and passes the choice to the IGUIEvent handler given to the constructor. The button at
 * rects[14] sends event 1, which calls ProcessCancel; the one at rects[15] sends event 2, which
 * calls ProcessOK. Clicking outside the window sends event 0, which closes it. Init loads the two
 * button textures and Free unloads them on Close.
 */
using UnityEngine;

public class JumpQuestionGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	IGUIEvent guievent;
	
	string strQuestion;

	GUIStyle btnStyle;
	Rect rectCloseWindow; ///< 提示窗口大小
		
	public JumpQuestionGUI(string question, IGUIEvent guievent)
	{
		strQuestion = question;
		this.guievent = guievent;
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_JumpQuestionGUI;
		
		guiRes = new GUIResource("JumpQuestionGUI", true, -1, -1);
		gdata.x = guiRes.ox;
		gdata.y = guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		gdata.isShowBlack = true;
		// Screen-space bounds of the window, matching the group in Draw; Action treats clicks
		// outside them as a close.
		rectCloseWindow=new Rect(gdata.x,gdata.y,gdata.width,gdata.height);
		
		btnStyle = new GUIStyle();	
		// Both states share one style for the two choice buttons; the textures are unloaded again
		// in Free.
		btnStyle.normal.background = Resource.LoadUI("ui_jineng_up", typeof(Texture2D)) as Texture2D;
		btnStyle.active.background = Resource.LoadUI("ui_jineng_down", typeof(Texture2D)) as Texture2D;
	}
	
	private void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		strQuestion = null;
		gdata = null;
		guievent = null;
		
		// btnStyle is used directly here, so Free expects Init to have run first.
		Resources.UnloadAsset(btnStyle.normal.background);
		Resources.UnloadAsset(btnStyle.active.background);
		btnStyle = null;
	}

	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou2",0,0);
	}
	
	public void Close()
	{
		Free();
	}
	

	
	public void Action()
	{
		if(gdata == null || !gdata.isShow || !gdata.isFocus) 
			return; 
		// Scaled mouse position, compared against rectCloseWindow below.
		Vector2 ms = Control.inputManager.ScaledScreenMousePosition;
		//点击窗口外时关闭窗口
		if(Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(ms))
		{
			GUIEvent(0);				
			// Returning after the close event stops further work on a panel whose data is being
			// freed.
			return;
		}
	}
	
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			QuestionWindow (gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void QuestionWindow (int windowId)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[10],guiRes.images[10],30);
		MyGUI.Label(guiRes.rects[11],S._("请选择前往目的地方式"),CommonText.str26middleStyles[0]);
		
		MyGUI.Label (guiRes.rects[17],S._("乘飞船前往"),CommonText.str20middleStyles[0]);
		MyGUI.Label (guiRes.rects[18],S._("徒步前往"),CommonText.str20middleStyles[0]);
		
		if(GUI.Button(guiRes.rects[14],string.Empty,btnStyle))
		{
			GUIEvent(1);
		}
		
		GUI.DrawTexture(guiRes.rects[12],guiRes.images[12]);
		
		if(GUI.Button(guiRes.rects[15],string.Empty,btnStyle))
		{
			GUIEvent(2);
		}
		
		GUI.DrawTexture(guiRes.rects[13],guiRes.images[13]);
	}	
	
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{

	}
	
	public int CurrentClickButton()
	{
		return 0;
	}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	public void GUIEvent(int eventType)
	{
		// A filterEvent of -1 lets every event through; any other value allows only that event,
		// checked before the type is recorded.
		if(gdata.filterEvent != -1 && gdata.filterEvent != eventType)
			return;
		
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus)
			return;
		
		Control.audioManager.PlaySound ("yx_ui_dianji",0,0);
		if (eventType == 0)//关闭
		{
			// Closes by passing this instance to the manager.
			Control.guiManager.CloseGUI(this);
		} 
		else if(eventType == 1)
		{
			if (guievent != null)
			{
				// Neither choice closes the prompt here; the handler gets the call and the panel
				// stays open.
				guievent.ProcessCancel();
			}
		} 
		else if(eventType == 2)
		{
			if (guievent != null)
			{
				guievent.ProcessOK();
			}
		} 
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
}
