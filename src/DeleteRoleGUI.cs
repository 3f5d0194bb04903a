/*
 * Shows a dialog centred on the screen that confirms deletion of the role selected in
 * SelectRoleGUI. The user must type YES into a text area before confirming. Confirming with a
 * correct entry asks playerManager to delete that role and closes the dialog, while a wrong entry
 * shows a short tip and leaves the dialog open. Cancel, or a click outside the dialog, closes it.
 */
using UnityEngine;

public class DeleteRoleGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	private string strInputDefault = S._("请输入大写的YES");

	private string strInput = string.Empty;

	public DeleteRoleGUI()
	{
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_DeleteRoleGUI;
		guiRes = new GUIResource("DeleteRoleGUI", true, -1, -1);
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// The stored position matches the centred group used in Draw, so the outside-click test in
		// Action checks the area that is actually drawn.
		gdata.x = (Screen.width - gdata.width) / 2f;
		gdata.y = (Screen.height - gdata.height) / 2f;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	private void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
	}

	public void Open()
	{
		gdata.isShow = true;
	}

	public void Close()
	{
		Free();
	}

	public void Action()
	{
		// A left click outside the dialog acts the same as Cancel.
		if (gdata != null && gdata.isShow && gdata.isFocus && Control.inputManager.GetMouseButtonDown(0))
		{
			Vector2 vector = Control.inputManager.ScaledScreenMousePosition;
			Rect rect = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
			if (!rect.Contains(vector))
			{
				GUIEvent(0);
			}
		}
	}

	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2f, (Screen.height - gdata.height) / 2f, gdata.width, gdata.height));
			Window(gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int id)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3]);
		GUI.DrawTexture(guiRes.rects[43], guiRes.images[43]);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[5], guiRes.images[5], 20);
		if (MyGUI.Button(guiRes.rects[8], S._("取消"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
		{
			GUIEvent(0);
		}
		if (MyGUI.Button(guiRes.rects[6], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			GUIEvent(1);
		}
		MyGUI.Label(guiRes.rects[103], S._("删除角色"), CommonText.str28middleStyles[0]);
		if (gdata == null)
		{
			return;
		}
		// The hint text is drawn under the text area only while the input is empty.
		if (strInput == null || strInput.Length <= 0)
		{
			GUI.Label(guiRes.rects[18], strInputDefault, CommonText.str24middleStyles[10]);
		}
		if (gdata.isFocus)
		{
			// The text area is editable only while focused and accepts at most 12 characters.
			strInput = GUI.TextArea(guiRes.rects[18], strInput, 12, CommonText.str24middleStyles[10]);
		}
		GUI.Label(guiRes.rects[14], S._("删除角色只能找GM找回，且至少需要7个工作日，请谨慎操作"), CommonText.str18middleStyles[16]);
	}

	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// The event type is recorded before focus and input state are checked, even when the event
		// is then dropped.
		if (!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		Control.audioManager.PlaySound("yx_ui_dianji");
		switch (eventType)
		{
		case 0:
			Debuger.Log("关闭删除角色界面");
			Control.guiManager.CloseGUI(GUIDef.GUI_DeleteRoleGUI);
			break;
		case 1:
			// The comparison is exact and case-sensitive, so any other text, including lower-case
			// yes, shows the tip for 2 seconds instead.
			if (strInput == "YES")
			{
				SelectRoleGUI selectRoleGUI = (SelectRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_SelectRoleGUI);
				if (selectRoleGUI != null)
				{
					// The role is taken from the entry that SelectRoleGUI is currently showing; if
					// that view is not found, no delete is sent, but the dialog still closes.
					Control.playerManager.DeleteRole(true, PlayerManager.AlreadyCreateRoleList[selectRoleGUI.curShowIndex].iRoleID, null);
				}
				Control.guiManager.CloseGUI(GUIDef.GUI_DeleteRoleGUI);
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("输入信息不正确！！"), CommonText.textColors[7]));
			}
			break;
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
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
		return gdata;
	}
}
