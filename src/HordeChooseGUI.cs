/*
 * Shows a centred, modal camp-choice window with a dimmed backdrop and two join buttons. Each
 * button calls HandleJoinHorde with a different number, 1 or 2. A press outside the window closes
 * it through GUIEvent(0).
 */
using UnityEngine;

/// <summary>
/// 阵营选择GUI
/// </summary>
public class HordeChooseGUI : IGUI
{
	public const int _ID = 1255;
	public HordeChooseGUI()
	{
		
	}
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add (guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_HordeChooseGUI;
		gdata.isShowBlack = true;
		guiRes = new GUIResource ("HordeChooseGUI", true, -1, -1);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// Centres the window; for example, an 800-wide window on a 1280-wide screen gets x = 240.
		gdata.x = (Screen.width - gdata.width) / 2f;
		gdata.y = (Screen.height - gdata.height) / 2f;
	}
	
	private void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
	}
	
	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound ("yx_ui_chuangkou2", (float)0, (float)0);
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		// gdata must be checked for null because Free, called from Close, sets it to null.
		if (gdata != null && gdata.isShow && gdata.isFocus)
		{			
			Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
			if (Control.inputManager.GetMouseButtonDown(0))
			{				
				if (!new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(pos))
				{
					GUIEvent(0);
				}
			}
		}
	}
	
	public void Draw()
	{
		if(gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void Window(int id)
	{
		Graphics.DrawTextureWithPixBorder (guiRes.rects [5], guiRes.images [5], 80);
		GUI.DrawTexture (guiRes.rects [12], guiRes.images [12]);//底
		GUI.DrawTexture (guiRes.rects [1], guiRes.images [1]);//左侧图片
		GUI.DrawTexture (guiRes.rects [2], guiRes.images [2]);//右侧图片
		GUI.DrawTexture (guiRes.rects [13], guiRes.images [13]);//左边
		GUI.DrawTexture (guiRes.rects [15], guiRes.images [15]);//右边
		
		MyGUI.Label(guiRes.rects [103], S._("阵营选择"), CommonText.str30middleStyles[0]);//阵营选择
		
		GUI.DrawTexture (guiRes.rects [9], guiRes.images [9]);
		GUI.DrawTexture (guiRes.rects [10], guiRes.images [10]);
		if (MyGUI.Button (guiRes.rects [28],S._("加入我们"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) {//加入小三国
			GUIEvent (3);
		}
		if (MyGUI.Button (guiRes.rects [6],S._("加入我们"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))//加入大三国
		{
			GUIEvent(2);
		}
	}
	
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// The event type is always recorded, but nothing else happens unless the window is focused
		// and the input state is on.
		if (gdata.isFocus && Control.inputManager.GetState())
		{		
			Control.audioManager.PlaySound ("yx_ui_dianji", (float)0, (float)0);
			switch (eventType)
			{
			case 0:
				// The window is closed by its GUIDef id rather than by passing this instance.
				Control.guiManager.CloseGUI(GUIDef.GUI_HordeChooseGUI);
				break;
			case 2:
				// Event 2 comes from the rects[6] button and sends 2, while event 3 comes from
				// rects[28] and sends 1.
				Control.hordeManager.HandleJoinHorde(true,2);
				break;
			case 3:
				Control.hordeManager.HandleJoinHorde(true,1);
				break;
			}
		}
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
	
	public int CurrentClickButton()
	{
		return 0;
	}
	
	public void DrawHintBox(UnityEngine.Rect targetposition, bool showme, HintType type)
	{
		
	}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	
	GUIResource guiRes;
	GuiData gdata;
}
