/*
 * Shows a window that lists business tasks still in the none state. A scrolling list sits on the
 * left, and a scrolling detail panel shows the selected task's objectives, reward cells and an
 * accept button. Init loads the layout, builds styles and rects, fills the list through
 * UpdateTaskData and then creates both slider controls. Each frame Action passes each slider its
 * content height and stores the scroll offsets that Draw applies. Choosing a task only resets the
 * cached heights and raises flagCalc, so the next Draw measures the text and fixes the panel's
 * scroll height. Close releases resources and nulls gdata, after which Action and Draw do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class BusinessRewardGUI: IGUI
{
	private const int BTN_CLOSE = 1;
	private const int BTN_CLIENT = 2;
	private const int BTN_SERVER = 3;
	private const int BTN_ACCEPT = 4;

	/// <summary>
	/// Reward cells per row in the detail panel; it also sets how many reward rows are counted into
	/// the panel height.
	/// </summary>
	private static int REWARD_COUNT_PER_LINE = 5;
	
	private GuiData gdata;
	private GUIResource guiRes;

	private SliderControl sliderControl1;
	private SliderControl sliderControl2;
	
	private float sliderY1;
	private float sliderY2;
	private float sideHeight1;
	private float sideHeight2;
	/// <summary>
	/// Set by CalcContentHeight and cleared by the first Window pass that measures the detail text,
	/// so measuring runs once per selection.
	/// </summary>
	private bool flagCalc;
	
	List<int> businessRewardTasks;
	private Texture2D itemTex_1;
	private Texture2D itemTex_2;
	private GUIStyle taskBtnStyle_1;
	private GUIStyle taskBtnStyle_2;
	private int currentclientbtnIndex = -1;
	
	private int loopCount;
	/// <summary>
	/// Holds the id of the row clicked in DrawTaskItemBtn until GUIEvent reads it in the same call.
	/// </summary>
	private int tempCount;
	/// <summary>
	/// Task id of the selected row, or -1 when the list is empty.
	/// </summary>
	private int taskIndicator = -1;
	private Task showTask = null;
	
	private GUIStyle segmentTitleStyle;
	private GUIStyle textInfoStyle;
	private Rect rect_1, rect_2, rect_3, rect_4, rect_5, rect_6;
	private float item_height;
	
	private Texture2D stateNoneTex;
	private Texture2D stateAcceptedTex;
	private Texture2D stateFinishedTex;

	private float height_1;
	/// <summary>
	/// One cached text height per task_event of showTask, sized in CalcContentHeight.
	/// </summary>
	private float[] height_2;
	private float height_3;
	private int reward_lines;
	private float contWidth;

	private float Y_12 = 12f * Utils.scaleY;
	private float Y_6 = 6f * Utils.scaleY;
	private float X_8 = 8f * Utils.scaleX;
	private float X_27 = 27f * Utils.scaleX;
	private float rewardCellSize = 92f * Utils.scaleX;
	private float X_10 = 10f * Utils.scaleX;
	
	public BusinessRewardGUI()
	{
		// Clears any flying icons and strings left over before this window is built.
		Graphics.FreeFlyIconAndString ();
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add (guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.id = GUIDef.GUI_BusinessRewardGUI;
		guiRes = new GUIResource("RewardGUI", true, -1, -1);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
	
		// These rects are shifted by the origin of rects[10] because list rows are drawn inside a
		// group placed at rects[10]. Each row then adds loopCount * item_height to the y value.
		rect_1 = new Rect (guiRes.rects[17].x - guiRes.rects[10].x, guiRes.rects[17].y - guiRes.rects[10].y, guiRes.rects[17].width, guiRes.rects[17].height);
		rect_2 = new Rect (guiRes.rects[18].x - guiRes.rects[10].x, guiRes.rects[18].y - guiRes.rects[10].y, guiRes.rects[18].width, guiRes.rects[18].height);
		rect_3 = new Rect (guiRes.rects[6].x - guiRes.rects[10].x, guiRes.rects[6].y - guiRes.rects[10].y, guiRes.rects[6].width, guiRes.rects[6].height);
		rect_4 = new Rect (guiRes.rects[11].x - guiRes.rects[10].x, guiRes.rects[11].y - guiRes.rects[10].y, guiRes.rects[11].width, guiRes.rects[11].height);
		rect_5 = new Rect (guiRes.rects[7].x - guiRes.rects[10].x, guiRes.rects[7].y - guiRes.rects[10].y, guiRes.rects[7].width, guiRes.rects[7].height);
		rect_6 = new Rect (guiRes.rects[29].x - guiRes.rects[10].x, guiRes.rects[29].y - guiRes.rects[10].y, guiRes.rects[29].width, guiRes.rects[29].height);
		// Row pitch for the list, used for both the header row and the task rows.
		item_height = guiRes.rects [7].height; 
	
		businessRewardTasks = new List<int> ();
		itemTex_1 = (Texture2D)Resource.LoadUI ("sys1_shurukuang", typeof(Texture2D));
		itemTex_2 = (Texture2D)Resource.LoadUI ("sys1_shurukuang_down", typeof(Texture2D));
		taskBtnStyle_1 = new GUIStyle ();
		taskBtnStyle_1.normal.background = itemTex_1;
		taskBtnStyle_1.active.background = itemTex_2;
		taskBtnStyle_2 = new GUIStyle ();
		// The swapped textures make the selected row look pressed.
		taskBtnStyle_2.normal.background = itemTex_2;
		taskBtnStyle_2.active.background = itemTex_1;
		
		segmentTitleStyle = new GUIStyle ();
		segmentTitleStyle.normal.textColor = new Color(0.5f, 0.34f, 0.14f);
		segmentTitleStyle.font = CommonFont.commonFont;
		segmentTitleStyle.fontSize = CommonFont.Size24;
		segmentTitleStyle.normal.background = guiRes.images [17];
		segmentTitleStyle.alignment = TextAnchor.MiddleCenter;
		segmentTitleStyle.fixedHeight = guiRes.rects [8].height;
		segmentTitleStyle.margin = new RectOffset (0, 0, 0, (int)Y_12);
		textInfoStyle = new GUIStyle ();
		textInfoStyle.normal.textColor = Color.white;
		textInfoStyle.alignment = TextAnchor.MiddleLeft;
		textInfoStyle.font = CommonFont.commonFont;
		textInfoStyle.fontSize = CommonFont.Size20;
		textInfoStyle.wordWrap = true;
		textInfoStyle.padding = new RectOffset((int)X_8, (int)X_8, (int)X_8, (int)X_8);
		textInfoStyle.margin = new RectOffset(0, 0, (int)Y_6, (int)Y_6);
		
		// Runs before the sliders exist; it only resets the scroll offsets and does not touch the
		// slider controls.
		UpdateTaskData ();
		stateNoneTex = (Texture2D)(Resource.LoadUI ("ui_anniu61_up", typeof(Texture2D)));
		stateAcceptedTex = (Texture2D)(Resource.LoadUI ("ui_anniu61_up", typeof(Texture2D)));
		stateFinishedTex = (Texture2D)(Resource.LoadUI ("ui_anniu61_up", typeof(Texture2D)));
		contWidth = guiRes.rects[16].width;

		// Slider rects use screen coordinates (window origin added), while drawing uses
		// coordinates relative to the group.
		sliderControl1 = new SliderControl(new Rect(guiRes.rects[10].x + gdata.x, guiRes.rects[10].y + gdata.y, guiRes.rects[10].width, guiRes.rects[10].height), Control.inputManager, gdata, guiRes.rects[5].width);
		sliderControl2 = new SliderControl(new Rect(guiRes.rects[16].x + gdata.x, guiRes.rects[16].y + gdata.y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, gdata, guiRes.rects[5].width);
	
	}
	
	public void Open()
	{
		gdata.isShow = true;
	}
	
	public void Close()
	{	
		// Nulling gdata first makes the guards in Action and Draw skip every later frame.
		gdata = null;
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}

		businessRewardTasks.Clear ();
		businessRewardTasks = null;
		Resources.UnloadAsset (itemTex_1);
		itemTex_1 = null;
		Resources.UnloadAsset (itemTex_2);
		itemTex_2 = null;
		taskBtnStyle_1 = null;
		taskBtnStyle_2 = null;
		showTask = null;
		
		segmentTitleStyle = null;
		textInfoStyle = null;

		Resources.UnloadAsset (stateNoneTex);
		stateNoneTex = null;
		Resources.UnloadAsset (stateAcceptedTex);
		stateAcceptedTex = null;
		Resources.UnloadAsset (stateFinishedTex);
		stateFinishedTex = null;

		Graphics.FreeFlyIconAndString();

		sliderControl1 = null;
		sliderControl2 = null;
	}
	
	public void Action()
	{
		if(gdata!=null && gdata.isShow)
		{
			// Each slider turns its content height into the current scroll offset that Window uses
			// for its inner group.
			sliderY1 = sliderControl1.SliderUpDown(sideHeight1);
			sliderY2 = sliderControl2.SliderUpDown(sideHeight2);
		}
	}
	
	public void UpdateTaskData()
	{
		// Rebuilds the list from scratch, keeping only business tasks that have not been accepted.
		businessRewardTasks.Clear ();
		foreach (Task task in Control.taskManager.tasks.Values) 
		{
			if (task.type == Task.TYPE_BUSINESS && task.state == Task.STATE_NONE) 
			{
				businessRewardTasks.Add(task.id);
			}
		}
		
		CalcTaskListHeight ();
		SelectTask ();
	}
	
	private void CalcTaskListHeight()
	{
		sliderY1 = 0;
		sliderY2 = 0;
		float height = 0;
		// The +1 is the progress header row. For example, 3 tasks with item_height 60 give 240; if
		// rects[10] is 400 tall, sideHeight1 becomes 400.
		height = (businessRewardTasks.Count + 1) * item_height; 
		if(height < guiRes.rects[10].height)
		{
			sideHeight1 = guiRes.rects[10].height;
		}
		else
		{
			sideHeight1 = height;
		}
	}

	private void SelectTask()
	{
		taskIndicator = -1;
		if (businessRewardTasks.Count > 0) 
		{
			// The first listed task is selected by default. With an empty list the lookup of -1
			// fails and CalcContentHeight is not called.
			taskIndicator = businessRewardTasks[0];
		}
		if (Control.taskManager.tasks.TryGetValue (taskIndicator, out showTask)) 
		{
			CalcContentHeight();
		}
	}

	public void Draw()
	{
		if(gdata!=null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}
	
	private void Window(int windowID)
	{
		// The close button returns before any group is begun, so no BeginGroup is left without its
		// EndGroup.
		if(GUI.Button(guiRes.rects[38],string.Empty,CommonStyle.returnButtonStyle))
		{
			GUIEvent(BTN_CLOSE);
			return;
		}
		
		GUI.DrawTexture(guiRes.rects[49],guiRes.images[49]);
		GUI.Label(guiRes.rects[65],S._("商盟赏金任务"),CommonText.str24middleStyles[0]);	
		GUI.DrawTexture(guiRes.rects[14],guiRes.images[14]);
		GUI.DrawTexture(guiRes.rects[2],guiRes.images[14]);
		
		GUI.BeginGroup(guiRes.rects[10]);
		float x1 = 0;
		float y1 = sliderY1;
		// The inner group is moved by the scroll offset and made tall enough for the whole list.
		GUI.BeginGroup(new Rect(x1,y1,guiRes.rects[10].width,guiRes.rects[10].height + sideHeight1));
		loopCount = 0;
		// The header takes row 0 and tasks start at row 1, which matches the +1 in
		// CalcTaskListHeight.
		DrawTaskGroupLabel (string.Format (S._("当前进度({0}/{1})"), Control.taskManager.shangmeng_accept, Control.taskManager.shangmeng_max), loopCount++);
		foreach (int id in businessRewardTasks) 
		{
			DrawTaskItemBtn (id, loopCount++);
		}
		GUI.EndGroup();
		GUI.EndGroup();
		
		if (showTask != null) 
		{
			GUI.BeginGroup(guiRes.rects[16]);
			GUI.BeginGroup(new Rect(0,sliderY2,guiRes.rects[16].width,guiRes.rects[16].height + sideHeight2));
			float posY = 0f;
			string content = S._ ("任务目标");
			// CalcHeight runs only on the measuring pass; later frames reuse the cached heights.
			if(flagCalc)
			{
				height_1 = segmentTitleStyle.CalcHeight(new GUIContent(content), contWidth);
			}
			GUI.Label (new Rect(0, posY, contWidth, height_1), content, segmentTitleStyle);
			// Draws a divider along the bottom edge of the title, using the height of rect_2.
			GUI.DrawTexture (new Rect (0, posY + height_1 - rect_2.height, contWidth, rect_2.height), guiRes.images [18]);
			posY += height_1;
			
			for (int i = 0; i < showTask.task_event.Length; ++i)
			{
				if(flagCalc)
				{
					height_2[i] = textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc), contWidth);
				}
				GUI.Label (new Rect(0, posY, contWidth, height_2[i]), "<color=#327f91>" + showTask.task_event[i].show_desc + "</color>", textInfoStyle);
				posY += height_2[i];
			}
			
			content = S._("任务奖励");
			if(flagCalc)
			{
				height_3 = segmentTitleStyle.CalcHeight(new GUIContent(content), contWidth);
			}
			GUI.Label (new Rect(0, posY, contWidth, height_3), content, segmentTitleStyle);
			GUI.DrawTexture (new Rect (0, posY + height_3 - rect_2.height, contWidth, rect_2.height), guiRes.images [18]);
			posY += height_3;
			
			if(flagCalc)
			{
				// Example: 7 rewards give (7+5)/5 = 2 rows and 0 rewards give 1.
				reward_lines = (showTask.jiangli.Length + REWARD_COUNT_PER_LINE) / REWARD_COUNT_PER_LINE;
			}
			int j = 0;
			int k = 0;
			float m = X_27;
			float n = Y_12;
			for(int i=0; i<showTask.jiangli.Length; i++)
			{
				// Each cell is rewardCellSize square, and rewardCellSize is also used as the row step. Every wrapped
				// row adds another Y_12 of vertical gap through n.
				Rect rect = new Rect(m + k * rewardCellSize, posY + n + j * rewardCellSize, rewardCellSize, rewardCellSize);
				Graphics.DrawRewardInfo(rect, showTask.jiangli[i], false);
				
				// A reward opens PropsInfoGUI only when sliderControl2 also reports IsClick. The
				// item is looked up by the reward's id in the package manager.
				if(GUI.Button(rect, "", GUIStyle.none) && sliderControl2.IsClick)
				{
					Reward propsNumber = showTask.jiangli[i];
					Props item = Control.packageManager.GetPropsByID(propsNumber.id);
					Control.guiManager.OpenGUI(new PropsInfoGUI(item));
				}
				
				k ++;
				if(k == REWARD_COUNT_PER_LINE)
				{
					j ++;
					k = 0;
					m = X_27;
					n += Y_12;
				}
			}
			// This adds the reward rows and their gaps to the running posY, so the scroll height
			// counts the objectives and section titles above them as well.
			posY += n + rewardCellSize * reward_lines;
			
			// The scroll height is set once per selection and is never less than the panel height.
			if(flagCalc)
			{
				flagCalc = false;
				if(posY < guiRes.rects[16].height)
				{
					sideHeight2 = guiRes.rects[16].height;
				}
				else
				{
					sideHeight2 = posY;
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			
			// Drawn outside the scroll groups so it stays fixed, and only while the task is still
			// unaccepted.
			if (showTask.state == Task.STATE_NONE && MyGUI.Button (guiRes.rects [25], S._("接受"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) 
			{
				GUIEvent (BTN_ACCEPT);
			}
			if(sliderControl2.IsNeedDrawBar)
				GUI.Label(sliderControl2.SliderBarRect(), "", CommonStyle.sliderBarStyle);
		}	
		if(sliderControl1.IsNeedDrawBar)
			GUI.Label(sliderControl1.SliderBarRect(), "", CommonStyle.sliderBarStyle);
		// Drawn last so flying strings appear above the window content.
		Graphics.DrawFlyString ();
	}
	
	/// <summary>
	/// Does no measuring itself. It resets the caches and sizes height_2 from showTask, so showTask
	/// must be non-null here.
	/// </summary>
	private void CalcContentHeight()
	{
		flagCalc = true;
		height_1 = 0;
		height_2 = new float[showTask.task_event.Length];
		height_3 = 0;
		reward_lines = 0;
	}

	private void DrawTaskGroupLabel(string showStr, int loopCount)
	{
		GUI.DrawTexture (new Rect (rect_1.x, rect_1.y + loopCount * item_height, rect_1.width, rect_1.height), guiRes.images [17]);
		GUI.DrawTexture (new Rect (rect_2.x, rect_2.y + loopCount * item_height, rect_2.width, rect_2.height), guiRes.images [18]);
		GUI.Label (new Rect (rect_3.x, rect_3.y + loopCount * item_height, rect_3.width, rect_3.height), showStr, CommonText.str24middleStyles [4]);
	}
	
	private void DrawTaskItemBtn(int i, int loopCount) 
	{
		Task t;
		if (Control.taskManager.tasks.TryGetValue(i, out t)) 
		{
			string pre = string.Empty;
			// Adds a prefix to the name based on the task type; other types leave the label empty.
			if (t.type == Task.TYPE_BUSINESS)
			{
				pre = string.Format (S._ ("【商】{0}"), t.name);
			}
			else if (t.type == Task.TYPE_CAMP)
			{
				pre = string.Format (S._ ("【阵】{0}"), t.name);
			}
			// The selected row uses the swapped style and raises BTN_SERVER, which does nothing.
			// Other rows raise BTN_CLIENT, which selects them.
			if (taskIndicator != i) 
			{
				DrawStateIcon (new Rect (rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), t.state);
				if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), "", taskBtnStyle_1) && sliderControl1.IsClick)
				{
					tempCount = i;
					GUIEvent (BTN_CLIENT);
				}
				GUI.Label (new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), pre, CommonText.str22leftStyles[10]);
			}
			else 
			{
				DrawStateIcon (new Rect (rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), t.state);
				if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), "", taskBtnStyle_2) && sliderControl1.IsClick)
				{
					tempCount = i;
					GUIEvent (BTN_SERVER);
				}
				GUI.Label (new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), pre, CommonText.str22leftStyles[10]);
			}
		}
	}
	
	/// <summary>
	/// States other than these three draw no icon.
	/// </summary>
	private void DrawStateIcon(Rect rect, byte state)
	{
		if (state == Task.STATE_NONE) 
		{
			GUI.DrawTexture (rect, stateNoneTex);
		} 
		else if (state == Task.STATE_ACCEPTED) 
		{
			GUI.DrawTexture (rect, stateAcceptedTex);
		} 
		else if (state == Task.STATE_FINISHED) 
		{
			GUI.DrawTexture (rect, stateFinishedTex);
		}
	}
	
	public int CurrentClickButton(){ return currentclientbtnIndex; }
	public void DrawHintBox(Rect targetposition, bool showme, HintType type){}
	
	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	public void GUIEvent(int eventType)
	{
		// The event type is recorded even when the window is not focused; only the handling below
		// is skipped.
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus == false) return;

		if(eventType == BTN_CLOSE)
		{
			Control.guiManager.CloseGUI (this.gdata.id);
		}
		else if (eventType == BTN_CLIENT) 
		{
			// Changing the selection resets the cached heights, so the next Draw measures the new
			// task again.
			taskIndicator = tempCount;
			Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask);
			CalcContentHeight();
		}
		else if(eventType == BTN_SERVER)
		{
		}
		else if(eventType == BTN_ACCEPT)
		{	
			// The list and showTask are left unchanged here; the accept button hides only once
			// showTask.state is no longer STATE_NONE.
			Control.taskManager.AcceptTask (true, showTask.id, null);
		}
	}
	
	/// <summary>
	/// Focus is passed to both sliders so they stop taking input along with the window.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		sliderControl1.SetFoucs (ok);
		sliderControl2.SetFoucs (ok);
	}
	
	public void FlyString(string strInfo)
	{
		Graphics.AddStringReadyToFly(strInfo, gdata, new Rect(), 2);
	}
}
