/*
 * Shows the recharge activity stored under key 5 as a vertically scrolling list with one row per
 * suit, covering the suits of every pack in turn. Each row shows the pack name, the suit's rewards
 * and a claim button. Init looks up the activity, sizes the scroll range and builds row-relative
 * rectangles. Action reads the slider offset while focused, and ShowArea draws the rows shifted by
 * that offset. Clicks store the chosen ids or reward in fields and then call GUIEvent, which
 * either claims through rechargeAwardsManager or opens the reward view; Init must run before Open,
 * and Close nulls the state.
 */
using UnityEngine;

public class DailyAccumulatedPayGUI : IGUI
{
	private PayActivityMainGUI pam;

	private GUIResource guiRes;

	private GuiData gdata;

	private Activity act;

	private SliderControl sliderControl;

	private float sliderY;

	private float sideHeight;

	private float heightSpace;

	private float widthSpace;

	private string actTimeDes = string.Empty;

	private Rect rect_1;

	private Rect rect_2;

	private Rect rect_3;

	private Rect rect_5;

	private Rect rect_8;

	private int TEMP_X;

	private int TEMP_Y;

	private int act_id;

	private int pack_id;

	private int set_id;

	private Reward selectReward;

	public DailyAccumulatedPayGUI(PayActivityMainGUI mainGUI)
	{
		pam = mainGUI;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_DailyAccumulatedPayGUI;
		guiRes = new GUIResource("DailyAccumulatedPayGUI", true, 0, 0);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// A failed lookup leaves act null and sideHeight at 0, so the list draws no rows.
		if (Control.rechargeAwardsManager.acts.TryGetValue(5, out act))
		{
			int num = 0;
			if (act.packs != null)
			{
				actTimeDes = string.Format(S._("活动时间：{0}至{1}"), act.start_time, act.end_time);
				Pack[] packs = act.packs;
				foreach (Pack pack in packs)
				{
					num += pack.suits.Count;
				}
				// The scroll range is the total suit count times the row height; for example,
				// packs with 3 and 1 suits and a 100-pixel row give 400.
				sideHeight = (float)num * guiRes.rects[14].height;
			}
			else
			{
				actTimeDes = string.Empty;
				sideHeight = 0f;
			}
		}
		heightSpace = guiRes.rects[14].height;
		widthSpace = guiRes.rects[24].width;
		// Each rectangle becomes an offset from rects[14], the row template, so adding a row's y
		// offset in ShowArea places it on that row.
		rect_1 = new Rect(guiRes.rects[23].x - guiRes.rects[14].x, guiRes.rects[23].y - guiRes.rects[14].y, guiRes.rects[23].width, guiRes.rects[23].height);
		rect_2 = new Rect(guiRes.rects[9].x - guiRes.rects[14].x, guiRes.rects[9].y - guiRes.rects[14].y, guiRes.rects[9].width, guiRes.rects[9].height);
		rect_3 = new Rect(guiRes.rects[7].x - guiRes.rects[14].x, guiRes.rects[7].y - guiRes.rects[14].y, guiRes.rects[7].width, guiRes.rects[7].height);
		rect_5 = new Rect(guiRes.rects[26].x - guiRes.rects[14].x, guiRes.rects[26].y - guiRes.rects[14].y, guiRes.rects[26].width, guiRes.rects[26].height);
		rect_8 = new Rect(guiRes.rects[8].x - guiRes.rects[14].x, guiRes.rects[8].y - guiRes.rects[14].y, guiRes.rects[8].width, guiRes.rects[8].height);
		// rects[16] is local to the parent's child area, so the slider's rectangle adds the
		// parent's position and the SonGUIRect offset.
		TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
		TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
		sliderControl = new SliderControl(new Rect(guiRes.rects[16].x + (float)TEMP_X, guiRes.rects[16].y + (float)TEMP_Y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, pam.GetGUIData());
		sliderControl.SlideToTop();
	}

	private void Free()
	{
		pam = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
		act = null;
		sliderControl = null;
		actTimeDes = null;
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_tabqiehuan");
		gdata.isShow = true;
	}

	public void Close()
	{
		Free();
	}

	public void Action()
	{
		if (sliderControl != null && gdata != null && gdata.isFocus)
		{
			// sliderY, limited by sideHeight, becomes the y position of the inner group in
			// ShowArea.
			sliderY = sliderControl.SliderUpDown(sideHeight);
		}
	}

	public void Draw()
	{
		if (gdata != null && gdata.isShow && pam != null)
		{
			GUI.BeginGroup(pam.SonGUIRect);
			ShowArea();
			GUI.EndGroup();
			if (sliderControl != null)
			{
				sliderControl.DrawFlashingArrow(false);
			}
		}
	}

	private void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15]);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2]);
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
		GUI.BeginGroup(guiRes.rects[16]);
		// The outer group clips to the visible window, while this inner group is shifted by
		// sliderY and made sideHeight taller so every row fits inside it.
		GUI.BeginGroup(new Rect(0f, sliderY, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight));
		if (act != null && act.packs != null)
		{
			// Running y offset of the current row; it grows by heightSpace for each suit across
			// all packs.
			float num = 0f;
			for (int i = 0; i < act.packs.Length; i++)
			{
				for (int j = 0; j < act.packs[i].suits.Count; j++)
				{
					Graphics.DrawTextureWithPixBorder(new Rect(rect_3.x, rect_3.y + num, rect_3.width, rect_3.height), guiRes.images[7], 30);
					// Packs with several suits append the 1-based option number, so the second
					// suit shows j + 1 = 2.
					if (act.packs[i].suits.Count > 1)
					{
						MyGUI.Label(new Rect(rect_2.x, rect_2.y + num, rect_2.width, rect_2.height), string.Format(S._("{0}<color=lime>[可选套餐{1}]</color>"), act.packs[i].name, j + 1), CommonText.str22leftStyles[0]);
					}
					else
					{
						MyGUI.Label(new Rect(rect_2.x, rect_2.y + num, rect_2.width, rect_2.height), act.packs[i].name, CommonText.str22leftStyles[0]);
					}
					if (act.packs[i].suits[j].pas != null)
					{
						for (int k = 0; k < act.packs[i].suits[j].pas.Length; k++)
						{
							// Reward k sits k slot widths to the right, with the slot width taken
							// from rects[24].
							Rect position = new Rect(rect_1.x + (float)k * widthSpace, rect_1.y + num, rect_1.width, rect_1.height);
							Graphics.DrawRewardInfo(position, act.packs[i].suits[j].pas[k]);
							// A press opens the reward view only while the slider's IsClick is
							// true.
							if (GUI.Button(position, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
							{
								selectReward = act.packs[i].suits[j].pas[k];
								GUIEvent(2);
							}
						}
					}
					// Claim state belongs to the pack: 0 draws a grayed claim label, a negative
					// value draws a grayed claimed label, and a positive value draws a live
					// button, so every suit row of one pack shows the same state.
					if (act.packs[i].times == 0)
					{
						Graphics.DrawGrayTexture(new Rect(rect_8.x, rect_8.y + num, rect_8.width, rect_8.height), CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(new Rect(rect_8.x, rect_8.y + num, rect_8.width, rect_8.height), S._("领取"), CommonText.str24middleStyles[10]);
					}
					else if (act.packs[i].times < 0)
					{
						Graphics.DrawGrayTexture(new Rect(rect_8.x, rect_8.y + num, rect_8.width, rect_8.height), CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(new Rect(rect_8.x, rect_8.y + num, rect_8.width, rect_8.height), S._("已领取"), CommonText.str24middleStyles[10]);
					}
					else if (MyGUI.Button(new Rect(rect_8.x, rect_8.y + num, rect_8.width, rect_8.height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
					{
						// GUIEvent receives only the event type, so the ids of the pressed row are
						// kept in fields for case 1.
						act_id = act.id;
						pack_id = act.packs[i].id;
						set_id = act.packs[i].suits[j].id;
						GUIEvent(1);
					}
					num += heightSpace;
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		// act is null when Init found no activity 5; the label then shows no description.
		MyGUI.Label(guiRes.rects[29], $"{actTimeDes}\n{act?.des}", CommonText.str18leftStyles[0], 1f, Color.black);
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
		Control.guiManager.currentGUIEventType = eventType;
		// The event type is recorded even when the event is then dropped, which happens when the
		// view has no focus or inputManager.GetState is false.
		if (!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		switch (eventType)
		{
		case 1:
			Control.rechargeAwardsManager.GetAwards(true, act_id, pack_id, set_id, null);
			break;
		case 2:
			Control.packageManager.ViewReward(selectReward);
			break;
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		// The slider receives the same focus so that it stops reacting while this view is
		// unfocused.
		if (sliderControl != null)
		{
			sliderControl.SetFoucs(ok);
		}
	}
}
