/*
 * Shows the recharge activity stored under key 4: three activity images, one featured reward, a
 * horizontal strip holding the other rewards of the current suit, and one claim button for the
 * first pack. Init picks the featured reward and sizes the strip. Action reads the horizontal
 * slider offset while focused. Clicks in ShowArea go through GUIEvent: case 1 claims, case 3 opens
 * the reward view, and case 2 moves to the next suit of the first pack. Close releases the icons
 * and nulls the state.
 */
using UnityEngine;

public class DailyFirstPayGUI : IGUI
{
	private PayActivityMainGUI pam;

	private Activity act;

	private GUIResource guiRes;

	private GuiData gdata;

	private Texture2D image_1;

	private Texture2D image_2;

	private Texture2D image_3;

	private Suit suit;

	private string actTimeDes = string.Empty;

	private float widthSpace;

	private SliderControl sliderControl;

	private float sliderW;

	private float sideWidth;

	private int act_id;

	private int pack_id;

	private int set_id;

	private int suitId;

	private Reward selectReward;

	private float X_1;

	private float X_2;

	private float Y_1;

	private float Y_2;

	private int TEMP_X;

	private int TEMP_Y;

	private int specialReward;

	public DailyFirstPayGUI(PayActivityMainGUI mainGUI)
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
		gdata.id = GUIDef.GUI_DailyFirstPayGUI;
		guiRes = new GUIResource("DailyFirstPayGUI", true, 0, 0);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		if (Control.rechargeAwardsManager.acts.TryGetValue(4, out act))
		{
			image_1 = Resource.GetIcon(act.image_2_1, 1, 1);
			image_2 = Resource.GetIcon(act.image_2_2, 1, 1);
			image_3 = Resource.GetIcon(act.image_2_3, 1, 1);
			if (act.packs.Length > 0)
			{
				suit = act.packs[0].suits[0];
			}
			int num = -1;
			// The featured reward is the first reward whose iType is not 1, replaced only by a
			// later such reward of strictly higher iQuality. For example, iTypes [1,2,2] with
			// qualities [5,1,3] pick index 1, then index 2.
			for (int i = 0; suit != null && i < suit.pas.Length; i++)
			{
				if (num == -1 && act.packs[0].suits[0].pas[i].iType != 1)
				{
					num = i;
				}
				else if (act.packs[0].suits[0].pas[i].iType != 1 && act.packs[0].suits[0].pas[i].iQuality > act.packs[0].suits[0].pas[num].iQuality)
				{
					num = i;
				}
			}
			// When every reward has iType 1, or there is no suit, index 0 is used.
			if (num == -1)
			{
				num = 0;
			}
			specialReward = num;
		}
		widthSpace = guiRes.rects[18].width;
		TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
		TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
		sliderControl = new SliderControl(new Rect(guiRes.rects[9].x + (float)TEMP_X, guiRes.rects[9].y + (float)TEMP_Y, guiRes.rects[9].width, guiRes.rects[9].height), Control.inputManager, pam.GetGUIData());
		// The featured reward is left out of the strip, so it holds count − 1 slots; 5 rewards
		// with 80-pixel slots give a range of 320.
		sideWidth = (suit != null) ? ((float)(suit.pas.Length - 1) * guiRes.rects[18].width) : 0f;
		sliderW = 0f;
		actTimeDes = string.Format(S._("活动时间：{0}至{1}"), act.start_time, act.end_time);
		X_1 = guiRes.rects[28].x - guiRes.rects[9].x;
		X_2 = guiRes.rects[27].x - guiRes.rects[9].x;
		Y_1 = guiRes.rects[28].y - guiRes.rects[9].y;
		Y_2 = guiRes.rects[27].y - guiRes.rects[9].y;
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
		// The icons are released through the image ids stored on act, so act must still be set
		// when Close runs.
		Resource.FreeIcon(act.image_2_1);
		Resource.FreeIcon(act.image_2_2);
		Resource.FreeIcon(act.image_2_3);
		image_1 = null;
		image_2 = null;
		image_3 = null;
		act = null;
		actTimeDes = null;
		sliderControl = null;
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
			// sliderW, limited by sideWidth, becomes the x position of the inner strip group.
			sliderW = sliderControl.SliderLeftRight(sideWidth);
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
				sliderControl.DrawFlashingArrow(true);
			}
		}
	}

	private void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15]);
		// Without a suit, only the background is drawn.
		if (suit == null)
		{
			return;
		}
		if (act != null)
		{
			GUI.DrawTexture(guiRes.rects[6], image_1);
			GUI.DrawTexture(guiRes.rects[14], image_2);
			Graphics.DrawRewardInfo(guiRes.rects[20], suit.pas[specialReward]);
			if (GUI.Button(guiRes.rects[20], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				selectReward = suit.pas[specialReward];
				GUIEvent(3);
			}
			GUI.Label(guiRes.rects[16], suit.pas[specialReward].strName, CommonText.str20middleStyles[5]);
			GUI.DrawTexture(guiRes.rects[11], image_3);
		}
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);
		MyGUI.Label(guiRes.rects[10], S._("每日首充"), CommonText.str26middleStyles[4]);
		GUI.BeginGroup(guiRes.rects[9]);
		GUI.BeginGroup(new Rect(sliderW, 0f, sideWidth + guiRes.rects[9].width, guiRes.rects[9].height));
		// num counts only the slots actually drawn, so skipping the featured reward leaves no gap;
		// with 4 rewards and specialReward 1, indices 0, 2 and 3 fill slots 0, 1 and 2.
		int num = 0;
		if (suit.pas != null)
		{
			for (int i = 0; i < suit.pas.Length; i++)
			{
				if (i != specialReward)
				{
					Rect position = new Rect((float)num * widthSpace, 0f, guiRes.rects[27].width, guiRes.rects[27].height);
					Graphics.DrawRewardInfo(position, suit.pas[i]);
					if (GUI.Button(position, string.Empty, CommonStyle.rectEmptyButtonStyle))
					{
						selectReward = suit.pas[i];
						GUIEvent(3);
					}
					num++;
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		Graphics.DrawTextureWithPixBorder(guiRes.rects[5], guiRes.images[5], 30);
		MyGUI.Label(guiRes.rects[29], $"{actTimeDes}\n{act.des}", CommonText.str20leftStyles[0], 1f, Color.black);
		// Uses the same times rule as the accumulated-pay view: 0 is not yet claimable, a negative
		// value means claimed, and a positive value shows a live button.
		if (act.packs[0].times == 0)
		{
			Graphics.DrawGrayTexture(guiRes.rects[25], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(guiRes.rects[25], S._("领取"), CommonText.str24middleStyles[10]);
		}
		else if (act.packs[0].times < 0)
		{
			Graphics.DrawGrayTexture(guiRes.rects[25], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(guiRes.rects[25], S._("已领取"), CommonText.str24middleStyles[10]);
		}
		else if (MyGUI.Button(guiRes.rects[25], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			act_id = act.id;
			pack_id = act.packs[0].id;
			// suitId starts at 0 and changes only through event 2.
			set_id = act.packs[0].suits[suitId].id;
			GUIEvent(1);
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
		Control.guiManager.currentGUIEventType = eventType;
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
		{
			// Moves to the next suit and wraps from the last one back to 0; with 3 suits the order
			// is 0, 1, 2, 0, while a single suit stays at 0 and leaves suit unchanged.
			int num = suitId;
			if (num + 1 < act.packs[0].suits.Count)
			{
				num++;
			}
			else if (num + 1 == act.packs[0].suits.Count)
			{
				num = 0;
			}
			if (num != suitId)
			{
				suitId = num;
				suit = act.packs[0].suits[num];
			}
			break;
		}
		case 3:
			Control.packageManager.ViewReward(selectReward);
			break;
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if (sliderControl != null)
		{
			sliderControl.SetFoucs(ok);
		}
	}
}
