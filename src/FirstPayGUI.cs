/*
 * Shows a first-recharge reward panel inside the son area of a PayActivityMainGUI. The panel holds
 * one highlighted reward, a horizontally sliding strip of the other rewards of the current suit,
 * the activity time and description, and a claim button. Init must run before Action or Draw. It
 * reads activity 1 from the recharge awards manager and works out the highlighted reward index and
 * the slider sizes that ShowArea later uses. Action copies the slider offset into sliderW while
 * the panel has focus, and button presses go through GUIEvent, which claims the pack, cycles suits
 * or opens a reward view.
 */
using System;
using UnityEngine;

public class FirstPayGUI : IGUI
{
	private string actTimeDes = string.Empty;

	private PayActivityMainGUI pam;

	private Activity act;

	private GUIResource guiRes;

	private GuiData gdata;

	private Texture2D image_1;

	private Texture2D image_2;

	private Texture2D image_3;

	private Suit suit;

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

	/// <summary>
	/// Index into suit.pas of the reward drawn large in rects[20]; ShowArea leaves this index out
	/// of the sliding strip.
	/// </summary>
	private int specialReward;

	public FirstPayGUI(PayActivityMainGUI mainGUI)
	{
		this.pam = mainGUI;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_FirstPayGUI;
		this.guiRes = new GUIResource("FirstPayGUI", true, 0, 0);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// Only activity key 1 is read here; when it is absent, act and suit stay null and the
		// later code checks for that before using them.
		if (Control.rechargeAwardsManager.acts.TryGetValue(1, out this.act))
		{
			this.image_1 = Resource.GetIcon(this.act.image_1_1, 1, 1, false, false);
			this.image_2 = Resource.GetIcon(this.act.image_1_2, 1, 1, false, false);
			this.image_3 = Resource.GetIcon(this.act.image_1_3, 1, 1, false, false);
			if (this.act.packs.Length > 0)
			{
				this.suit = this.act.packs[0].suits[0];
			}
			// Picks the highest-iQuality reward whose iType is not 1, and the strict > keeps the
			// first one on ties. Example: with (type, quality) pairs (1,5),(2,2),(3,4),(2,4), num
			// becomes 1 at i=1 and 2 at i=2, and i=3 does not replace it.
			int num = -1;
			for (int i = 0; i < this.act.packs[0].suits[0].pas.Length; i++)
			{
				if (num == -1 && this.act.packs[0].suits[0].pas[i].iType != 1)
				{
					num = i;
				}
				else if (this.act.packs[0].suits[0].pas[i].iType != 1 && this.act.packs[0].suits[0].pas[i].iQuality > this.act.packs[0].suits[0].pas[num].iQuality)
				{
					num = i;
				}
			}
			// If every reward has iType 1, or there are none, the first entry is highlighted.
			if (num == -1)
			{
				num = 0;
			}
			this.specialReward = num;
		}
		this.widthSpace = this.guiRes.rects[18].width;
		// Screen offset of the parent's son area, added so the slider's input rectangle lines up
		// with where rects[9] is drawn inside the parent's group.
		this.TEMP_X = (int)this.pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
		this.TEMP_Y = (int)this.pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;
		this.sliderControl = new SliderControl(new Rect(this.guiRes.rects[9].x + (float)this.TEMP_X, this.guiRes.rects[9].y + (float)this.TEMP_Y, this.guiRes.rects[9].width, this.guiRes.rects[9].height), Control.inputManager, this.pam.GetGUIData());
		// Extra scroll width beyond the visible strip, one slot for each reward after the first.
		// Example: 5 rewards and a slot width of 80 give 320.
		this.sideWidth = (this.suit != null && this.suit.pas != null) ? (float)(this.suit.pas.Length - 1) * this.guiRes.rects[18].width : 0f;
		this.sliderW = 0f;
		this.actTimeDes = (this.act != null) ? string.Format(S._("活动时间：{0}至{1}"), this.act.start_time, this.act.end_time) : string.Empty;
		this.X_1 = this.guiRes.rects[28].x - this.guiRes.rects[9].x;
		this.X_2 = this.guiRes.rects[27].x - this.guiRes.rects[9].x;
		this.Y_1 = this.guiRes.rects[28].y - this.guiRes.rects[9].y;
		this.Y_2 = this.guiRes.rects[27].y - this.guiRes.rects[9].y;
	}

