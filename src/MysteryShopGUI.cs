/*
 * Shows a shop page inside a host pay-activity window: a horizontally scrolling strip of preview
 * items, a three-column vertically scrolling grid of purchasable items, currency totals, a refresh
 * countdown with its button, and an optional rules panel. One shared instance is fetched through
 * Instance, which records the host and its screen offset. Init must run next to load the layout,
 * prepare the shop data and build both sliders. Free, which Close also calls, tears these down and
 * resets the shop data. Action turns drags into scroll offsets that ShowArea reads each frame, and
 * every button in ShowArea routes through GUIEvent, which acts only while the page has focus and
 * input is enabled.
 */
using System;
using UnityEngine;

public class MysteryShopGUI : IGUI
{
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	private MysteryShopGUI()
	{
	}

	/// <summary>
	/// Returns the single shared page and always replaces the stored host, even with null. A null
	/// host keeps the previous TEMP_X/TEMP_Y. Init reads the host's GUI data, so a non-null host
	/// must be passed before Init runs.
	/// </summary>
	public static MysteryShopGUI Instance(PayActivityMainGUI _pam)
	{
		if (MysteryShopGUI.mysteryShopGUI == null)
		{
			MysteryShopGUI.mysteryShopGUI = new MysteryShopGUI();
		}
		MysteryShopGUI.pam = _pam;
		if (MysteryShopGUI.pam != null)
		{
			// The offset is the host window position plus the page area's position inside it, for
			// example 100 + 20 = 120. It converts page-local rects to screen space for the sliders
			// and screen mouse positions back to page-local space in Action.
			MysteryShopGUI.TEMP_X = (int)MysteryShopGUI.pam.GetGUIData().x + (int)MysteryShopGUI.pam.SonGUIRect.x;
			MysteryShopGUI.TEMP_Y = (int)MysteryShopGUI.pam.GetGUIData().y + (int)MysteryShopGUI.pam.SonGUIRect.y;
		}
		return MysteryShopGUI.mysteryShopGUI;
	}

