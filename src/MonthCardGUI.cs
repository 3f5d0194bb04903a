/*
 * A tab page hosted inside a PayActivityMainGUI that lists month cards in a vertically scrolling
 * column, each with its price text, a buy or claim button, and a row of daily rewards. Init places
 * a SliderControl in screen coordinates and asks monthCardManager to initialize, but nothing is
 * drawn until UpdateData copies the manager's activity, sets the scroll height, loads icons and
 * sets drawFlag. Each focused frame, Action stores the slider's offset in monthY, and Window
 * shifts all card rows by it. Buttons route through GUIEvent: 3 starts a recharge, 6 views a
 * reward, 7 claims the selected card's reward, and 0 closes the page.
 */
using System;
using UnityEngine;

public class MonthCardGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// Set from monthCardManager in UpdateData; Window and the icon methods read cards from here.
	/// </summary>
	public MonthCardActivity monthCardActivity;

	private SliderControl monthCardSlider;

	/// <summary>
	/// Scroll content height, equal to the card count times one row height (rects[40].height); for
	/// example, 3 cards with 120-pixel rows give 360.
	/// </summary>
	private float monthTotalHeight;

	/// <summary>
	/// Vertical scroll offset from the slider, applied as the y of the inner group in Window.
	/// </summary>
	private float monthY;

	private Reward curSelectReward;

	private bool isHaveOtherMonthCard;

	private PayActivityMainGUI pam;

	/// <summary>
	/// False from Init until UpdateData finds data; Draw skips the page entirely while it is false.
	/// </summary>
	public bool drawFlag;

	/// <summary>
	/// TEMP_X and TEMP_Y hold the screen position of this page: the parent window origin plus the
	/// child rect offset.
	/// </summary>
	private int TEMP_X;

	private int TEMP_Y;

	/// <summary>
	/// Both stay -1 until a claim button is pressed; only the ID is sent with event 7.
	/// </summary>
	private int monthCardSelectIndex = -1;

	private int monthCardSelectID = -1;

	/// <summary>
	/// pam must be non-null, because Init reads its GUI data and SonGUIRect.
	/// </summary>
	public MonthCardGUI(PayActivityMainGUI pam)
	{
		this.pam = pam;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.drawFlag = false;
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_MonthCardGUI;
		this.guiRes = new GUIResource("MonthCardGUI", true, -1, -1);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.gdata.x = this.guiRes.ox;
		this.gdata.y = this.guiRes.oy;
		// Example: a parent at (100,50) with SonGUIRect at (20,40) gives a page origin of
		// (120,90). The slider rect adds rects[38] to this, while Window draws in coordinates
		// local to SonGUIRect.
		this.TEMP_X = (int)this.pam.GetGUIData().x + (int)this.pam.SonGUIRect.x;
		this.TEMP_Y = (int)this.pam.GetGUIData().y + (int)this.pam.SonGUIRect.y;
		this.monthCardSlider = new SliderControl(new Rect(this.guiRes.rects[38].x + this.TEMP_X, this.guiRes.rects[38].y + this.TEMP_Y, this.guiRes.rects[38].width, this.guiRes.rects[38].height), Control.inputManager, this.pam.GetGUIData());
		// No data is read here; drawing waits for UpdateData to find the manager's activity.
		Control.monthCardManager.HandleInitMonthCard(true, null);
	}

	/// <summary>
	/// Does nothing while the manager has no activity, so drawFlag stays false. Each successful
	/// call replaces the activity, recomputes the height and loads icons again.
	/// </summary>
	public void UpdateData()
	{
		if (Control.monthCardManager.monthCardActivity != null)
		{
			this.monthCardActivity = Control.monthCardManager.monthCardActivity;
			this.monthTotalHeight = this.monthCardActivity.monthCards.Length * this.guiRes.rects[40].height;
			this.LoadIcon();
			this.drawFlag = true;
		}
	}

	/// <summary>
	/// FreeIcon runs last and still reaches monthCardActivity, which Free leaves set.
	/// </summary>
	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.monthCardSlider = null;
		this.pam = null;
		this.FreeIcon();
	}

	/// <summary>
	/// Assigns each card's texture and each reward's texIcon by icon name, skipping null cards,
	/// null reward arrays and null rewards.
	/// </summary>
	private void LoadIcon()
	{
		if (this.monthCardActivity != null && this.monthCardActivity.monthCards != null && this.monthCardActivity.monthCards.Length > 0)
		{
			for (int i = 0; i < this.monthCardActivity.monthCards.Length; i++)
			{
				if (this.monthCardActivity.monthCards[i] != null)
				{
					this.monthCardActivity.monthCards[i].texture = Resource.GetIcon(this.monthCardActivity.monthCards[i].icon, 1, 1, false, false);
					if (this.monthCardActivity.monthCards[i].rewards != null)
					{
						foreach (Reward current in this.monthCardActivity.monthCards[i].rewards)
						{
							if (current != null)
							{
								current.texIcon = Resource.GetIcon(current.strIcon, 1, 1, false, false);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Releases the icons by the same names LoadIcon used. A card icon is freed only when its name
	/// is non-null, but reward names are passed without that check.
	/// </summary>
	private void FreeIcon()
	{
		if (this.monthCardActivity != null && this.monthCardActivity.monthCards != null && this.monthCardActivity.monthCards.Length > 0)
		{
			for (int i = 0; i < this.monthCardActivity.monthCards.Length; i++)
			{
				if (this.monthCardActivity.monthCards[i] != null)
				{
					if (this.monthCardActivity.monthCards[i].icon != null)
					{
						Resource.FreeIcon(this.monthCardActivity.monthCards[i].icon);
					}
					if (this.monthCardActivity.monthCards[i].rewards != null)
					{
						foreach (Reward current in this.monthCardActivity.monthCards[i].rewards)
						{
							if (current != null)
							{
								Resource.FreeIcon(current.strIcon);
							}
						}
					}
				}
			}
		}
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
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus && this.monthCardSlider != null)
		{
			// The slider takes the content height and returns the offset that the next Draw
			// applies.
			this.monthY = this.monthCardSlider.SliderUpDown(this.monthTotalHeight, 0f, false);
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow && this.drawFlag && this.pam != null)
		{
			// Card content draws inside the parent's child rect, while the slider's arrow draws
			// after the group ends, in screen coordinates.
			GUI.BeginGroup(this.pam.SonGUIRect);
			this.Window();
			GUI.EndGroup();
			if (this.monthCardSlider != null)
			{
				this.monthCardSlider.DrawFlashingArrow(false);
			}
		}
	}

	private void Window()
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[5], this.guiRes.images[5], 50);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[1], this.guiRes.images[1], 30);
		GUI.DrawTexture(this.guiRes.rects[9], this.guiRes.images[9]);
		GUI.DrawTexture(this.guiRes.rects[14], this.guiRes.images[14]);
		GUI.DrawTexture(this.guiRes.rects[12], this.guiRes.images[12]);
		GUI.DrawTexture(this.guiRes.rects[13], this.guiRes.images[13]);
		if (this.monthCardActivity != null)
		{
			GUI.BeginGroup(this.guiRes.rects[38]);
			// The outer group clips to the list viewport at rects[38]. The inner group, sized to
			// monthTotalHeight and moved by monthY, scrolls every row together.
			GUI.BeginGroup(new Rect(0f, this.monthY, this.guiRes.rects[38].width, this.monthTotalHeight));
			for (int i = 0; i < this.monthCardActivity.monthCards.Length; i++)
			{
				// Row rects are laid out in page coordinates for the first row. Subtracting the
				// rects[38] origin makes them local to the viewport, and adding i row heights
				// stacks them; for example, with rects[38].y of 100 and 120-pixel rows, row 2 gets
				// yOff = -100 + 240 = 140.
				float xOff = -this.guiRes.rects[38].x;
				float yOff = -this.guiRes.rects[38].y + i * this.guiRes.rects[40].height;
				Graphics.DrawTextureWithPixBorder(new Rect(this.guiRes.rects[15].x + xOff, this.guiRes.rects[15].y + yOff, this.guiRes.rects[15].width, this.guiRes.rects[15].height), this.guiRes.images[15], 30);
				GUI.DrawTexture(new Rect(this.guiRes.rects[16].x + xOff, this.guiRes.rects[16].y + yOff, this.guiRes.rects[16].width, this.guiRes.rects[16].height), this.guiRes.images[16]);
				GUI.DrawTexture(new Rect(this.guiRes.rects[6].x + xOff, this.guiRes.rects[6].y + yOff, this.guiRes.rects[6].width, this.guiRes.rects[6].height), this.monthCardActivity.monthCards[i].texture);
				// cardType 1 shows price plus duration (totalDays) and later its remaining days;
				// any other type shows the price only.
				if (this.monthCardActivity.monthCards[i].cardType == 1)
				{
					GUI.Label(new Rect(this.guiRes.rects[7].x + xOff, this.guiRes.rects[7].y + yOff, this.guiRes.rects[7].width, this.guiRes.rects[7].height), string.Format(S._("充值{0}钻石购买，连续{1}天， 每天可领取："), this.monthCardActivity.monthCards[i].zuanshi, this.monthCardActivity.monthCards[i].totalDays), CommonText.str16leftStyles[0]);
				}
				else
				{
					GUI.Label(new Rect(this.guiRes.rects[7].x + xOff, this.guiRes.rects[7].y + yOff, this.guiRes.rects[7].width, this.guiRes.rects[7].height), string.Format(S._("充值{0}钻石购买，每天可领取："), this.monthCardActivity.monthCards[i].zuanshi), CommonText.str16leftStyles[0]);
				}
				// A bought card shows a claim button when isGet is 1 and a grayed claimed label
				// when isGet is 0; other isGet values draw nothing there.
				if (this.monthCardActivity.monthCards[i].isBuy == 1)
				{
					if (this.monthCardActivity.monthCards[i].cardType == 1)
					{
						GUI.Label(new Rect(this.guiRes.rects[34].x + xOff, this.guiRes.rects[34].y + yOff, this.guiRes.rects[34].width, this.guiRes.rects[34].height), string.Format(S._("剩余领取天数：{0}天"), this.monthCardActivity.monthCards[i].remainDays), CommonText.str18middleStyles[0]);
					}
					if (this.monthCardActivity.monthCards[i].isGet == 1)
					{
						if (MyGUI.Button(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
						{
							// The row's index and card ID are stored before raising event 7, which
							// sends the ID to the manager.
							this.monthCardSelectIndex = i;
							this.monthCardSelectID = this.monthCardActivity.monthCards[i].cardID;
							this.GUIEvent(7);
						}
					}
					else if (this.monthCardActivity.monthCards[i].isGet == 0)
					{
						Graphics.DrawGrayTexture(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), S._("已领取"), CommonText.str24middleStyles[10], 1f, default(Color));
					}
				}
				else if (this.monthCardActivity.monthCards[i].isBuy == 0)
				{
					// An unbought card offers a buy button unless the manager reports an owned
					// card of the same kind: isHaveMonthCard for type 1 and isHaveUnlimitedCard
					// otherwise. In that case it draws a grayed label instead.
					if (this.monthCardActivity.monthCards[i].cardType == 1)
					{
						if (!Control.monthCardManager.isHaveMonthCard)
						{
							if (MyGUI.Button(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), S._("立即购买"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
							{
								// Buying goes through the general recharge flow; no card ID is
								// passed.
								this.GUIEvent(3);
							}
						}
						else
						{
							Graphics.DrawGrayTexture(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), CommonStyle.buttonStyle.normal.background);
							MyGUI.Label(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), S._("已有优惠"), CommonText.str24middleStyles[10], 1f, default(Color));
						}
					}
					else if (!Control.monthCardManager.isHaveUnlimitedCard)
					{
						if (MyGUI.Button(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), S._("立即购买"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
						{
							this.GUIEvent(3);
						}
					}
					else
					{
						Graphics.DrawGrayTexture(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), CommonStyle.buttonStyle.normal.background);
						MyGUI.Label(new Rect(this.guiRes.rects[36].x + xOff, this.guiRes.rects[36].y + yOff, this.guiRes.rects[36].width, this.guiRes.rects[36].height), S._("已有优惠"), CommonText.str24middleStyles[10], 1f, default(Color));
					}
				}
				// Reward cells sit in a group at rects[4]; cell j is shifted right by j times
				// rects[19].width, after removing the rects[19] origin.
				GUI.BeginGroup(new Rect(this.guiRes.rects[4].x + xOff, this.guiRes.rects[4].y + yOff, this.guiRes.rects[4].width, this.guiRes.rects[4].height));
				for (int j = 0; this.monthCardActivity.monthCards[i].rewards != null && j < this.monthCardActivity.monthCards[i].rewards.Length; j++)
				{
					float rewardOffsetX = -this.guiRes.rects[19].x + j * this.guiRes.rects[19].width;
					float rewardOffsetY = -this.guiRes.rects[19].y;
					Rect rect = new Rect(this.guiRes.rects[27].x + rewardOffsetX, this.guiRes.rects[27].y + rewardOffsetY, this.guiRes.rects[27].width, this.guiRes.rects[27].height);
					Graphics.DrawRewardInfo(rect, this.monthCardActivity.monthCards[i].rewards[j], false);
					// An invisible button lies over each reward cell. GUI.Button is always
					// evaluated first, and the press counts only when monthCardSlider.IsClick is
					// also true.
					if (GUI.Button(new Rect(this.guiRes.rects[27].x + rewardOffsetX, this.guiRes.rects[27].y + rewardOffsetY, this.guiRes.rects[27].width, this.guiRes.rects[27].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.monthCardSlider.IsClick)
					{
						this.curSelectReward = this.monthCardActivity.monthCards[i].rewards[j];
						this.GUIEvent(6);
					}
				}
				GUI.EndGroup();
			}
			GUI.EndGroup();
			GUI.EndGroup();
			// The help button sits outside the scrolled groups, so it stays fixed and opens the
			// activity's description in an ExplainGUI.
			if (GUI.Button(this.guiRes.rects[29], string.Empty, CommonStyle.buttonStyle61))
			{
				Control.guiManager.OpenGUI(new ExplainGUI(this.monthCardActivity.des, S._("说明"), 1f));
			}
		}
	}

	/// <summary>
	/// The event type is always recorded on the GUI manager. The action runs only while focused and
	/// the input manager's state check passes, and event 0 closes this page by its GUI ID.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (this.gdata.isFocus && Control.inputManager.GetState())
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
			if (eventType == 0)
			{
				Debuger.Log("关闭月卡界面");
				Control.guiManager.CloseGUI(GUIDef.GUI_MonthCardGUI);
			}
			else if (eventType == 3)
			{
				Control.playerManager.HandleRecharge();
			}
			else if (eventType == 6)
			{
				Control.packageManager.ViewReward(this.curSelectReward);
			}
			else if (eventType == 7)
			{
				Control.monthCardManager.HandleGetMonthCardReward(true, this.monthCardSelectID, null);
			}
		}
	}

	/// <summary>
	/// Focus is forwarded to the slider so that scrolling input follows the page's focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.monthCardSlider != null)
		{
			this.monthCardSlider.SetFoucs(ok);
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
}
