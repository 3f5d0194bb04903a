/*
 * Lets the player choose which owned, unlocked honors appear in display slots, and save that
 * choice. Draw does the work each frame. It draws a tab strip with an "all" tab and one tab per
 * HonorManager group, and rebuilds the filtered list when a tab is clicked. It adds or removes
 * honors in the static honor_slots when a row is clicked, previews the slots, and enables saving
 * only when honor_slots differs from HonorManager.honor_slots. Action closes the window on a click
 * outside it and scrolls the list through honors_slide. Init must run before Action, Draw or
 * SetFoucs, because they use guiRes, guiData and honors_slide.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class HonorShowGUI : IGUI
{
	GUIResource guiRes;
	GuiData guiData;
	/// <summary>
	/// Holds the unlocked honors of the current tab. It stays null until the first Draw, which
	/// fills it from all honors.
	/// </summary>
	List<Honor> selected_list;
	/// <summary>
	/// A value of 0 selects the "all" tab; a value n of 1 or more selects HonorManager.groups[n -
	/// 1].
	/// </summary>
	int selected_group;
	Slide honors_slide;//称号筛选
	/// <summary>
	/// Row clicks edit this list in place, and because it is static the edits outlive any one
	/// instance of the window. Each slot is read at honors[0] and honors[1], so each slot needs at
	/// least two entries.
	/// </summary>
	public static List<HonorSlot> honor_slots = new List<HonorSlot>();//玩家显示的称号栏

	public HonorShowGUI ()
	{
	}

	public void SetGUIResourceList ()
	{
		Control.guiManager.guiResources.Add (guiRes);
	}
	/// <summary>
	/// Rect is a struct, so shifting the parameter leaves the caller's Rect untouched, including
	/// entries of guiRes.rects; only the returned copy moves.
	/// </summary>
	Rect OffsetRect(Rect src,float x,float y)
	{
		src.x += x;
		src.y += y;
		return src;
	}
	public void Init ()
	{
		guiRes = new GUIResource ("HonorShowGUI", true);
		guiData = new GuiData ();
		guiData.isShow = false;
		guiData.id = GUIDef.GUI_HonorShowGUI;
		guiData.x = (int)guiRes.ox;
		guiData.y = (int)guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;
		// The slide area is rects[10] shifted by the window origin, so it is in screen coordinates
		// like the input manager. Draw, by contrast, uses rects[10] unshifted inside the window
		// group.
		honors_slide = new Slide (OffsetRect (guiRes.rects [10], (float)guiData.x, (float)guiData.y), Control.inputManager, -1,
			SlideType.UpDown, 1000);
	}

	public void Open ()
	{
		guiData.isShow = true;
	}

	public void Close ()
	{
		guiData.isShow = false;
		// Besides the window resources, Close also calls Free on every honor in
		// HonorManager.honors.
		guiRes.Free ();
		for (int i = 0; i < HonorManager.honors.Count; i++) {
			HonorManager.honors [i].Free ();
		}
	}

	public void Action ()
	{
		if (guiData != null && guiData.isFocus) {
			if (Control.inputManager.GetMouseButtonDown (0)) {
				Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
				// A press outside the window closes it through GUIEvent(0), and the return skips
				// the slide update for that frame.
				if (!new Rect (guiData.x, guiData.y, guiData.width, guiData.height).Contains (pos)) {
					GUIEvent (0);
					return;
				}
			}
			//称号筛选滑动条更新
			honors_slide.Update ();//称号选择
		}
	}

	public void Draw ()
	{
		if (guiData != null && guiData.isShow) {
			GUI.BeginGroup (new Rect (guiData.x, guiData.y, guiData.width, guiData.height));
			WindwoFunc (guiData.id);
			GUI.EndGroup ();
		}
	}

	private void WindwoFunc (int id)
	{
		if (GUI.Button (guiRes.rects [17], S._("称号激活"), CommonStyle.buttonStyle3)) {
			GUIEvent (1);
		}
		GUI.DrawTexture (guiRes.rects [40], guiRes.images [40]);
		MyGUI.Label (guiRes.rects [40], S._("称号显示"), CommonText.str22middleStyles [18]);
		GUI.DrawTexture (guiRes.rects [1], guiRes.images [1]);

		Graphics.DrawTextureWithPixBorder (guiRes.rects [49], guiRes.images [49], 10);
		MyGUI.Label (guiRes.rects [65], S._("称号显示"), CommonText.str30middleStyles [0]);
		Graphics.DrawTextureWithPixBorder (guiRes.rects [15], guiRes.images [15], 20);
		Graphics.DrawTextureWithPixBorder (guiRes.rects [28], guiRes.images [15], 20);
		Graphics.DrawTextureWithPixBorder (guiRes.rects [6], guiRes.images [15], 20);
		MyGUI.Label (guiRes.rects [19], S._("拥有称号"), CommonText.str26middleStyles [0]);
		Graphics.DrawTextureWithPixBorder (guiRes.rects [14], guiRes.images [15], 20);
		MyGUI.Label (guiRes.rects [16], S._("显示预览"), CommonText.str26middleStyles [12]);

		GUI.DrawTexture (guiRes.rects [3], guiRes.images [3]);

		Graphics.DrawTextureWithPixBorder (guiRes.rects [12], guiRes.images [15], 20);
		// These offsets shift the tab rects sideways here and are reused later to shift the list
		// rows.
		float tempx = 0;
		float tempy = 0;

		//显示全部称号
		if (selected_group == 0) {
			GUI.DrawTexture (OffsetRect (guiRes.rects [5],tempx,tempy), guiRes.images [5]);
			MyGUI.Label (OffsetRect (guiRes.rects [7],tempx,tempy), S._("全部称号"), CommonText.str22middleStyles [0], 1f, CommonText.outLineColors [1]);
		} else {
			GUI.DrawTexture (OffsetRect (guiRes.rects [7],tempx,tempy), guiRes.images [7]);
			if (GUI.Button (OffsetRect (guiRes.rects [5],tempx,tempy), string.Empty, GUIStyle.none)) {
				Control.audioManager.PlaySound ("yx_ui_dianji", 0, 0);
				selected_list = HonorManager.honors.FindAll (p => !p.locked);
				selected_group = 0;
			}

			MyGUI.Label (OffsetRect (guiRes.rects [7],tempx,tempy), S._("全部称号"), CommonText.str22middleStyles [18], 1f, CommonText.outLineColors [1]);
		}

		//显示称号分类组
		tempx += guiRes.rects [33].width;
		// Each tab sits rects[33].width to the right of the one before it. For example, with a
		// width of 120 the "all" tab is at 0 and the group tabs are at 120, 240 and so on.
		for (int i = 0; i < HonorManager.groups.Count; i++) {
			if (selected_group == i + 1) {
				GUI.DrawTexture (OffsetRect (guiRes.rects [5],tempx,tempy), guiRes.images [5]);
				MyGUI.Label (OffsetRect (guiRes.rects [7],tempx,tempy), HonorManager.groups [i].name, CommonText.str22middleStyles [0], 1f, CommonText.outLineColors [1]);
			} else {
				GUI.DrawTexture (OffsetRect (guiRes.rects [7],tempx,tempy), guiRes.images [7]);
				if (GUI.Button (OffsetRect (guiRes.rects [5],tempx,tempy), string.Empty, GUIStyle.none)) {
					Control.audioManager.PlaySound ("yx_ui_dianji", 0, 0);
					// The group's id indexes HonorManager.group_honors, and only unlocked honors
					// are kept.
					selected_list = HonorManager.group_honors [HonorManager.groups [i].id].FindAll (p => !p.locked);
					selected_group = i + 1;
				}
				MyGUI.Label (OffsetRect (guiRes.rects [7],tempx,tempy), HonorManager.groups [i].name, CommonText.str22middleStyles [18], 1f, CommonText.outLineColors [1]);
			}

			tempx += guiRes.rects [33].width;
		}


		// On the very first Draw the list is only built here, so the list area draws nothing until
		// the next frame.
		if (selected_list == null) {
			selected_list = HonorManager.honors.FindAll (p => !p.locked);
		} else if (selected_list.Count > 0) {
			// Row rects are in window coordinates. Subtracting rects[10]'s origin maps them into
			// the clipping group, and adding CurrSlidePos scrolls them.
			tempx = -guiRes.rects [10].x;
			tempy = honors_slide.CurrSlidePos - guiRes.rects [10].y;
			GUI.BeginGroup (guiRes.rects [10]);
			for (int i = 0; i < selected_list.Count; i++) {
				GUI.DrawTexture (OffsetRect (guiRes.rects [11],tempx,tempy), guiRes.images [11]);

				// Finds the slot, if any, that already holds this honor in either position. A
				// match marks the row as carried and makes a click remove the honor.
				HonorSlot slot = honor_slots.Find (p => p.honors [0] == selected_list [i] || p.honors [1] == selected_list [i]);
				// A click on a row counts only when honors_slide.IsClick also holds.
				if (GUI.Button (OffsetRect (guiRes.rects [11],tempx,tempy), string.Empty, GUIStyle.none) && honors_slide.IsClick) {
					Control.audioManager.PlaySound ("yx_ui_dianji", 0, 0);
					if (slot == null) {
						// An exclusive honor takes a slot whose two positions are both empty. If
						// there is none, slot 0 is cleared and the honor is placed in its first
						// position, replacing whatever slot 0 held.
						if (selected_list [i].type == EHonorType.Exclusive) {
							HonorSlot s = honor_slots.Find (p => p.honors [0] == null && p.honors [1] == null);
							if (s == null) {
								if (honor_slots != null && honor_slots.Count > 0 && honor_slots [0] != null) {
									honor_slots [0].honors [0] = null;
									honor_slots [0].honors [1] = null;
									honor_slots [0].honors [0] = selected_list [i];
								} else {
									Control.guiManager.OpenGUI (new TipsInfoGUI (2, S._("称号携带已达上限"), Color.red));
								}
							} else {
								s.honors [0] = selected_list [i];
							}
						} else {
							// For any non-exclusive honor, the click is refused with a tip if some
							// slot already has both positions filled.
							HonorSlot s = honor_slots.Find (p => p.honors [0] != null && p.honors [1] != null);

							HonorSlot temp_s = null;
							if (s == null) {
								int i_index = 0;
								// Picks the first slot that is fully empty, or that has one empty
								// position while the other holds a Mergence honor. For example, a
								// slot holding [null, M] receives the new honor in position 0 and
								// becomes [new, M].
								for (i_index = 0; i_index < honor_slots.Count; i_index++) {
									if (honor_slots [i_index].honors [0] == null && honor_slots [i_index].honors [1] == null) {
										temp_s = honor_slots [i_index];
										break;
									} else if (honor_slots [i_index].honors [0] == null && honor_slots [i_index].honors [1] != null
										&& honor_slots [i_index].honors [1].type == EHonorType.Mergence) {
										temp_s = honor_slots [i_index];
										break;
									} else if (honor_slots [i_index].honors [1] == null && honor_slots [i_index].honors [0] != null
										&& honor_slots [i_index].honors [0].type == EHonorType.Mergence) {
										temp_s = honor_slots [i_index];
										break;
									}
								}
								if (temp_s == null) {
									Control.guiManager.OpenGUI (new TipsInfoGUI (2, S._("称号携带已达上限"), Color.red));
								} else {
									if (temp_s.honors [0] == null) {
										temp_s.honors [0] = selected_list [i];
									} else if (temp_s.honors [1] == null) {
										temp_s.honors [1] = selected_list [i];
									}
								}
							} else {
								Control.guiManager.OpenGUI (new TipsInfoGUI (2, S._("只能携带一个拼接称号"),Color.red));
							}
						}
					} else {
						// Clearing one position leaves the other honor in place, so a two-part
						// slot becomes single until another honor is added.
						if (slot.honors [0] == selected_list [i]) {
							slot.honors [0] = null;
						} else if (slot.honors [1] == selected_list [i]) {
							slot.honors [1] = null;
						}
					}
				}
				if (slot != null) {
					GUI.DrawTexture (OffsetRect (guiRes.rects [36],tempx,tempy), guiRes.images [36]);
				}

				if (selected_list [i].icon) {
					GUI.DrawTexture (OffsetRect (guiRes.rects [29],tempx,tempy), selected_list [i].icon);
				} else {
					MyGUI.Label (OffsetRect (guiRes.rects [69],tempx,tempy), selected_list [i].name, CommonText.str18middleStyles [0], 1f);
				}
				if (selected_list [i].type == EHonorType.Mergence) {
					GUI.DrawTexture (OffsetRect (guiRes.rects [123],tempx,tempy), guiRes.images [123]);
					MyGUI.Label (OffsetRect (guiRes.rects [123],tempx,tempy), S._("拼"), CommonText.str16middleStyles [0]);
				}
				tempy += guiRes.rects [9].height;
			}
			// The scroll length is row height times row count; for example, 6 rows of height 90
			// give 540.
			honors_slide.MaxLength = guiRes.rects [9].height * selected_list.Count;
			GUI.EndGroup ();
		} else {
			GUI.Label (guiRes.rects [10], S._("尚未拥有此类型称号"), CommonText.str18middleStyles [10]);
		}


		bool isChange = false;
		tempy = 0;
		for (int i = 0; i < honor_slots.Count; i++) {
			// Each slot position is compared with the entry at the same index of
			// HonorManager.honor_slots, which must have at least as many slots. Any difference
			// enables saving.
			if (honor_slots [i].honors [0] != HonorManager.honor_slots [i].honors [0] || honor_slots [i].honors [1] != HonorManager.honor_slots [i].honors [1]) {
				isChange = true;
			}
			string str = string.Empty;
			if (honor_slots [i].honors [0] != null) {
				if (honor_slots [i].honors [0].type == EHonorType.Exclusive) {
					if (honor_slots [i].honors [0].icon) {
						GUI.DrawTexture (OffsetRect (guiRes.rects [4],0,tempy), honor_slots [i].honors [0].icon);
					} else {
						MyGUI.Label (OffsetRect (guiRes.rects [13],0,tempy), honor_slots [i].honors [0].name, CommonText.str26middleStyles [0]);
					}
				} else {
					// Non-exclusive names are joined in position order, so [A, B] previews as A's
					// name followed by B's. An exclusive honor instead draws its icon, or its name
					// if it has no icon.
					str = honor_slots [i].honors [0].name;
				}
			}
			if (honor_slots [i].honors [1] != null) {
				if (honor_slots [i].honors [1].type == EHonorType.Exclusive) {
					if (honor_slots [i].honors [1].icon) {
						GUI.DrawTexture (OffsetRect (guiRes.rects [4],0,tempy), honor_slots [i].honors [1].icon);
					} else {
						MyGUI.Label (OffsetRect (guiRes.rects [13],0,tempy), honor_slots [i].honors [1].name, CommonText.str26middleStyles [0]);
					}
				} else {
					str += honor_slots [i].honors [1].name;
				}
			}
			MyGUI.Label (OffsetRect (guiRes.rects [13],0,tempy), str, CommonText.str26middleStyles [0]);
			// Each slot's preview row sits rects[13].height below the previous one.
			tempy += guiRes.rects [13].height;
		}

		//保存
		if (isChange) {
			if (MyGUI.Button (guiRes.rects [8], S._("保存"), CommonStyle.buttonStyle, CommonText.outLineColors [1])) {
				Control.audioManager.PlaySound ("yx_ui_dianji", 0, 0);
				// The edited slots are sent as an array. Next frame the comparison with
				// HonorManager.honor_slots decides again whether saving stays enabled.
				HonorManager.SaveToShow (true, honor_slots.ToArray (), null);
			}
		} else {
			// When nothing has changed, a grayed background and a label are drawn in place of the
			// save button, so it cannot be pressed.
			Graphics.DrawGrayTexture (guiRes.rects [8], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label (guiRes.rects [8], S._("保存"), CommonText.str24middleStyles [10]);//保存称号
		}
		#region 称号获取说明
		if (GUI.Button (guiRes.rects [3], string.Empty, GUIStyle.none)) {
			Control.audioManager.PlaySound ("yx_ui_dianji", 0, 0);
			Control.guiManager.OpenGUI (new ExplainGUI (
				S._("1.点击左侧已获得称号进行携带或卸下操作\n2.有些文字型称号可以拼接显示，通过点击顺序调整他们的前后位置\n3.完成称号更换后，需要点击保存才能显示到角色头顶之上"), S._("称号说明"), 1));
		}
		#endregion
	}

	public int CurrentClickButton ()
	{
		return -1;
	}

	public void DrawHintBox (Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData ()
	{
		return guiData;
	}

	public void GUIEvent (int eventType)
	{
		// The event type is recorded even when the window lacks focus or the input state is off;
		// only the actions below are skipped.
		Control.guiManager.currentGUIEventType = eventType;    //记录当前GUI事件类型
		if (guiData.isFocus && Control.inputManager.GetState ()) {
			switch (eventType) {
			case 0:    //关闭
				Control.guiManager.CloseGUI (this);
				break;
			case 1:    //称号激活
				Control.guiManager.CloseGUI (this);
				// Event 1 closes this window before opening HonorGUI.
				Control.guiManager.OpenGUI (new HonorGUI ());
				break;
			default:
				break;
			}
		}
	}

	public void SetFoucs (bool ok)
	{
		// Focus and the slide's Enable flag are set together, so the list stops scrolling whenever
		// the window loses focus.
		honors_slide.Enable = guiData.isFocus = ok;
	}
}
