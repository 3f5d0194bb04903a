/*
 * Draws a scrollable list of recharge reward rows inside the child area of the parent
 * PayActivityMainGUI, with one row for each suit of each pack in the activity under key 3. Init
 * reads that activity and sums its suit counts to size the scroll content. It also rebases several
 * layout rects onto row template rect 14 and builds a SliderControl placed from the parent's
 * origin. Action copies the slider offset into sliderY, which ShowArea uses to shift the rows.
 * Clicks on a reward icon or a claim button store the choice in fields, then GUIEvent acts on it.
 * Close nulls the state, so Draw and Action do nothing until Init runs again.
 */
using System;
using UnityEngine;

public class AccumulatedPayGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	private PayActivityMainGUI pam;
	private SliderControl sliderControl;
	private float sliderY;
	private float sideHeight;
	private string actTimeDes = string.Empty;
	private Activity act;
	private float heightSpace;
	private float widthSpace;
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

	public AccumulatedPayGUI(PayActivityMainGUI mainGUI)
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
		this.gdata.id = GUIDef.GUI_AccumulatedPayGUI;
		this.guiRes = new GUIResource("AccumulatedPayGUI", true, 0, 0);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// Only activity 3 is read. If it is absent, act stays null and ShowArea draws no rows.
		if (Control.rechargeAwardsManager.acts.TryGetValue(3, out this.act))
		{
			int suitCount = 0;
			if (this.act.packs != null)
			{
				this.actTimeDes = string.Format(S._("活动时间：{0}至{1}"), this.act.start_time, this.act.end_time);
				foreach (Pack current in this.act.packs)
				{
					suitCount += current.suits.Count;
				}
				// Extra scroll extent is the number of suit rows times the row height. For
				// example, packs with 1 and 3 suits at a row height of 100 give 400.
				this.sideHeight = suitCount * this.guiRes.rects[14].height;
			}
			else
			{
				this.actTimeDes = string.Empty;
				this.sideHeight = 0f;
			}
		}
		this.heightSpace = this.guiRes.rects[14].height;
		this.widthSpace = this.guiRes.rects[24].width;
		// Each rect is stored relative to row template rect 14, so a row only adds rowY. For
		// example, rect 23 at (120,300) with rect 14 at (100,280) becomes (20,20,…).
		this.rect_1 = new Rect(this.guiRes.rects[23].x - this.guiRes.rects[14].x, this.guiRes.rects[23].y - this.guiRes.rects[14].y, this.guiRes.rects[23].width, this.guiRes.rects[23].height);
		this.rect_2 = new Rect(this.guiRes.rects[9].x - this.guiRes.rects[14].x, this.guiRes.rects[9].y - this.guiRes.rects[14].y, this.guiRes.rects[9].width, this.guiRes.rects[9].height);
		this.rect_3 = new Rect(this.guiRes.rects[7].x - this.guiRes.rects[14].x, this.guiRes.rects[7].y - this.guiRes.rects[14].y, this.guiRes.rects[7].width, this.guiRes.rects[7].height);
		this.rect_5 = new Rect(this.guiRes.rects[26].x - this.guiRes.rects[14].x, this.guiRes.rects[26].y - this.guiRes.rects[14].y, this.guiRes.rects[26].width, this.guiRes.rects[26].height);
		this.rect_8 = new Rect(this.guiRes.rects[8].x - this.guiRes.rects[14].x, this.guiRes.rects[8].y - this.guiRes.rects[14].y, this.guiRes.rects[8].width, this.guiRes.rects[8].height);
		// The parent window origin plus the child area offset turns group-local rect 16 into the
		// screen coordinates where the nested groups in Draw actually place the list.
		this.TEMP_X = (int)this.pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
		this.TEMP_Y = (int)this.pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;
		this.sliderControl = new SliderControl(new Rect(this.guiRes.rects[16].x + this.TEMP_X, this.guiRes.rects[16].y + this.TEMP_Y, this.guiRes.rects[16].width, this.guiRes.rects[16].height), Control.inputManager, this.pam.GetGUIData());
		this.sliderControl.SlideToTop();
	}

	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.act = null;
		this.sliderControl = null;
		this.actTimeDes = null;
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

	/// <summary>
	/// The scroll position only updates while focused; otherwise the list keeps its last offset.
	/// </summary>
	public void Action()
	{
		if (this.sliderControl != null && this.gdata != null && this.gdata.isFocus)
		{
			this.sliderY = this.sliderControl.SliderUpDown(this.sideHeight, 0f, false);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow && this.pam != null)
		{
			// Everything in ShowArea is relative to the parent's child area. The flashing arrow is
			// drawn after EndGroup, outside that offset.
			GUI.BeginGroup(this.pam.SonGUIRect);
			this.ShowArea();
			GUI.EndGroup();
			if (this.sliderControl != null)
			{
				this.sliderControl.DrawFlashingArrow(false);
			}
		}
	}

	private void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[15], this.guiRes.images[15], 50);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[2], this.guiRes.images[2], 50);
		GUI.DrawTexture(this.guiRes.rects[6], this.guiRes.images[6]);
		GUI.BeginGroup(this.guiRes.rects[16]);
		// The outer group at rect 16 clips the view. This inner group is shifted by sliderY and
		// made taller by sideHeight, so changing sliderY reveals other rows.
		GUI.BeginGroup(new Rect(0f, this.sliderY, this.guiRes.rects[16].width, this.guiRes.rects[16].height + this.sideHeight));
		if (this.act != null && this.act.packs != null)
		{
			float rowY = 0f;
			int rowIndex = 0;
			for (int i = 0; i < this.act.packs.Length; i++)
			{
				for (int j = 0; j < this.act.packs[i].suits.Count; j++)
				{
					Graphics.DrawTextureWithPixBorder(new Rect(this.rect_3.x, this.rect_3.y + rowY, this.rect_3.width, this.rect_3.height), this.guiRes.images[7], 30);
					// A pack with several suits labels each row as option j+1. For example, the
					// second suit (j = 1) shows option 2.
					if (this.act.packs[i].suits.Count > 1)
					{
						MyGUI.Label(new Rect(this.rect_2.x, this.rect_2.y + rowY, this.rect_2.width, this.rect_2.height), string.Format(S._("{0}<color=lime>[可选套餐{1}]</color>"), this.act.packs[i].name, j + 1), CommonText.str22leftStyles[0], 1f, default(Color));
					}
					else
					{
						MyGUI.Label(new Rect(this.rect_2.x, this.rect_2.y + rowY, this.rect_2.width, this.rect_2.height), this.act.packs[i].name, CommonText.str22leftStyles[0], 1f, default(Color));
					}
					float rewardsWidth = 0f;
					if (this.act.packs[i].suits[j].pas != null)
					{
						rewardsWidth += this.act.packs[i].suits[j].pas.Length * this.widthSpace;
					}
					int rewardCount = 0;
					if (this.act.packs[i].suits[j].pas != null)
					{
						for (int k = 0; k < this.act.packs[i].suits[j].pas.Length; k++)
						{
							Rect rewardRect = new Rect(this.rect_1.x + k * this.widthSpace, this.rect_1.y + rowY, this.rect_1.width, this.rect_1.height);
							Graphics.DrawRewardInfo(rewardRect, this.act.packs[i].suits[j].pas[k], false);
							// The reward view opens only if the slider also reports IsClick, so a
							// press the slider does not count as a click is ignored.
							if (GUI.Button(rewardRect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl.IsClick)
							{
								this.selectReward = this.act.packs[i].suits[j].pas[k];
								this.GUIEvent(2);
							}
						}
						rewardCount = this.act.packs[i].suits[j].pas.Length;
					}
					Rect claimButtonRect = new Rect(this.rect_8.x, this.rect_8.y + rowY, this.rect_8.width, this.rect_8.height);
					// Claim state is per pack, so every suit row of a pack shows the same state. 0
					// draws a greyed claim label, a negative value draws greyed "claimed", and a
					// positive value draws a live button.
					if (this.act.packs[i].times == 0)
					{
						Graphics.DrawGrayTexture(claimButtonRect, CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(claimButtonRect, S._("领取"), CommonText.str24middleStyles[10], 1f, default(Color));
					}
					else if (this.act.packs[i].times < 0)
					{
						Graphics.DrawGrayTexture(claimButtonRect, CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(claimButtonRect, S._("已领取"), CommonText.str24middleStyles[10], 1f, default(Color));
					}
					else if (MyGUI.Button(claimButtonRect, S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
					{
						// The ids are kept in fields because GUIEvent receives only the event
						// type.
						this.act_id = this.act.id;
						this.pack_id = this.act.packs[i].id;
						this.set_id = this.act.packs[i].suits[j].id;
						this.GUIEvent(1);
					}
					// Each suit row advances one row height, the same unit used for sideHeight.
					rowY += this.heightSpace;
					rowIndex++;
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		// The time range and the activity description appear below the list. Both are empty when
		// no activity was found.
		MyGUI.Label(this.guiRes.rects[29], string.Format("{0}\n{1}", this.actTimeDes, (this.act != null) ? this.act.des : string.Empty), CommonText.str20leftStyles[0], 1f, Color.black);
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

	/// <summary>
	/// The event type is recorded even when ignored. Event 1 claims using the stored act, pack and
	/// suit ids, and event 2 opens the stored reward.
	/// </summary>
	public void GUIEvent(int eventType)
	{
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
		if (eventType != 2)
		{
			return;
		}
		Control.packageManager.ViewReward(this.selectReward);
	}

	/// <summary>
	/// Focus is forwarded to the slider so it only reacts while this panel has focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderControl != null)
		{
			this.sliderControl.SetFoucs(ok);
		}
	}
}
