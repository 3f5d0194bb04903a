/*
 * Runs a card flop screen with three face-down cards that the player flips using free or paid
 * flops. A ten-second countdown spends any remaining free flops automatically, and a five-second
 * timer then closes the screen. A single instance lives in a static field; Instance stores the
 * flop counts and cost on every call, and Init builds the card layout and award slots. Clicks go
 * through GUIEvent, which asks FubenManager for a flop, and the reply reaches Flop, which fills
 * the card, starts its flip and uses up one flop. Action animates the flip through each card's
 * horizontal scale, which DrawAward applies around the card's center.
 */
using System;
using System.Timers;
using UnityEngine;

public class FlopGUI : IGUI
{
	/// <summary>
	/// Action acts only on ECloseToOpen: Flop sets it, and Action moves the card to EWaitForClick
	/// once the flip finishes.
	/// </summary>
	private enum AwardState
	{
		EShow = 1,
		EShuffle,
		ECloseToOpen,
		EWaitForClick
	}

	private class Award
	{
		public int iType;

		public int id;

		public Texture2D texIcon;

		public string strIcon;

		public string strName;

		public string strDes;

		public int iNum;

		private int iQuality;

		public bool isOpenState;

		public FlopGUI.AwardState state;

		public string strOpenTips;

		public int iPlayerLevel;

		public bool hadGetAward;

		public bool waitForFlopResult;

		public float fCurrScaleX = 1f;

		public int Quality
		{
			get
			{
				return this.iQuality;
			}
			// Clamped so the value can index CommonTexture2.PropsColorBGSquare; DrawAward also
			// uses it to index the name style array.
			set
			{
				this.iQuality = value;
				this.iQuality = Mathf.Clamp(this.iQuality, 0, CommonTexture2.PropsColorBGSquare.Length - 1);
			}
		}
	}

	public const int MAX_AWARD_COUNT = 3;

	private GuiData guiData;

	private GUIResource guiRes;

	private static FlopGUI flopGUI;

	/// <summary>
	/// Card last clicked; DrawAward sets it and GUIEvent cases 2 and 4 read it.
	/// </summary>
	private byte iClickCard;

	private Rect[] awardIconsRect;

	private Rect[] awardCountRect;

	private Rect[] awardNameRect;

	private Rect[] awardBgRect;

	private Rect[] flopPayTypeRect;

	private Rect[] flopPayValueRect;

	private Rect[] freeFlopTipsRect;

	private Vector2[] awardPivot;

	private FlopGUI.Award[] awardData;

	private bool needAutoFlop;

	private bool isFirstClick;

	/// <summary>
	/// Static, so the counts set by Instance are read and decremented by Flop and are not reset by
	/// Close.
	/// </summary>
	private static byte iFreeFlopTime;

	private static byte iPayFlopTime;

	private static byte iPayFlopType;

	private static int iPayFlopValue;

	/// <summary>
	/// Seconds left before the automatic flop; fAutoClose starts counting down only after this
	/// reaches zero.
	/// </summary>
	private float fFlopTime = 10f;

	private float fAutoClose = 5f;

