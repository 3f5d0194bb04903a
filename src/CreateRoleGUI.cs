/*
 * Lets the player pick a profession from PlayerManager.CanCreateRoleList, preview its model and
 * submit a nickname to create a role. Init builds one row of rects per entry and loads each
 * entry's colour and gray photo. Free releases them, so Init and Close come in pairs. The list
 * scrolls vertically through a SliderControl, and dragging turns PlayerManager.curShowRoleGameObj.
 * GUIEvent routes the row, return, random-name and create clicks to playerManager calls keyed by
 * curShowIndex.
 */
using System;
using UnityEngine;

public class CreateRoleGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private string rolename = string.Empty;

	private bool isNicknameTrue;

	private string usernameTips = S._("昵称长度不符或存在非法字符!");

	/// <summary>
	/// While false, GUIEvent ignores every click. SetUIEnable sets it and shows NetworkReqGUI while
	/// it is false.
	/// </summary>
	private bool guiEnable = true;

	private Rect[] rectSelect;

	private Rect[] rectUnSelect;

	private Rect[] rectName;

	private Rect[] rectIcon;

	private SliderControl slider;

	private float fSliderY;

	private float fTotalHeight;

	/// <summary>
	/// Row whose model is shown and drawn highlighted. It is 0 by default, and StartToShow sets it
	/// to -1 for an empty list.
	/// </summary>
	private int curShowIndex;

	/// <summary>
	/// Row clicked last. ChangeToShow moves to it when it differs from curShowIndex.
	/// </summary>
	private int wantoShowIndex;

	private float rotateY;

	private bool isMouseInSliderArea;

	/// <summary>
	/// Time of the last applied rotation, used to space drag steps more than 0.01 s apart.
	/// </summary>
	private float fMouseDownTimeStore;

	private Vector2 posMouseDown;

	private Rect rectSliderArea;

	private float lastSharkTime;

	private InputManager inputManager = Control.inputManager;

	private float sharkSpaceTime = 6f;

	/// <summary>
	/// Camera position captured in Init and written back on every Action frame, so the main camera
	/// does not move while this view runs.
	/// </summary>
	private Vector3 cameraPos;

	private string strCloseModel;

	public CreateRoleGUI(string strColseModel = null)
	{
		this.strCloseModel = strColseModel;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Open()
	{
		this.gdata.isShow = true;
		this.StartToShow(this.strCloseModel);
	}

	public void Close()
	{
		this.Free();
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_CreateRoleGUI;
		this.guiRes = new GUIResource("CreateRoleGUI", true, -1, -1);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.gdata.ForceShowScene = true;
		int num = (PlayerManager.CanCreateRoleList != null) ? PlayerManager.CanCreateRoleList.Count : 0;
		this.rectSelect = new Rect[num];
		this.rectUnSelect = new Rect[num];
		this.rectName = new Rect[num];
		this.rectIcon = new Rect[num];
		if (PlayerManager.CanCreateRoleList != null)
		{
			for (int i = 0; i < PlayerManager.CanCreateRoleList.Count; i++)
			{
				// Each row reuses the template rects, moved into the list viewport rects[8] and
				// shifted down by i row heights (rects[9].height). Example: with rects[8] at y 100
				// and rows 90 high, row 2's parts sit 80 below their template's y.
				float rowOffsetX = -this.guiRes.rects[8].x;
				float rowOffsetY = -this.guiRes.rects[8].y + i * this.guiRes.rects[9].height;
				this.rectSelect[i] = new Rect(this.guiRes.rects[2].x + rowOffsetX, this.guiRes.rects[2].y + rowOffsetY, this.guiRes.rects[2].width, this.guiRes.rects[2].height);
				this.rectUnSelect[i] = new Rect(this.guiRes.rects[9].x + rowOffsetX, this.guiRes.rects[9].y + rowOffsetY, this.guiRes.rects[9].width, this.guiRes.rects[9].height);
				this.rectName[i] = new Rect(this.guiRes.rects[7].x + rowOffsetX, this.guiRes.rects[7].y + rowOffsetY, this.guiRes.rects[7].width, this.guiRes.rects[7].height);
				this.rectIcon[i] = new Rect(this.guiRes.rects[24].x + rowOffsetX, this.guiRes.rects[24].y + rowOffsetY, this.guiRes.rects[24].width, this.guiRes.rects[24].height);
			}
		}
		this.LoadOrFreeIcon(true);
		this.lastSharkTime = Time.time;
		if (Camera.main)
		{
			this.cameraPos = Camera.main.transform.position;
		}
		if (PlayerManager.CanCreateRoleList != null && PlayerManager.CanCreateRoleList.Count > 0)
		{
			this.rotateY = PlayerManager.CanCreateRoleList[0].dir.y;
		}
		this.rectSliderArea = new Rect(0f, 0f, Screen.width, Screen.width);
		// Scroll content height is one row per entry, which matches the row offsets above.
		this.fTotalHeight = num * this.guiRes.rects[9].height;
		this.slider = new SliderControl(new Rect((float)this.gdata.x + this.guiRes.rects[8].x, (float)this.gdata.y + this.guiRes.rects[8].y, this.guiRes.rects[8].width, this.guiRes.rects[8].height), Control.inputManager, null);
	}

	private void Free()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.LoadOrFreeIcon(false);
		if (this.slider != null)
		{
			this.slider = null;
		}
	}

	/// <summary>
	/// Loading fills only textures that are still null, so repeated loads keep the existing ones.
	/// Freeing returns the photo through Resource.FreeIcon and destroys the gray copy with
	/// Object.Destroy. Null entries are skipped both ways, and an empty list does nothing.
	/// </summary>
	private void LoadOrFreeIcon(bool isLoad)
	{
		if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList.Count <= 0)
		{
			return;
		}
		if (isLoad)
		{
			foreach (Role current in PlayerManager.CanCreateRoleList)
			{
				if (current == null)
				{
					continue;
				}
				if (current.texPhoto == null)
				{
					current.texPhoto = Resource.GetIcon(current.strPhoto, 1, 1, false, false);
				}
				if (current.texPhotoGray == null)
				{
					current.texPhotoGray = Utils.Color2Gray(current.texPhoto);
				}
			}
		}
		else
		{
			foreach (Role current2 in PlayerManager.CanCreateRoleList)
			{
				if (current2 == null)
				{
					continue;
				}
				if (current2.texPhoto != null)
				{
					Resource.FreeIcon(current2.strPhoto);
					current2.texPhoto = null;
				}
				if (current2.texPhotoGray != null)
				{
					UnityEngine.Object.Destroy(current2.texPhotoGray);
					current2.texPhotoGray = null;
				}
			}
		}
	}

	public void Action()
	{
		if (this.gdata == null || !this.gdata.isShow || !this.gdata.isFocus)
		{
			return;
		}
		if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList.Count <= 0)
		{
			return;
		}
		// fSliderY is the vertical scroll offset that ShowWindow applies to the inner list group.
		this.fSliderY = this.slider.SliderUpDown(this.fTotalHeight, this.guiRes.rects[9].height, true);
		if (this.rolename != string.Empty)
		{
			// Cuts the typed name through HandleCutString at 12, the same limit the TextArea uses.
			this.rolename = Utils.HandleCutString(this.rolename, 12);
		}
		if (PlayerManager.curShowRoleGameObj != null)
		{
			Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
			// A press inside rectSliderArea starts a drag and a release ends it. While the button
			// is held, each step adds the horizontal change since the last step to rotateY.
			// Example: moving from x 300 to x 280 gives vector.x 20, so the model turns 20 degrees
			// further. Resetting posMouseDown each step keeps the steps incremental.
			if (this.inputManager.GetMouseButtonDown(0) && this.rectSliderArea.Contains(scaledScreenMousePosition))
			{
				this.isMouseInSliderArea = true;
				this.posMouseDown = scaledScreenMousePosition;
			}
			else if (this.inputManager.GetMouseButtonUp(0))
			{
				if (this.isMouseInSliderArea)
				{
					this.isMouseInSliderArea = false;
				}
			}
			else if (this.inputManager.GetMouseButton(0) && this.rectSliderArea.Contains(scaledScreenMousePosition) && this.isMouseInSliderArea && Time.time - this.fMouseDownTimeStore > 0.01f)
			{
				Vector2 vector = this.posMouseDown - scaledScreenMousePosition;
				this.rotateY += vector.x;
				PlayerManager.curShowRoleGameObj.transform.rotation = Quaternion.Euler(new Vector3(0f, this.rotateY, 0f));
				this.fMouseDownTimeStore = Time.time;
				this.posMouseDown = scaledScreenMousePosition;
			}
		}
		if (Camera.main)
		{
			Camera.main.transform.position = this.cameraPos;
		}
		// After more than 6 s, sharkSpaceTime is redrawn as a whole number from 4 to 9, because
		// the integer Random.Range excludes its upper bound.
		if (Time.time - this.lastSharkTime > 6f)
		{
			this.sharkSpaceTime = (float)UnityEngine.Random.Range(4, 10);
			this.lastSharkTime = Time.time;
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			GUI.BeginGroup(new Rect((Screen.width - this.gdata.width) / 2f, (Screen.height - this.gdata.height) / 2f, this.gdata.width, this.gdata.height));
			this.ShowWindow(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void ShowWindow(int windowID)
	{
		GUI.DrawTexture(this.guiRes.rects[10], this.guiRes.images[10]);
		GUI.Label(this.guiRes.rects[6], S._("新建角色"), CommonText.str30leftStyles[0]);
		// Returning right after GUIEvent(2) stops drawing the rest of a window whose state that
		// event may have torn down.
		if (GUI.Button(this.guiRes.rects[16], string.Empty, CommonStyle.returnButtonStyle))
		{
			this.GUIEvent(2);
			return;
		}
		// With no roles, only the background, title and return button are drawn; the code past
		// this point indexes the list.
		if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList.Count <= 0)
		{
			return;
		}
		GUI.BeginGroup(this.guiRes.rects[8]);
		GUI.BeginGroup(new Rect(0f, this.fSliderY, this.guiRes.rects[8].width, this.fTotalHeight));
		for (int i = 0; i < PlayerManager.CanCreateRoleList.Count; i++)
		{
			if (PlayerManager.CanCreateRoleList[i] != null)
			{
				// The selected row is drawn in colour with no button. Other rows get an invisible
				// button whose click also needs slider.IsClick, and they are drawn gray over it.
				if (i == this.curShowIndex)
				{
					GUI.DrawTexture(this.rectSelect[i], this.guiRes.images[2]);
					GUI.DrawTexture(this.rectIcon[i], PlayerManager.CanCreateRoleList[i].texPhoto);
					MyGUI.Label(this.rectName[i], PlayerManager.CanCreateRoleList[i].strProfessionName, CommonText.str20middleStyles[0], 1f, default(Color));
				}
				else
				{
					if (GUI.Button(this.rectUnSelect[i], string.Empty, GUIStyle.none) && this.slider.IsClick)
					{
						this.wantoShowIndex = i;
						this.GUIEvent(1);
					}
					Graphics.DrawGrayTexture(this.rectSelect[i], this.guiRes.images[2]);
					GUI.DrawTexture(this.rectIcon[i], PlayerManager.CanCreateRoleList[i].texPhotoGray);
					MyGUI.Label(this.rectName[i], PlayerManager.CanCreateRoleList[i].strProfessionName, CommonText.str20middleStyles[10], 1f, default(Color));
				}
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();
		MyGUI.Label(this.guiRes.rects[27], S._("昵称"), CommonText.str28rightStyles[10], 1f, default(Color));
		GUI.DrawTexture(this.guiRes.rects[14], this.guiRes.images[14]);
		// Skips the description while curShowIndex is -1, the value StartToShow sets for an empty
		// list.
		if (this.curShowIndex >= 0)
		{
			GUI.Label(this.guiRes.rects[26], PlayerManager.CanCreateRoleList[this.curShowIndex].strDes, CommonText.str20upperleftStyles[10]);
		}
		GUI.DrawTexture(this.guiRes.rects[17], this.guiRes.images[17]);
		this.rolename = GUI.TextArea(this.guiRes.rects[28], this.rolename, 12, CommonText.str24middleStyles[0]);
		if (MyGUI.Button(this.guiRes.rects[18], string.Empty, CommonStyle.buttonStyle60, default(Color)))
		{
			this.GUIEvent(3);
		}
		if (MyGUI.Button(this.guiRes.rects[19], S._("创建"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(4);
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

	/// <summary>
	/// The event type is recorded before the checks, even when the click is then ignored. Type 1
	/// switches the shown role. Type 2 quits the account when no role exists yet; otherwise it
	/// closes every GUI and opens SelectRoleGUI on the last login role. Type 3 asks for a random
	/// nickname for the shown role's sex. Type 4 validates the name, then either sends CreateRole
	/// with the shown profession or opens a TipsInfoGUI with usernameTips.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.gdata.isFocus || !Control.inputManager.GetState() || !this.guiEnable)
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		if (eventType == 1)
		{
			this.ChangeToShow();
			return;
		}
		if (eventType == 2)
		{
			if (PlayerManager.AlreadyCreateRoleList == null || PlayerManager.AlreadyCreateRoleList.Count == 0)
			{
				Control.actorManager.QuitAccountFreeData();
				return;
			}
			string strProfessionName = PlayerManager.CanCreateRoleList[this.curShowIndex].strProfessionName;
			Control.guiManager.CloseAllGUI();
			SelectRoleGUI selectRoleGUI = new SelectRoleGUI(strProfessionName);
			selectRoleGUI.SetCurSelectRole(false, PlayerManager.lastLoginRole);
			Control.guiManager.OpenGUI(selectRoleGUI);
			return;
		}
		else if (eventType == 3)
		{
			Control.playerManager.RandomNickname(true, PlayerManager.CanCreateRoleList[this.curShowIndex].bSex, null);
			return;
		}
		else
		{
			if (eventType != 4)
			{
				return;
			}
			this.isNicknameTrue = Utils.CheckRoleName(this.rolename);
			if (this.isNicknameTrue)
			{
				Control.playerManager.CreateRole(true, this.rolename, PlayerManager.CanCreateRoleList[this.curShowIndex].iProfession, null);
				return;
			}
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, this.usernameTips, CommonText.textColors[7], false));
			return;
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
		if (this.slider != null)
		{
			this.slider.SetFoucs(ok);
		}
	}

	/// <summary>
	/// Stores a name supplied from outside, such as a random one, and revalidates it so
	/// isNicknameTrue matches the text.
	/// </summary>
	public void SetNickName(string randomName)
	{
		this.rolename = randomName;
		this.isNicknameTrue = Utils.CheckRoleName(this.rolename);
	}

	/// <summary>
	/// Disabling blocks GUIEvent and shows NetworkReqGUI. Enabling hides NetworkReqGUI and resets
	/// the shown weapon and body levels to 0.
	/// </summary>
	public void SetUIEnable(bool isEnable)
	{
		this.guiEnable = isEnable;
		NetworkReqGUI.isShow = !isEnable;
		Debuger.Log("CreateRoleGUI+++++++++ isEnable :" + isEnable);
		if (isEnable)
		{
			PlayerManager.iCurShowRoleWeaponLevel = 0;
			PlayerManager.iCurShowRoleBodyLevel = 0;
		}
	}

	/// <summary>
	/// Called by Open, and rotateY restarts from PlayerManager.vectDir. With an empty list, the
	/// index becomes -1 and input is re-enabled. Otherwise the model for curShowIndex replaces the
	/// one named by unShowName, and a random nickname is requested for its sex.
	/// </summary>
	public void StartToShow(string unShowName)
	{
		this.rotateY = PlayerManager.vectDir.y;
		if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList.Count <= 0)
		{
			this.curShowIndex = -1;
			this.SetUIEnable(true);
			return;
		}
		if (PlayerManager.CanCreateRoleList == null || PlayerManager.CanCreateRoleList[this.curShowIndex] == null)
		{
			return;
		}
		Control.playerManager.ChangeModelToShow(unShowName, PlayerManager.CanCreateRoleList[this.curShowIndex].strProfessionName, PlayerManager.CanCreateRoleList[this.curShowIndex].elements);
		Control.playerManager.RandomNickname(true, PlayerManager.CanCreateRoleList[this.curShowIndex].bSex, null);
	}

	private void ChangeToShow()
	{
		if (this.curShowIndex != this.wantoShowIndex)
		{
			// The old profession name is read before curShowIndex changes, so ChangeModelToShow
			// knows which model to replace. Rotation then resets, and a new random nickname is
			// requested for the new role's sex.
			string unShowName = PlayerManager.CanCreateRoleList[this.curShowIndex].strProfessionName;
			this.curShowIndex = this.wantoShowIndex;
			string strProfessionName = PlayerManager.CanCreateRoleList[this.wantoShowIndex].strProfessionName;
			Control.playerManager.ChangeModelToShow(unShowName, strProfessionName, PlayerManager.CanCreateRoleList[this.wantoShowIndex].elements);
			this.rotateY = PlayerManager.vectDir.y;
			Control.playerManager.RandomNickname(true, PlayerManager.CanCreateRoleList[this.curShowIndex].bSex, null);
		}
	}
}
