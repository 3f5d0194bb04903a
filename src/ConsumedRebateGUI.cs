/*
 * Shows one recharge-awards activity, key 11, as a horizontally scrolling strip of reward columns
 * inside the parent PayActivityMainGUI's child area. The constructor sends a Consume request for
 * key 11. Init reads the same key back from rechargeAwardsManager.acts to build the layout. Init
 * must run before Open, Action, Draw or CalcSliderPos, because they use the rects, act and
 * sliderControl it sets up. Each frame Action reads the scroll offset from the SliderControl, and
 * ShowArea draws every suit of every pack at that offset; a claim click stores ids that
 * GUIEvent(1) passes to GetAwards.
 */
using System;
using UnityEngine;

public class ConsumedRebateGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private PayActivityMainGUI pam;

	private SliderControl sliderControl;

	/// <summary>
	/// Horizontal scroll offset from the SliderControl. ShowArea shifts the strip by it and treats
	/// -sliderW as the distance scrolled.
	/// </summary>
	private float sliderW;

	/// <summary>
	/// Full strip width: one rects[14].width column per suit across all packs, or 0 when the
	/// activity has no packs.
	/// </summary>
	private float sideWidth;

	private string actTimeDes = string.Empty;

	private int TEMP_X;

	private int TEMP_Y;

	private Activity act;

	private int act_id;

	private int pack_id;

	private int set_id;

	private string title;

	/// <summary>
	/// Index of the pack the player's spend has reached, set by CalcSliderPos. It stays -1 until
	/// then, so no column is highlighted.
	/// </summary>
	private int flag = -1;

	/// <summary>
	/// The reward column parts are stored relative to rects[16], so they can be drawn inside the
	/// group ShowArea opens there and then shifted by each column's offset.
	/// </summary>
	private Rect rewardBgRect;

	private Rect rewardIconRect;

	private Rect rewardDescRect;

	private Rect rewardBtnRect;

	public ConsumedRebateGUI(PayActivityMainGUI mainGUI)
	{
		this.pam = mainGUI;
		Control.rechargeAwardsManager.Consume(true, 11, null);
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	/// <summary>
	/// Picks the highest pack whose min_zuanshi is at most ingots, assuming thresholds rise with
	/// index. Example: thresholds 100, 500 and 1000 with ingots 600 stop the loop at i = 1, so flag
	/// is 1 and the slider moves to -1 × column width. Below the first threshold, flag keeps its
	/// old value and nothing scrolls; index 0 also leaves the scroll alone. Needs act with non-null
	/// packs and a built sliderControl.
	/// </summary>
	public void CalcSliderPos(int ingots)
	{
		int num = 0;
		if (this.act.packs.Length == 1)
		{
			if (this.act.packs[0].min_zuanshi <= ingots)
			{
				num = 0;
				this.flag = 0;
			}
		}
		else if (this.act.packs.Length > 1)
		{
			for (int i = 0; i < this.act.packs.Length - 1; i++)
			{
				if (this.act.packs[i].min_zuanshi <= ingots && ingots < this.act.packs[i + 1].min_zuanshi)
				{
					num = i;
					this.flag = i;
					break;
				}
			}
			// The loop only tests ranges that have an upper bound, so the top pack is checked here
			// and overrides any earlier match.
			if (this.act.packs[this.act.packs.Length - 1].min_zuanshi <= ingots)
			{
				num = this.act.packs.Length - 1;
				this.flag = this.act.packs.Length - 1;
			}
		}
		if (num > 0)
		{
			this.sliderControl.SetSlideValue = -((float)num * this.guiRes.rects[14].width);
		}
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_ConsumedRebateGUI;
		this.guiRes = new GUIResource("ConsumedRebateGUI", true, 0, 0);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.rewardBgRect = new Rect(this.guiRes.rects[27].x - this.guiRes.rects[16].x, this.guiRes.rects[27].y - this.guiRes.rects[16].y, this.guiRes.rects[27].width, this.guiRes.rects[27].height);
		this.rewardIconRect = new Rect(this.guiRes.rects[2].x - this.guiRes.rects[16].x, this.guiRes.rects[2].y - this.guiRes.rects[16].y, this.guiRes.rects[2].width, this.guiRes.rects[2].height);
		this.rewardDescRect = new Rect(this.guiRes.rects[31].x - this.guiRes.rects[16].x, this.guiRes.rects[31].y - this.guiRes.rects[16].y, this.guiRes.rects[31].width, this.guiRes.rects[31].height);
		this.rewardBtnRect = new Rect(this.guiRes.rects[8].x - this.guiRes.rects[16].x, this.guiRes.rects[8].y - this.guiRes.rects[16].y, this.guiRes.rects[8].width, this.guiRes.rects[8].height);
		// If key 11 is absent, act stays null, sideWidth stays 0 and actTimeDes stays empty, so
		// ShowArea draws only the frame and page buttons.
		if (Control.rechargeAwardsManager.acts.TryGetValue(11, out this.act))
		{
			int num = 0;
			if (this.act.packs != null)
			{
				this.actTimeDes = string.Format(S._("活动时间：{0}至{1}\n领取时间：{2}至{3}"), new object[]
				{
					this.act.start_time,
					this.act.end_time,
					this.act.end_time,
					this.act.end_disp_time
				});
				Pack[] packs = this.act.packs;
				for (int i = 0; i < packs.Length; i++)
				{
					Pack pack = packs[i];
					num += pack.suits.Count;
				}
				// Example: packs with 2, 1 and 3 suits make six columns; with 200-wide columns,
				// sideWidth is 1200.
				this.sideWidth = (float)num * this.guiRes.rects[14].width;
			}
			else
			{
				this.actTimeDes = string.Empty;
				this.sideWidth = 0f;
			}
		}
		// SliderControl works in screen space, so the viewport rects[16] is offset by the parent
		// GUI's position plus its child-area origin. Draw's groups apply that same offset
		// implicitly.
		this.TEMP_X = (int)this.pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
		this.TEMP_Y = (int)this.pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;
		this.sliderControl = new SliderControl(new Rect(this.guiRes.rects[16].x + (float)this.TEMP_X, this.guiRes.rects[16].y + (float)this.TEMP_Y, this.guiRes.rects[16].width, this.guiRes.rects[16].height), Control.inputManager, this.pam.GetGUIData());
		this.sliderControl.SlideToTop();
	}

	/// <summary>
	/// Drops every reference and frees the GUIResource. Afterwards Action and Draw do nothing
	/// because of their null checks.
	/// </summary>
	private void Free()
	{
		this.pam = null;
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

	public void Action()
	{
		if (this.sliderControl != null && this.gdata != null && this.gdata.isFocus)
		{
			// Content width is sideWidth and the step is one column, which matches the per-column
			// advance in ShowArea.
			this.sliderW = this.sliderControl.SliderLeftRight(this.sideWidth, this.guiRes.rects[14].width, true);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow && this.pam != null)
		{
			GUI.BeginGroup(this.pam.SonGUIRect);
			this.ShowArea();
			GUI.EndGroup();
		}
	}

	private void ShowArea()
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[15], this.guiRes.images[15], 80);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[6], this.guiRes.images[6], 50);
		GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
		MyGUI.Label(this.guiRes.rects[32], string.Format(S._("活动期间你消费的钻石：<color={0}>{1}</color>       距更高奖励差：<color={2}>{3}</color>"), new object[]
		{
			CommonText.strTextColors[5],
			Control.rechargeAwardsManager.xiaofeifanli_ingots,
			CommonText.strTextColors[5],
			Control.rechargeAwardsManager.xiaofeifanli_next_award
		}), CommonText.str26middleStyles[0], 1f, default(Color));
		GUI.BeginGroup(this.guiRes.rects[16]);
		// The inner group is moved by sliderW and widened by sideWidth. Columns past the viewport
		// stay inside it and are clipped by the outer rects[16] group.
		GUI.BeginGroup(new Rect(this.sliderW, 0f, this.guiRes.rects[16].width + this.sideWidth, this.guiRes.rects[16].height));
		if (this.act != null && this.act.packs != null)
		{
			float num = 0f;
			for (int i = 0; i < this.act.packs.Length; i++)
			{
				for (int j = 0; j < this.act.packs[i].suits.Count; j++)
				{
					// Only the pack in flag gets the background. Its icon shakes while times is
					// positive and is drawn still otherwise.
					if (this.flag == i)
					{
						GUI.DrawTexture(new Rect(this.rewardBgRect.x + num, this.rewardBgRect.y, this.rewardBgRect.width, this.rewardBgRect.height), this.guiRes.images[27]);
						if (this.act.packs[i].times > 0)
						{
							Graphics.DrawShockTexture(new Rect(this.rewardIconRect.x + num, this.rewardIconRect.y, this.rewardIconRect.width, this.rewardIconRect.height), this.guiRes.images[2], 1.5f, 10f);
						}
						else
						{
							GUI.DrawTexture(new Rect(this.rewardIconRect.x + num, this.rewardIconRect.y, this.rewardIconRect.width, this.rewardIconRect.height), this.guiRes.images[2]);
						}
					}
					else
					{
						GUI.DrawTexture(new Rect(this.rewardIconRect.x + num, this.rewardIconRect.y, this.rewardIconRect.width, this.rewardIconRect.height), this.guiRes.images[2]);
					}
					// Packs with several suits add a numbered suffix (j + 1), so each choice has
					// its own title in the label and in ViewMultipleRewardGUI.
					if (this.act.packs[i].suits.Count > 1)
					{
						this.title = string.Format(S._("{0}<color=lime>[可选套餐{1}]</color>"), this.act.packs[i].name, j + 1);
					}
					else
					{
						this.title = this.act.packs[i].name;
					}
					if (GUI.Button(new Rect(this.rewardIconRect.x + num, this.rewardIconRect.y, this.rewardIconRect.width, this.rewardIconRect.height), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl.IsClick)
					{
						Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(this.act.packs[i].suits[j].pas, this.title));
					}
					MyGUI.Label(new Rect(this.rewardDescRect.x + num, this.rewardDescRect.y, this.rewardDescRect.width, this.rewardDescRect.height), this.title, CommonText.str22middleStyles[5], 1f, default(Color));
					// times decides the claim button: 0 draws it gray, a negative value draws it
					// gray with a different label, and a positive value draws a live button that
					// also needs sliderControl.IsClick.
					if (this.act.packs[i].times == 0)
					{
						Graphics.DrawGrayTexture(new Rect(this.rewardBtnRect.x + num, this.rewardBtnRect.y, this.rewardBtnRect.width, this.rewardBtnRect.height), CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(new Rect(this.rewardBtnRect.x + num, this.rewardBtnRect.y, this.rewardBtnRect.width, this.rewardBtnRect.height), S._("领取"), CommonText.str24middleStyles[10], 1f, default(Color));
					}
					else if (this.act.packs[i].times < 0)
					{
						Graphics.DrawGrayTexture(new Rect(this.rewardBtnRect.x + num, this.rewardBtnRect.y, this.rewardBtnRect.width, this.rewardBtnRect.height), CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(new Rect(this.rewardBtnRect.x + num, this.rewardBtnRect.y, this.rewardBtnRect.width, this.rewardBtnRect.height), S._("已领取"), CommonText.str24middleStyles[10], 1f, default(Color));
					}
					else if (MyGUI.Button(new Rect(this.rewardBtnRect.x + num, this.rewardBtnRect.y, this.rewardBtnRect.width, this.rewardBtnRect.height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.sliderControl.IsClick)
					{
						this.act_id = this.act.id;
						this.pack_id = this.act.packs[i].id;
						this.set_id = this.act.packs[i].suits[j].id;
						this.GUIEvent(1);
					}
					// Each suit, not each pack, advances the x offset by one column, the same
					// count Init used for sideWidth.
					num += this.guiRes.rects[14].width;
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		if (-this.sliderW < this.guiRes.rects[14].width)
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[37], CommonStyle.leftPageButtonStyle.normal.background);
		}
		else if (GUI.Button(this.guiRes.rects[37], string.Empty, CommonStyle.leftPageButtonStyle))
		{
			this.sliderControl.SetSlideValue += this.guiRes.rects[14].width;
		}
		// Right paging turns gray two columns before the end. Example: with sideWidth 1200 and
		// 200-wide columns, it is disabled once -sliderW reaches 800.
		if (-this.sliderW >= this.sideWidth - 2f * this.guiRes.rects[14].width)
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[25], CommonStyle.rightPageButtonStyle.normal.background);
		}
		else if (GUI.Button(this.guiRes.rects[25], string.Empty, CommonStyle.rightPageButtonStyle))
		{
			this.sliderControl.SetSlideValue -= this.guiRes.rects[14].width;
		}
		GUI.Label(this.guiRes.rects[29], string.Format("{0}\n{1}", this.actTimeDes, (this.act != null) ? this.act.des : string.Empty), CommonText.str20leftStyles[0]);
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
	/// The event type is recorded on guiManager before the focus and input checks, so it is set
	/// even when the event is then ignored. Type 1 uses the ids stored by the last claim click in
	/// ShowArea.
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
		}
	}

	/// <summary>
	/// Keeps the slider's focus in step with this view's focus.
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
