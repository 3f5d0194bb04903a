/*
 * Shows a trial score panel: a row of stars that rises into place, seven reward slots in a
 * horizontal strip, and a close hint. Init reads layout rects from the "TrialCarnetGUI" resource,
 * takes the task list held by TrialsGUI through GetAward, and builds a slider over the slot area.
 * Each frame Action moves the star row upward, or snaps it into place on a Fire1 press, and
 * updates the strip offset while the window has focus. Draw renders only while gData is set and
 * shown, and Close frees the resource and the slider.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrialCarnetGUI : IGUI
{
	GuiData gData;
	GUIResource guiRes;

	/// <summary>
	/// Current top of the star row; it starts canMoveStarY below rects[39] and decreases until it
	/// passes rects[34].y.
	/// </summary>
	private float starY1;
	private float speed;
	private float canMoveStarY;
	private float starWidth;
	private Rect nowStar;
	private List<TaskData> allTask;
	private Rect oriRectWupin;
	private float oriRectGap;
	private SliderControl sliderControl;
	private float sideWidth1;
	private int TEMP_X;
	private int TEMP_Y;
	private float sliderX;
	public TrialCarnetGUI tcarnetGui;

	//自己对象的初始化方法
	public void SetGUIResourceList ()
	{
		Control.guiManager.guiResources.Add (guiRes);
	}

	public void Init ()
	{
		gData = new GuiData ();
		gData.isShow = false;
		gData.id = (int)EnumGuiId.TRIALCARNETGUI;

		guiRes = new GUIResource ("TrialCarnetGUI", true, -1, -1);
		gData.width = guiRes.width;
		gData.height = guiRes.height;

		// Horizontal pitch between reward slots; sideWidth1 is seven pitches, e.g. a pitch of 80
		// gives a strip 560 wide, which is also the slider range.
		oriRectGap = guiRes.rects [4].width;
		oriRectWupin = guiRes.rects [17];
		sliderX = 0;
		sideWidth1 = 7 * oriRectGap;
		canMoveStarY = guiRes.rects [13].height;
		speed = 150;
		nowStar = guiRes.rects [39];
		starY1 = guiRes.rects [39].y + canMoveStarY;
		starWidth = guiRes.rects [14].width;
		// The list is read once here, so if TrialsGUI later builds a new list this panel keeps the
		// old one.
		allTask = TrialsGUI.GetAward ();
		sliderControl = new SliderControl (new Rect (guiRes.rects[12].x + TEMP_X, guiRes.rects[12].y+TEMP_Y,
		                                             guiRes.rects[12].width, guiRes.rects[12].height),
		                                   Control.inputManager, null);
	}
		
	public void Open ()
	{
		gData.isShow = true;
	}

	public void Close ()
	{
		gData.isShow = false;
		tcarnetGui = null;
		gData = null;
		if (guiRes != null) {
			guiRes.Free ();
			guiRes = null;
		}

		if (sliderControl != null) {
			sliderControl.Free();
			sliderControl = null;
		}
	}

	public void Action ()
	{
		// The row moves up by speed units per second, e.g. 150 × 0.0167 ≈ 2.5 per frame at 60 fps,
		// and stops after the first step that takes it above rects[34].y, so it can overshoot by
		// one step.
		if(starY1 >= guiRes.rects[34].y)
		{
			starY1 -= Time.deltaTime * speed;
		}

		// A Fire1 press places the row at its final height at once, which skips the animation.
		if(Input.GetButtonDown("Fire1"))
		{
			starY1 = guiRes.rects[34].y;
		}

		// The slider handles input only while the window has focus.
		if (sliderControl != null && gData != null && gData.isFocus)
			sliderX = sliderControl.SliderLeftRight (sideWidth1, 0f, false);

	}

	public void Draw ()
	{

		if (gData != null && gData.isShow) {
			GUI.BeginGroup (new Rect (gData.x, gData.y, gData.width, gData.height));
			Window (gData.id); 
			GUI.EndGroup ();
		}
	}
	private void Window (int windowId)
	{
		GUI.DrawTexture (guiRes.rects [2], guiRes.images [2]);
		GUI.DrawTexture (guiRes.rects [3], guiRes.images [2]);

		//其中7列物品背景
		{
			float PosX = 0;
			GUI.BeginGroup (guiRes.rects [12]);
			// The inner group is shifted by sliderX inside the rects[12] clip, so the seven-slot
			// strip scrolls sideways.
			GUI.BeginGroup (new Rect(sliderX, 0, sideWidth1, guiRes.rects[12].height));
			for (int i = 0; i < 7; ++i) {

				// Slot i is drawn at x = i × oriRectGap, with the frame first and the quality
				// colour over it.
				GUI.DrawTexture (new Rect (PosX * oriRectGap, 0, oriRectWupin.width, oriRectWupin.height), CommonTexture2.PropsBGSquare); //物品框
				GUI.DrawTexture (new Rect (PosX * oriRectGap, 0, oriRectWupin.width, oriRectWupin.height), CommonTexture2.PropsColorBGSquare [3]);  //品质颜色
				PosX++;
			}
			GUI.EndGroup ();
			GUI.EndGroup ();
		}
		GUI.DrawTexture (guiRes.rects [31], guiRes.images [31]);  //副本分数文本的小背景图
		GUI.Label (guiRes.rects [38], S._("副本总评分："), CommonText.str22middleStyles [0]);  //绘制副本总评分标签
		GUI.Label (guiRes.rects[45], S._("通关奖励"), CommonText.str22middleStyles[4]);  //绘制副本通关奖励标签
		GUI.Label (guiRes.rects[44], S._("点击关闭评分界面"), CommonText.str22middleStyles[4]);  //绘制点击关闭评分界面标签
		// An invisible button lies over the close hint label, and returning after it skips drawing
		// the stars for that frame.
		if (GUI.Button (guiRes.rects [44], string.Empty, GUIStyle.none)) {  //关闭评分界面的按钮
			GUIEvent (1);
			return;
		}

		DrawStarMethod ();	
	}

	/// <summary>
	/// Stars start at rects[39].x and step left by starWidth for every star across all tasks, e.g.
	/// counts 2 and 1 put stars at x, x−w and x−2w.
	/// </summary>
	void DrawStarMethod ()
	{
		float curX1 = guiRes.rects [39].x;
		foreach (TaskData task in allTask) {
			for (int i = 0; i < task.banding_guangqia; i++) {
				GUI.DrawTexture (new Rect (curX1, starY1, guiRes.rects [39].width, guiRes.rects [39].height), guiRes.images [34]);
				curX1 -= starWidth;
			}
		}
	}

	public int CurrentClickButton ()
	{
		return -1;
	}

	public void DrawHintBox ( Rect targetposition, bool showme, HintType type )
	{

	}

	public GuiData GetGUIData ()
	{
		return gData;
	}

	/// <summary>
	/// Events are ignored unless the window has focus and the input manager state is true.
	/// </summary>
	public void GUIEvent (int eventType)
	{
		if (gData.isFocus == false || Control.inputManager.GetState () == false)
			return;
		switch(eventType){
		case 1:
			Control.guiManager.CloseGUI ();  //关闭评分界面
			break;
		}
	}

	public void SetFoucs (bool ok)
	{
		gData.isFocus = ok;
	}

}