	/// <summary>
	/// Rebuilds all layout state from scratch, so it must follow Instance (for pam and
	/// TEMP_X/TEMP_Y) and must run again after Free before Open or Draw can use gdata.
	/// </summary>
	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_MysteryShopGUI;
		this.guiRes = new GUIResource("MysteryShopGUI", true, 0, 0);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// Preview-strip item offsets are taken relative to rects[34], the strip viewport, because
		// items are drawn inside a group at that rect.
		this.x1 = this.guiRes.rects[35].x - this.guiRes.rects[34].x;
		this.y1 = this.guiRes.rects[35].y - this.guiRes.rects[34].y;
		this.w1 = this.guiRes.rects[3].width;
		this.h1 = this.guiRes.rects[3].height;
		this.gap1 = this.guiRes.rects[35].width;
		// Grid-cell pieces (icon, name, count, cost, buy button, background) are stored as offsets
		// from rects[6], the grid viewport, so one set of offsets serves every cell once column
		// and row pitch are added.
		this.x2 = this.guiRes.rects[2].x - this.guiRes.rects[6].x;
		this.y2 = this.guiRes.rects[2].y - this.guiRes.rects[6].y;
		this.w2 = this.guiRes.rects[2].width;
		this.h2 = this.guiRes.rects[2].height;
		this.x3 = this.guiRes.rects[36].x - this.guiRes.rects[6].x;
		this.y3 = this.guiRes.rects[36].y - this.guiRes.rects[6].y;
		this.w3 = this.guiRes.rects[36].width;
		this.h3 = this.guiRes.rects[36].height;
		this.x4 = this.guiRes.rects[26].x - this.guiRes.rects[6].x;
		this.y4 = this.guiRes.rects[26].y - this.guiRes.rects[6].y;
		this.w4 = this.guiRes.rects[26].width;
		this.h4 = this.guiRes.rects[26].height;
		this.x5 = this.guiRes.rects[27].x - this.guiRes.rects[6].x;
		this.y5 = this.guiRes.rects[27].y - this.guiRes.rects[6].y;
		this.w5 = this.guiRes.rects[27].width;
		this.h5 = this.guiRes.rects[27].height;
		this.x6 = this.guiRes.rects[28].x - this.guiRes.rects[6].x;
		this.y6 = this.guiRes.rects[28].y - this.guiRes.rects[6].y;
		this.w6 = this.guiRes.rects[28].width;
		this.h6 = this.guiRes.rects[28].height;
		this.x7 = this.guiRes.rects[29].x - this.guiRes.rects[6].x;
		this.y7 = this.guiRes.rects[29].y - this.guiRes.rects[6].y;
		this.w7 = this.guiRes.rects[29].width;
		this.h7 = this.guiRes.rects[29].height;
		this.x8 = this.guiRes.rects[4].x - this.guiRes.rects[6].x;
		this.y8 = this.guiRes.rects[4].y - this.guiRes.rects[6].y;
		this.w8 = this.guiRes.rects[4].width;
		this.h8 = this.guiRes.rects[4].height;
		this.x9 = this.guiRes.rects[19].x - this.guiRes.rects[6].x;
		this.y9 = this.guiRes.rects[19].y - this.guiRes.rects[6].y;
		this.w9 = this.guiRes.rects[19].width;
		this.h9 = this.guiRes.rects[19].height;
		// Column pitch and row pitch of the purchase grid come from the size of rects[5].
		this.gap2 = this.guiRes.rects[5].width;
		this.gap3 = this.guiRes.rects[5].height;
		// Prepares the shop data before the sliders are built.
		Control.mysteryShopManager.Init(true, null);
		// Slider rects are the strip and grid viewports shifted into screen space by TEMP_X/TEMP_Y
		// so drags are measured where the viewports actually appear.
		this.sliderControl1 = new SliderControl(new Rect(this.guiRes.rects[34].x + MysteryShopGUI.TEMP_X, this.guiRes.rects[34].y + MysteryShopGUI.TEMP_Y, this.guiRes.rects[34].width, this.guiRes.rects[34].height), Control.inputManager, pam.GetGUIData());
		this.sliderControl2 = new SliderControl(new Rect(this.guiRes.rects[6].x + MysteryShopGUI.TEMP_X, this.guiRes.rects[6].y + MysteryShopGUI.TEMP_Y, this.guiRes.rects[6].width, this.guiRes.rects[6].height), Control.inputManager, pam.GetGUIData());
	}

	/// <summary>
	/// Recomputes scrollable extents from the current item lists and needs the sliders from Init.
	/// Example: 7 purchasable items give (7 + 2) / 3 = 3 rows, so sideHeight2 is 3 row heights. The
	/// strip's extent is one pitch per preview item.
	/// </summary>
	public void UpdateSliderControl()
	{
		this.sliderX1 = 0f;
		this.sideWidth1 = Control.mysteryShopManager.showItemList.Count * this.guiRes.rects[35].width;
		this.sideHeight2 = (Control.mysteryShopManager.buyItemList.Count + 2) / 3 * this.guiRes.rects[5].height;
		this.sliderControl2.SlideToTop();
	}

	/// <summary>
	/// Safe to call twice, because guiRes is freed only while still set. Afterwards gdata is null,
	/// so Action and Draw do nothing until Init runs again.
	/// </summary>
	public void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.sliderControl1 = null;
		this.sliderControl2 = null;
		Control.mysteryShopManager.Reset();
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
		this.gdata.isShow = true;
	}

	/// <summary>
	/// Closing also frees everything, so reopening needs a fresh Init.
	/// </summary>
	public void Close()
	{
		this.gdata.isShow = false;
		this.Free();
	}

	/// <summary>
	/// Runs per frame; each slider updates its scroll offset only while the page has focus. The
	/// results feed the group origins used in ShowArea.
	/// </summary>
	public void Action()
	{
		if (this.sliderControl1 != null && this.gdata != null && this.gdata.isFocus)
		{
			this.sliderX1 = this.sliderControl1.SliderLeftRight(this.sideWidth1, 0f, false);
		}
		if (this.sliderControl2 != null && this.gdata != null && this.gdata.isFocus)
		{
			this.sliderY2 = this.sliderControl2.SliderUpDown(this.sideHeight2, 0f, false);
		}
		if (this.gdata != null && this.gdata.isFocus && Control.inputManager.GetMouseButtonDown(0))
		{
			// Screen mouse position is shifted into the page frame so it can be tested against
			// guiRes rects, which are page-local.
			Vector2 mousePos = new Vector2(Control.inputManager.ScaledUIMousePosition.x - MysteryShopGUI.TEMP_X, Control.inputManager.ScaledUIMousePosition.y - MysteryShopGUI.TEMP_Y);
			// A click outside both rects[46] and the rules button closes the rules panel. A click
			// on the rules button is left alone so its own press can keep the panel open.
			if (!this.guiRes.rects[46].Contains(mousePos))
			{
				if (!this.guiRes.rects[32].Contains(mousePos))
				{
					this.isShowDes = false;
				}
			}
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			// Drawn in the host's page area, the frame the sliders and the description tap test use.
			GUI.BeginGroup(MysteryShopGUI.pam.SonGUIRect);
			this.ShowArea();
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Later draws appear on top, so the rules panel is drawn last to cover the grid.
	/// </summary>
	private void ShowArea()
	{
		GUI.DrawTexture(this.guiRes.rects[15], this.guiRes.images[15]);
		GUI.DrawTexture(this.guiRes.rects[17], this.guiRes.images[17]);
		GUI.DrawTexture(this.guiRes.rects[18], this.guiRes.images[18]);
		if (MyGUI.Button(this.guiRes.rects[1], S._("背包"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.isShowDes = false;
			this.GUIEvent(1);
			// Returning skips the rest of the page for this frame after the module switch.
			return;
		}
		if (MyGUI.Button(this.guiRes.rects[32], S._("说明"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(2);
		}
		GUI.DrawTexture(this.guiRes.rects[10], this.guiRes.images[10]);
		GUI.DrawTexture(this.guiRes.rects[11], this.guiRes.images[11]);
		GUI.DrawTexture(this.guiRes.rects[12], this.guiRes.images[12]);
		GUI.Label(this.guiRes.rects[13], Utils.ValueFormatToMillion(PlayerManager.player.iDiamond), CommonText.str24middleStyles[5]);
		GUI.Label(this.guiRes.rects[20], Utils.ValueFormatToMillion(PlayerManager.player.iJinBi), CommonText.str24middleStyles[5]);
		GUI.Label(this.guiRes.rects[21], Utils.ValueFormatToMillion(PlayerManager.player.iYinBi), CommonText.str24middleStyles[5]);
		GUI.Label(this.guiRes.rects[25], MysteryShopManager.desc, CommonText.str24middleStyles[10]);
		GUI.BeginGroup(this.guiRes.rects[34]);
		// The inner group starts at sliderX1, the scroll offset, and is widened by the content
		// extent so items beyond the viewport edge can scroll into view while the outer group
		// clips them.
		GUI.BeginGroup(new Rect(this.sliderX1, 0f, this.sideWidth1 + this.guiRes.rects[34].width, this.guiRes.rects[34].height));
		if (Control.mysteryShopManager.showItemList != null)
		{
			for (int i = 0; i < Control.mysteryShopManager.showItemList.Count; i++)
			{
				// Item i sits one pitch further right: with x1 = 10 and gap1 = 90, item 2 is at x
				// = 190.
				Rect rect = new Rect(this.x1 + i * this.gap1, this.y1, this.w1, this.h1);
				GUI.DrawTexture(rect, CommonTexture2.PropsBGSquare);
				GUI.DrawTexture(rect, CommonTexture2.PropsColorBGSquare[(int)Control.mysteryShopManager.showItemList[i].quality]);
				GUI.DrawTexture(rect, Control.mysteryShopManager.showItemList[i].propsTexture);
				// An invisible button over the icon records the tapped item for GUIEvent 5, which
				// opens its info view.
				if (GUI.Button(rect, string.Empty, GUIStyle.none))
				{
					this.tempInt = Control.mysteryShopManager.showItemList[i].itemId;
					this.GUIEvent(5);
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		if (this.sliderControl1 != null)
		{
			this.sliderControl1.DrawFlashingArrow(true);
		}
		GUI.BeginGroup(this.guiRes.rects[6]);
		// Same clipping scheme as the strip, scrolled vertically by sliderY2 and extended by the
		// grid's total row height.
		GUI.BeginGroup(new Rect(0f, this.sliderY2, this.guiRes.rects[6].width, this.guiRes.rects[6].height + this.sideHeight2));
		if (Control.mysteryShopManager.buyItemList != null)
		{
			int index = 0;
			int column = 0;
			while (index < Control.mysteryShopManager.buyItemList.Count)
			{
				// Three cells per row. Row comes from integer division while column cycles 0, 1, 2
				// beside the index, so index 4 lands in row 1, column 1.
				int row = index / 3;
				Rect bgRect = new Rect(this.x9 + column * this.gap2, this.y9 + row * this.gap3, this.w9, this.h9);
				Rect iconRect = new Rect(this.x2 + column * this.gap2, this.y2 + row * this.gap3, this.w2, this.h2);
				Rect nameRect = new Rect(this.x3 + column * this.gap2, this.y3 + row * this.gap3, this.w3, this.h3);
				Rect countLabelRect = new Rect(this.x4 + column * this.gap2, this.y4 + row * this.gap3, this.w4, this.h4);
				Rect countRect = new Rect(this.x5 + column * this.gap2, this.y5 + row * this.gap3, this.w5, this.h5);
				Rect costIconRect = new Rect(this.x6 + column * this.gap2, this.y6 + row * this.gap3, this.w6, this.h6);
				Rect costRect = new Rect(this.x7 + column * this.gap2, this.y7 + row * this.gap3, this.w7, this.h7);
				Rect buyRect = new Rect(this.x8 + column * this.gap2, this.y8 + row * this.gap3, this.w8, this.h8);
				GUI.DrawTexture(bgRect, this.guiRes.images[19]);
				GUI.DrawTexture(iconRect, CommonTexture2.PropsBGSquare);
				GUI.DrawTexture(iconRect, CommonTexture2.PropsColorBGSquare[(int)Control.mysteryShopManager.buyItemList[index].quality]);
				GUI.DrawTexture(iconRect, Control.mysteryShopManager.buyItemList[index].propsTexture);
				if (GUI.Button(iconRect, string.Empty, GUIStyle.none))
				{
					this.tempInt = Control.mysteryShopManager.buyItemList[index].itemId;
					this.GUIEvent(5);
				}
				GUI.DrawTexture(nameRect, CommonTexture2.TipsInfoBG);
				GUI.Label(nameRect, Control.mysteryShopManager.buyItemList[index].strName, CommonText.str20middleStyles[0]);
				GUI.Label(countLabelRect, S._("数量"), CommonText.str20leftStyles[10]);
				GUI.Label(countRect, Control.mysteryShopManager.buyItemList[index].count.ToString(), CommonText.str20leftStyles[4]);
				GUI.DrawTexture(costIconRect, CommonIcon.EconomicIcon[(int)Control.mysteryShopManager.buyItemList[index].costType]);
				GUI.Label(costRect, Control.mysteryShopManager.buyItemList[index].costCount.ToString(), CommonText.str20leftStyles[5]);
				// A buyFlag of 1 draws a grey, non-clickable label in place of the buy button.
				if (Control.mysteryShopManager.buyItemList[index].buyFlag == 1)
				{
					Graphics.DrawGrayTexture(buyRect, CommonStyle.buttonStyle.normal.background);
					MyGUI.Label(buyRect, S._("已购买"), CommonText.str24middleStyles[10], 1f, default(Color));
				}
				else
				{
					// Buy presses are ignored while the rules panel is open, so a tap meant for
					// the panel cannot purchase an item under it.
					if (MyGUI.Button(buyRect, S._("购买"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && !this.isShowDes)
					{
						this.buyItemId = Control.mysteryShopManager.buyItemList[index].id;
						this.GUIEvent(3);
					}
				}
				if (column == 2)
				{
					column = 0;
				}
				else
				{
					column++;
				}
				index++;
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		if (this.sliderControl2 != null)
		{
			this.sliderControl2.DrawFlashingArrow(false);
		}
		if (Control.mysteryShopManager.msTimer != null)
		{
			GUI.Label(this.guiRes.rects[33], string.Format(S._("距下次刷新还有 {0}"), Utils.TimeFormate(Control.mysteryShopManager.msTimer.GetSurplusTime(), true)), CommonText.str24middleStyles[4]);
		}
		else
		{
			GUI.Label(this.guiRes.rects[33], S._("距下次刷新还有 00:00:00"), CommonText.str24middleStyles[4]);
		}
		// With no timer, or more than 60 seconds left, the refresh button is live; at 60 seconds
		// or less it is drawn grey and cannot be pressed.
		if (Control.mysteryShopManager.msTimer != null && Control.mysteryShopManager.msTimer.GetSurplusTime() <= 60)
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[8], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(this.guiRes.rects[8], S._("刷新"), CommonText.str24middleStyles[10], 1f, default(Color));
		}
		else
		{
			if (MyGUI.Button(this.guiRes.rects[8], S._("刷新"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				this.isShowDes = false;
				this.GUIEvent(4);
			}
		}
		if (this.isShowDes)
		{
			GUI.DrawTexture(this.guiRes.rects[38], this.guiRes.images[15]);
			GUI.Label(this.guiRes.rects[120], S._("1、神秘商店每隔一段时间会自动更新；"), CommonText.str20leftStyles[0]);
			GUI.Label(this.guiRes.rects[39], S._("2、神秘商店会对每件商品分级，每次上架必然有一件以上的"), CommonText.str20leftStyles[0]);
			GUI.Label(this.guiRes.rects[40], S._("物品品质大于<color=blue>蓝色</color>；"), CommonText.str20leftStyles[0]);
			GUI.Label(this.guiRes.rects[41], S._("3、玩家可以点击<color=lime>刷新</color>按钮催促店员将所有物品下架并重新上架"), CommonText.str20leftStyles[0]);
			GUI.Label(this.guiRes.rects[42], S._("4、当刷新倒计时小于<color=lime>1分钟</color>，神秘商店将不理会您的催促；"), CommonText.str20leftStyles[0]);
			GUI.Label(this.guiRes.rects[43], string.Format(S._("5、每个角色每天有<color=lime>{0}</color>次刷新机会。"), MysteryShopManager.refreshCount), CommonText.str20leftStyles[0]);
			GUI.Label(this.guiRes.rects[44], S._("新的物品，当然这需要玩家付出某些<color=red>代价</color>；"), CommonText.str20leftStyles[0]);
			GUI.Label(this.guiRes.rects[45], S._("说明："), CommonText.str20leftStyles[0]);
		}
	}

	public GuiData GetGUIData()
	{
		return this.gdata;
	}

	/// <summary>
	/// The event type is recorded in the GUI manager before the focus and input checks, so it is
	/// stored even when the event is then ignored.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		switch (eventType)
		{
		case 1:
			Control.fightGUI.SwitchModule(2, true);
			return;
		case 2:
			this.isShowDes = true;
			return;
		case 3:
			Control.mysteryShopManager.BuyItem(true, this.buyItemId, null);
			return;
		case 4:
			this.RefreshBtn();
			return;
		case 5:
			// tempInt holds the item id set by the most recent icon tap in the strip or the grid.
			Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(this.tempInt)));
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Only asks for confirmation; both prompts hand the same MysteryShopQuestion(0) to the dialog.
	/// Prices are chosen by refresh count: with discountCount 2, counts 0, 1 and 2 get the discount
	/// price and count 3 pays full price, as long as the count is below refreshCount.
	/// </summary>
	private void RefreshBtn()
	{
		if (MysteryShopManager.curRefreshCount < MysteryShopManager.refreshCount)
		{
			if (MysteryShopManager.curRefreshCount <= MysteryShopManager.discountCount)
			{
				QuestionGUI discountQuestion = new QuestionGUI(string.Format(S._("是否花费【<color=lime>{0}</color>】<color=green>{1}</color><color=red>(折扣价)</color>刷新一次?\n今天已刷新<color=green>{2}</color>次！"), MysteryShopManager.discountCostCount, EnumManager.strEnumEconomicValue[(int)MysteryShopManager.discountCostType], MysteryShopManager.curRefreshCount), new MysteryShopQuestion(0), false, -1f, true);
				Control.guiManager.OpenGUI(discountQuestion);
			}
			else
			{
				QuestionGUI fullPriceQuestion = new QuestionGUI(string.Format(S._("是否花费【<color=lime>{0}</color>】<color=red>{1}</color><color=red>(非折扣价)</color>刷新一次?\n今天已刷新<color=green>{2}</color>次！"), MysteryShopManager.costCount, EnumManager.strEnumEconomicValue[(int)MysteryShopManager.costType], MysteryShopManager.curRefreshCount), new MysteryShopQuestion(0), false, -1f, true);
				Control.guiManager.OpenGUI(fullPriceQuestion);
			}
		}
		else
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(1f, S._("刷新次数已用完"), Color.red, false));
		}
	}

	/// <summary>
	/// Focus is pushed down to both sliders so they stop tracking drags when the page loses focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.sliderControl1 != null)
		{
			this.sliderControl1.SetFoucs(ok);
		}
		if (this.sliderControl2 != null)
		{
			this.sliderControl2.SetFoucs(ok);
		}
	}

	public int CurrentClickButton()
	{
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	/// <summary>
	/// Shared by every Instance call, so page state survives until Free clears it, even across
	/// hosts.
	/// </summary>
	private static MysteryShopGUI mysteryShopGUI;

	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// Host window, read for the drawing area in Draw and for slider setup in Init.
	/// </summary>
	private static PayActivityMainGUI pam;

	private SliderControl sliderControl1;

	private SliderControl sliderControl2;

	/// <summary>
	/// Horizontal scroll offset of the preview strip, reset to 0 by UpdateSliderControl.
	/// </summary>
	private float sliderX1;

	private float sliderY2;

	/// <summary>
	/// Content width of the preview strip: one pitch per preview item.
	/// </summary>
	private float sideWidth1;

	/// <summary>
	/// Content height of the purchase grid: rows rounded up times row height.
	/// </summary>
	private float sideHeight2;

	/// <summary>
	/// Screen offset of the page area, set in Instance; it is static, so it is shared with any
	/// later host.
	/// </summary>
	private static int TEMP_X;

	private static int TEMP_Y;

	private float x1;

	private float y1;

	private float w1;

	private float h1;

	private float gap1;

	private float x2;

	private float x3;

	private float x4;

	private float x5;

	private float x6;

	private float x7;

	private float x8;

	private float x9;

	private float y2;

	private float y3;

	private float y4;

	private float y5;

	private float y6;

	private float y7;

	private float y8;

	private float y9;

	private float w2;

	private float w3;

	private float w4;

	private float w5;

	private float w6;

	private float w7;

	private float w8;

	private float w9;

	private float h2;

	private float h3;

	private float h4;

	private float h5;

	private float h6;

	private float h7;

	private float h8;

	private float h9;

	private float gap2;

	private float gap3;

	/// <summary>
	/// Shop entry id, not item id, of the last buy press; used by GUIEvent 3.
	/// </summary>
	private int buyItemId;

	private int tempInt;

	/// <summary>
	/// True while the rules panel shows. It is set by the rules button and cleared by the backpack
	/// and refresh buttons and by clicks outside the panel area in Action.
	/// </summary>
	private bool isShowDes;
}
