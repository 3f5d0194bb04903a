/*
 * Shows a scrollable list of activities inside HordeMainGUI's child area, built from a server
 * Message. InitData parses the activity records, computes the list height and loads icons. Action
 * turns slider input into the vertical offset y, and Window draws each row with buttons chosen by
 * the activity id. A button press stores its row in currentSelectActivity and then calls GUIEvent,
 * which reads that field to open an explanation, a task window or a tip. Close releases the
 * resources, icons and data through Free.
 */
using UnityEngine;

public class HordeActivityGUI : IGUI
{
	public HordeActivityGUI(HordeMainGUI horde)
	{
		hordeMainGUI = horde;
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add (guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_HordeActivityGUI;
		guiRes = new GUIResource ("HordeActivityGUI", true, 0, 0);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		// These are the parent window's origin plus its child-area offset. They place the slider
		// rect below in screen coordinates, while Window draws rects[47] in local coordinates.
		TEMP_X = (int)hordeMainGUI.GetGUIData().x + (int)hordeMainGUI.SonGUIRect.x;
		TEMP_Y = (int)hordeMainGUI.GetGUIData().y + (int)hordeMainGUI.SonGUIRect.y;
		
		Control.hordeManager.HandleHordeActivityInit(true);
		// totalHeight is computed here only if activitys is already set; InitData recomputes it
		// after parsing.
		if (activitys != null)
		{
			totalHeight = activitys.Length * guiRes.rects[48].height;
		}
		slider = new SliderControl(new Rect(guiRes.rects[47].x + TEMP_X, guiRes.rects[47].y + TEMP_Y, guiRes.rects[47].width, guiRes.rects[47].height),Control.inputManager);
	}
	
	private void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		// FreeIcon runs before activitys is nulled, because it needs the array to find each icon
		// file.
		FreeIcon();
		activitys = null;
		currentSelectActivity = null;
		slider = null;
	}
	
	public void Open()
	{
		gdata.isShow = true;
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		if (gdata != null && gdata.isShow)
		{
			
			if (gdata.isFocus && slider != null)
			{			
				// The returned value is the scroll offset that Window applies to its inner group.
				y = slider.SliderUpDown(totalHeight,0,false);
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
		if (activitys != null && activitys.Length > 0)
		{	
			GUI.BeginGroup(guiRes.rects[47]);
			// The inner group moves by y and is at least as tall as the viewport, so a short list
			// still fills it.
			GUI.BeginGroup(new Rect(0,y,guiRes.rects[47].width,Mathf.Max(totalHeight,guiRes.rects[47].height)));
			for (int i = 0; i < activitys.Length; i++)
			{
				float tempx = -guiRes.rects[47].x;
				// Row rects are in window coordinates, so subtracting rects[47]'s origin maps them
				// into the group. Each row sits rects[48].height lower than the last; for example,
				// with a height of 100, row 2 starts 200 below row 0.
				float tempy = -guiRes.rects[47].y + i * guiRes.rects[48].height;
				
				GUI.DrawTexture(new Rect(guiRes.rects[35].x + tempx, guiRes.rects[35].y + tempy, guiRes.rects[35].width, guiRes.rects[35].height),guiRes.images[35]);
				
				if (activitys[i].icon != null)
				{
					GUI.DrawTexture(new Rect(guiRes.rects[20].x + tempx, guiRes.rects[20].y + tempy, guiRes.rects[20].width, guiRes.rects[20].height),activitys[i].icon);
				}
				GUI.DrawTexture (Utils.OffsetRect(guiRes.rects[27], tempx, tempy), guiRes.images[27]);
				Graphics.DrawShockTexture(Utils.OffsetRect (guiRes.rects[27], tempx, tempy), guiRes.images[27], 1.5f, 10);
				//设置活动时间要求
				GUI.Label(new Rect(guiRes.rects[17].x + tempx, guiRes.rects[17].y + tempy, guiRes.rects[17].width, guiRes.rects[17].height),activitys[i].openTime,CommonText.str20leftStyles[2]);
				GUI.Label(new Rect(guiRes.rects[13].x + tempx, guiRes.rects[13].y + tempy, guiRes.rects[13].width, guiRes.rects[13].height),activitys[i].desc,CommonText.str18upperleftStyles[0]);
				// The id is cast to HordeActivityType to choose the buttons. goldMountain gets two
				// buttons, each other listed type gets one, and an id outside the enum gets none.
				switch ((HordeActivityType)activitys[i].id) 
				{					
				case HordeActivityType.goldMountain:
					if (MyGUI.Button(new Rect(guiRes.rects[21].x + tempx, guiRes.rects[21].y + tempy, guiRes.rects[21].width, guiRes.rects[21].height), S._("发起"),CommonStyle.buttonStyle, CommonText.outLineColors[1]))
					{
						currentSelectActivity = activitys[i];
						GUIEvent(3);
					}
					if (MyGUI.Button(new Rect(guiRes.rects[18].x + tempx, guiRes.rects[18].y + tempy, guiRes.rects[18].width, guiRes.rects[18].height), S._("参战"),CommonStyle.buttonStyle, CommonText.outLineColors[1]))
					{
						currentSelectActivity = activitys[i];
						GUIEvent(4);
					}
					break;
				case HordeActivityType.rewardTask:
					if (MyGUI.Button(new Rect(guiRes.rects[18].x + tempx, guiRes.rects[18].y + tempy, guiRes.rects[18].width, guiRes.rects[18].height), S._("参与"),CommonStyle.buttonStyle, CommonText.outLineColors[1]))
					{
						currentSelectActivity = activitys[i];
						GUIEvent(4);
					}
					break;
				case HordeActivityType.fingerGuessing:
				case HordeActivityType.topBattle:
					if (MyGUI.Button(new Rect(guiRes.rects[18].x + tempx, guiRes.rects[18].y + tempy, guiRes.rects[18].width, guiRes.rects[18].height), S._("参战"),CommonStyle.buttonStyle, CommonText.outLineColors[1]))
					{
						currentSelectActivity = activitys[i];
						GUIEvent(4);
					}
					break;
				}
				// Clicking the icon area opens the activity details only when slider.IsClick also
				// holds.
				if (GUI.Button(Utils.OffsetRect(guiRes.rects[20],tempx,tempy), string.Empty, CommonStyle.rectEmptyButtonStyle) && slider.IsClick)
				{
					currentSelectActivity = activitys[i];
					GUIEvent(2);
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			// The shades are drawn after both groups close, in window coordinates, according to
			// the slider's flags.
			if (slider.isNeedDrawTopShade)
			{
				GUI.DrawTexture(guiRes.rects[7],guiRes.images[7]);
			}
			if (slider.isNeedDrawEndShade)
			{
				GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
			}
		}
	}
	
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// The event type is always recorded, but the sound and actions happen only when the window
		// is focused and the input state is on.
		if (gdata.isFocus && Control.inputManager.GetState())
		{		
			Control.audioManager.PlaySound ("yx_ui_dianji", (float)0, (float)0);
			switch (eventType)
			{
			case 0:
				break;
			case 1:
				break;
			case 2://活动内容
				// Every case reads currentSelectActivity, so it must be set before GUIEvent is
				// called with 2, 3 or 4.
				Control.guiManager.OpenGUI(new ExplainGUI(currentSelectActivity.context,currentSelectActivity.name,1));
				break;
			case 3://发起活动
				switch ((HordeActivityType)currentSelectActivity.id) 
				{
				case HordeActivityType.goldMountain:
					// Only goldMountain reacts to event 3, and it shows a tip; the other listed
					// types do nothing.
					Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("暂未开放，敬请期待！"),false));
					break;
				case HordeActivityType.rewardTask:
					break;
				case HordeActivityType.fingerGuessing:
					break;
				case HordeActivityType.topBattle:
					break;
				}
				break;
			case 4://参与活动
				switch ((HordeActivityType)currentSelectActivity.id) 
				{					
				case HordeActivityType.rewardTask:
					// Only rewardTask opens a window here; the other listed types show a tip.
					Control.guiManager.OpenGUI(new TaskGUI(2));
					
					break;
				case HordeActivityType.goldMountain:
				case HordeActivityType.fingerGuessing:
				case HordeActivityType.topBattle:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2,S._("暂未开放，敬请期待！"),false));
					break;
				}
				break;
			default:
				break;
			}
		}
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if (slider != null)
		{
			slider.SetFoucs(ok);
		}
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
	
