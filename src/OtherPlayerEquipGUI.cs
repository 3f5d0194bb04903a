/*
 * Shows another player's equipment and fashion items, along with that player's name, level, camp,
 * guild, VIP icon, total power and a rendered 3D model, all read from
 * PlayerManager.targetPlayerData. Init must run first: it builds the GuiData, the layout resource,
 * the button styles and the slot rectangles. Open then shows the panel and requests the player's
 * model through InitModelView, and SetModelToShow wraps the GameObject it is given in a ModelView.
 * Each frame, Draw renders either the equipment grid or the fashion grid, and slot clicks and tab
 * clicks go through GUIEvent. Close calls Free, which releases the layout, textures, model and
 * icons, so the panel needs Init again before it can reopen.
 */
using System.Collections.Generic;
using UnityEngine;

public class OtherPlayerEquipGUI : IGUI
{
	/// <summary>
	/// Layout resource that holds the indexed rects and images used for every draw call; it is null
	/// after Free.
	/// </summary>
	private GUIResource guiRes;
	private GuiData gdata;
	private int startX;
	private int startY;
	private bool isShowEquipWindow = true;
	private bool isAllFashionShow = true;
	/// <summary>
	/// Slot selected in whichever grid is showing, or -1 when none is. The equipment and fashion
	/// grids share this index, so switching tabs resets it.
	/// </summary>
	private int iSelectIndex = -1;
	private FullScreenGUI fullGUI;
	private GuiData fullGuiData;
	private ModelView modelView;
	private GameObject player;
	/// <summary>
	/// Item behind the last clicked slot; GUIEvent reads it for events 1 and 3.
	/// </summary>
	private Props curSelectPrpos;
	private GUIStyle FashionBtnStyle;
	private GUIStyle AttrBtnStyle;
	private Rect[] EquipRects;
	private Texture2D[] EquipGrayTexture;
	/// <summary>
	/// Four gem rectangles for each of the eight equipment slots, offset by the same grid step as
	/// their slot.
	/// </summary>
	private Rect[][] EquipStonesRect;
	private Rect[] FashionRects;
	private Texture2D[] FashionGrayTexture;

	public OtherPlayerEquipGUI(bool isRight)
	{
		if (isRight)
		{
			this.startX = 565;
			this.startY = 0;
		}
		else
		{
			this.startX = 0;
			this.startY = 0;
		}
	}

