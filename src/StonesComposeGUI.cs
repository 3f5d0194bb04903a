/*
 * Runs a gem-upgrade window with a main stone, up to two same-level material stones and the result
 * of the last compose. Draw renders the slots each frame and sends clicks to GUIEvent, which fills
 * slots from the package, clears them, or sends a compose request through
 * equipmentManager.StonesCompose. ComposeSuccess and ComposeFailed take the outcome; after a
 * success, Action waits out fShowComposeTime and then makes the result the new main stone. The
 * stone fields, iPosition/iHole and fEffectShowPercent are shared by drawing, events and the
 * callbacks. Init must run before Open or Draw, since it creates gdata and guiRes, and Close nulls
 * both.
 */
using System.Collections.Generic;
using UnityEngine;
public class StonesComposeGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	private int startpositionX;
	private int startpositionY;
	/// <summary>
	/// Time.time when the compose button was pressed; Action measures the result display delay from
	/// this moment.
	/// </summary>
	private float fStorTime;
	private bool isComposeSuccess;
	/// <summary>
	/// Reveal fraction for the two side bars in ShowMainWindow, starting at 0 and grown by Action
	/// while a main stone is set. It can pass 1 by up to one frame's deltaTime, e.g. 0.99 + 0.02 =
	/// 1.01.
	/// </summary>
	private float fEffectShowPercent;
	private const float fShowComposeTime = 1.0f;
	/// <summary>
	/// Starts true; set false on each compose press and set true again once the result display
	/// delay has passed.
	/// </summary>
	private bool isUIPlayOver = true;
	/// <summary>
	/// iPosition and iHole both above zero mean the main stone is inlaid in equipment; they are
	/// cast to byte when sent with a compose request.
	/// </summary>
	private int iPosition;
	private int iHole;
	private Props stone_one;
	private Props stone_two;
	/// <summary>
	/// Diamond cost shown in each empty material slot, looked up by main stone level in
	/// MainStoneChanged. It keeps its previous value when the level is not in the table, and zero
	/// or less is shown as "???".
	/// </summary>
	private int iReplaceNeedDiamond;
	private Props stone_three;
	/// <summary>
	/// Result of the last successful compose; its icon is loaded in ComposeSuccess and released in
	/// FreeComposeProps.
	/// </summary>
	private Props stone_compose;
	public StonesComposeGUI()
	{
		this.startpositionX = 0;
		this.startpositionY = 0;
	}
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}
	public void Open()
	{
		this.gdata.isShow = true;
	}
	public void Close()
	{
		this.Free();
	}
	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_StonesComposeGUI;
		// The layout's rects and images are read by fixed index in ShowMainWindow, so the resource
		// must supply every index used there.
		this.guiRes = new GUIResource("StonesComposeGUI", true, this.startpositionX, this.startpositionY);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
	}
	/// <summary>
	/// After this gdata is null, so Draw returns at once until Init runs again.
	/// </summary>
	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		Graphics.FreeFlyIconAndString();
		this.Free3stones();
		this.FreeComposeProps();
	}
	/// <summary>
	/// Called every frame; finishes the compose display and advances the bar reveal.
	/// </summary>
	public void Action()
	{
		// The delay runs from the button press, so a success that arrives more than one second
		// after the press is promoted on its first frame.
		if (this.isComposeSuccess && Time.time - this.fStorTime > fShowComposeTime)
		{
			this.isUIPlayOver = true;
		}
		if (this.isComposeSuccess && this.isUIPlayOver)
		{
			this.isComposeSuccess = false;
			this.isUIPlayOver = false;
			// The result object becomes the main stone. MainStoneChanged then calls
			// FreeComposeProps, which frees this same object's icon and nulls its texPicture, so
			// Draw reloads the icon on a later frame. It also resets the reveal and may refill the
			// material slots.
			this.stone_one = this.stone_compose;
			this.MainStoneChanged(false, this.iPosition, this.iHole);
			FullScreenGUI fullScreenGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
			if (fullScreenGUI != null)
			{
				EquipStrengthenGUI equipStrengthenGUI = (EquipStrengthenGUI)fullScreenGUI.GetGUIByID(GUIDef.GUI_EquipStrengthenGUI);
				if (equipStrengthenGUI != null)
				{
					equipStrengthenGUI.UpdateSelectStone(this.stone_one);
				}
			}
		}
		// At 60 frames per second the bars take about 60 frames to reveal fully; clearing the main
		// stone snaps them back to zero.
		if (this.stone_one != null)
		{
			if (this.fEffectShowPercent < 1.0f)
			{
				this.fEffectShowPercent += Time.deltaTime;
			}
		}
		else
		{
			this.fEffectShowPercent = 0.0f;
		}
	}
	public void Draw()
	{
		if (this.gdata == null || !this.gdata.isShow)
		{
			return;
		}
		this.ShowMainWindow();
	}
	private void ShowMainWindow()
	{
		GUI.DrawTexture(this.guiRes.rects[18], this.guiRes.images[18]);
		GUI.DrawTexture(this.guiRes.rects[4], this.guiRes.images[4]);
		// The clip group's width grows with the fraction, so the left bar is revealed from left to
		// right.
		GUI.BeginGroup(new Rect(this.guiRes.rects[5].x, this.guiRes.rects[5].y, this.guiRes.rects[5].width * this.fEffectShowPercent, this.guiRes.rects[5].height));
		GUI.DrawTexture(new Rect(0f, 0f, this.guiRes.rects[5].width, this.guiRes.rects[5].height), this.guiRes.images[5]);
		GUI.EndGroup();
		// The right bar is revealed from right to left. For example, width 200 and fraction 0.25
		// give groupX = x + 150 and groupWidth 50. The texture is drawn at 50 - 200 = -150 inside
		// the group, so its right edge stays fixed.
		float groupX = this.guiRes.rects[9].x + this.guiRes.rects[9].width * (1f - this.fEffectShowPercent);
		float groupWidth = this.guiRes.rects[9].width * this.fEffectShowPercent;
		GUI.BeginGroup(new Rect(groupX, this.guiRes.rects[9].y, groupWidth, this.guiRes.rects[9].height));
		GUI.DrawTexture(new Rect(groupWidth - this.guiRes.rects[9].width, 0f, this.guiRes.rects[9].width, this.guiRes.rects[9].height), this.guiRes.images[9]);
		GUI.EndGroup();
		if (this.stone_one != null || this.stone_compose != null)
		{
			Graphics.DrawFlashTexture(this.guiRes.rects[13], this.guiRes.images[13], 3f);
		}
		if (this.stone_one != null)
		{
			if (this.stone_one.texPicture != null)
			{
				GUI.DrawTexture(this.guiRes.rects[6], this.stone_one.texPicture);
			}
			else
			{
				// A missing icon is only requested this frame and drawn from the next frame on.
				this.stone_one.texPicture = Resource.GetIcon(this.stone_one.strPictureName, 1, 1, false, false);
			}
			// Alternates every half second between the normal position and one raised by 30% of
			// its height.
			if (Time.time % 1f < 0.5f)
			{
				GUI.DrawTexture(this.guiRes.rects[10], this.guiRes.images[10]);
			}
			else
			{
				GUI.DrawTexture(new Rect(this.guiRes.rects[10].x, this.guiRes.rects[10].y - this.guiRes.rects[10].height * 0.3f, this.guiRes.rects[10].width, this.guiRes.rects[10].height), this.guiRes.images[10]);
			}
			GUI.DrawTexture(this.guiRes.rects[6], this.guiRes.images[6]);
			MyGUI.Label(new Rect(this.guiRes.rects[6].x - this.guiRes.rects[6].width * 0.5f, this.guiRes.rects[6].y + this.guiRes.rects[6].height - 28f * Utils.scaleY, this.guiRes.rects[6].width * 2f, 20f * Utils.scaleY), this.stone_one.strName, CommonText.str16middleStyles[0]);
			if (this.iPosition > 0 && this.iHole > 0)
			{
				MyGUI.Label(this.guiRes.rects[1], S._("该宝石已镶嵌"), CommonText.str18middleStyles[7]);
			}
			else
			{
				MyGUI.Label(this.guiRes.rects[1], S._("背包中的宝石"), CommonText.str18middleStyles[1]);
			}
			// Each slot button returns right after its event, because the event may have just
			// nulled the stones the rest of this method reads.
			if (GUI.Button(this.guiRes.rects[6], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.GUIEvent(3);
				return;
			}
		}
		GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
		if (this.stone_two != null)
		{
			if (this.stone_two.texPicture != null)
			{
				GUI.DrawTexture(this.guiRes.rects[7], this.stone_two.texPicture);
			}
			else
			{
				this.stone_two.texPicture = Resource.GetIcon(this.stone_two.strPictureName, 1, 1, false, false);
			}
			GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[6]);
			MyGUI.Label(new Rect(this.guiRes.rects[7].x - this.guiRes.rects[7].width * 0.5f, this.guiRes.rects[7].y + this.guiRes.rects[7].height - 28f * Utils.scaleY, this.guiRes.rects[7].width * 2f, 20f * Utils.scaleY), this.stone_two.strName, CommonText.str16middleStyles[0]);
			if (GUI.Button(this.guiRes.rects[7], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.GUIEvent(4);
				return;
			}
		}
		else
		{
			// An empty material slot is shown only when a main stone exists, as the diamond icon
			// with the cost. Label style 4 or 7 depends on whether the player's iDiamond covers
			// iReplaceNeedDiamond.
			if (this.stone_one != null)
			{
				GUI.DrawTexture(this.guiRes.rects[7], CommonTexture2.EconomicIcon[11]);
				GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[6]);
				string costText = (this.iReplaceNeedDiamond <= 0) ? "???" : this.iReplaceNeedDiamond.ToString();
				if (PlayerManager.player.iDiamond >= this.iReplaceNeedDiamond)
				{
					MyGUI.Label(new Rect(this.guiRes.rects[7].x, this.guiRes.rects[7].y + this.guiRes.rects[7].height - 28f * Utils.scaleY, this.guiRes.rects[7].width, 20f * Utils.scaleY), costText, CommonText.str20middleStyles[4]);
				}
				else
				{
					MyGUI.Label(new Rect(this.guiRes.rects[7].x, this.guiRes.rects[7].y + this.guiRes.rects[7].height - 28f * Utils.scaleY, this.guiRes.rects[7].width, 20f * Utils.scaleY), costText, CommonText.str20middleStyles[7]);
				}
			}
		}
		GUI.DrawTexture(this.guiRes.rects[8], this.guiRes.images[7]);
		if (this.stone_three != null)
		{
			if (this.stone_three.texPicture != null)
			{
				GUI.DrawTexture(this.guiRes.rects[8], this.stone_three.texPicture);
			}
			else
			{
				this.stone_three.texPicture = Resource.GetIcon(this.stone_three.strPictureName, 1, 1, false, false);
			}
			GUI.DrawTexture(this.guiRes.rects[8], this.guiRes.images[6]);
			MyGUI.Label(new Rect(this.guiRes.rects[8].x - this.guiRes.rects[8].width * 0.5f, this.guiRes.rects[8].y + this.guiRes.rects[8].height - 28f * Utils.scaleY, this.guiRes.rects[8].width * 2f, 20f * Utils.scaleY), this.stone_three.strName, CommonText.str16middleStyles[0]);
			if (GUI.Button(this.guiRes.rects[8], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.GUIEvent(5);
				return;
			}
		}
		else
		{
			if (this.stone_one != null)
			{
				GUI.DrawTexture(this.guiRes.rects[8], CommonTexture2.EconomicIcon[11]);
				GUI.DrawTexture(this.guiRes.rects[8], this.guiRes.images[6]);
				string costText = (this.iReplaceNeedDiamond <= 0) ? "???" : this.iReplaceNeedDiamond.ToString();
				if (PlayerManager.player.iDiamond >= this.iReplaceNeedDiamond)
				{
					MyGUI.Label(new Rect(this.guiRes.rects[8].x, this.guiRes.rects[8].y + this.guiRes.rects[8].height - 28f * Utils.scaleY, this.guiRes.rects[8].width, 20f * Utils.scaleY), costText, CommonText.str20middleStyles[4]);
				}
				else
				{
					MyGUI.Label(new Rect(this.guiRes.rects[8].x, this.guiRes.rects[8].y + this.guiRes.rects[8].height - 28f * Utils.scaleY, this.guiRes.rects[8].width, 20f * Utils.scaleY), costText, CommonText.str20middleStyles[7]);
				}
			}
		}
		// The result slot is visible only between ComposeSuccess and the frame in which Action
		// promotes the result to main stone.
		if (this.stone_compose != null && this.isComposeSuccess && !this.isUIPlayOver)
		{
			if (this.stone_compose.texPicture != null)
			{
				GUI.DrawTexture(this.guiRes.rects[19], this.stone_compose.texPicture);
			}
			GUI.DrawTexture(this.guiRes.rects[19], this.guiRes.images[6]);
			MyGUI.Label(new Rect(this.guiRes.rects[19].x - this.guiRes.rects[19].width * 0.5f, this.guiRes.rects[19].y + this.guiRes.rects[19].height - 35f * Utils.scaleY, this.guiRes.rects[19].width * 2f, 20f * Utils.scaleY), this.stone_compose.strName, CommonText.str16middleStyles[0]);
			if (GUI.Button(this.guiRes.rects[19], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				this.GUIEvent(6);
				return;
			}
		}
		string tipText = S._("温馨提示：<color={0}>点击框中宝石可以将其取出</color>，三颗同等级宝石可以进行升级，目标宝石的颜色由主宝石决定。当宝石不足时，可以消耗一定的钻石进行升级！");
		string[] strTextColors = CommonText.strTextColors;
		GUI.Label(this.guiRes.rects[15], string.Format(tipText, strTextColors[4]), CommonText.str16leftStyles[0]);
		// The compose button works only with a main stone; empty material slots are sent as -1 and
		// left to the compose request.
		if (this.stone_one != null)
		{
			if (GUI.Button(this.guiRes.rects[3], string.Empty, CommonStyle.buttonStyle37))
			{
				this.GUIEvent(1);
			}
		}
		else
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[3], CommonStyle.buttonStyle37.normal.background);
		}
		// Auto-fill is disabled while a compose result is still held.
		if (this.stone_compose != null)
		{
			Graphics.DrawGrayTexture(this.guiRes.rects[2], CommonStyle.buttonStyle26.normal.background);
			MyGUI.Label(this.guiRes.rects[2], S._("检索"), CommonText.str22middleStyles[10]);
		}
		else
		{
			if (MyGUI.Button(this.guiRes.rects[2], S._("检索"), CommonStyle.buttonStyle26, default(Color)))
			{
				this.GUIEvent(2);
			}
		}
		// Draws text queued by FlyTips.
		Graphics.DrawFlyString();
	}
	public int CurrentClickButton()
	{
		int result = 0;
		return result;
	}
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}
	public GuiData GetGUIData()
	{
		return this.gdata;
	}
	/// <summary>
	/// The event type is stored in guiManager before the focus and input checks, so it is recorded
	/// even when the click is ignored.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		if (eventType == 1)
		{
			// Starts the display timer and clears both flags so Action cannot promote a stale
			// result before this request's outcome arrives.
			this.fStorTime = Time.time;
			this.isComposeSuccess = false;
			this.isUIPlayOver = false;
			// The four branches cover every filled or empty state of the two material slots and
			// send -1 for each empty one.
			if (this.stone_two == null && this.stone_three == null)
			{
				Control.equipmentManager.StonesCompose(true, (byte)this.iPosition, (byte)this.iHole, this.stone_one.id, -1L, -1L, null);
				return;
			}
			if (this.stone_two != null && this.stone_three == null)
			{
				Control.equipmentManager.StonesCompose(true, (byte)this.iPosition, (byte)this.iHole, this.stone_one.id, this.stone_two.id, -1L, null);
				return;
			}
			if (this.stone_two == null && this.stone_three != null)
			{
				Control.equipmentManager.StonesCompose(true, (byte)this.iPosition, (byte)this.iHole, this.stone_one.id, -1L, this.stone_three.id, null);
				return;
			}
			if (this.stone_two != null && this.stone_three != null)
			{
				Control.equipmentManager.StonesCompose(true, (byte)this.iPosition, (byte)this.iHole, this.stone_one.id, this.stone_two.id, this.stone_three.id, null);
				return;
			}
		}
		else
		{
			if (eventType == 2)
			{
				this.AutoFoundComposeStones(true);
				return;
			}
			// Removing the main stone clears every slot and the result, since materials only make
			// sense against a main stone.
			if (eventType == 3)
			{
				this.stone_one = null;
				this.stone_two = null;
				this.stone_three = null;
				this.stone_compose = null;
				return;
			}
			if (eventType == 4)
			{
				this.stone_two = null;
				return;
			}
			if (eventType == 5)
			{
				this.stone_three = null;
				return;
			}
			if (eventType == 6)
			{
				this.stone_compose = null;
				return;
			}
		}
	}
	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
	}
	/// <summary>
	/// Collects every package item with a positive id whose iBigType is the stone type, noting the
	/// highest level, which starts at 1. If no main stone is set it picks the first stone at the
	/// lowest level, then fills both material slots from stones of that level.
	/// </summary>
	private void AutoFoundComposeStones(bool isNeedTips = false)
	{
		if (PackageManager.PackageProps == null)
		{
			return;
		}
		this.FreeComposeProps();
		List<Props> stoneList = new List<Props>();
		int maxLevel = 1;
		// The enumerator is disposed by the using block even if the loop throws.
		using (IEnumerator<Props> enumerator = ((IEnumerable<Props>)PackageManager.PackageProps).GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Props current = enumerator.Current;
				if (current != null && current.id > 0L)
				{
					if (current.iBigType == EnumManager.iEnumPropsBigType[2])
					{
						stoneList.Add(current);
						if (current.iPropsLevel > maxLevel)
						{
							maxLevel = current.iPropsLevel;
						}
					}
				}
			}
		}
		if (this.stone_one == null)
		{
			int level = 1;
			while (level <= maxLevel && this.stone_one == null)
			{
				using (List<Props>.Enumerator enumerator = stoneList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Props current = enumerator.Current;
						if (current.iPropsLevel == level)
						{
							this.stone_one = current;
							// MainStoneChanged may call back into this method, which then fills
							// the materials; the code below fills them again from the same list
							// with the same result.
							this.MainStoneChanged(false, 0, 0);
							break;
						}
					}
				}
				level++;
			}
		}
		if (this.stone_one != null)
		{
			this.stone_two = null;
			this.stone_three = null;
			// Each stack adds one entry per gem it holds, less one for the stack used as the main
			// stone. For example, a main stack of 3 gives 2 entries, so slots two and three can
			// both reference the same Props.
			List<Props> candidates = new List<Props>();
			using (List<Props>.Enumerator enumerator = stoneList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Props current = enumerator.Current;
					if (current.iPropsLevel == this.stone_one.iPropsLevel)
					{
						int count = 0;
						if (current.id != this.stone_one.id)
						{
							count = current.iCurStack;
						}
						else
						{
							count = current.iCurStack - 1;
						}
						for (int i = 0; i < count; i++)
						{
							candidates.Add(current);
						}
					}
				}
			}
			if (candidates.Count >= 1)
			{
				if (candidates.Count == 1)
				{
					this.stone_two = candidates[0];
					return;
				}
				if (candidates.Count > 1)
				{
					this.stone_two = candidates[0];
					this.stone_three = candidates[1];
					return;
				}
			}
			else
			{
				// isNeedTips only controls this shortage tip; the store question below is shown
				// whenever no stone is found.
				if (isNeedTips)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("同等级宝石数量不足"), false));
				}
			}
		}
		else
		{
			JumpToStoreQuestion jumpToStoreQuestion = new JumpToStoreQuestion();
			jumpToStoreQuestion.SetJumpType(BusinessManager.EnumStoreType.BaoShi, 0);
			QuestionGUI gui = new QuestionGUI(S._("您的背包中没有宝石！\n\n是否前往商城购买？"), jumpToStoreQuestion, false, -1f, true);
			Control.guiManager.OpenGUI(gui);
		}
	}
	/// <summary>
	/// isOnlyPutOne places at most one gem from the stack; otherwise as many as the stack allows.
	/// isFuZhu marks the stone as a material, which needs a main stone already set.
	/// </summary>
	public void SetStones(Props stone, bool isOnlyPutOne = true, bool isFuZhu = false)
	{
		if (stone == null || stone.iBigType != EnumManager.iEnumPropsBigType[2])
		{
			return;
		}
		if (isFuZhu && this.stone_one == null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请先放入想升级宝石！"), false));
			return;
		}
		// Any held compose result is dropped as soon as the slots change.
		this.FreeComposeProps();
		int usedCount = 0;
		// usedCount counts slots that already hold this same stack, compared by id, so a stack
		// cannot fill more slots than its iCurStack.
		if (this.stone_one != null && this.stone_one.id == stone.id)
		{
			usedCount++;
		}
		if (this.stone_two != null && this.stone_two.id == stone.id)
		{
			usedCount++;
		}
		if (this.stone_three != null && this.stone_three.id == stone.id)
		{
			usedCount++;
		}
		if (usedCount >= stone.iCurStack)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("该格子中的宝石已全部放入框中！"), CommonText.textColors[7], false));
			return;
		}
		bool isPut = false;
		bool isLevelMismatch = false;
		if (isOnlyPutOne)
		{
			// The first empty slot in the order main, two, three receives the gem; a gem that just
			// became main sets isPut, so it fills no material slot.
			if (this.stone_one == null && !isPut)
			{
				this.stone_one = stone;
				this.MainStoneChanged(false, 0, 0);
				isPut = true;
			}
			if (stone.iPropsLevel == this.stone_one.iPropsLevel)
			{
				if (this.stone_two == null && !isPut)
				{
					this.stone_two = stone;
					isPut = true;
				}
				if (this.stone_three == null && !isPut)
				{
					this.stone_three = stone;
					isPut = true;
				}
			}
			else
			{
				isLevelMismatch = true;
			}
		}
		else
		{
			// remain starts at the stack's gems not yet in a slot and drops with each slot filled.
			// If it changed, at least one gem was placed.
			int remain = stone.iCurStack - usedCount;
			// For example, a stack of 3 with no slots filled fills main, two and three, leaving
			// remain at 0.
			if (this.stone_one == null && remain > 0)
			{
				this.stone_one = stone;
				this.MainStoneChanged(false, 0, 0);
				remain--;
			}
			if (stone.iPropsLevel == this.stone_one.iPropsLevel)
			{
				if (this.stone_two == null && remain > 0)
				{
					this.stone_two = stone;
					remain--;
				}
				if (this.stone_three == null && remain > 0)
				{
					this.stone_three = stone;
					remain--;
				}
				if (remain != stone.iCurStack - usedCount)
				{
					isPut = true;
				}
			}
			else
			{
				isLevelMismatch = true;
			}
		}
		if (isLevelMismatch)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("同等级宝石才能作为升级材料！"), false));
			return;
		}
		if (!isPut)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("宝石框已满，请先移除一颗宝石！"), CommonText.textColors[7], false));
		}
	}
	/// <summary>
	/// The order matters: position and hole are recorded, the cost is looked up, the old result is
	/// freed and the reveal reset before auto-fill runs. Auto-fill is skipped when
	/// Config.CHANNEL_ID equals CHANNEL_EVMEDEX_HAIWAI.
	/// </summary>
	private void MainStoneChanged(bool isNeedTips, int position = 0, int hole = 0)
	{
		this.iPosition = position;
		this.iHole = hole;
		if (isNeedTips)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(3f, string.Format(S._("主宝石变更为：{0}"), this.stone_one.strName), false));
		}
		if (EquipmentManager.tableRemoveStone != null && EquipmentManager.tableRemoveStone.dicStoneLevelDiamond != null && this.stone_one != null && EquipmentManager.tableRemoveStone.dicStoneLevelDiamond.ContainsKey(this.stone_one.iPropsLevel))
		{
			this.iReplaceNeedDiamond = EquipmentManager.tableRemoveStone.dicStoneLevelDiamond[this.stone_one.iPropsLevel];
		}
		this.FreeComposeProps();
		this.fEffectShowPercent = 0f;
		if (Config.CHANNEL_ID != Config.CHANNEL_EVMEDEX_HAIWAI)
		{
			this.AutoFoundComposeStones(true);
		}
	}
	/// <summary>
	/// The level check clears materials that no longer match the new main stone. When auto-fill
	/// runs, it replaces both material slots anyway.
	/// </summary>
	public void SetMainStone(Props stone, int iPosition = 0, int iHole = 0)
	{
		if (this.stone_two != null && this.stone_two.iPropsLevel != stone.iPropsLevel)
		{
			this.stone_two = null;
		}
		if (this.stone_three != null && this.stone_three.iPropsLevel != stone.iPropsLevel)
		{
			this.stone_three = null;
		}
		// The change tip is shown only when an existing main stone is replaced.
		if (this.stone_one == null)
		{
			this.stone_one = stone;
			this.MainStoneChanged(false, 0, 0);
		}
		else
		{
			this.stone_one = stone;
			this.MainStoneChanged(true, 0, 0);
		}
		// MainStoneChanged resets position and hole to 0, so the caller's values must be assigned
		// after it.
		this.iPosition = iPosition;
		this.iHole = iHole;
	}
	/// <summary>
	/// The three input slots are cleared because their gems were consumed. The result stays visible
	/// until Action promotes it.
	/// </summary>
	public void ComposeSuccess(Props compose, int iPosition, int iHole)
	{
		this.iPosition = iPosition;
		this.iHole = iHole;
		this.isComposeSuccess = true;
		this.stone_compose = compose;
		this.stone_compose.texPicture = Resource.GetIcon(this.stone_compose.strPictureName, 1, 1, false, false);
		this.Free3stones();
		this.FlyTips();
	}
	public void ComposeFailed()
	{
		// On failure the result is dropped and the input slots are kept, so the player can retry.
		this.isComposeSuccess = false;
		this.FreeComposeProps();
	}
	private void FlyTips()
	{
		if (this.stone_compose != null)
		{
			string str = string.Format(S._("获得{0}"), this.stone_compose.strName);
			// Queues the "obtained" text at rects[11]; DrawFlyString in ShowMainWindow draws it.
			Graphics.AddStringReadyToFly(str, this.gdata, this.guiRes.rects[11], 3f, (int)(this.guiRes.rects[11].height * 2f), CommonText.str20middleStyles[1]);
		}
	}
	/// <summary>
	/// Frees the result icon by its picture name before dropping the reference, so the result's
	/// texPicture is null afterwards.
	/// </summary>
	private void FreeComposeProps()
	{
		if (this.stone_compose == null)
		{
			return;
		}
		if (this.stone_compose.texPicture != null)
		{
			Resource.FreeIcon(this.stone_compose.strPictureName);
			this.stone_compose.texPicture = null;
		}
		this.stone_compose = null;
	}
	/// <summary>
	/// Only drops the references; the stones' loaded icons are not released here.
	/// </summary>
	public void Free3stones()
	{
		this.stone_one = null;
		this.stone_two = null;
		this.stone_three = null;
	}
	public Props GetStoneOne()
	{
		return this.stone_one;
	}
}