	public void InitData(Message reMsg)
	{
		// The message holds a short count, then for each activity an int id, name and icon file
		// strings, three shorts, and open-time, description and content strings, read in that
		// order. If the count is zero or less, activitys keeps its earlier value.
		int count = reMsg.GetShort();
		if (count > 0)
		{
			activitys = new HordeManager.HordeActivity[count];
			for (int i = 0; i < count; i++)
			{
				HordeManager.HordeActivity temp = new HordeManager.HordeActivity();
				temp.id = reMsg.GetInt();
				temp.name = reMsg.GetString();
				temp.icon_file = reMsg.GetString();
				temp.xuqiu_dengji = reMsg.GetShort();
				temp.xuqiu_zhongcheng = reMsg.GetShort();
				temp.openWeek = reMsg.GetShort();
				temp.openTime = reMsg.GetString();
				Debuger.LogError("活动时间： " + temp.openTime);
				temp.desc = reMsg.GetString();
				temp.context = reMsg.GetString();
				activitys[i] = temp;
			}
		}
		if (activitys != null)
		{
			totalHeight = activitys.Length * guiRes.rects[48].height;
		}
		LoadIcon();
	}
	
	private void LoadIcon()
	{
		if (activitys == null)
		{
			return;
		}
		for (int i = 0; i < activitys.Length; i++)
		{
			if (activitys[i] == null)
			{
				continue;
			}
			// Icons are loaded by file name, and FreeIcon releases them using the same names.
			activitys[i].icon = Resource.GetIcon(activitys[i].icon_file,1,1);
		}
	}
	
	private void FreeIcon()
	{
		if (activitys == null)
		{
			return;
		}
			for (int i = 0; i < activitys.Length; i++)
			{
				if (activitys[i] == null)
				{
					continue;
				}
				Resource.FreeIcon(activitys[i].icon_file);
			}
	}
	
	GUIResource guiRes;
	GuiData gdata;
	HordeMainGUI hordeMainGUI;
	//界面传值
	HordeManager.HordeActivity[] activitys; //消息传来的数组 内含所有活动详细信息
	HordeManager.HordeActivity currentSelectActivity; //具体的一个活动 便于GUIEvent时使用
	SliderControl slider;
	/// <summary>
	/// The full list height, equal to the activity count times rects[48].height.
	/// </summary>
	float totalHeight; 
	/// <summary>
	/// The current scroll offset taken from the slider in Action.
	/// </summary>
	float y;
	int TEMP_X;
	int TEMP_Y;
	/// <summary>
	/// These values are compared against the activity ids that InitData reads from the message.
	/// </summary>
	private enum HordeActivityType
	{
		rewardTask = 1,//悬赏任务
		goldMountain =2, //黄金矿山
		fingerGuessing = 3, //划拳大赛
		topBattle = 4//争霸赛
	}
}