	public void SetGUIResourceList()
	{
		// Needs Init to have run, since guiRes is created there.
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Open()
	{
		// Dereferences gdata, so this fails unless Init has run since the last Free.
		this.gdata.isShow = true;
		if (this.fullGUI == null)
		{
			// The full-screen GUI is looked up once and cached; its position later offsets the
			// model view in SetModelToShow.
			this.fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
		}
		if (this.fullGUI != null)
		{
			this.fullGuiData = this.fullGUI.GetGUIData();
		}
		this.InitModelView();
	}

	public void Close()
	{
		this.Free();
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_OtherPlayerEquipGUI;
		this.guiRes = new GUIResource("OtherPlayerEquipGUI", true, this.startX, this.startY);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = (int)this.guiRes.width;
		this.gdata.height = (int)this.guiRes.height;
		// Both tab-style buttons load separate up/down textures here, and Free unloads them again.
		this.FashionBtnStyle = new GUIStyle();
		this.FashionBtnStyle.normal.textColor = CommonText.textColors[0];
		this.FashionBtnStyle.normal.background = Resource.LoadUI("ui_renwu_shizhuang_up", typeof(Texture2D)) as Texture2D;
		this.FashionBtnStyle.active.textColor = CommonText.textColors[0x13];
		this.FashionBtnStyle.active.background = Resource.LoadUI("ui_renwu_shizhuang_down", typeof(Texture2D)) as Texture2D;
		this.FashionBtnStyle.alignment = TextAnchor.MiddleCenter;
		this.FashionBtnStyle.font = CommonFont.commonFont;
		this.FashionBtnStyle.fontSize = CommonFont.Size24;
		this.AttrBtnStyle = new GUIStyle();
		this.AttrBtnStyle.normal.textColor = CommonText.textColors[0];
		this.AttrBtnStyle.normal.background = Resource.LoadUI("ui_renwu_shuxing_up", typeof(Texture2D)) as Texture2D;
		this.AttrBtnStyle.active.textColor = CommonText.textColors[0x13];
		this.AttrBtnStyle.active.background = Resource.LoadUI("ui_renwu_shuxing_down", typeof(Texture2D)) as Texture2D;
		this.AttrBtnStyle.alignment = TextAnchor.MiddleCenter;
		this.AttrBtnStyle.font = CommonFont.commonFont;
		this.AttrBtnStyle.fontSize = CommonFont.Size22;
		this.EquipRects = new Rect[8];
		this.EquipGrayTexture = new Texture2D[8];
		this.EquipStonesRect = new Rect[8][];
		// Lays the eight equipment slots out in two columns. For i = 5: column 5 % 2 = 1, so x is
		// one cell width; row (5 - 1) / 2 = 2, so y is two cell heights.
		for (int i = 0; i < 8; i++)
		{
			float x = (i % 2) * this.guiRes.rects[0x2f].width;
			float y = ((i - (i % 2)) / 2) * this.guiRes.rects[0x2f].height;
			this.EquipRects[i] = new Rect(this.guiRes.rects[5].x + x, this.guiRes.rects[5].y + y, this.guiRes.rects[5].width, this.guiRes.rects[5].height);
			this.EquipStonesRect[i] = new Rect[4];
			this.EquipStonesRect[i][0] = new Rect(this.guiRes.rects[0x1d].x + x, this.guiRes.rects[0x1d].y + y, this.guiRes.rects[0x1d].width, this.guiRes.rects[0x1d].height);
			this.EquipStonesRect[i][1] = new Rect(this.guiRes.rects[30].x + x, this.guiRes.rects[30].y + y, this.guiRes.rects[30].width, this.guiRes.rects[30].height);
			this.EquipStonesRect[i][2] = new Rect(this.guiRes.rects[0x20].x + x, this.guiRes.rects[0x20].y + y, this.guiRes.rects[0x20].width, this.guiRes.rects[0x20].height);
			this.EquipStonesRect[i][3] = new Rect(this.guiRes.rects[0x21].x + x, this.guiRes.rects[0x21].y + y, this.guiRes.rects[0x21].width, this.guiRes.rects[0x21].height);
		}
		// Gray placeholder for each equipment slot, indexed by slot position and drawn when the
		// equipped item's id is 0 or less.
		this.EquipGrayTexture[0] = this.guiRes.images[5];
		this.EquipGrayTexture[1] = this.guiRes.images[7];
		this.EquipGrayTexture[2] = this.guiRes.images[8];
		this.EquipGrayTexture[3] = this.guiRes.images[9];
		this.EquipGrayTexture[4] = this.guiRes.images[13];
		this.EquipGrayTexture[5] = this.guiRes.images[6];
		this.EquipGrayTexture[6] = this.guiRes.images[10];
		this.EquipGrayTexture[7] = this.guiRes.images[0x16];
		// Five fashion slots use the same two-column step, so slot 4 sits alone in the first
		// column of the third row.
		this.FashionRects = new Rect[5];
		this.FashionGrayTexture = new Texture2D[5];
		this.FashionGrayTexture[0] = this.guiRes.images[0x29];
		this.FashionGrayTexture[1] = this.guiRes.images[0x2d];
		this.FashionGrayTexture[2] = this.guiRes.images[0x2b];
		this.FashionGrayTexture[3] = this.guiRes.images[0x2a];
		this.FashionGrayTexture[4] = this.guiRes.images[40];
		for (int j = 0; j < 5; j++)
		{
			float x = (j % 2) * this.guiRes.rects[0x2f].width;
			float y = ((j - (j % 2)) / 2) * this.guiRes.rects[0x2f].height;
			this.FashionRects[j] = new Rect(this.guiRes.rects[0x29].x + x, this.guiRes.rects[0x29].y + y, this.guiRes.rects[0x29].width, this.guiRes.rects[0x29].height);
		}
	}

	private void InitModelView()
	{
		// Builds a model request from the target player's data and does nothing when there is no
		// target.
		if (PlayerManager.targetPlayerData != null)
		{
			ModelViewSync item = new ModelViewSync();
			item.iInGUI = 0x9d;
			item.iModelId = PlayerManager.targetPlayerData.id;
			item.strModelName = PlayerManager.targetPlayerData.strBaseModle;
			Debuger.Log("model.strModelName = " + item.strModelName);
			item.strName = PlayerManager.targetPlayerData.strName;
			item.fSize = 1f;
			item.elements = new Dictionary<string, CharacterElement>();
			// Starts from the base head, body and weapon models; a fashion entry with a positive
			// iPropsId replaces the matching one.
			string strCloth = PlayerManager.targetPlayerData.strBaseModle_TouBu;
			string body = PlayerManager.targetPlayerData.strBaseModle_ShenTi;
			string weapon = PlayerManager.targetPlayerData.strBaseModle_WuQi;
			// Elements are only added for positions found in dressFashion. For positions 1, 2 and
			// 4, a matching entry adds either its fashion model or the base model. For positions 3
			// and 5, only an entry with a positive iPropsId adds anything.
			if (PlayerManager.targetPlayerData.dressFashion != null)
			{
				for (int i = 0; i < PlayerManager.targetPlayerData.dressFashion.Length; i++)
				{
					if (PlayerManager.targetPlayerData.dressFashion[i] != null)
					{
						if (PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[1])
						{
							if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0)
							{
								strCloth = PlayerManager.targetPlayerData.dressFashion[i].strModel;
							}
							CharacterDownloader.ModifyCharacterElement(ref item.elements, strCloth, string.Empty);
						}
						if (PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[2])
						{
							if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0)
							{
								body = PlayerManager.targetPlayerData.dressFashion[i].strModel;
							}
							CharacterDownloader.ModifyCharacterElement(ref item.elements, body, string.Empty);
						}
						if (PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[4])
						{
							if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0)
							{
								weapon = PlayerManager.targetPlayerData.dressFashion[i].strModel;
							}
							CharacterDownloader.ModifyCharacterElement(ref item.elements, weapon, string.Empty);
						}
						if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0)
						{
							if (PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[3])
							{
								CharacterDownloader.ModifyCharacterElement(ref item.elements, PlayerManager.targetPlayerData.dressFashion[i].strModel, string.Empty);
							}
							if (PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[5])
							{
								CharacterDownloader.ModifyCharacterElement(ref item.elements, PlayerManager.targetPlayerData.dressFashion[i].strModel, string.Empty);
							}
						}
					}
				}
			}
			// The request goes to the asset manager here; this method never receives a model
			// object directly.
			Control.assetManager.SetActorBornAsset(item);
		}
	}

	public void SetModelToShow(GameObject obj)
	{
		this.player = obj;
		this.player.AddComponent("IdleSwitch");
		float x = this.guiRes.rects[11].x;
		float y = this.guiRes.rects[11].y;
		// The model view rectangle is rect 11 shifted by the full-screen GUI origin when one was
		// found in Open. ShowMainWindow still draws the render target at the unshifted rect 11.
		if (this.fullGuiData != null)
		{
			x += this.fullGuiData.x;
			y += this.fullGuiData.y;
		}
		// The view renders into a buffer that ShowMainWindow draws as a texture.
		this.modelView = new ModelView(new Rect(x, y, this.guiRes.rects[11].width, this.guiRes.rects[11].height), this.player, 1.3f, ViewMode.RenderBufferMode, 0.7f, 0x400, 0x400, 0f);
		if ((PlayerManager.targetPlayerData != null) && (this.player != null))
		{
			// Tints the weapon and body parts with colors taken from the target's weapon and body
			// star levels.
			Utils.ChangeSkinRimColor(this.player, Control.equipmentManager.GetEquipColor(PlayerManager.targetPlayerData.iWeaponStarLevel), "wq");
			Utils.ChangeSkinRimColor(this.player, Control.equipmentManager.GetEquipColor(PlayerManager.targetPlayerData.iBodyStarLevel), "yf");
		}
	}

	private void FreeModelView()
	{
		// The player object is only destroyed when a model view exists.
		if (this.modelView != null)
		{
			this.modelView.Free();
			this.modelView = null;
			Object.Destroy(this.player);
			this.player = null;
		}
	}

	private void Free()
	{
		this.gdata = null;
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		if (this.FashionBtnStyle != null)
		{
			Resources.UnloadAsset(this.FashionBtnStyle.normal.background);
			Resources.UnloadAsset(this.FashionBtnStyle.active.background);
		}
		if (this.AttrBtnStyle != null)
		{
			Resources.UnloadAsset(this.AttrBtnStyle.normal.background);
			Resources.UnloadAsset(this.AttrBtnStyle.active.background);
		}
		this.FreeModelView();
		this.FreeIcons();
	}

	public void Action()
	{
		if ((this.gdata != null) && this.gdata.isFocus)
		{
			if (this.modelView != null)
			{
				this.modelView.Update();
			}
		}
	}

	public void Draw()
	{
		if ((this.gdata != null) && this.gdata.isShow)
		{
			this.ShowMainWindow();
		}
	}

	private void ShowMainWindow()
	{
		GUI.DrawTexture(this.guiRes.rects[0x25], this.guiRes.images[0x25]);
		GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[2]);
		GUI.DrawTexture(this.guiRes.rects[0x24], this.guiRes.images[0x24]);
		if (this.modelView != null)
		{
			this.modelView.Show();
			if (this.modelView.RenderTarget)
			{
				GUI.DrawTexture(this.guiRes.rects[11], this.modelView.RenderTarget);
			}
		}
		if (PlayerManager.targetPlayerData != null)
		{
			GUI.DrawTexture(this.guiRes.rects[0x26], this.guiRes.images[3]);
			GUI.Label(this.guiRes.rects[0x17], string.Format(S._("<color={0}>阵营：</color>{1}"), CommonText.strTextColors[12], EnumManager.strEnumCamp[(int) PlayerManager.targetPlayerData.bCamp]), CommonText.str22leftStyles[0]);
			GUI.DrawTexture(this.guiRes.rects[3], this.guiRes.images[3]);
			string str = S._("无");
			if ((PlayerManager.targetPlayerData.strGongHuiName != null) && (PlayerManager.targetPlayerData.strGongHuiName.Length > 0))
			{
				str = PlayerManager.targetPlayerData.strGongHuiName;
			}
			GUI.Label(this.guiRes.rects[0x18], string.Format(S._("<color={0}>公会：</color>{1}"), CommonText.strTextColors[12], str), CommonText.str22leftStyles[0]);
			GUI.DrawTexture(this.guiRes.rects[0x22], this.guiRes.images[0x22]);
			MyGUI.Label(this.guiRes.rects[0x19], PlayerManager.targetPlayerData.strName, CommonText.str30middleStyles[10], 1f, new Color());
			MyGUI.Label(this.guiRes.rects[0x23], "Lv." + PlayerManager.targetPlayerData.iPlayerLevel, CommonText.str24middleStyles[5], 1f, new Color());
			// VipIcon is indexed directly by VIP level, and level 0 draws no icon.
			if (PlayerManager.targetPlayerData.iVipLevel > 0)
			{
				GUI.DrawTexture(this.guiRes.rects[1], CommonTexture2.VipIcon[PlayerManager.targetPlayerData.iVipLevel]);
			}
			GUI.DrawTexture(this.guiRes.rects[0x1f], this.guiRes.images[0x1f]);
			GUI.DrawTexture(this.guiRes.rects[0x2c], this.guiRes.images[0x2c]);
			MyGUI.Label(this.guiRes.rects[0x2e], PlayerManager.targetPlayerData.iPlayerTotalZhanLi.ToString(), CommonText.str28middleStyles[0], 1f, new Color());
		}
		// The same button rectangle and style switch between the two grids. Event 2 opens fashion
		// and event 4 returns to equipment.
		if (this.isShowEquipWindow)
		{
			this.ShowEquipWindow();
			if (MyGUI.Button(this.guiRes.rects[12], S._("时装"), this.FashionBtnStyle, new Color()))
			{
				this.GUIEvent(2);
				// Returns right after switching tabs, so the attribute button is skipped for that
				// frame.
				return;
			}
		}
		else
		{
			this.ShowFashionWindow();
			if (MyGUI.Button(this.guiRes.rects[12], S._("装备"), this.FashionBtnStyle, new Color()))
			{
				this.GUIEvent(4);
				return;
			}
		}
		// The attribute button is drawn, but its result is not used.
		MyGUI.Button(this.guiRes.rects[0x1b], S._("属性"), this.AttrBtnStyle, new Color());
	}

	private void ShowEquipWindow()
	{
		// Every slot first gets an empty frame; equipped entries are then drawn over it.
		for (int i = 0; i < this.EquipRects.Length; i++)
		{
			GUI.DrawTexture(this.EquipRects[i], this.guiRes.images[14]);
		}
		if ((PlayerManager.targetPlayerData != null) && (PlayerManager.targetPlayerData.dressEquip != null))
		{
			// The slot position is the index in dressEquip, so entry k uses EquipRects[k] and
			// EquipGrayTexture[k].
			for (int k = 0; k < PlayerManager.targetPlayerData.dressEquip.Length; k++)
			{
				if (PlayerManager.targetPlayerData.dressEquip[k] != null)
				{
					if (PlayerManager.targetPlayerData.dressEquip[k].id <= 0L)
					{
						GUI.DrawTexture(this.EquipRects[k], this.EquipGrayTexture[k]);
					}
					else
					{
						// An item with a positive id draws a quality-colored background, its
						// picture if loaded, four empty gem frames, and then gem icons on top.
						GUI.DrawTexture(this.EquipRects[k], CommonTexture2.PropsColorBGSquare[PlayerManager.targetPlayerData.dressEquip[k].iQuality]);
						if (PlayerManager.targetPlayerData.dressEquip[k].texPicture != null)
						{
							GUI.DrawTexture(this.EquipRects[k], PlayerManager.targetPlayerData.dressEquip[k].texPicture);
						}
						for (int i = 0; i < this.EquipStonesRect[k].Length; i++)
						{
							GUI.DrawTexture(this.EquipStonesRect[k][i], this.guiRes.images[0x1d]);
						}
						if (PlayerManager.targetPlayerData.dressEquip[k].aStonesAttr != null)
						{
							int length = PlayerManager.targetPlayerData.dressEquip[k].aStonesAttr.Length;
							for (int m = 0; m < length; m++)
							{
								// Gems past the fourth, or with iPropsId of 0 or less, are
								// skipped.
								if ((PlayerManager.targetPlayerData.dressEquip[k].aStonesAttr[m].iPropsId > 0) && (m < this.EquipStonesRect[k].Length))
								{
									if (PlayerManager.targetPlayerData.dressEquip[k].aStonesAttr[m].texIcon != null)
									{
										GUI.DrawTexture(this.EquipStonesRect[k][m], PlayerManager.targetPlayerData.dressEquip[k].aStonesAttr[m].texIcon);
									}
								}
							}
						}
					}
					// The invisible button covers the whole slot. The selection frame is drawn
					// after it, so the highlight also appears in the frame where the click
					// happens.
					if (GUI.Button(this.EquipRects[k], string.Empty, CommonStyle.rectEmptyButtonStyle))
					{
						this.iSelectIndex = k;
						this.curSelectPrpos = PlayerManager.targetPlayerData.dressEquip[k];
						this.GUIEvent(1);
					}
					if (k == this.iSelectIndex)
					{
						GUI.DrawTexture(this.EquipRects[k], CommonTexture2.SelectFrameSquare);
					}
				}
			}
		}
	}

	private void ShowFashionWindow()
	{
		for (int i = 0; i < this.FashionRects.Length; i++)
		{
			GUI.DrawTexture(this.FashionRects[i], this.guiRes.images[14]);
		}
		// Same pattern as ShowEquipWindow, except a fashion slot counts as empty when iPropsId is
		// 0 or less, and there are no gems.
		if ((PlayerManager.targetPlayerData != null) && (PlayerManager.targetPlayerData.dressFashion != null))
		{
			for (int j = 0; j < PlayerManager.targetPlayerData.dressFashion.Length; j++)
			{
				if (PlayerManager.targetPlayerData.dressFashion[j] != null)
				{
					if (PlayerManager.targetPlayerData.dressFashion[j].iPropsId <= 0)
					{
						GUI.DrawTexture(this.FashionRects[j], this.FashionGrayTexture[j]);
					}
					else
					{
						GUI.DrawTexture(this.FashionRects[j], CommonTexture2.PropsColorBGSquare[PlayerManager.targetPlayerData.dressFashion[j].iQuality]);
						if (PlayerManager.targetPlayerData.dressFashion[j].texPicture != null)
						{
							GUI.DrawTexture(this.FashionRects[j], PlayerManager.targetPlayerData.dressFashion[j].texPicture);
						}
					}
					// A click selects the slot and raises event 3, which opens details only for a
					// slot with a positive iPropsId.
					if (GUI.Button(this.FashionRects[j], string.Empty, CommonStyle.rectEmptyButtonStyle))
					{
						this.iSelectIndex = j;
						this.curSelectPrpos = PlayerManager.targetPlayerData.dressFashion[j];
						this.GUIEvent(3);
					}
					if (j == this.iSelectIndex)
					{
						GUI.DrawTexture(this.FashionRects[j], CommonTexture2.SelectFrameSquare);
					}
				}
			}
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
		Control.guiManager.currentGUIEventType = eventType;
		// The event is only acted on when the panel has focus and the input manager's GetState
		// returns true; a click sound plays first.
		if (this.gdata.isFocus && Control.inputManager.GetState())
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
			if (eventType == 1)
			{
				// Equipment details are requested by item instance id together with the target
				// player's id; empty slots (id 0 or less) open nothing.
				if (this.curSelectPrpos.id > 0L)
				{
					Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, this.curSelectPrpos.id, -1, PlayerManager.targetPlayerData.id, null, new EnumMenu[0]);
				}
			}
			else if (eventType == 2)
			{
				// The selection is cleared when switching tabs, so an index from one grid does not
				// highlight a slot in the other.
				this.iSelectIndex = -1;
				this.isShowEquipWindow = false;
			}
			else if (eventType == 3)
			{
				if (this.curSelectPrpos.iPropsId > 0)
				{
					// Fashion details are requested by iPropsId alone, with -1 for the instance id
					// and the player id.
					Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, this.curSelectPrpos.iPropsId, -1, null, new EnumMenu[0]);
				}
			}
			else if (eventType == 4)
			{
				this.iSelectIndex = -1;
				this.isShowEquipWindow = true;
			}
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
	}

	private void FreeIcons()
	{
		if (PlayerManager.targetPlayerData != null)
		{
			int num;
			if (PlayerManager.targetPlayerData.dressEquip != null)
			{
				for (int i = 0; i < PlayerManager.targetPlayerData.dressEquip.Length; i++)
				{
					if ((PlayerManager.targetPlayerData.dressEquip[i] != null) && (PlayerManager.targetPlayerData.dressEquip[i].id > 0L))
					{
						if (PlayerManager.targetPlayerData.dressEquip[i].texPicture != null)
						{
							Resource.FreeIcon(PlayerManager.targetPlayerData.dressEquip[i].strPictureName);
						}
						if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr != null)
						{
							num = PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr.Length;
							for (int j = 0; j < num; j++)
							{
								// A gem's icon is freed only when its iPropsId is positive and its
								// texture is loaded.
								if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].iPropsId > 0)
								{
									if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].texIcon != null)
									{
										Resource.FreeIcon(PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].strIcon);
									}
								}
							}
						}
					}
				}
			}
			if (PlayerManager.targetPlayerData.dressFashion != null)
			{
				for (num = 0; num < PlayerManager.targetPlayerData.dressFashion.Length; num++)
				{
					if ((PlayerManager.targetPlayerData.dressFashion[num] != null) && (PlayerManager.targetPlayerData.dressFashion[num].iPropsId > 0))
					{
						if (PlayerManager.targetPlayerData.dressFashion[num].texPicture != null)
						{
							Resource.FreeIcon(PlayerManager.targetPlayerData.dressFashion[num].strPictureName);
						}
					}
				}
			}
		}
	}
}
