/*
 * Shows a panel that animates a change in the player's ZhanLi, then hides itself.
 * CheckPlayerZhanLiChange takes the difference between iPlayerTotalZhanLi and iPlayerStoreZhanLi,
 * resets the animation state and opens the panel when the difference is non-zero. Each Draw call
 * then counts the displayed number up toward the magnitude of that difference. Once the number is
 * reached, it holds for fDrawTime seconds and then calls Close. The stored value is synced to the
 * total, so the next check measures from the new baseline.
 */
using System;
using UnityEngine;

public class ForceChangeGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private bool isShowZhanLiChange;

	private int iStoreZhanLiChange;

	private float fZhanLiChange;

	private float fZhanLiShowTime;

	/// <summary>
	/// Seconds the finished number stays on screen before the panel closes.
	/// </summary>
	private float fDrawTime = 4f;

	/// <summary>
	/// Seconds the count-up takes, whatever the size of the change.
	/// </summary>
	private float fCalculateTime = 2f;

	private static ForceChangeGUI instance = null;

	public static ForceChangeGUI Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ForceChangeGUI();
			}
			return instance;
		}
	}

	public ForceChangeGUI()
	{
		this.Init();
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_ForceChangeGUI;
		this.guiRes = new GUIResource("ForceChangeGUI", true, 0, 0);
		this.gdata.width = (float)this.guiRes.width;
		this.gdata.height = (float)this.guiRes.height;
		this.gdata.x = (Screen.width - this.gdata.width) * 0.5f;
		// Centres the panel horizontally. Vertically it is centred and then raised by two panel
		// heights.
		this.gdata.y = (Screen.height - this.gdata.height) * 0.5f - 2f * this.gdata.height;
	}

	public void Open()
	{
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.gdata.isShow = false;
		this.isShowZhanLiChange = false;
		this.iStoreZhanLiChange = 0;
	}

	public void Action()
	{
	}

	public void Draw()
	{
		if (this.gdata == null || !this.gdata.isShow)
		{
			return;
		}
		GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
		this.DrawPlayerZhanLiChange(this.gdata.id);
		GUI.EndGroup();
	}

	private void DrawPlayerZhanLiChange(int id)
	{
		if (!this.isShowZhanLiChange)
		{
			return;
		}
		GUI.DrawTexture(this.guiRes.rects[14], this.guiRes.images[14]);
		GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
		if (this.iStoreZhanLiChange > 0)
		{
			if (this.fZhanLiChange < this.iStoreZhanLiChange)
			{
				// Steps by the change divided by fCalculateTime per second. For a change of 100
				// that is 50 per second, so the target is reached after about 2 seconds.
				this.fZhanLiChange += Time.deltaTime * this.iStoreZhanLiChange / this.fCalculateTime;
			}
			else
			{
				this.fZhanLiChange = this.iStoreZhanLiChange;
				// Syncing the stored value makes the next CheckPlayerZhanLiChange measure from
				// this total. Until the total moves again, it sees a difference of 0.
				PlayerManager.player.iPlayerStoreZhanLi = PlayerManager.player.iPlayerTotalZhanLi;
				this.fZhanLiShowTime += Time.deltaTime;
			}
			// The show timer only advances after the count-up finishes. With the defaults, a
			// change stays visible for about 2 + 4 seconds.
			if (this.fZhanLiShowTime >= this.fDrawTime)
			{
				this.isShowZhanLiChange = false;
				this.Close();
				return;
			}
			GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
			GUI.DrawTexture(this.guiRes.rects[10], this.guiRes.images[10]);
			// Offsets x by digit count times digit width. For example, 250 has three digits, so it
			// shifts by three widths of rects[3].
			float numberOffset = ((int)this.fZhanLiChange).ToString().Length * (float)this.guiRes.rects[3].width;
			Graphics.DrawBattleNumber((int)this.fZhanLiChange, 1f, (float)this.guiRes.rects[3].x + numberOffset, (float)this.guiRes.rects[3].y, (float)this.guiRes.rects[3].width, (float)this.guiRes.rects[3].height, CommonTexture2.NumberStyle7);
			return;
		}
		else if (this.iStoreZhanLiChange < 0)
		{
			// Negative changes count up their absolute value. They are drawn with other textures
			// and NumberStyle6.
			if (this.fZhanLiChange < Mathf.Abs((float)this.iStoreZhanLiChange))
			{
				this.fZhanLiChange += Time.deltaTime * Mathf.Abs((float)this.iStoreZhanLiChange) / this.fCalculateTime;
			}
			else
			{
				this.fZhanLiChange = Mathf.Abs(this.iStoreZhanLiChange);
				PlayerManager.player.iPlayerStoreZhanLi = PlayerManager.player.iPlayerTotalZhanLi;
				this.fZhanLiShowTime += Time.deltaTime;
			}
			if (this.fZhanLiShowTime >= this.fDrawTime)
			{
				this.isShowZhanLiChange = false;
				this.Close();
				return;
			}
			GUI.DrawTexture(this.guiRes.rects[1], this.guiRes.images[1]);
			GUI.DrawTexture(this.guiRes.rects[8], this.guiRes.images[8]);
			float numberOffset = ((int)this.fZhanLiChange).ToString().Length * (float)this.guiRes.rects[3].width;
			Graphics.DrawBattleNumber((int)this.fZhanLiChange, 1f, (float)this.guiRes.rects[3].x + numberOffset, (float)this.guiRes.rects[3].y, (float)this.guiRes.rects[3].width, (float)this.guiRes.rects[3].height, CommonTexture2.NumberStyle6);
			return;
		}
		else if (this.iStoreZhanLiChange == 0)
		{
			this.fZhanLiShowTime += Time.deltaTime;
			// With no change, the label closes after half of fDrawTime, 2 seconds by default.
			if (this.fZhanLiShowTime >= this.fDrawTime / 2f)
			{
				this.isShowZhanLiChange = false;
				this.Close();
				return;
			}
			MyGUI.Label(this.guiRes.rects[9], S._("战力无变化"), CommonText.str30middleStyles[0], 1f, default(Color));
		}
	}

	public bool CheckPlayerZhanLiChange()
	{
		this.isShowZhanLiChange = false;
		// The sign of this difference selects the branch in DrawPlayerZhanLiChange. The return
		// value reports whether the panel was opened.
		this.iStoreZhanLiChange = PlayerManager.player.iPlayerTotalZhanLi - PlayerManager.player.iPlayerStoreZhanLi;
		this.fZhanLiChange = 0f;
		this.fZhanLiShowTime = 0f;
		if (this.iStoreZhanLiChange != 0)
		{
			this.isShowZhanLiChange = true;
			this.Open();
		}
		return this.isShowZhanLiChange;
	}

	public void GUIEvent(int eventType)
	{
		if (eventType == 0)
		{
			this.isShowZhanLiChange = false;
			Control.guiManager.CloseGUI(GUIDef.GUI_ForceChangeGUI);
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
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