	private void Free()
	{
		this.pam = null;
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		// Icons are released by the names stored on the activity, so this must run before act is
		// cleared below.
		if (this.act != null)
		{
			Resource.FreeIcon(this.act.image_1_1);
			Resource.FreeIcon(this.act.image_1_2);
			Resource.FreeIcon(this.act.image_1_3);
		}
		this.image_1 = null;
		this.image_2 = null;
		this.image_3 = null;
		this.act = null;
		this.actTimeDes = null;
		this.sliderControl = null;
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
		if (this.sliderControl != null && this.gdata != null && this.gdata.isFocus)
		{
			// sliderW becomes the x origin of the inner group in ShowArea, which shifts the whole
			// reward strip.
			this.sliderW = this.sliderControl.SliderLeftRight(this.sideWidth, 0f, false);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow && this.pam != null)
		{
			// ShowArea's rects are relative to the parent's son rectangle, so they are drawn
			// inside this group.
			GUI.BeginGroup(this.pam.SonGUIRect);
			this.ShowArea();
			GUI.EndGroup();
			if (this.sliderControl != null)
			{
				this.sliderControl.DrawFlashingArrow(true);
			}
		}
	}

	private void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[15], this.guiRes.images[15], 50);
		if (this.act != null)
		{
			GUI.DrawTexture(this.guiRes.rects[6], this.image_1);
			GUI.DrawTexture(this.guiRes.rects[14], this.image_2);
			Graphics.DrawRewardInfo(this.guiRes.rects[20], this.suit.pas[this.specialReward], false);
			if (GUI.Button(this.guiRes.rects[20], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.selectReward = this.suit.pas[this.specialReward];
				this.GUIEvent(3);
			}
			GUI.Label(this.guiRes.rects[16], this.suit.pas[this.specialReward].strName, CommonText.str20middleStyles[5]);
			GUI.DrawTexture(this.guiRes.rects[10], this.image_3);
		}
		GUI.DrawTexture(this.guiRes.rects[5], this.guiRes.images[5]);
		MyGUI.Label(this.guiRes.rects[7], S._("首充大礼"), CommonText.str24middleStyles[4], 1f, default(Color));
		GUI.BeginGroup(this.guiRes.rects[9]);
		// The inner group is sideWidth wider than the rects[9] group and shifted by sliderW; the
		// outer group clips whatever scrolls out of view.
		GUI.BeginGroup(new Rect(this.sliderW, 0f, this.sideWidth + this.guiRes.rects[9].width, this.guiRes.rects[9].height));
		int num = 0;
		if (this.suit != null && this.suit.pas != null)
		{
			for (int i = 0; i < this.suit.pas.Length; i++)
			{
				if (i != this.specialReward)
				{
					// num counts only the rewards actually drawn, so skipping specialReward leaves
					// no gap in the strip.
					Rect rect = new Rect((float)num * this.widthSpace, 0f, this.guiRes.rects[27].width, this.guiRes.rects[27].height);
					Graphics.DrawRewardInfo(rect, this.suit.pas[i], false);
					if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle))
					{
						this.selectReward = this.suit.pas[i];
						this.GUIEvent(3);
					}
					num++;
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 30);
		MyGUI.Label(this.guiRes.rects[29], string.Format("{0}\n{1}", this.actTimeDes, (this.act != null) ? this.act.des : string.Empty), CommonText.str20leftStyles[0], 1f, Color.black);
		// packs[0].times decides the claim button: 0 gives a grayed claim label, a negative value
		// gives a grayed already-claimed label, and a positive value gives an active button.
		if (this.act == null || this.act.packs[0].times == 0)
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[25], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(this.guiRes.rects[25], S._("领取"), CommonText.str24middleStyles[10], 1f, default(Color));
		}
		else if (this.act.packs[0].times < 0)
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[25], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(this.guiRes.rects[25], S._("已领取"), CommonText.str24middleStyles[10], 1f, default(Color));
		}
		else if (MyGUI.Button(this.guiRes.rects[25], S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			// The ids are kept on the instance because GUIEvent reads them from there instead of
			// taking them as arguments.
			this.act_id = this.act.id;
			this.pack_id = this.act.packs[0].id;
			this.set_id = this.act.packs[0].suits[this.suitId].id;
			this.GUIEvent(1);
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
		return this.gdata;
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded even when the focus or input check below rejects the event.
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		if (eventType == 1)
		{
			Control.rechargeAwardsManager.GetAwards(true, this.act_id, this.pack_id, this.set_id, null);
			return;
		}
		if (eventType == 2)
		{
			// Moves to the next suit of pack 0 and wraps to 0 after the last; with a single suit
			// num stays the same and nothing changes.
			int num = this.suitId;
			if (num + 1 < this.act.packs[0].suits.Count)
			{
				num++;
			}
			else if (num + 1 == this.act.packs[0].suits.Count)
			{
				num = 0;
			}
			if (num != this.suitId)
			{
				this.suitId = num;
				this.suit = this.act.packs[0].suits[num];
				return;
			}
		}
		else if (eventType == 3)
		{
			Control.packageManager.ViewReward(this.selectReward);
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderControl != null)
		{
			this.sliderControl.SetFoucs(ok);
		}
	}
}
