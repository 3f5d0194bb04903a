/*
 * Shows a centered dialog that asks for a team name and shows the creation cost, which Init reads
 * from AthleticsGUI.staticInfo. The name is edited in a text area limited to 12 characters, with a
 * hint drawn over it while it is empty. On confirm, GUIEvent rejects an empty name, or one that
 * fails Utils.CheckAthleticsName, with a tip window; otherwise it passes the name to the team
 * manager's create call. Cancel closes the dialog through the GUI manager.
 */
using UnityEngine;


public class AthleticsCreateTeamGUI : IGUI 
{

	GuiData gdata;
	
	//GUI资源对象
	GUIResource guiRes;
	
	string strName;
	public int createNeedType;
	public int createNeedNum;
	public AthleticsCreateTeamGUI()
	{	
	}
	public void Init()
	{		
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = (int)EnumGUI.bsGUIext_athletics_create_arena;
		
		//加载Asset bundle
		guiRes = new GUIResource ("AthleticsCreateTeamGUI", true, 0, 0);
		
		gdata.width  =  guiRes.width;
		gdata.height = guiRes.height;
		// The dialog is centered on screen. For example, a 1280x720 screen and a 400x300 window
		// give x = 640 - 200 = 440 and y = 360 - 150 = 210. The position is fixed at Init.
		gdata.x = (int)(Screen.width*0.5f - guiRes.width*0.5f);
		gdata.y = (int)(Screen.height*0.5f - guiRes.height*0.5f);
	
		strName = string.Empty;
		// The cost type and amount are copied once. The type is later used as an index into
		// EnumManager.strEnumEconomicValue when the cost is drawn.
		createNeedType = AthleticsGUI.staticInfo.xuQiuVType;
		createNeedNum = AthleticsGUI.staticInfo.xuQiuVCount;
	}
	
	//设置自身GUI的资源到GUIManager,由GUIManager统一资源,统一释放
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	public void Close()
	{
		Free();
	
	}
	
	//释放资源
	private void Free()
	{
		gdata = null;
		if(guiRes!=null)
		{
			guiRes.Free();
			guiRes=null;
		}	
		
	}
	public void Action()
	{
	}

	//绘制
	public void Draw()
	{
		if(gdata!=null && gdata.isShow)
		{
			gdata.OnStatus();
			GUI.BeginGroup(new Rect(gdata.x,gdata.y,gdata.width,gdata.height));
			Window(gdata.id); 
			GUI.EndGroup();
		}
	}
    //主窗口
    void Window(int windowID)
    {	
		GUI.DrawTexture(guiRes.rects[(int)ENUM_VIEWSPRITE.bg],guiRes.images[(int)ENUM_VIEWSPRITE.bg]);
		GUI.DrawTexture(guiRes.rects[(int)ENUM_VIEWSPRITE.bg4],guiRes.images[(int)ENUM_VIEWSPRITE.bg4]);
		
		GUI.Label(guiRes.rects[(int)ENUM_LABEL.title],S._("创建战队"), CommonText.str24middleStyles[4]);
		GUI.Label(guiRes.rects[(int)ENUM_LABEL.cost],string.Format(S._("创建竞技队伍需花费{0}{1}"),createNeedNum,EnumManager.strEnumEconomicValue[createNeedType]), CommonText.str20leftStyles[10]);
		// The returned text replaces strName on every frame, and 12 is the maximum length the area
		// accepts.
		strName = GUI.TextArea(guiRes.rects[(int)ENUM_TEXTFEILD.inputBox],strName, 12, CommonText.str20leftStyles[10]);
    	// The hint is drawn over the same rect only while the field is empty, so it disappears
    	// with the first typed character.
    	if(strName == string.Empty)
			GUI.Label(guiRes.rects[(int)ENUM_TEXTFEILD.inputBox],S._("请输入战队名称"), CommonText.str20leftStyles[10]);
		
		if(MyGUI.Button(guiRes.rects[(int)ENUM_BUTTON.bt_1],S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			GUIEvent((int)EnumButton.confirm);
		}
		if(MyGUI.Button(guiRes.rects[(int)ENUM_BUTTON.bt_2],S._("取消"), CommonStyle.buttonStyle,CommonText.outLineColors[1]))
		{
			GUIEvent((int)EnumButton.close);
			return;
		}
    }
	//事件
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus &&Control.inputManager.GetState())
		{
			Control.audioManager.PlaySound("yx_ui_dianji");
			switch(eventType)
			{				
			case (int)EnumButton.close:
				Debuger.Log("取消");
				Control.guiManager.CloseGUI((int)EnumGUI.bsGUIext_athletics_create_arena);
				break;
			case (int)EnumButton.confirm:
				Debuger.Log("确定");	
				// An empty name opens a tip window instead of sending a request.
				if(strName==S._("请输入战队名字") || strName == string.Empty)
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("请输入战队名字!")));
				else if(Utils.CheckAthleticsName( strName))
				{
					// Only a name that passes CheckAthleticsName reaches HandleCreateArena.
					// Nothing in this branch closes the dialog.
					Control.athleticsTeamManager.HandleCreateArena(true,strName);
					Debuger.Log("创建战队！");
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("战队名称不合法,请重新输入!")));
				}
				break;
			}
		}
	}
	
	public void Open()
	{
		gdata.isShow =  true;
	}
	public int  CurrentClickButton(){ return 0;}
	public void DrawHintBox(Rect targetposition,bool showme, HintType type){ }
	
	public GuiData GetGUIData()
	{
		return gdata;
	}	
	public void SetFoucs(bool ok)
	{
		// Focus gates GUIEvent, so clicks made while the dialog is unfocused are ignored.
		gdata.isFocus = ok;
	}		
}
