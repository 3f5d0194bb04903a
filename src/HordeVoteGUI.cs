/*
 * Shows the candidate list for the faction leader vote in a centred window, taking its data from
 * the shared Control.hordeManager.vote when Init runs. Each frame Action reads the list slider
 * into a scroll offset and counts down the vote's remaining time, and Draw then renders each
 * candidate row at that offset. Row buttons either cast a vote through GUIEvent(1), using the
 * candidate saved in selectCandidate just before, or open a social menu whose choice comes back
 * through OnMenuCallBack. Close releases the layout resource and clears every reference, so Action
 * and Draw do nothing once gdata is null.
 */
using System;
using UnityEngine;

public class HordeVoteGUI : IGUI
{
	public const int _ID = 1256;
	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// Shared with HordeManager rather than copied, so the countdown in Action changes leftTime on
	/// the manager's own vote object.
	/// </summary>
	public HordeManager.Vote vote;

	/// <summary>
	/// Set by a row's vote button right before GUIEvent(1), which reads its id to send the vote.
	/// </summary>
	private HordeManager.Vote.Candidate selectCandidate;

	private SliderControl voteSlider;

	/// <summary>
	/// Full height of the scrolled content, one rects[9] row per candidate: for example 5
	/// candidates with 90-pixel rows give 450.
	/// </summary>
	private float voteTotalHeight;