	private FlopGUI()
	{
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	/// <summary>
	/// Creates the instance only on first use, but overwrites the flop counts and pay settings on
	/// every call.
	/// </summary>
	public static FlopGUI Instance(byte freeTime, byte payTime, byte payType, int payValue)
	{
		if (FlopGUI.flopGUI == null)
		{
			FlopGUI.flopGUI = new FlopGUI();
		}
		FlopGUI.iFreeFlopTime = freeTime;
		FlopGUI.iPayFlopTime = payTime;
		FlopGUI.iPayFlopType = payType;
		FlopGUI.iPayFlopValue = payValue;
		return FlopGUI.flopGUI;
	}

	public void Init()
	{
		this.guiData = new GuiData();
		this.guiData.isShow = false;
		this.guiData.id = GUIDef.GUI_FlopGUI;
		this.guiData.isSingleUI = true;
		this.guiData.isShowBlack = true;
		this.guiRes = new GUIResource("FlopGUI", true, -1, -1);
		this.guiData.x = (int)this.guiRes.ox;
		this.guiData.y = (int)this.guiRes.oy;
		this.guiData.width = this.guiRes.width;
		this.guiData.height = this.guiRes.height;
		this.awardBgRect = new Rect[3];
		this.awardIconsRect = new Rect[3];
		this.awardNameRect = new Rect[3];
		this.awardCountRect = new Rect[3];
		this.awardPivot = new Vector2[3];
		this.flopPayTypeRect = new Rect[3];
		this.flopPayValueRect = new Rect[3];
		this.freeFlopTipsRect = new Rect[3];
		// Horizontal spacing between cards, taken from two layout rects; card i is shifted by i
		// times this value. Example: rect 5 at x 100 and rect 9 at x 300 put the cards at 100, 300
		// and 500.
		float num = this.guiRes.rects[9].x - this.guiRes.rects[5].x;
		for (int i = 0; i < 3; i++)
		{
			this.awardBgRect[i] = this.guiRes.rects[5];
			this.awardIconsRect[i] = this.guiRes.rects[19];
			this.awardNameRect[i] = this.guiRes.rects[3];
			this.awardCountRect[i] = this.guiRes.rects[14];
			this.flopPayTypeRect[i] = this.guiRes.rects[13];
			this.flopPayValueRect[i] = this.guiRes.rects[12];
			this.freeFlopTipsRect[i] = this.guiRes.rects[12];
			this.awardBgRect[i].x = this.awardBgRect[i].x + (float)i * num;
			this.awardIconsRect[i].x = this.awardIconsRect[i].x + (float)i * num;
			this.awardNameRect[i].x = this.awardNameRect[i].x + (float)i * num;
			this.awardCountRect[i].x = this.awardCountRect[i].x + (float)i * num;
			this.flopPayTypeRect[i].x = this.flopPayTypeRect[i].x + (float)i * num;
			this.flopPayValueRect[i].x = this.flopPayValueRect[i].x + (float)i * num;
			this.freeFlopTipsRect[i].x = this.freeFlopTipsRect[i].x + (float)i * num;
			// The pivot is the center of the card background, so the flip scale keeps each card in
			// place.
			this.awardPivot[i] = new Vector2(this.awardBgRect[i].x + this.awardBgRect[i].width * 0.5f, this.awardBgRect[i].y + this.awardBgRect[i].height * 0.5f);
		}
		this.isFirstClick = true;
		this.needAutoFlop = true;
		this.awardData = new FlopGUI.Award[3];
		for (int j = 0; j < 3; j++)
		{
			this.awardData[j] = new FlopGUI.Award();
			this.awardData[j].strOpenTips = S._("免费");
		}
	}

	public void Open()
	{
		this.guiData.isShow = true;
	}

	public void Close()
	{
		this.guiData.isShow = false;
		this.guiData = null;
		// With the singleton cleared, the next Instance call builds a new object.
		FlopGUI.flopGUI = null;
		this.guiRes.Free();
		this.FreeIcons();
		// In team dungeon and tower scenes the fight GUI countdown is set to 10; in other scenes
		// the checkpoint is exited.
		if (SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.ETeamFuben || SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.ETower)
		{
			Control.fightGUI.fFubenCountDownTime = 10f;
		}
		else
		{
			FubenManager.HandleExitCheckpoint(true, null);
		}
	}

	public void Action()
	{
		if (this.guiData != null && this.guiData.isShow)
		{
			if (this.awardData != null)
			{
				FlopGUI.Award[] array = this.awardData;
				for (int i = 0; i < array.Length; i++)
				{
					FlopGUI.Award award = array[i];
					if (award != null)
					{
						FlopGUI.AwardState state = award.state;
						// Flip animation: the scale drops by 4 per second, about 0.25 s to reach
						// zero, where the card switches to its open face. It then grows back to 1
						// in about 0.25 s and the state becomes EWaitForClick.
						if (state == FlopGUI.AwardState.ECloseToOpen)
						{
							if (!award.isOpenState)
							{
								award.fCurrScaleX -= Time.deltaTime * 4f;
								if (award.fCurrScaleX <= 0f)
								{
									award.fCurrScaleX = 0.01f;
									award.isOpenState = true;
								}
							}
							else
							{
								award.fCurrScaleX += Time.deltaTime * 4f;
								if (award.fCurrScaleX >= 1f)
								{
									award.fCurrScaleX = 1f;
									award.state = FlopGUI.AwardState.EWaitForClick;
								}
							}
						}
					}
				}
			}
			// When the pick time runs out, pending free flops are spent and the following frames
			// fall into the fAutoClose branch, closing five seconds later; if no auto flop is
			// pending the screen closes at once.
			if (this.fFlopTime > 0f)
			{
				this.fFlopTime -= Time.deltaTime;
				if (this.fFlopTime <= 0f)
				{
					this.fFlopTime = 0f;
					if (this.needAutoFlop)
					{
						this.AutoFlop();
					}
					else
					{
						this.CloseSelf();
					}
				}
			}
			else if (this.fAutoClose > 0f)
			{
				this.fAutoClose -= Time.deltaTime;
				if (this.fAutoClose <= 0f)
				{
					this.fAutoClose = 0f;
					this.CloseSelf();
				}
			}
		}
	}

	private void AutoFlop()
	{
		// Requests flops for unopened, uncollected cards until the free count is used up. Cards
		// already waiting count against it but are not requested again. Example: with 2 free
		// flops, card 1 waiting and card 2 untouched, card 1 uses one and card 2 is requested with
		// the other.
		if (FlopGUI.iFreeFlopTime > 0 && this.awardData != null && this.awardData.Length > 0)
		{
			int num = (int)FlopGUI.iFreeFlopTime;
			for (int i = 0; i < this.awardData.Length; i++)
			{
				if (!this.awardData[i].isOpenState && !this.awardData[i].hadGetAward)
				{
					if (!this.awardData[i].waitForFlopResult)
					{
						this.awardData[i].waitForFlopResult = true;
						FubenManager.HandleFlop(true, 0, (byte)i, null);
					}
					num--;
					if (num <= 0)
					{
						break;
					}
				}
			}
			// Set only when free flops remain, so with none the flag stays true and CloseSelf
			// calls AutoFlop again, which then does nothing.
			this.needAutoFlop = false;
		}
	}

	private void CloseSelf()
	{
		if (this.needAutoFlop)
		{
			this.AutoFlop();
		}
		this.GUIEvent(3);
	}

	public void Draw()
	{
		if (this.guiData != null && this.guiData.isShow)
		{
			GUI.BeginGroup(new Rect((float)this.guiData.x, (float)this.guiData.y, (float)this.guiData.width, (float)this.guiData.height));
			this.Window(this.guiData.id);
			GUI.EndGroup();
		}
	}

	private void Window(int windowId)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[4], this.guiRes.images[4], 10);
		// The int cast truncates the remaining time, so 9.7 seconds shows as 9.
		GUI.Label(this.guiRes.rects[23], string.Format(S._("翻牌界面将于{0}后关闭"), (int)this.fFlopTime), CommonText.str22middleStyles[0]);
		// With free flops left the button spends them through event 1; with none it closes the
		// screen through event 3. Returning after a press skips drawing the cards for that frame.
		if (FlopGUI.iFreeFlopTime > 0)
		{
			if (MyGUI.Button(this.guiRes.rects[7], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				this.GUIEvent(1);
				return;
			}
		}
		else if (MyGUI.Button(this.guiRes.rects[7], S._("退出"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(3);
			return;
		}
		this.DrawAward();
	}

	private void DrawAward()
	{
		for (int i = 0; i < 3; i++)
		{
			if (this.awardData.Length <= i)
			{
				break;
			}
			// The scale is built around the pivot on an identity matrix and then combined with the
			// saved matrix, so the pivot stays in the current group's coordinates. The saved
			// matrix is put back at the end of each card.
			Matrix4x4 matrix = GUI.matrix;
			GUI.matrix = Matrix4x4.identity;
			GUIUtility.ScaleAroundPivot(new Vector2(this.awardData[i].fCurrScaleX, 1f), this.awardPivot[i]);
			GUI.matrix = matrix * GUI.matrix;
			if (this.awardData[i].isOpenState)
			{
				GUI.DrawTexture(this.awardBgRect[i], this.guiRes.images[5]);
				GUI.DrawTexture(this.awardIconsRect[i], this.guiRes.images[10]);
				GUI.DrawTexture(this.awardIconsRect[i], CommonTexture2.PropsColorBGSquare[(int)this.awardData[i].Quality]);
				if (this.awardData[i].texIcon != null)
				{
					GUI.DrawTexture(this.awardIconsRect[i], this.awardData[i].texIcon);
				}
				GUI.DrawTexture(this.awardIconsRect[i], this.guiRes.images[15]);
				MyGUI.Label(this.awardCountRect[i], this.awardData[i].iNum.ToString(), CommonText.str16middleStyles[0], 1f, default(Color));
				GUI.Label(this.awardNameRect[i], this.awardData[i].strName, CommonText.str20middleStyles[(int)this.awardData[i].Quality]);
				if (this.awardData[i].hadGetAward && GUI.Button(this.awardBgRect[i], string.Empty, GUIStyle.none))
				{
					this.iClickCard = (byte)i;
					this.GUIEvent(4);
				}
			}
			else
			{
				GUI.DrawTexture(this.awardBgRect[i], this.guiRes.images[9]);
				// Face-down cards show their tips and accept clicks only when fully scaled back to
				// 1, not while they animate.
				if (this.awardData[i].fCurrScaleX == 1f)
				{
					if (FlopGUI.iFreeFlopTime > 0)
					{
						GUI.Label(this.freeFlopTipsRect[i], this.awardData[i].strOpenTips, CommonText.str18middleStyles[1]);
						if (!this.awardData[i].waitForFlopResult && !this.awardData[i].hadGetAward && GUI.Button(this.awardBgRect[i], string.Empty, GUIStyle.none))
						{
							this.iClickCard = (byte)i;
							this.GUIEvent(2);
						}
					}
					else if (FlopGUI.iPayFlopTime > 0)
					{
						GUI.DrawTexture(this.flopPayTypeRect[i], CommonTexture2.EconomicIcon[(int)FlopGUI.iPayFlopType]);
						GUI.Label(this.flopPayValueRect[i], string.Format(S._("消耗：<color=yellow>{0}</color>"), FlopGUI.iPayFlopValue), CommonText.str18leftStyles[5]);
						if (!this.awardData[i].waitForFlopResult && !this.awardData[i].hadGetAward && GUI.Button(this.awardBgRect[i], string.Empty, GUIStyle.none))
						{
							this.iClickCard = (byte)i;
							this.GUIEvent(2);
						}
					}
					else
					{
						GUI.Label(this.freeFlopTipsRect[i], S._("次数已用完"), CommonText.str18middleStyles[7]);
					}
				}
			}
			GUI.matrix = matrix;
		}
	}

	public int CurrentClickButton()
	{
		return -1;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return this.guiData;
	}

	public void GUIEvent(int eventType)
	{
		// A filterEvent of -1 lets every event through; any other value lets only that event type
		// pass.
		if (this.guiData.filterEvent != -1 && this.guiData.filterEvent != eventType)
		{
			return;
		}
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.guiData.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		switch (eventType)
		{
		case 1:
			if (this.needAutoFlop)
			{
				this.AutoFlop();
				return;
			}
			break;
		// Paid flops open a confirmation dialog that carries the pay type, cost and card. Free
		// flops mark the card as waiting, which hides its click button until the reply arrives.
		case 2:
			if (FlopGUI.iFreeFlopTime <= 0)
			{
				if (FlopGUI.iPayFlopTime > 0)
				{
					QuestionGUI gui = new QuestionGUI(string.Format(S._("确定消耗<color=yellow>{0}{1}</color>进行翻牌?"), FlopGUI.iPayFlopValue, EnumManager.strEnumEconomicValue[(int)FlopGUI.iPayFlopType]), new PayForFlopCardQuestion(FlopGUI.iPayFlopType, FlopGUI.iPayFlopValue, this.iClickCard), false, -1f, true);
					Control.guiManager.OpenGUI(gui);
					return;
				}
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("翻牌次数已经用完了!"), false));
				return;
			}
			else
			{
				this.awardData[(int)this.iClickCard].waitForFlopResult = true;
				FubenManager.HandleFlop(true, 0, this.iClickCard, null);
				return;
			}
		case 3:
			Control.guiManager.CloseGUI(this.guiData.id);
			return;
		// Copies the opened card's fields into a Reward so the package manager can show its
		// details.
		case 4:
			if (this.iClickCard >= 0)
			{
				Reward reward = new Reward();
				reward.iType = this.awardData[(int)this.iClickCard].iType;
				reward.id = this.awardData[(int)this.iClickCard].id;
				reward.iNum = this.awardData[(int)this.iClickCard].iNum;
				reward.strName = this.awardData[(int)this.iClickCard].strName;
				reward.texIcon = this.awardData[(int)this.iClickCard].texIcon;
				reward.strDes = this.awardData[(int)this.iClickCard].strDes;
				reward.iPlayerLevel = this.awardData[(int)this.iClickCard].iPlayerLevel;
				reward.iQuality = this.awardData[(int)this.iClickCard].Quality;
				Control.packageManager.ViewReward(reward);
				return;
			}
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Reads the message in this order: a byte that is 1 when the flop was paid, then the card
	/// index byte. For a valid index it then reads type byte, id, count, name, icon name, quality
	/// byte, player level short and description. The reads must keep this order.
	/// </summary>
	public void Flop(Message reMsg)
	{
		if (reMsg.GetByte() == 1)
		{
			// A paid flop takes its cost from the player's economy value of the pay type.
			PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)FlopGUI.iPayFlopType, -(int)FlopGUI.iPayFlopValue, 1, "副本翻牌花费");
		}
		byte b = reMsg.GetByte();
		if (this.awardData.Length > (int)b)
		{
			this.awardData[(int)b].iType = reMsg.GetByte();
			this.awardData[(int)b].id = reMsg.GetInt();
			this.awardData[(int)b].iNum = reMsg.GetInt();
			this.awardData[(int)b].strName = reMsg.GetString();
			this.awardData[(int)b].strIcon = reMsg.GetString();
			this.awardData[(int)b].Quality = (int)reMsg.GetByte();
			this.awardData[(int)b].iPlayerLevel = reMsg.GetShort();
			this.awardData[(int)b].strDes = reMsg.GetString();
			this.awardData[(int)b].state = FlopGUI.AwardState.ECloseToOpen;
			this.awardData[(int)b].hadGetAward = true;
			// A type 1 reward is an economy value: id gives the economy kind and iNum the amount
			// added.
			if (this.awardData[(int)b].iType == 1)
			{
				PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)this.awardData[(int)b].id, this.awardData[(int)b].iNum, 1, "副本翻牌奖励");
			}
			this.awardData[(int)b].texIcon = Resource.GetIcon(this.awardData[(int)b].strIcon, 60, 60, false, false);
		}
		// Each reply uses up one flop, free ones first, even when the card index was out of range.
		if (FlopGUI.iFreeFlopTime > 0)
		{
			FlopGUI.iFreeFlopTime -= 1;
			return;
		}
		FlopGUI.iPayFlopTime -= 1;
	}

	public void SetFoucs(bool ok)
	{
		this.guiData.isFocus = ok;
	}

	/// <summary>
	/// Computes -c·(t/d)·(t/d − 2) + b. Example: t=1, d=2, b=0, c=1 gives −1·0.5·(−1.5) = 0.75.
	/// </summary>
	private float easeIn(float t, float b, float c, float d)
	{
		float a = -c;
		float num = t / d;
		t = num;
		return a * num * (t - 2f) + b;
	}

	/// <summary>
	/// Icons are freed by name only where one was loaded, and texIcon is cleared so a second call
	/// skips that card.
	/// </summary>
	private void FreeIcons()
	{
		if (this.awardData != null)
		{
			for (int i = 0; i < this.awardData.Length; i++)
			{
				if (this.awardData[i] != null && this.awardData[i].texIcon != null)
				{
					Resource.FreeIcon(this.awardData[i].strIcon);
					this.awardData[i].texIcon = null;
				}
			}
		}
	}
}
