/*
 * A modal panel that lets the player put a chosen magic weapon into one of the equip slots. Init
 * builds the resource and the panel bounds, and Open shows it. Each frame, Action closes the panel
 * on a click outside its bounds, while Draw lays out one column per slot, each with a replace
 * button. Pressing an enabled button equips the weapon into that slot and closes the panel; Close
 * hides the panel and frees the resource.
 */
using System;
using UnityEngine;

public class MagicWeaponSwitchGUI : IGUI
{
	private GuiData guiData;
	private GUIResource guiRes;
	private MagicWeapon weapon_to_replace;

	public MagicWeaponSwitchGUI(MagicWeapon weapon_to_replace)
	{
		this.weapon_to_replace = weapon_to_replace;
	}

	/// <summary>
	/// Call this after Init, because guiRes is null until Init runs.
	/// </summary>
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.guiRes = new GUIResource("MagicWeaponSwitchGUI", true, -1, -1);
		this.guiData = new GuiData();
		this.guiData.isShow = false;
		this.guiData.id = GUIDef.GUI_MagicWeaponSwitchGUI;
		this.guiData.x = (int)this.guiRes.ox;
		this.guiData.y = (int)this.guiRes.oy;
		this.guiData.width = this.guiRes.width;
		this.guiData.height = this.guiRes.height;
	}

	public void Open()
	{
		this.guiData.isShow = true;
	}

	public void Close()
	{
		this.guiData.isShow = false;
		this.guiRes.Free();
	}

	public void Action()
	{
		if (this.guiData.isShow && this.guiData.isFocus)
		{
			if (Control.inputManager.GetMouseButtonDown(0))
			{
				Rect rect = new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height);
				if (!rect.Contains(Control.inputManager.ScaledScreenMousePosition))
				{
					// Marks the click as handled by a GUI element before closing the panel.
					SceneManager.isTouchGUIButton = true;
					Control.guiManager.CloseGUI(this);
					return;
				}
			}
		}
	}

	public void Draw()
	{
		if (this.guiData != null)
		{
			if (this.guiData.isShow)
			{
				GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
				this.WindowFunc(this.guiData.id);
				GUI.EndGroup();
			}
		}
	}

	private void WindowFunc(int id)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[168], this.guiRes.images[168], 10);
		GUI.DrawTexture(this.guiRes.rects[156], this.guiRes.images[156]);
		GUI.Label(this.guiRes.rects[170], S._("法宝替换"), CommonText.str22middleStyles[0]);
		float offsetX = 0f;
		for (byte slotIndex = 0; slotIndex < MagicWeaponManager.magic_weapon_slots.Count; slotIndex += 1)
		{
			// Finds the weapon that sits in this slot by id. The result is null when no weapon
			// matches, and then only the empty frame is drawn.
			MagicWeapon magicWeapon = MagicWeaponManager.magic_weapons.Find((MagicWeapon item) => item.id == MagicWeaponManager.magic_weapon_slots[(int)slotIndex].magic_weapon_id);
			MagicWeaponSlot magicWeaponSlot = MagicWeaponManager.magic_weapon_slots[(int)slotIndex];
			GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[172], offsetX), this.guiRes.images[172]);
			if (magicWeapon != null)
			{
				GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[172], offsetX), magicWeapon.icon);
			}
			if (magicWeaponSlot.lock_flag == 1)
			{
				GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[11], offsetX), this.guiRes.images[11]);
			}
			// The button is greyed out and does nothing when the slot already holds this weapon or
			// the slot is locked.
			if (magicWeaponSlot.magic_weapon_id == this.weapon_to_replace.id || magicWeaponSlot.lock_flag == 1)
			{
				Graphics.DrawGrayTexture(this.OffsetRect(this.guiRes.rects[199], offsetX), CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(this.OffsetRect(this.guiRes.rects[199], offsetX), S._("替换"), CommonText.str24middleStyles[10], 1f, default(Color));
			}
			else if (MyGUI.Button(this.OffsetRect(this.guiRes.rects[199], offsetX), S._("替换"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				// The button only acts while this panel has focus.
				if (this.guiData.isFocus)
				{
					MagicWeaponManager.Equip(true, 1, slotIndex, this.weapon_to_replace.id, null);
					Control.guiManager.CloseGUI(this);
				}
			}
			// Columns are spaced by the width of rect 1. For example, a width of 100 puts the
			// third slot at offset 200.
			offsetX += this.guiRes.rects[1].width;
		}
	}

	/// <summary>
	/// Rect is a struct, so src is a copy and the caller's rect is not changed.
	/// </summary>
	private Rect OffsetRect(Rect src, float x)
	{
		src.x += x;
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
		return this.guiData;
	}

	public void GUIEvent(int eventType)
	{
	}

	public void SetFoucs(bool ok)
	{
		this.guiData.isFocus = ok;
	}
}
