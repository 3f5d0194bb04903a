/*
 * Shows a window of camp tasks that are still unaccepted and open to camp one or all camps, with a
 * scrolling task list on the left and a scrolling detail panel for the selected task holding its
 * goals, a reward grid and an accept button. Init builds layout rects and styles, then
 * UpdateTaskData filters the tasks, picks the first and flags the detail heights for measuring. On
 * the next Window pass the flag makes Window measure those heights and store sideHeight2. Each
 * frame, Action turns sideHeight1 and sideHeight2 into the scroll offsets sliderY1 and sliderY2
 * that Draw applies. Clicks go through GUIEvent, which acts only while the window has focus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CampRewardOneGUI : IGUI
{
	/// <summary>
	/// Number of reward cells per row in the detail grid, and the divisor used to work out
	/// reward_lines.
	/// </summary>
	private static int REWARD_COUNT_PER_LINE = 5;

	private GuiData gdata;

	private GUIResource guiRes;

	private int currentclientbtnIndex = -1;

	private SliderControl sliderControl1;

	private SliderControl sliderControl2;

	/// <summary>
	/// Scroll offsets set by Action from the slider controls and applied as the y of the inner
	/// groups in Window.
	/// </summary>
	private float sliderY1;

	private float sliderY2;

	/// <summary>
	/// Scrollable content height for the list, set by CalcTaskListHeight; sideHeight2 is its
	/// counterpart for the detail panel, set in Window.
	/// </summary>
	private float sideHeight1;

	private float sideHeight2;

	/// <summary>
	/// Set by CalcContentHeight and cleared after one Window pass, so text heights are measured
	/// once per selection and then reused from height_1, height_2, height_3 and reward_lines.
	/// </summary>
	private bool flagCalc;

	/// <summary>
	/// Id of the selected task, or -1 when none; each list row compares its id to this to pick its
	/// button style.
	/// </summary>
	private int taskIndicator = -1;

	/// <summary>
	/// Holds task ids rather than Task objects; each row looks its task up again in
	/// Control.taskManager.tasks when drawn.
	/// </summary>
	private List<int> campRewardTasks;

	private Texture2D itemTex_1;

	private Texture2D itemTex_2;

	private GUIStyle taskBtnStyle_1;

	private GUIStyle taskBtnStyle_2;

	private int loopCount;

	/// <summary>
	/// Carries the clicked row's task id from DrawTaskItemBtn to GUIEvent.
	/// </summary>
	private int tempCount;

	private Task showTask;

	private GUIStyle segmentTitleStyle;

	private GUIStyle textInfoStyle;

	private Rect rect_1;

	private Rect rect_2;

	private Rect rect_3;

	private Rect rect_4;

	private Rect rect_5;

	private Rect rect_6;

	private float item_height;

	private Texture2D stateNoneTex;

	private Texture2D stateAcceptedTex;

	private Texture2D stateFinishedTex;

	private float height_1;

	/// <summary>
	/// One measured height per entry of the selected task's task_event array.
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

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.id = GUIDef.GUI_CampRewardOneGUI;
		guiRes = new GUIResource("RewardGUI");
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// Each layout rect is made relative to the origin of rects[10], because rows are drawn
		// inside the group begun at rects[10].
		rect_1 = new Rect(guiRes.rects[17].x - guiRes.rects[10].x, guiRes.rects[17].y - guiRes.rects[10].y, guiRes.rects[17].width, guiRes.rects[17].height);
		rect_2 = new Rect(guiRes.rects[18].x - guiRes.rects[10].x, guiRes.rects[18].y - guiRes.rects[10].y, guiRes.rects[18].width, guiRes.rects[18].height);
		rect_3 = new Rect(guiRes.rects[6].x - guiRes.rects[10].x, guiRes.rects[6].y - guiRes.rects[10].y, guiRes.rects[6].width, guiRes.rects[6].height);
		rect_4 = new Rect(guiRes.rects[11].x - guiRes.rects[10].x, guiRes.rects[11].y - guiRes.rects[10].y, guiRes.rects[11].width, guiRes.rects[11].height);
		rect_5 = new Rect(guiRes.rects[7].x - guiRes.rects[10].x, guiRes.rects[7].y - guiRes.rects[10].y, guiRes.rects[7].width, guiRes.rects[7].height);
		rect_6 = new Rect(guiRes.rects[29].x - guiRes.rects[10].x, guiRes.rects[29].y - guiRes.rects[10].y, guiRes.rects[29].width, guiRes.rects[29].height);
		// Row pitch of the task list; every row's rects are shifted down by its row index times
		// this value.
		item_height = guiRes.rects[7].height;
		campRewardTasks = new List<int>();
		itemTex_1 = Resource.LoadUI("sys1_shurukuang", typeof(Texture2D));
		itemTex_2 = Resource.LoadUI("sys1_shurukuang_down", typeof(Texture2D));
		taskBtnStyle_1 = new GUIStyle();
		taskBtnStyle_1.normal.background = itemTex_1;
		taskBtnStyle_1.active.background = itemTex_2;
		taskBtnStyle_2 = new GUIStyle();
		taskBtnStyle_2.normal.background = itemTex_2;
		taskBtnStyle_2.active.background = itemTex_1;
		segmentTitleStyle = new GUIStyle();
		segmentTitleStyle.normal.textColor = new Color(0.5f, 0.34f, 0.14f);
		segmentTitleStyle.font = CommonFont.commonFont;
		segmentTitleStyle.fontSize = CommonFont.Size24;
		segmentTitleStyle.normal.background = guiRes.images[17];
		segmentTitleStyle.alignment = TextAnchor.MiddleCenter;
		segmentTitleStyle.fixedHeight = guiRes.rects[8].height;
		segmentTitleStyle.margin = new RectOffset(0, 0, 0, (int)Y_12);
		textInfoStyle = new GUIStyle();
		textInfoStyle.normal.textColor = Color.white;
		textInfoStyle.alignment = TextAnchor.MiddleLeft;
		textInfoStyle.font = CommonFont.commonFont;
		textInfoStyle.fontSize = CommonFont.Size20;
		textInfoStyle.wordWrap = true;
		textInfoStyle.padding = new RectOffset((int)X_8, (int)X_8, (int)X_8, (int)X_8);
		textInfoStyle.margin = new RectOffset(0, 0, (int)Y_6, (int)Y_6);
		// Must run after campRewardTasks and item_height are set, since it clears the list and
		// uses item_height for the list height.
		UpdateTaskData();
		stateNoneTex = Resource.LoadUI("ui_anniu61_up", typeof(Texture2D));
		stateAcceptedTex = Resource.LoadUI("ui_anniu61_up", typeof(Texture2D));
		stateFinishedTex = Resource.LoadUI("ui_anniu61_up", typeof(Texture2D));
		contWidth = guiRes.rects[16].width;
		// Slider areas are in screen coordinates, found by adding gdata.x and gdata.y, so the bar
		// rects are turned back into window coordinates in Window.
		sliderControl1 = new SliderControl(new Rect(guiRes.rects[10].x + gdata.x, guiRes.rects[10].y + gdata.y, guiRes.rects[10].width, guiRes.rects[10].height), Control.inputManager, gdata, guiRes.rects[5].width, 0);
		sliderControl2 = new SliderControl(new Rect(guiRes.rects[16].x + gdata.x, guiRes.rects[16].y + gdata.y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, gdata, guiRes.rects[5].width, 0);
	}

	public void Open()
	{
		gdata.isShow = true;
	}

	public void Close()
	{
		// With gdata null, Action and Draw skip all work after closing.
		gdata = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		campRewardTasks.Clear();
		campRewardTasks = null;
		Resources.UnloadAsset(itemTex_1);
		itemTex_1 = null;
		Resources.UnloadAsset(itemTex_2);
		itemTex_2 = null;
		taskBtnStyle_1 = null;
		taskBtnStyle_2 = null;
		showTask = null;
		segmentTitleStyle = null;
		textInfoStyle = null;
		Resources.UnloadAsset(stateNoneTex);
		stateNoneTex = null;
		Resources.UnloadAsset(stateAcceptedTex);
		stateAcceptedTex = null;
		Resources.UnloadAsset(stateFinishedTex);
		stateFinishedTex = null;
		sliderControl1 = null;
		sliderControl2 = null;
	}

	public void Action()
	{
		if (gdata != null && gdata.isShow)
		{
			// Runs before Draw in a frame, so the offsets it writes are the ones the groups use.
			sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0f);
			sliderY2 = sliderControl2.SliderUpDown(sideHeight2, 0f);
		}
	}

	public void UpdateTaskData()
	{
		campRewardTasks.Clear();
		foreach (Task value in Control.taskManager.tasks.Values)
		{
			// Keeps only camp tasks in STATE_NONE whose camp requirement is CAMP_ONE or CAMP_ALL.
			if (value.type == Task.TYPE_CAMP && value.state == Task.STATE_NONE && (value.xuqiu_zhenying == Task.CAMP_ONE || value.xuqiu_zhenying == Task.CAMP_ALL))
			{
				campRewardTasks.Add(value.id);
			}
		}
		CalcTaskListHeight();
		SelectTask();
	}

	private void CalcTaskListHeight()
	{
		sliderY1 = 0f;
		sliderY2 = 0f;
		float num = 0f;
		// One extra row for the progress header. For example, 4 tasks with item_height 60 give
		// 300; if rects[10] is 400 tall, sideHeight1 becomes 400.
		num = (campRewardTasks.Count + 1) * item_height;
		if (num < guiRes.rects[10].height)
		{
			sideHeight1 = guiRes.rects[10].height;
		}
		else
		{
			sideHeight1 = num;
		}
	}

	private void SelectTask()
	{
		// Selects the first listed task; with an empty list the id stays -1, and the detail panel
		// in Window is drawn only if showTask ends up non-null.
		taskIndicator = -1;
		if (campRewardTasks.Count > 0)
		{
			taskIndicator = campRewardTasks[0];
		}
		if (Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask))
		{
			CalcContentHeight();
		}
	}

	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			// Everything in Window is placed relative to the window origin gdata.x, gdata.y.
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int windowID)
	{
		// Returns right away after the close event, so nothing else is drawn for this window in
		// that frame.
		if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle))
		{
			GUIEvent(1);
			return;
		}
		GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
		GUI.Label(guiRes.rects[65], Task.CAMP_TYPE_NAMES[(int)Task.CAMP_ONE], CommonText.str24middleStyles[0]);
		GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
		GUI.DrawTexture(guiRes.rects[2], guiRes.images[14]);
		GUI.BeginGroup(guiRes.rects[10]);
		// The outer group clips to the list viewport. Shifting the inner group by sliderY1 scrolls
		// the rows, and adding sideHeight1 to its height keeps rows below the viewport inside it.
		GUI.BeginGroup(new Rect(0f, sliderY1, guiRes.rects[10].width, guiRes.rects[10].height + sideHeight1));
		// Row index: the progress header takes row 0 and tasks follow from row 1, matching the +1
		// in CalcTaskListHeight.
		loopCount = 0;
		DrawTaskGroupLabel(string.Format(S._("当前进度({0}/{1})"), Control.taskManager.zhenying_accept, Control.taskManager.zhenying_max), loopCount++);
		foreach (int campRewardTask in campRewardTasks)
		{
			DrawTaskItemBtn(campRewardTask, loopCount++);
		}
		GUI.EndGroup();
		GUI.EndGroup();
		if (showTask != null)
		{
			GUI.BeginGroup(guiRes.rects[16]);
			GUI.BeginGroup(new Rect(0f, sliderY2, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight2));
			float num = 0f;
			string taskTargetTitle = S._("任务目标");
			if (flagCalc)
			{
				// Height is measured on the plain title text, and only on the pass right after a
				// selection.
				height_1 = segmentTitleStyle.CalcHeight(new GUIContent(taskTargetTitle), contWidth);
			}
			GUI.Label(new Rect(0f, num, contWidth, height_1), taskTargetTitle, segmentTitleStyle);
			GUI.DrawTexture(new Rect(0f, num + height_1 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
			num += height_1;
			for (int i = 0; i < showTask.task_event.Length; i++)
			{
				if (flagCalc)
				{
					height_2[i] = textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc), contWidth);
				}
				GUI.Label(new Rect(0f, num, contWidth, height_2[i]), "<color=#327f91>" + showTask.task_event[i].show_desc + "</color>", textInfoStyle);
				num += height_2[i];
			}
			string taskPrizeTitle = S._("任务奖励");
			if (flagCalc)
			{
				height_3 = segmentTitleStyle.CalcHeight(new GUIContent(taskPrizeTitle), contWidth);
			}
			GUI.Label(new Rect(0f, num, contWidth, height_3), taskPrizeTitle, segmentTitleStyle);
			GUI.DrawTexture(new Rect(0f, num + height_3 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
			num += height_3;
			if (flagCalc)
			{
				// Example: 7 rewards give (7 + 5) / 5 = 2 lines; no rewards give 1.
				reward_lines = (showTask.jiangli.Length + REWARD_COUNT_PER_LINE) / REWARD_COUNT_PER_LINE;
			}
			int rowIndex = 0;
			int columnIndex = 0;
			float startX = X_27;
			float offsetY = Y_12;
			for (int j = 0; j < showTask.jiangli.Length; j++)
			{
				// Example: the eighth reward (j = 7) is at column 2, row 1, so x = X_27 + 2 *
				// rewardCellSize and y = num + 2 * Y_12 + rewardCellSize.
				Rect position = new Rect(startX + columnIndex * rewardCellSize, num + offsetY + rowIndex * rewardCellSize, rewardCellSize, rewardCellSize);
				Graphics.DrawRewardInfo(position, showTask.jiangli[j], false);
				// A press on a cell counts only when sliderControl2.IsClick also holds.
				if (GUI.Button(position, string.Empty, GUIStyle.none) && sliderControl2.IsClick)
				{
					Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(showTask.jiangli[j].id)));
				}
				columnIndex++;
				if (columnIndex >= REWARD_COUNT_PER_LINE)
				{
					rowIndex++;
					columnIndex = 0;
					startX = X_27;
					// Each new row adds another Y_12 gap below the previous one.
					offsetY += Y_12;
				}
			}
			// Content height for the scroll limit adds the reward rows, each with its Y_12 gap, to
			// the title and goal heights measured above.
			num += (rewardCellSize + Y_12) * reward_lines;
			if (flagCalc)
			{
				flagCalc = false;
				// The stored height is never less than the viewport height of rects[16].
				if (num < guiRes.rects[16].height)
				{
					sideHeight2 = guiRes.rects[16].height;
				}
				else
				{
					sideHeight2 = num;
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			// The accept button appears only while the selected task is still in STATE_NONE.
			if (showTask.state == Task.STATE_NONE && MyGUI.Button(guiRes.rects[25], S._("接受"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				GUIEvent(4);
			}
			if (sliderControl2.IsNeedDrawBar)
			{
				// Converts the slider's screen-space bar rect back into the window group's
				// coordinates.
				GUI.Label(new Rect(sliderControl2.SliderBarRect().x - gdata.x, sliderControl2.SliderBarRect().y - gdata.y, sliderControl2.SliderBarRect().width, sliderControl2.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
			}
		}
		if (sliderControl1.IsNeedDrawBar)
		{
			GUI.Label(new Rect(sliderControl1.SliderBarRect().x - gdata.x, sliderControl1.SliderBarRect().y - gdata.y, sliderControl1.SliderBarRect().width, sliderControl1.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
		}
	}

	private void CalcContentHeight()
	{
		flagCalc = true;
		height_1 = 0f;
		// Resizes the height array to the new task's event count so Window can index it with the
		// same loop bound.
		height_2 = new float[showTask.task_event.Length];
		height_3 = 0f;
		reward_lines = 0;
	}

	private void DrawTaskGroupLabel(string showStr, int loopCount)
	{
		GUI.DrawTexture(new Rect(rect_1.x, rect_1.y + loopCount * item_height, rect_1.width, rect_1.height), guiRes.images[17]);
		GUI.DrawTexture(new Rect(rect_2.x, rect_2.y + loopCount * item_height, rect_2.width, rect_2.height), guiRes.images[18]);
		GUI.Label(new Rect(rect_3.x, rect_3.y + loopCount * item_height, rect_3.width, rect_3.height), showStr, CommonText.str24middleStyles[4]);
	}

	private void DrawTaskItemBtn(int i, int loopCount)
	{
		Task value;
		if (!Control.taskManager.tasks.TryGetValue(i, out value))
		{
			return;
		}
		string text = string.Empty;
		if (value.type == Task.TYPE_BUSINESS)
		{
			text = string.Format(S._("【商】{0}"), value.name);
		}
		else if (value.type == Task.TYPE_CAMP)
		{
			text = string.Format(S._("【阵】{0}"), value.name);
		}
		// Unselected rows use taskBtnStyle_1. The selected row uses taskBtnStyle_2, which swaps
		// the normal and active textures, and clicking it raises event 3.
		if (taskIndicator != i)
		{
			DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), value.state);
			if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1) && sliderControl1.IsClick)
			{
				tempCount = i;
				GUIEvent(2);
			}
			GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), text, CommonText.str22leftStyles[10]);
		}
		else
		{
			DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), value.state);
			if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_2) && sliderControl1.IsClick)
			{
				tempCount = i;
				GUIEvent(3);
			}
			GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), text, CommonText.str22leftStyles[10]);
		}
	}

	/// <summary>
	/// Only the three listed states draw an icon; any other state value draws nothing.
	/// </summary>
	private void DrawStateIcon(Rect rect, byte state)
	{
		if (state == Task.STATE_NONE)
		{
			GUI.DrawTexture(rect, stateNoneTex);
		}
		else if (state == Task.STATE_ACCEPTED)
		{
			GUI.DrawTexture(rect, stateAcceptedTex);
		}
		else if (state == Task.STATE_FINISHED)
		{
			GUI.DrawTexture(rect, stateFinishedTex);
		}
	}

	public int CurrentClickButton()
	{
		return currentclientbtnIndex;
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
		// The event type goes to the manager before the focus check, so it is recorded even when
		// the window ignores the event.
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus)
		{
			return;
		}
		switch (eventType)
		{
		case 1:
			Control.guiManager.CloseGUI(GUIDef.GUI_CampRewardOneGUI);
			break;
		case 2:
			// Looks up the clicked task and resets the cached heights, so the next Window pass
			// measures it again.
			taskIndicator = tempCount;
			Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask);
			CalcContentHeight();
			break;
		case 3:
			// Re-clicking the selected row does nothing here.
			break;
		case 4:
			Control.taskManager.AcceptTask(true, showTask.id);
			break;
		}
	}

	public void SetFoucs(bool ok)
	{
		// Focus also goes to both slider controls.
		gdata.isFocus = ok;
		sliderControl1.SetFoucs(ok);
		sliderControl2.SetFoucs(ok);
	}
}