	/// <summary>
	/// Scroll offset returned by the slider and used as the inner group's y in Window.
	/// </summary>
	private float voteY;

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_HordeVoteGUI;
		this.guiRes = new GUIResource("HordeVoteGUI", true, -1, -1);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		// Centres the window on screen: with a 1280-wide screen and an 800-wide layout, x is (1280
		// - 800) / 2 = 240.
		this.gdata.x = (Screen.width - this.gdata.width) / 2f;
		this.gdata.y = (Screen.height - this.gdata.height) / 2f;
		// Without a vote or a candidate array, the slider and total height stay unset; Window
		// still reads vote.des, so it relies on vote having been assigned here.
		if (Control.hordeManager.vote != null)
		{
			this.vote = Control.hordeManager.vote;
			if (this.vote.candidates == null)
			{
				return;
			}
			// The slider gets the list viewport rects[10] moved into screen coordinates by adding
			// the window origin, since input is measured on screen and not inside the GUI group.
			this.voteSlider = new SliderControl(new Rect(this.guiRes.rects[10].x + this.gdata.x, this.guiRes.rects[10].y + this.gdata.y, this.guiRes.rects[10].width, this.guiRes.rects[10].height), Control.inputManager, this.gdata, this.guiRes.rects[7].width, 0);
			this.voteTotalHeight = this.vote.candidates.Length * this.guiRes.rects[9].height;
		}
	}

	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.voteSlider = null;
		this.vote = null;
		this.selectCandidate = null;
	}

	public void Open()
	{
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus)
		{
			Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
			if (Control.inputManager.GetMouseButtonDown(0))
			{
				Rect rect = new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
				// A press anywhere outside the window closes it through the normal event path
				// rather than calling Close directly.
				if (!rect.Contains(scaledScreenMousePosition))
				{
					this.GUIEvent(0);
					return;
				}
			}
			if (this.voteSlider != null)
			{
				// Runs before the countdown so scrolling keeps working once the timer reaches
				// zero.
				this.voteY = this.voteSlider.SliderUpDown(this.voteTotalHeight, 0f, false);
			}
			if (this.vote != null)
			{
				// The countdown only moves while the window is shown and focused, and it is
				// clamped at zero so the displayed time never goes negative.
				this.vote.leftTime -= Time.deltaTime;
				if (this.vote.leftTime <= 0f)
				{
					this.vote.leftTime = 0f;
				}
			}
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int id)
	{
		GUI.DrawTexture(this.guiRes.rects[44], this.guiRes.images[44]);
		GUI.DrawTexture(this.guiRes.rects[45], this.guiRes.images[45]);
		MyGUI.Label(this.guiRes.rects[103], S._("盟主选拔"), CommonText.str28middleStyles[0], 1f, default(Color));
		GUI.Label(this.guiRes.rects[2], S._("候选人"), CommonText.str20middleStyles[0]);
		GUI.Label(this.guiRes.rects[19], S._("等级"), CommonText.str20middleStyles[0]);
		GUI.Label(this.guiRes.rects[20], S._("战力"), CommonText.str20middleStyles[0]);
		GUI.Label(this.guiRes.rects[21], S._("阵营战力榜"), CommonText.str20middleStyles[0]);
		GUI.Label(this.guiRes.rects[18], S._("支持率"), CommonText.str20middleStyles[0]);
		// During voting the header shows the remaining time; otherwise the same rows show the
		// previous round's result with a different bar layout.
		if (Control.hordeManager.isInVoteTime)
		{
			string text = string.Format("<color=green>{0}</color>", Utils.GetTime(this.vote.leftTime));
			GUI.Label(this.guiRes.rects[1], S._("剩余投票时间：") + text, CommonText.str18leftStyles[0]);
		}
		else
		{
			GUI.Label(this.guiRes.rects[1], S._("上轮投票结果"), CommonText.str18leftStyles[7]);
		}
		GUI.Label(this.guiRes.rects[25], this.vote.des, CommonText.str14leftStyles[0]);
		if (this.vote.candidates != null && this.vote.candidates.Length > 0)
		{
			// The outer group clips drawing to the list viewport; the inner group shifts by voteY
			// so the rows scroll inside it.
			GUI.BeginGroup(this.guiRes.rects[10]);
			GUI.BeginGroup(new Rect(0f, this.voteY, this.guiRes.rects[10].width, this.voteTotalHeight));
			for (int i = 0; i < this.vote.candidates.Length; i++)
			{
				// Layout rects are in window coordinates, but inside the groups the origin is the
				// viewport's corner, so the viewport origin is subtracted and each row adds its
				// index times the row height. With rects[10].y = 100 and 80-pixel rows, row 2 gets
				// rowY = -100 + 160 = 60.
				float rowX = -this.guiRes.rects[10].x;
				float rowY = -this.guiRes.rects[10].y + i * this.guiRes.rects[9].height;
				if (this.vote.candidates[i] != null)
				{
					GUI.DrawTexture(new Rect(this.guiRes.rects[8].x + rowX, this.guiRes.rects[8].y + rowY, this.guiRes.rects[8].width, this.guiRes.rects[8].height), this.guiRes.images[8]);
					GUI.DrawTexture(new Rect(this.guiRes.rects[17].x + rowX, this.guiRes.rects[17].y + rowY, this.guiRes.rects[17].width, this.guiRes.rects[17].height), this.guiRes.images[17]);
					GUI.DrawTexture(new Rect(this.guiRes.rects[29].x + rowX, this.guiRes.rects[29].y + rowY, this.guiRes.rects[29].width, this.guiRes.rects[29].height), CommonIcon.ProfessorIcon[this.vote.candidates[i].zhiye]);
					if (this.vote.candidates[i].vip > 0)
					{
						GUI.DrawTexture(new Rect(this.guiRes.rects[15].x + rowX, this.guiRes.rects[15].y + rowY, this.guiRes.rects[15].width, this.guiRes.rects[15].height), CommonTexture2.VipIcon[this.vote.candidates[i].vip]);
					}
					GUI.Label(new Rect(this.guiRes.rects[14].x + rowX, this.guiRes.rects[14].y + rowY, this.guiRes.rects[14].width, this.guiRes.rects[14].height), this.vote.candidates[i].name, CommonText.str24middleStyles[0]);
					GUI.Label(new Rect(this.guiRes.rects[3].x + rowX, this.guiRes.rects[3].y + rowY, this.guiRes.rects[3].width, this.guiRes.rects[3].height), this.vote.candidates[i].level.ToString(), CommonText.str22middleStyles[0]);
					GUI.Label(new Rect(this.guiRes.rects[4].x + rowX, this.guiRes.rects[4].y + rowY, this.guiRes.rects[4].width, this.guiRes.rects[4].height), this.vote.candidates[i].zhanli.ToString(), CommonText.str22middleStyles[0]);
					GUI.Label(new Rect(this.guiRes.rects[5].x + rowX, this.guiRes.rects[5].y + rowY, this.guiRes.rects[5].width, this.guiRes.rects[5].height), this.vote.candidates[i].zhanliRank.ToString(), CommonText.str24leftStyles[0]);
					if (Control.hordeManager.isInVoteTime)
					{
						GUI.DrawTexture(new Rect(this.guiRes.rects[26].x + rowX, this.guiRes.rects[26].y + rowY, this.guiRes.rects[26].width, this.guiRes.rects[26].height), this.guiRes.images[12]);
						// The bar width scales with supportRate as a fraction; 0.2534 draws about
						// a quarter of the full bar and labels it "25.34%".
						GUI.DrawTexture(new Rect(this.guiRes.rects[27].x + rowX, this.guiRes.rects[27].y + rowY, this.guiRes.rects[27].width * this.vote.candidates[i].supportRate, this.guiRes.rects[27].height), this.guiRes.images[13]);
						GUI.Label(new Rect(this.guiRes.rects[23].x + rowX, this.guiRes.rects[23].y + rowY, this.guiRes.rects[23].width, this.guiRes.rects[23].height), string.Format("{0:F2}", this.vote.candidates[i].supportRate * 100f) + "%", CommonText.str16middleStyles[0]);
						// With flag 0 the button is live only for players at or above the
						// manager's levelAver, otherwise grey; flag 1 always draws it grey, and
						// any other flag draws no button.
						if (this.vote.flag == 0)
						{
							if (PlayerManager.player.iLevel >= Control.hordeManager.levelAver)
							{
								// Requires the slider's IsClick to be true as well as the button
								// press before the vote is sent.
								if (MyGUI.Button(new Rect(this.guiRes.rects[56].x + rowX, this.guiRes.rects[56].y + rowY, this.guiRes.rects[56].width, this.guiRes.rects[56].height), S._("投票"), CommonStyle.buttonStyle11, default(Color)) && this.voteSlider.IsClick)
								{
									this.selectCandidate = this.vote.candidates[i];
									this.GUIEvent(1);
								}
							}
							else
							{
								Graphics.DrawGrayTexture(new Rect(this.guiRes.rects[56].x + rowX, this.guiRes.rects[56].y + rowY, this.guiRes.rects[56].width, this.guiRes.rects[56].height), CommonStyle.buttonStyle.normal.background);
								MyGUI.Label(new Rect(this.guiRes.rects[56].x + rowX, this.guiRes.rects[56].y + rowY, this.guiRes.rects[56].width, this.guiRes.rects[56].height), S._("投票"), CommonText.str24middleStyles[10], 1f, default(Color));
							}
						}
						else if (this.vote.flag == 1)
						{
							Graphics.DrawGrayTexture(new Rect(this.guiRes.rects[56].x + rowX, this.guiRes.rects[56].y + rowY, this.guiRes.rects[56].width, this.guiRes.rects[56].height), CommonStyle.buttonStyle.normal.background);
							MyGUI.Label(new Rect(this.guiRes.rects[56].x + rowX, this.guiRes.rects[56].y + rowY, this.guiRes.rects[56].width, this.guiRes.rects[56].height), S._("投票"), CommonText.str24middleStyles[10], 1f, default(Color));
						}
					}
					else
					{
						GUI.DrawTexture(new Rect(this.guiRes.rects[12].x + rowX, this.guiRes.rects[12].y + rowY, this.guiRes.rects[12].width, this.guiRes.rects[12].height), this.guiRes.images[12]);
						GUI.DrawTexture(new Rect(this.guiRes.rects[13].x + rowX, this.guiRes.rects[13].y + rowY, this.guiRes.rects[13].width * this.vote.candidates[i].supportRate, this.guiRes.rects[13].height), this.guiRes.images[13]);
						GUI.Label(new Rect(this.guiRes.rects[16].x + rowX, this.guiRes.rects[16].y + rowY, this.guiRes.rects[16].width, this.guiRes.rects[16].height), string.Format("{0:F2}", this.vote.candidates[i].supportRate * 100f) + "%", CommonText.str16middleStyles[0]);
					}
					// An invisible button over the whole row opens the social menu, but never for
					// the player's own entry; the candidate is passed as the menu's context
					// object.
					if (GUI.Button(new Rect(this.guiRes.rects[9].x + rowX, this.guiRes.rects[9].y + rowY, this.guiRes.rects[9].width, this.guiRes.rects[9].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.vote.candidates[i].id != PlayerManager.player.id && this.voteSlider.IsClick)
					{
						Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, this.vote.candidates[i], new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[1].ToArray(), string.Format("LV{0} {1}", this.vote.candidates[i].level, this.vote.candidates[i].name)));
					}
				}
			}
			GUI.EndGroup();
			GUI.EndGroup();
			// The shades are drawn after both groups close, so they use window coordinates and sit
			// over the edges of the clipped list.
			if (this.voteSlider.isNeedDrawTopShade)
			{
				GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
			}
			if (this.voteSlider.isNeedDrawEndShade)
			{
				GUI.DrawTexture(this.guiRes.rects[22], this.guiRes.images[22]);
			}
		}
	}

	private void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
	{
		// The menu returns the candidate it was given when Window opened it, so the cast depends
		// on that pairing; menu items not handled below do nothing.
		HordeManager.Vote.Candidate candidate = (HordeManager.Vote.Candidate)obj;
		switch (item)
		{
		case SocialMenuItem.checkPlayer:
			Control.playerManager.RequestOtherPlayerData(true, candidate.id, null);
			break;
		case SocialMenuItem.chat:
			ChatSystemGUI.SetToPrivateChat(candidate.id, candidate.name, (byte)candidate.zhiye);
			break;
		case SocialMenuItem.addFriend:
			SocialManager.Add(true, candidate.name, candidate.id, 1, null);
			break;
		case SocialMenuItem.blackList:
			SocialManager.Add(true, candidate.name, candidate.id, 2, null);
			break;
		case SocialMenuItem.mail:
			SocialGUI.WriteMailToPlayer(candidate.id, candidate.name, null);
			break;
		case SocialMenuItem.copyName:
			ChatMainGUI.Instance.InputContent += candidate.name;
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			break;
		}
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded before the focus and input-state check, so the GUI manager
		// sees it even when this method goes no further.
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		if (eventType == 0)
		{
			// Closing through the manager ends in Close and Free, which null gdata and stop Action
			// and Draw.
			Control.guiManager.CloseGUI(GUIDef.GUI_HordeVoteGUI);
		}
		else if (eventType == 1)
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
			// Uses selectCandidate, which Window set in the same frame the button was pressed.
			Control.hordeManager.HandleVote(true, this.selectCandidate.id, null);
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.voteSlider != null)
		{
			// The slider has its own focus flag, so focus is forwarded to keep scrolling in step
			// with the window.
			this.voteSlider.SetFoucs(ok);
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
