/*
 * Shows a popup chat panel with tabbed pages of faces, inventory props, saved quick phrases and
 * sent-message history, and passes whatever the player picks to the callback given at
 * construction. Init builds the window rect, the styles and a Slide scroller, so it must run
 * before Open, Action or Draw. Open loads package data and phrases and shows the window, Action
 * closes it on a press outside, and Draw renders the selected page on each GUI pass. Every page
 * offsets its rows by the Slide's current position and sets the Slide's MaxLength. Close frees the
 * cached icons, the window resources and the send-button textures.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatFunctionGUI : IGUI
{
	/// <summary>
	/// tag_titles has only four titles, so the toolbar can return only indices 0 to 3 and never
	/// selects RedBag. Its case in WindowFunc draws nothing.
	/// </summary>
	enum ChatFunctionType
	{
		Face,
		Prop,
		Phrase,
		History,
		RedBag,
	}
	private static string[] tag_titles = new string[] { 
		S._("表　　情"),
		S._("道　　具"),
		S._("快 捷 语"),
		S._("历史发言"),
	};

	private GuiData guiData;
	private GUIResource guiRes;
	private GUIStyle tag_toolbar_style;
	private GUIStyle edit_text_style;
	private GUIStyle sendBtnStyle;
	/// <summary>
	/// -1 means no phrase is being edited. DrawPhrase shows the edit buttons only while the value
	/// is -1.
	/// </summary>
	private short editting_phrase_id = -1;
	private string editting_text;
	private ChatFunctionType selected_tag;
	private Rect selected_show_rect;
	/// <summary>
	/// Keyed by picture name, so each distinct prop icon is loaded only once. Close frees every
	/// key.
	/// </summary>
	private Dictionary<string, Texture> props_icon = new Dictionary<string, Texture>();
	private Slide slide;
	public delegate void InputContentDelegate(string content);
	private InputContentDelegate on_input_content;

	/// <summary>
	/// A value of -1 on either axis means that axis falls back to the resource's default origin.
	/// </summary>
	private Vector2 bottom_pos = Vector2.one * -1;

	/// <summary>
	/// bottom_x and bottom_y anchor the window's bottom-right corner. Values of zero or less keep
	/// the default position.
	/// </summary>
	public ChatFunctionGUI(InputContentDelegate on_input_content, float bottom_x = -1, float bottom_y = -1)
	{
		this.bottom_pos.x = bottom_x;
		this.bottom_pos.y = bottom_y;
		this.on_input_content = on_input_content;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	#region IInterface implementation
	public void Init()
	{
		guiRes = new GUIResource("ChatFunctionGUI");
		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = GUIDef.GUI_ChatFunctionGUI;                       //窗体ID
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;
		if (bottom_pos.x > 0)
		{
			// The window is placed left of the anchor and clamped onscreen. For example, a width
			// of 400 with bottom_x 300 gives -100, which is clamped to 0.
			guiData.x = Mathf.Clamp(bottom_pos.x - guiData.width, 0, Screen.width - guiData.width);
		}
		else	
		{
			guiData.x = (int)guiRes.ox;
		}
		if (bottom_pos.y > 0)
		{
			guiData.y = Mathf.Clamp(bottom_pos.y - guiData.height, 0, Screen.height - guiData.height);
		}
		else
		{
			guiData.y = (int)guiRes.oy;
		}
		guiData.ForceShowScene = true;
		guiData.isShowBlack = false;

		tag_toolbar_style = new GUIStyle();
		tag_toolbar_style.onNormal.background = guiRes.images[6];
		tag_toolbar_style.onNormal.textColor = CommonText.textColors[12];
		tag_toolbar_style.normal.background = guiRes.images[7];
		tag_toolbar_style.normal.textColor = CommonText.textColors[10];
		tag_toolbar_style.alignment = TextAnchor.MiddleCenter;
		tag_toolbar_style.font = CommonFont.commonFont;
		tag_toolbar_style.fontSize = CommonFont.Size18;

		sendBtnStyle = new GUIStyle();
		sendBtnStyle.normal.background = Resource.LoadUI("ui_lt_fasong_up", typeof(Texture2D)) as Texture2D;
		sendBtnStyle.active.background = Resource.LoadUI("ui_lt_fasong_down", typeof(Texture2D)) as Texture2D;
		selected_show_rect = guiRes.rects[6];

		// The scroll area is rects[16] moved into screen coordinates, so the Slide's input region
		// matches where the page is drawn.
		slide = new Slide(OffsetRect(guiRes.rects[16], guiData.x, guiData.y), Control.inputManager);
	}

	public void Open()
	{
		// Package data is reloaded when it is missing or flagged as stale, because DrawProps
		// indexes PackageProps directly.
		if (PackageManager.PackageProps == null || PackageManager.isNeedUpdatePackage)
		{
			Control.packageManager.InitPackageData(true, 1);
		}
		ChatSystemManager.GetPhrases();

		Control.audioManager.PlaySound("yx_ui_chuangkou2");

		guiData.isShow = true;
	}

	public void Close()
	{
		guiData.isShow = false;

		foreach(string name in props_icon.Keys)
		{
			Resource.FreeIcon(name);
		}
		guiRes.Free();
		// Nulling the style after unloading lets a repeated Close skip the unload.
		if (sendBtnStyle != null)
		{
			Resources.UnloadAsset(sendBtnStyle.normal.background);
			Resources.UnloadAsset(sendBtnStyle.active.background);
			sendBtnStyle = null;
		}
	}

	public void Action()
	{
		if (guiData.isShow && guiData.isFocus)
		{
			slide.Update();
			if (Control.inputManager.GetMouseButtonDown(0))
			{
				// A press outside the window's own rect closes the window. Presses inside are left
				// to the page buttons.
				if (!(new Rect(guiData.x, guiData.y, guiData.width, guiData.height)).Contains(Control.inputManager.ScaledScreenMousePosition))
				{
					SceneManager.isTouchGUIButton = true;
					Control.guiManager.CloseGUI(this);
				}
			}
		}
	}

	public void Draw()
	{
		if (edit_text_style == null)
		{
			// Created lazily here because GUI.skin may only be read during a GUI pass, not in
			// Init.
			edit_text_style = new GUIStyle(GUI.skin.textArea);
			edit_text_style.font = CommonFont.commonFont;
			edit_text_style.fontSize = CommonFont.Size18;
		}
		if (guiData != null && guiData.isShow)
		{
			GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
			WindowFunc(guiData.id);
			GUI.EndGroup();
		}
	}

	/// <param name="id">窗体ID</param>
	private void WindowFunc(int id)
	{
		// The previous tab is remembered so the switch sound plays only when the selection
		// actually changes.
		int original = (int)selected_tag;
		selected_tag = (ChatFunctionType)GUI.Toolbar(guiRes.rects[3], (int)selected_tag, tag_titles, tag_toolbar_style);
		if (original != (int)selected_tag) {
			Control.audioManager.PlaySound("yx_ui_tabqiehuan");
		}
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
		// Page items are positioned inside this group. History and Phrase subtract rects[16].x and
		// y to work in window-relative coordinates instead.
		GUI.BeginGroup(guiRes.rects[16]);
		switch(selected_tag)
		{
			case ChatFunctionType.Face:
				DrawFace();
				break;
			case ChatFunctionType.Prop:
				DrawProps();
				break;
			case ChatFunctionType.History:
				DrawHistory();
				break;
			case ChatFunctionType.Phrase:
				DrawPhrase();
				break;
			case ChatFunctionType.RedBag:
				break;
		}
		slide.DrawSlideBar(guiRes.rects[16]);
		GUI.EndGroup();
	}

	/// <summary>
	/// Lays faces out in a six-column grid. A clicked face sends "^" plus its key and returns that
	/// key; otherwise it returns null.
	/// </summary>
	private string DrawFace()
	{
		Rect face_rect = new Rect(guiRes.rects[10]);
		int index = 0;
		foreach (KeyValuePair<string, Texture2D> face_kv in ChatSystemGUI.faceTextures) {
			face_rect.x = (index % 6) * guiRes.rects[13].width;
			face_rect.y = (index / 6) * guiRes.rects[13].height + slide.CurrSlidePos;
			GUI.DrawTexture(face_rect, face_kv.Value);
			if (guiData.isFocus && GUI.Button(face_rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && slide.IsClick)
			{
				if (on_input_content != null)
				{
					on_input_content("^" + face_kv.Key);
				}
				return face_kv.Key;
			}
			index++;
		}
		// Rows are rounded up. For example, 14 faces give 14/6 = 2 full rows plus 1 partial row,
		// so 3 rows times the cell height. This is reached only when no face was clicked.
		slide.MaxLength = index / 6 * guiRes.rects[13].height + (index % 6 > 0 ? 1 : 0) * guiRes.rects[13].height;
		return null;
	}

	/// <summary>
	/// Lays props out in a four-column grid. Entries with id ≤ 0 are skipped and take no cell,
	/// because index counts only drawn props.
	/// </summary>
	private Props DrawProps()
	{
		Rect prop_rect = new Rect(guiRes.rects[11]);
		int index = 0;
		for (int i = 0; i < PackageManager.PackageProps.Length; i++)
		{
			Props prop = PackageManager.PackageProps[i];
			if (prop.id <= 0)
			{
				continue;
			}
			prop_rect.x = (index % 4) * guiRes.rects[12].width;
			prop_rect.y = (index / 4) * guiRes.rects[12].height + slide.CurrSlidePos;
			// Each new picture name is loaded once and recorded, so Close can free it.
			if (!props_icon.ContainsKey(prop.strPictureName))
			{
				props_icon.Add(prop.strPictureName, Resource.GetIcon(prop.strPictureName, 1, 1));
			}
			Graphics.DrawPropsInfo(prop_rect, prop, false);
			if (guiData.isFocus && GUI.Button(prop_rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && slide.IsClick) {
				if (on_input_content != null)
				{
					on_input_content(ChatSystemGUI.RegistPropInfo(prop));
				}
				return prop;
			}
			index++;
		}
		// Rounded up the same way as faces. For example, 9 props give 2 full rows plus 1, so 3
		// rows.
		slide.MaxLength = index / 4 * guiRes.rects[12].height + (index % 4 > 0 ? 1 : 0) * guiRes.rects[12].height;
		return null;
	}

	private string DrawHistory()
	{
		// These negative offsets cancel the rects[16] group origin, and y also carries the scroll
		// position.
		float x = -guiRes.rects[16].x;
		float y = slide.CurrSlidePos - guiRes.rects[16].y;
		// Each history entry takes one row of rects[2].height.
		slide.MaxLength = ChatSystemManager.history_sent.Count * guiRes.rects[2].height;
		for (LinkedListNode<string> node = ChatSystemManager.history_sent.First; node != null; node = node.Next)
		{
			if (guiData.isFocus && GUI.Button(OffsetRect(guiRes.rects[21], x, y), string.Empty, sendBtnStyle) && slide.IsClick)
			{
				if (on_input_content != null)
				{
					on_input_content(node.Value);
				}
				// Picking a history entry sends it and closes the panel in the same click.
				Control.guiManager.CloseGUI(this);
				return node.Value;
			}
			GUI.BeginGroup(OffsetRect(guiRes.rects[15], x, y));
			// The label style is shared, so word wrap is turned off just for this one-line label
			// and then restored.
			CommonText.str18leftStyles[10].wordWrap = false;
			GUI.Label(new Rect(0, 0, guiRes.rects[15].width, guiRes.rects[15].height), node.Value, CommonText.str18leftStyles[10]);
			CommonText.str18leftStyles[10].wordWrap = true;
			GUI.EndGroup();
			GUI.DrawTexture(OffsetRect(guiRes.rects[18], x, y), guiRes.images[5]);
			y += guiRes.rects[2].height;
		}
		return null;
	}

	private string DrawPhrase()
	{
		// Length changes are handled only outside Repaint events, so each edit is cleaned up once
		// per input event.
		bool needUpdateResolution = Event.current.type == EventType.Repaint;
		float x = -guiRes.rects[16].x;
		float y = slide.CurrSlidePos - guiRes.rects[16].y;
		slide.MaxLength = ChatSystemManager.phraseList.Count * guiRes.rects[2].height;
		foreach (KeyValuePair<short, string> kv in ChatSystemManager.phraseList)
		{
			if (editting_phrase_id == kv.Key)
			{
				GUI.DrawTexture(OffsetRect(guiRes.rects[1], x, y), guiRes.images[1]);
				int original_length = editting_text.Length;
				editting_text = GUI.TextArea(OffsetRect(guiRes.rects[31], x, y), editting_text, edit_text_style);
				// After a change, newlines are removed and the text is cut to InputStringLimitEN.
				// A tip appears only if the cut actually dropped characters.
				if (original_length != editting_text.Length && !needUpdateResolution)
				{
					editting_text = editting_text.Replace("\n", string.Empty);
					original_length = editting_text.Length;
					editting_text = ChatSystemGUI.CutStringEN(editting_text, ChatSystemManager.InputStringLimitEN);
					if (original_length != editting_text.Length)
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("输入字符数超出限制,截断超出部分")));
					} 
				}
				if (GUI.Button(OffsetRect(guiRes.rects[19], x, y), S._("保存"), CommonStyle.buttonStyle30)
					&& guiData.isFocus && slide.IsClick)
				{
					// Unchanged text skips the save call. Text that trims to empty shows a tip and
					// returns, leaving the row in edit mode.
					if (editting_text != ChatSystemManager.phraseList[editting_phrase_id])
					{
						editting_text = editting_text.TrimEnd();
						if (editting_text.Length == 0)
						{
							Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("无法保存空白字符")));
							return null;
						}
						ChatSystemManager.EditPhrases(true, editting_phrase_id, editting_text, null);
					}
					// Leaving edit mode restores the Edit buttons on every row on the next pass.
					editting_phrase_id = -1;
					editting_text = null;
				}
			}
			else
			{
				if (guiData.isFocus && GUI.Button(OffsetRect(guiRes.rects[20], x, y), string.Empty, sendBtnStyle) && slide.IsClick)
				{
					if (on_input_content != null)
					{
						on_input_content(kv.Value);
					}
					Control.guiManager.CloseGUI(this);
					return kv.Value;
				}
				GUI.BeginGroup(OffsetRect(guiRes.rects[31], x, y));
				CommonText.str18leftStyles[10].wordWrap = false;
				GUI.Label(new Rect(0, 0, guiRes.rects[31].width, guiRes.rects[31].height), kv.Value, CommonText.str18leftStyles[10]);
				CommonText.str18leftStyles[10].wordWrap = true;
				GUI.EndGroup();
			}
			// Edit is offered only while no row is being edited. The editing row puts its Save
			// button at the same rects[19] spot.
			if (editting_phrase_id == -1 && GUI.Button(OffsetRect(guiRes.rects[19], x, y), S._("编辑"), CommonStyle.buttonStyle30) && slide.IsClick)
			{
				editting_phrase_id = kv.Key;
				editting_text = kv.Value;
			}
			GUI.DrawTexture(OffsetRect(guiRes.rects[5], x, y), guiRes.images[5]);
			y += guiRes.rects[2].height;
		}
		return null;
	}

	/// <summary>
	/// Rect is a struct, so src is a copy and the caller's rect stays unchanged.
	/// </summary>
	private Rect OffsetRect(Rect src, float x, float y)
	{
		src.x += x;
		src.y += y;
		return src;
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
		return guiData;
	}

	public void GUIEvent(int eventType)
	{
	}

	/// <summary>
	/// Action and all page buttons respond only while this focus flag is set.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		guiData.isFocus = ok;
	}
	#endregion
}
