/*
 * Builds and holds the shared IMGUI button and widget styles as static GUIStyle fields, each
 * paired with a loader that takes a bool. Passing true creates a fresh GUIStyle and fetches its
 * state textures through Resource.LoadUI. For styles that show text, it also takes colours from
 * CommonText.textColors and sets centred alignment, CommonFont.commonFont and a size constant;
 * passing false sets the field back to null. Load runs every loader with the same flag, so one
 * call prepares or releases the whole set. The only dependency between loaders is that
 * buttonStyle62Reverse copies its textures from buttonStyle62, so buttonStyle62 has to be loaded
 * first.
 */
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Static holder with no instance state: each field stays null until its loader runs with true, and
/// goes back to null after its loader runs with false, so drawing code must not read a style
/// outside that window.
/// </summary>
public class CommonStyle
{
	/// <summary>
	/// buttonStyle and buttonStyle1 use textures named ui_anniu and ui_anniu1; they differ in
	/// normal text colour and font size.
	/// </summary>
	public static GUIStyle buttonStyle;
	public static GUIStyle buttonStyle1;
	/// <summary>
	/// Selection-grid styles set onNormal as well as normal and active, so a grid can show its
	/// selected cell differently from its pressed cell.
	/// </summary>
	public static GUIStyle selectionGridDownStyle;
	public static GUIStyle selectionGridUpStyle;
	public static GUIStyle selectionGridRightStyle;

	/// <summary>
	/// Numbered button styles; the number matches the texture names each loader fetches (for
	/// example buttonStyle24 uses ui_anniu24_up and ui_anniu24_down). buttonStyle13 is the
	/// exception: its names put the number after the underscore.
	/// </summary>
	public static GUIStyle buttonStyle3;
	public static GUIStyle buttonStyle7;
	public static GUIStyle buttonStyle11;
	public static GUIStyle buttonStyle13;
	public static GUIStyle buttonStyle20;
	public static GUIStyle buttonStyle21;
	public static GUIStyle buttonStyle23;
	public static GUIStyle buttonStyle24;
	public static GUIStyle buttonStyle25;
	public static GUIStyle buttonStyle26;
	public static GUIStyle buttonStyle30;
	public static GUIStyle buttonStyle31;
	public static GUIStyle buttonStyle32;
	public static GUIStyle buttonStyle33;
	public static GUIStyle buttonStyle34;
	public static GUIStyle buttonStyle35;
	public static GUIStyle buttonStyle36;
	public static GUIStyle buttonStyle37;
	public static GUIStyle buttonStyle40;
	public static GUIStyle buttonStyle41;
	public static GUIStyle buttonStyle50;
	public static GUIStyle buttonStyle60;
	public static GUIStyle buttonStyle61;
	public static GUIStyle buttonStyle62;
	/// <summary>
	/// Built from buttonStyle62's already loaded textures with the two states swapped, not from
	/// separate assets.
	/// </summary>
	public static GUIStyle buttonStyle62Reverse;
	public static GUIStyle buttonStyle63;
	public static GUIStyle buttonStyle70;
	public static GUIStyle searchButtonStyle;
	public static GUIStyle modifyNameStyle;
	public static GUIStyle returnButtonStyle;
	/// <summary>
	/// 大左右翻页按钮
	/// </summary>
	public static GUIStyle leftPageButtonStyle;
	/// <summary>
	/// Right-hand partner of leftPageButtonStyle; both are image-only and loaded independently.
	/// </summary>
	public static GUIStyle rightPageButtonStyle;
	/// <summary>
	/// 小的左右翻页按钮
	/// </summary>
	public static GUIStyle leftPageBtnSmallStyle;
	public static GUIStyle rightPageBtnSmallStyle;
	/// <summary>
	/// 迷你的左右按钮
	/// </summary>
	public static GUIStyle leftPageBtnMiniStyle;
	public static GUIStyle rightPageBtnMiniStyle;

	/// <summary>
	/// Uses textures from the sys1 set rather than the ui set that the other buttons use.
	/// </summary>
	public static GUIStyle downButtonStyle;
	#region 挡板按钮
	/// <summary>
	/// Frame-style buttons: rectEmptyButtonStyle and circleEmptyButtonStyle have no normal
	/// background, so they draw only their text at rest.
	/// </summary>
	public static GUIStyle rectEmptyButtonStyle;
	public static GUIStyle circleEmptyButtonStyle;
	public static GUIStyle rechargeBtnStyle;
	public static GUIStyle vipBtnStyle;
	public static GUIStyle goRechargeBtnStyle;
	#endregion
	/// <summary>
	/// Most fight styles set only an active background; styles 4 and 8 through 11 also set a normal
	/// background, and none of them sets text colour or font.
	/// </summary>
	public static GUIStyle fightGUIBtnStyle1;
	public static GUIStyle fightGUIBtnStyle2;
	public static GUIStyle fightGUIBtnStyle3;
	public static GUIStyle fightGUIBtnStyle4;
	public static GUIStyle fightGUIBtnStyle5;
	public static GUIStyle fightGUIBtnStyle6;
	public static GUIStyle fightGUIBtnStyle7;
	public static GUIStyle fightGUIBtnStyle8;
	public static GUIStyle fightGUIBtnStyle9;
	public static GUIStyle fightGUIBtnStyle10;
	public static GUIStyle fightGUIBtnStyle11;
	public static GUIStyle fightGUIBtnStyle12;

	/// <summary>
	/// Add and reduce pairs are image-only, with normal and active textures and no text settings.
	/// </summary>
	public static GUIStyle addButtonCircleStyle;
	public static GUIStyle reduceButtonCircleStyle;
	public static GUIStyle addButtonRectStyle;
	public static GUIStyle reduceButtonRectStyle;
	public static GUIStyle addButtonRect2Style;
	public static GUIStyle reduceButtonRect2Style;

	/// <summary>
	/// Holds only scaled border insets and no texture.
	/// </summary>
	public static GUIStyle borderStyle;//边框Style
	/// <summary>
	/// Only its active state has a texture and text colour.
	/// </summary>
	public static GUIStyle lanternStyle;
	/// <summary>
	/// Insets only the top and bottom, so the texture stretches across its full width.
	/// </summary>
	public static GUIStyle sliderBarStyle;//滑动条效果

	/// <summary>
	/// With true, text colour index 0 is used in both normal and active states, so only the
	/// background changes when pressed. Calling it with true again replaces the style with a new
	/// instance and fetches both textures again; false drops the field to null.
	/// </summary>
	public static void LoadButtonStyle(bool isLoad)
	{
		if (isLoad) {
			buttonStyle = new GUIStyle ();
			buttonStyle.normal.textColor = CommonText.textColors [0];
			buttonStyle.normal.background = Resource.LoadUI ("ui_anniu_up", typeof(Texture2D));
			buttonStyle.active.textColor = CommonText.textColors [0];
			buttonStyle.active.background = Resource.LoadUI ("ui_anniu_down", typeof(Texture2D));
			buttonStyle.alignment = TextAnchor.MiddleCenter;
			buttonStyle.font = CommonFont.commonFont;
			buttonStyle.fontSize = CommonFont.Size24;

		} else {
			buttonStyle = null;
		}
	}
	/// <summary>
	/// Normal text uses colour index 1 and switches to index 0 while pressed, at Size20 where
	/// buttonStyle uses Size24.
	/// </summary>
	public static void LoadButtonStyle1(bool isLoad){
		if (isLoad) {
			buttonStyle1 = new GUIStyle ();
			buttonStyle1.normal.textColor = CommonText.textColors [1];
			buttonStyle1.normal.background = Resource.LoadUI ("ui_anniu1_up", typeof(Texture2D));
			buttonStyle1.active.textColor = CommonText.textColors [0];
			buttonStyle1.active.background = Resource.LoadUI ("ui_anniu1_down", typeof(Texture2D));
			buttonStyle1.alignment = TextAnchor.MiddleCenter;
			buttonStyle1.font = CommonFont.commonFont;
			buttonStyle1.fontSize = CommonFont.Size20;
		} else {
			buttonStyle1 = null;
		}
	}

	/// <summary>
	/// Tab-like style: normal is the shared ui_xuanxiangka_up tab, onNormal marks the selected cell
	/// and active the pressed one, each with its own texture. Text colour moves from index 18 to
	/// index 0 once a cell is selected or held down.
	/// </summary>
	public static void LoadSelectionGridDownStyle(bool isLoad)
	{
		if (isLoad) {
			selectionGridDownStyle = new GUIStyle ();
			selectionGridDownStyle.normal.textColor = CommonText.textColors [18];
			selectionGridDownStyle.normal.background = Resource.LoadUI ("ui_xuanxiangka_up", typeof(Texture2D));
			selectionGridDownStyle.onNormal.textColor = CommonText.textColors [0];
			selectionGridDownStyle.onNormal.background = Resource.LoadUI ("ui_xuanxiangkaxia_down", typeof(Texture2D));
			selectionGridDownStyle.active.textColor = CommonText.textColors [0];
			selectionGridDownStyle.active.background = Resource.LoadUI ("ui_xuanxiangkaxia_active", typeof(Texture2D));
			selectionGridDownStyle.alignment = TextAnchor.MiddleCenter;
			selectionGridDownStyle.font = CommonFont.commonFont;
			selectionGridDownStyle.fontSize = CommonFont.Size22;
		} else {
			selectionGridDownStyle = null;
		}
	}
	/// <summary>
	/// Same colours, font and normal texture as LoadSelectionGridDownStyle; only the onNormal and
	/// active textures differ. This lets the two be swapped without changing spacing or text.
	/// </summary>
	public static void LoadSelectionGridUpStyle(bool isLoad)
	{
		if (isLoad) {
			selectionGridUpStyle = new GUIStyle ();
			selectionGridUpStyle.normal.textColor = CommonText.textColors [18];
			selectionGridUpStyle.normal.background = Resource.LoadUI ("ui_xuanxiangka_up", typeof(Texture2D));
			selectionGridUpStyle.onNormal.textColor = CommonText.textColors [0];
			selectionGridUpStyle.onNormal.background = Resource.LoadUI ("ui_xuanxiangkashang_down", typeof(Texture2D));
			selectionGridUpStyle.active.textColor = CommonText.textColors [0];
			selectionGridUpStyle.active.background = Resource.LoadUI ("ui_xuanxiangkashang_active", typeof(Texture2D));
			selectionGridUpStyle.alignment = TextAnchor.MiddleCenter;
			selectionGridUpStyle.font = CommonFont.commonFont;
			selectionGridUpStyle.fontSize = CommonFont.Size22;
		} else {
			selectionGridUpStyle = null;
		}
	}
	/// <summary>
	/// Selected and pressed cells share one texture, so a cell looks the same while held as after
	/// it is chosen. Unselected text uses colour index 10.
	/// </summary>
	public static void LoadSelectionGridRightStyle(bool isLoad){
		if (isLoad) {
			selectionGridRightStyle = new GUIStyle ();
			selectionGridRightStyle.normal.textColor = CommonText.textColors [10];
			selectionGridRightStyle.normal.background = Resource.LoadUI ("ui_youanniu_up", typeof(Texture2D));
			selectionGridRightStyle.onNormal.textColor = CommonText.textColors [0];
			selectionGridRightStyle.onNormal.background = Resource.LoadUI ("ui_youanniu_down", typeof(Texture2D));
			selectionGridRightStyle.active.textColor = CommonText.textColors [0];
			selectionGridRightStyle.active.background = Resource.LoadUI ("ui_youanniu_down", typeof(Texture2D));
			selectionGridRightStyle.alignment = TextAnchor.MiddleCenter;
			selectionGridRightStyle.font = CommonFont.commonFont;
			selectionGridRightStyle.fontSize = CommonFont.Size22;
		} else {
			selectionGridRightStyle = null;
		}
	}

	/// <summary>
	/// Like the selection-grid styles, this sets onNormal as well as normal and active, so it suits
	/// toggles and grids. The on state and the pressed state both show the down texture with colour
	/// index 0.
	/// </summary>
	public static void LoadButtonStyle3(bool isLoad)
	{
		if (isLoad) {
			buttonStyle3 = new GUIStyle ();
			buttonStyle3.normal.textColor = CommonText.textColors [19];
			buttonStyle3.normal.background = Resource.LoadUI ("ui_anniu3_up", typeof(Texture2D));
			buttonStyle3.onNormal.textColor = CommonText.textColors [0];
			buttonStyle3.onNormal.background = Resource.LoadUI ("ui_anniu3_down", typeof(Texture2D));
			buttonStyle3.active.textColor = CommonText.textColors [0];
			buttonStyle3.active.background = Resource.LoadUI ("ui_anniu3_down", typeof(Texture2D));
			buttonStyle3.alignment = TextAnchor.MiddleCenter;
			buttonStyle3.font = CommonFont.commonFont;
			buttonStyle3.fontSize = CommonFont.Size22;
		} else {
			buttonStyle3 = null;
		}
	}
	/// <summary>
	/// Same three states as buttonStyle3, with the on and pressed states sharing the down texture;
	/// it differs in its textures and in normal text colour index 18.
	/// </summary>
	public static void LoadButtonStyle50(bool isLoad)
	{
		if (isLoad) {
			buttonStyle50 = new GUIStyle ();
			buttonStyle50.normal.textColor = CommonText.textColors [18];
			buttonStyle50.normal.background = Resource.LoadUI ("ui_anniu50_up", typeof(Texture2D));
			buttonStyle50.onNormal.textColor = CommonText.textColors [0];
			buttonStyle50.onNormal.background = Resource.LoadUI ("ui_anniu50_down", typeof(Texture2D));
			buttonStyle50.active.textColor = CommonText.textColors [0];
			buttonStyle50.active.background = Resource.LoadUI ("ui_anniu50_down", typeof(Texture2D));
			buttonStyle50.alignment = TextAnchor.MiddleCenter;
			buttonStyle50.font = CommonFont.commonFont;
			buttonStyle50.fontSize = CommonFont.Size22;
		} else {
			buttonStyle50 = null;
		}
	}
	/// <summary>
	/// Sets the same three states as buttonStyle50 at Size24. Each assignment writes a separate
	/// state property, so their order here has no effect.
	/// </summary>
	public static void LoadButtonStyle7(bool isLoad)
	{
		if (isLoad) {
			buttonStyle7 = new GUIStyle ();
			buttonStyle7.normal.textColor = CommonText.textColors [18];
			buttonStyle7.normal.background = Resource.LoadUI ("ui_anniu7_up", typeof(Texture2D));
			buttonStyle7.active.textColor = CommonText.textColors [0];
			buttonStyle7.active.background = Resource.LoadUI ("ui_anniu7_down", typeof(Texture2D));
			buttonStyle7.onNormal.background = Resource.LoadUI ("ui_anniu7_down", typeof(Texture2D));
			buttonStyle7.onNormal.textColor = CommonText.textColors [0];
			buttonStyle7.alignment = TextAnchor.MiddleCenter;
			buttonStyle7.font = CommonFont.commonFont;
			buttonStyle7.fontSize = CommonFont.Size24;
		} else {
			buttonStyle7 = null;
		}
	}
	/// <summary>
	/// Plain two-state button with no onNormal state: text colour goes from 18 to 0 when pressed,
	/// Size22.
	/// </summary>
	public static void LoadButtonStyle11(bool isLoad)
	{
		if (isLoad) {
			buttonStyle11 = new GUIStyle ();
			buttonStyle11.normal.textColor = CommonText.textColors [18];
			buttonStyle11.normal.background = Resource.LoadUI ("ui_anniu11_up", typeof(Texture2D));
			buttonStyle11.active.textColor = CommonText.textColors [0];
			buttonStyle11.active.background = Resource.LoadUI ("ui_anniu11_down", typeof(Texture2D));
			buttonStyle11.alignment = TextAnchor.MiddleCenter;
			buttonStyle11.font = CommonFont.commonFont;
			buttonStyle11.fontSize = CommonFont.Size22;
		} else {
			buttonStyle11 = null;
		}
	}
	
	/// <summary>
	/// Colour index 18 at rest and 0 while pressed, with Size26 text.
	/// </summary>
	public static void LoadButtonStyle13(bool isLoad)
	{
		if (isLoad) {
			buttonStyle13 = new GUIStyle ();
			buttonStyle13.normal.textColor = CommonText.textColors [18];
			buttonStyle13.normal.background = Resource.LoadUI ("ui_anniu_13up", typeof(Texture2D));
			buttonStyle13.active.textColor = CommonText.textColors [0];
			buttonStyle13.active.background = Resource.LoadUI ("ui_anniu_13down", typeof(Texture2D));
			buttonStyle13.alignment = TextAnchor.MiddleCenter;
			buttonStyle13.font = CommonFont.commonFont;
			buttonStyle13.fontSize = CommonFont.Size26;
		} else {
			buttonStyle13 = null;
		}
	}

	/// <summary>
	/// Image-only: no text colour, alignment or font is set, so any label drawn with it uses the
	/// GUIStyle defaults (upper-left alignment, default font).
	/// </summary>
	public static void LoadButtonStyle20(bool isLoad)
	{
		if (isLoad) {
			buttonStyle20 = new GUIStyle ();
			buttonStyle20.normal.background = Resource.LoadUI ("ui_anniu20_up", typeof(Texture2D));
			buttonStyle20.active.background = Resource.LoadUI ("ui_anniu20_down", typeof(Texture2D));
		} else {
			buttonStyle20 = null;
		}
	}
	/// <summary>
	/// Text colour index 19 is the same at rest and when pressed, so only the background gives
	/// press feedback. buttonStyle23, 26, 35 and 41 follow this pattern with other textures and
	/// sizes.
	/// </summary>
	public static void LoadButtonStyle21(bool isLoad)
	{
		if (isLoad) {
			buttonStyle21 = new GUIStyle ();
			buttonStyle21.normal.textColor = CommonText.textColors [19];
			buttonStyle21.normal.background = Resource.LoadUI ("ui_anniu21_up", typeof(Texture2D));
			buttonStyle21.active.textColor = CommonText.textColors [19];
			buttonStyle21.active.background = Resource.LoadUI ("ui_anniu21_down", typeof(Texture2D));
			buttonStyle21.alignment = TextAnchor.MiddleCenter;
			buttonStyle21.font = CommonFont.commonFont;
			buttonStyle21.fontSize = CommonFont.Size24;
		} else {
			buttonStyle21 = null;
		}
	}
	/// <summary>
	/// Same colour scheme as buttonStyle21 but with Size20 text.
	/// </summary>
	public static void LoadButtonStyle23(bool isLoad)
	{
		if (isLoad) {
			buttonStyle23 = new GUIStyle ();
			buttonStyle23.normal.textColor = CommonText.textColors [19];
			buttonStyle23.normal.background = Resource.LoadUI ("ui_anniu23_up", typeof(Texture2D));
			buttonStyle23.active.textColor = CommonText.textColors [19];
			buttonStyle23.active.background = Resource.LoadUI ("ui_anniu23_down", typeof(Texture2D));
			buttonStyle23.alignment = TextAnchor.MiddleCenter;
			buttonStyle23.font = CommonFont.commonFont;
			buttonStyle23.fontSize = CommonFont.Size20;
		} else {
			buttonStyle23 = null;
		}
	}
	/// <summary>
	/// Index 0 in both states, like buttonStyle, at Size24.
	/// </summary>
	public static void LoadButtonStyle24(bool isLoad)
	{
		if (isLoad) {
			buttonStyle24 = new GUIStyle ();
			buttonStyle24.normal.textColor = CommonText.textColors [0];
			buttonStyle24.normal.background = Resource.LoadUI ("ui_anniu24_up", typeof(Texture2D));
			buttonStyle24.active.textColor = CommonText.textColors [0];
			buttonStyle24.active.background = Resource.LoadUI ("ui_anniu24_down", typeof(Texture2D));
			buttonStyle24.alignment = TextAnchor.MiddleCenter;
			buttonStyle24.font = CommonFont.commonFont;
			buttonStyle24.fontSize = CommonFont.Size24;
		} else {
			buttonStyle24 = null;
		}
	}
	/// <summary>
	/// The colour change runs the other way from most styles here: index 0 at rest and index 18
	/// while pressed.
	/// </summary>
	public static void LoadButtonStyle25(bool isLoad)
	{
		if (isLoad) {
			buttonStyle25 = new GUIStyle ();
			buttonStyle25.normal.textColor = CommonText.textColors [0];
			buttonStyle25.normal.background = Resource.LoadUI ("ui_anniu25_up", typeof(Texture2D));
			buttonStyle25.active.textColor = CommonText.textColors [18];
			buttonStyle25.active.background = Resource.LoadUI ("ui_anniu25_down", typeof(Texture2D));
			buttonStyle25.alignment = TextAnchor.MiddleCenter;
			buttonStyle25.font = CommonFont.commonFont;
			buttonStyle25.fontSize = CommonFont.Size24;
		} else {
			buttonStyle25 = null;
		}
	}

	/// <summary>
	/// Fixed colour index 19 with Size22 text.
	/// </summary>
	public static void LoadButtonStyle26(bool isLoad)
	{
		if (isLoad) {
			buttonStyle26 = new GUIStyle ();
			buttonStyle26.normal.textColor = CommonText.textColors [19];
			buttonStyle26.normal.background = Resource.LoadUI ("ui_anniu26_up", typeof(Texture2D));
			buttonStyle26.active.textColor = CommonText.textColors [19];
			buttonStyle26.active.background = Resource.LoadUI ("ui_anniu26_down", typeof(Texture2D));
			buttonStyle26.alignment = TextAnchor.MiddleCenter;
			buttonStyle26.font = CommonFont.commonFont;
			buttonStyle26.fontSize = CommonFont.Size22;
		} else {
			buttonStyle26 = null;
		}
	}
	/// <summary>
	/// Common pattern of text colour 18 at rest and 0 while pressed with Size24 text.
	/// buttonStyle32, 33 and 36 repeat it with their own textures.
	/// </summary>
	public static void LoadButtonStyle30(bool isLoad)
	{
		if (isLoad) {
			buttonStyle30 = new GUIStyle ();
			buttonStyle30.normal.textColor = CommonText.textColors [18];
			buttonStyle30.normal.background = Resource.LoadUI ("ui_anniu30_up", typeof(Texture2D));
			buttonStyle30.active.textColor = CommonText.textColors [0];
			buttonStyle30.active.background = Resource.LoadUI ("ui_anniu30_down", typeof(Texture2D));
			buttonStyle30.alignment = TextAnchor.MiddleCenter;
			buttonStyle30.font = CommonFont.commonFont;
			buttonStyle30.fontSize = CommonFont.Size24;
		} else {
			buttonStyle30 = null;
		}
	}
	/// <summary>
	/// Same colours and size as buttonStyle30.
	/// </summary>
	public static void LoadButtonStyle32(bool isLoad)
	{
		if (isLoad) {
			buttonStyle32 = new GUIStyle ();
			buttonStyle32.normal.textColor = CommonText.textColors [18];
			buttonStyle32.normal.background = Resource.LoadUI ("ui_anniu32_up", typeof(Texture2D));
			buttonStyle32.active.textColor = CommonText.textColors [0];
			buttonStyle32.active.background = Resource.LoadUI ("ui_anniu32_down", typeof(Texture2D));
			buttonStyle32.alignment = TextAnchor.MiddleCenter;
			buttonStyle32.font = CommonFont.commonFont;
			buttonStyle32.fontSize = CommonFont.Size24;
		} else {
			buttonStyle32 = null;
		}
	}
	/// <summary>
	/// Same colours and size as buttonStyle30.
	/// </summary>
	public static void LoadButtonStyle33(bool isLoad)
	{
		if (isLoad) {
			buttonStyle33 = new GUIStyle ();
			buttonStyle33.normal.textColor = CommonText.textColors [18];
			buttonStyle33.normal.background = Resource.LoadUI ("ui_anniu33_up", typeof(Texture2D));
			buttonStyle33.active.textColor = CommonText.textColors [0];
			buttonStyle33.active.background = Resource.LoadUI ("ui_anniu33_down", typeof(Texture2D));
			buttonStyle33.alignment = TextAnchor.MiddleCenter;
			buttonStyle33.font = CommonFont.commonFont;
			buttonStyle33.fontSize = CommonFont.Size24;
		} else {
			buttonStyle33 = null;
		}
	}
	/// <summary>
	/// Same colours as buttonStyle33 but with Size18 text.
	/// </summary>
	public static void LoadButtonStyle34(bool isLoad)
	{
		if (isLoad) {
			buttonStyle34 = new GUIStyle ();
			buttonStyle34.normal.textColor = CommonText.textColors [18];
			buttonStyle34.normal.background = Resource.LoadUI ("ui_anniu34_up", typeof(Texture2D));
			buttonStyle34.active.textColor = CommonText.textColors [0];
			buttonStyle34.active.background = Resource.LoadUI ("ui_anniu34_down", typeof(Texture2D));
			buttonStyle34.alignment = TextAnchor.MiddleCenter;
			buttonStyle34.font = CommonFont.commonFont;
			buttonStyle34.fontSize = CommonFont.Size18;
		} else {
			buttonStyle34 = null;
		}
	}
	/// <summary>
	/// Colour index 19 at rest and when pressed, Size24.
	/// </summary>
	public static void LoadButtonStyle35(bool isLoad)
	{
		if (isLoad) {
			buttonStyle35 = new GUIStyle ();
			buttonStyle35.normal.textColor = CommonText.textColors [19];
			buttonStyle35.normal.background = Resource.LoadUI ("ui_anniu35_up", typeof(Texture2D));
			buttonStyle35.active.textColor = CommonText.textColors [19];
			buttonStyle35.active.background = Resource.LoadUI ("ui_anniu35_down", typeof(Texture2D));
			buttonStyle35.alignment = TextAnchor.MiddleCenter;
			buttonStyle35.font = CommonFont.commonFont;
			buttonStyle35.fontSize = CommonFont.Size24;
		} else {
			buttonStyle35 = null;
		}
	}
	/// <summary>
	/// Same colours and size as buttonStyle30.
	/// </summary>
	public static void LoadButtonStyle36(bool isLoad)
	{
		if (isLoad) {
			buttonStyle36 = new GUIStyle ();
			buttonStyle36.normal.textColor = CommonText.textColors [18];
			buttonStyle36.normal.background = Resource.LoadUI ("ui_anniu36_up", typeof(Texture2D));
			buttonStyle36.active.textColor = CommonText.textColors [0];
			buttonStyle36.active.background = Resource.LoadUI ("ui_anniu36_down", typeof(Texture2D));
			buttonStyle36.alignment = TextAnchor.MiddleCenter;
			buttonStyle36.font = CommonFont.commonFont;
			buttonStyle36.fontSize = CommonFont.Size24;
		} else {
			buttonStyle36 = null;
		}
	}
	/// <summary>
	/// Normal text uses colour index 5, which no other style in this class uses, and turns to index
	/// 0 when pressed.
	/// </summary>
	public static void LoadButtonStyle37(bool isLoad)
	{
		if (isLoad) {
			buttonStyle37 = new GUIStyle ();
			buttonStyle37.normal.textColor = CommonText.textColors [5];
			buttonStyle37.normal.background = Resource.LoadUI ("ui_anniu37_up", typeof(Texture2D));
			buttonStyle37.active.textColor = CommonText.textColors [0];
			buttonStyle37.active.background = Resource.LoadUI ("ui_anniu37_down", typeof(Texture2D));
			buttonStyle37.alignment = TextAnchor.MiddleCenter;
			buttonStyle37.font = CommonFont.commonFont;
			buttonStyle37.fontSize = CommonFont.Size24;
		} else {
			buttonStyle37 = null;
		}
	}
	/// <summary>
	/// The down image is the resting look, and the up image shows while pressed or toggled on.
	/// onNormal text uses colour index 12, so an on toggle differs from a resting one in text
	/// colour as well as image, while a pressed one keeps index 0.
	/// </summary>
	public static void LoadButtonStyle40(bool isLoad)
	{
		if (isLoad) {
			buttonStyle40 = new GUIStyle ();
			buttonStyle40.normal.textColor = CommonText.textColors [0];
			buttonStyle40.normal.background = Resource.LoadUI ("ui_anniu40_down", typeof(Texture2D));
			buttonStyle40.active.textColor = CommonText.textColors [0];
			buttonStyle40.active.background = Resource.LoadUI ("ui_anniu40_up", typeof(Texture2D));
			buttonStyle40.onNormal.textColor = CommonText.textColors [12];
			buttonStyle40.onNormal.background = Resource.LoadUI ("ui_anniu40_up", typeof(Texture2D));
			buttonStyle40.alignment = TextAnchor.MiddleCenter;
			buttonStyle40.font = CommonFont.commonFont;
			buttonStyle40.fontSize = CommonFont.Size20;
		} else {
			buttonStyle40 = null;
		}
	}
	/// <summary>
	/// Index 19 in both states with Size20 text.
	/// </summary>
	public static void LoadButtonStyle41(bool isLoad)
	{
		if (isLoad) {
			buttonStyle41 = new GUIStyle ();
			buttonStyle41.normal.textColor = CommonText.textColors [19];
			buttonStyle41.normal.background = Resource.LoadUI ("ui_anniu41_up", typeof(Texture2D));
			buttonStyle41.active.textColor = CommonText.textColors [19];
			buttonStyle41.active.background = Resource.LoadUI ("ui_anniu41_down", typeof(Texture2D));
			buttonStyle41.alignment = TextAnchor.MiddleCenter;
			buttonStyle41.font = CommonFont.commonFont;
			buttonStyle41.fontSize = CommonFont.Size20;
		} else {
			buttonStyle41 = null;
		}
	}
	/// <summary>
	/// Colour 18 at rest and 0 while pressed, with Size20 text.
	/// </summary>
	public static void LoadButtonStyle60(bool isLoad)
	{
		if (isLoad) {
			buttonStyle60 = new GUIStyle ();
			buttonStyle60.normal.textColor = CommonText.textColors [18];
			buttonStyle60.normal.background = Resource.LoadUI ("ui_anniu60_up", typeof(Texture2D));
			buttonStyle60.active.textColor = CommonText.textColors [0];
			buttonStyle60.active.background = Resource.LoadUI ("ui_anniu60_down", typeof(Texture2D));
			buttonStyle60.alignment = TextAnchor.MiddleCenter;
			buttonStyle60.font = CommonFont.commonFont;
			buttonStyle60.fontSize = CommonFont.Size20;
		} else {
			buttonStyle60 = null;
		}
	}

	/// <summary>
	/// Image-only like buttonStyle20: no text settings.
	/// </summary>
	public static void LoadButtonStyle61(bool isLoad)
	{
		if (isLoad) {
			buttonStyle61 = new GUIStyle ();
			buttonStyle61.normal.background = Resource.LoadUI ("ui_anniu61_up", typeof(Texture2D));
			buttonStyle61.active.background = Resource.LoadUI ("ui_anniu61_down", typeof(Texture2D));
		} else {
			buttonStyle61 = null;
		}
	}
	/// <summary>
	/// Must be loaded before LoadButtonStyle62Reverse, which reads the two textures set here.
	/// </summary>
	public static void LoadButtonStyle62(bool isLoad)
	{
		if (isLoad) {
			buttonStyle62 = new GUIStyle ();
			buttonStyle62.normal.textColor = CommonText.textColors [0];
			buttonStyle62.normal.background = Resource.LoadUI ("ui_anniu62_up", typeof(Texture2D));
			buttonStyle62.active.textColor = CommonText.textColors [0];
			buttonStyle62.active.background = Resource.LoadUI ("ui_anniu62_down", typeof(Texture2D));
			buttonStyle62.alignment = TextAnchor.MiddleCenter;
			buttonStyle62.font = CommonFont.commonFont;
			buttonStyle62.fontSize = CommonFont.Size24;
		} else {
			buttonStyle62 = null;
		}
	}

	/// <summary>
	/// Reuses the textures already loaded into buttonStyle62: normal shows its down image and
	/// active its up image. With true it requires buttonStyle62 to be non-null, or reading
	/// buttonStyle62.active throws a NullReferenceException. The textures are read once here, so
	/// reloading buttonStyle62 later does not update this style until this loader runs again. With
	/// false it only clears this field, so unloading order does not matter.
	/// </summary>
	public static void LoadButtonStyle62Reverse(bool isLoad)
	{
		if (isLoad) {
			buttonStyle62Reverse = new GUIStyle ();
			buttonStyle62Reverse.normal.textColor = CommonText.textColors [0];
			buttonStyle62Reverse.normal.background = buttonStyle62.active.background;
			buttonStyle62Reverse.active.textColor = CommonText.textColors [0];
			buttonStyle62Reverse.active.background = buttonStyle62.normal.background;
			buttonStyle62Reverse.alignment = TextAnchor.MiddleCenter;
			buttonStyle62Reverse.font = CommonFont.commonFont;
			buttonStyle62Reverse.fontSize = CommonFont.Size24;
		} else {
			buttonStyle62Reverse = null;
		}
	}

	/// <summary>
	/// Index 0 in both states with Size22 text.
	/// </summary>
	public static void LoadButtonStyle63(bool isLoad)
	{
		if (isLoad) {
			buttonStyle63 = new GUIStyle ();
			buttonStyle63.normal.textColor = CommonText.textColors [0];
			buttonStyle63.normal.background = Resource.LoadUI ("ui_anniu63_up", typeof(Texture2D));
			buttonStyle63.active.textColor = CommonText.textColors [0];
			buttonStyle63.active.background = Resource.LoadUI ("ui_anniu63_down", typeof(Texture2D));
			buttonStyle63.alignment = TextAnchor.MiddleCenter;
			buttonStyle63.font = CommonFont.commonFont;
			buttonStyle63.fontSize = CommonFont.Size22;
		} else {
			buttonStyle63 = null;
		}
	}

	/// <summary>
	/// Index 0 in both states with Size22 text, like buttonStyle63.
	/// </summary>
	public static void LoadButtonStyle70(bool isLoad)
	{
		if (isLoad) {
			buttonStyle70 = new GUIStyle ();
			buttonStyle70.normal.textColor = CommonText.textColors [0];
			buttonStyle70.normal.background = Resource.LoadUI ("ui_anniu70_up", typeof(Texture2D));
			buttonStyle70.active.textColor = CommonText.textColors [0];
			buttonStyle70.active.background = Resource.LoadUI ("ui_anniu70_down", typeof(Texture2D));
			buttonStyle70.alignment = TextAnchor.MiddleCenter;
			buttonStyle70.font = CommonFont.commonFont;
			buttonStyle70.fontSize = CommonFont.Size22;
		} else {
			buttonStyle70 = null;
		}
	}

	/// <summary>
	/// Colour 18 at rest and 0 while pressed with Size24 text, using the sys1 textures.
	/// </summary>
	public static void LoadDownButtonStyle(bool isLoad)
	{
		if (isLoad) {
			downButtonStyle = new GUIStyle ();
			downButtonStyle.normal.textColor = CommonText.textColors [18];
			downButtonStyle.normal.background = Resource.LoadUI ("sys1_xiadian_up", typeof(Texture2D));
			downButtonStyle.active.textColor = CommonText.textColors [0];
			downButtonStyle.active.background = Resource.LoadUI ("sys1_xiadian_down", typeof(Texture2D));
			downButtonStyle.alignment = TextAnchor.MiddleCenter;
			downButtonStyle.font = CommonFont.commonFont;
			downButtonStyle.fontSize = CommonFont.Size24;
		} else {
			downButtonStyle = null;
		}
	}

	/// <summary>
	/// Image-only page arrow. The left and right loaders do not depend on each other, and Load
	/// calls each of them.
	/// </summary>
	public static void LoadLeftPageButtonStyle(bool isLoad){
		if (isLoad){
			leftPageButtonStyle = new GUIStyle ();
			leftPageButtonStyle.normal.background = Resource.LoadUI ("ui_zuobiaofang_up", typeof(Texture2D));
			leftPageButtonStyle.active.background = Resource.LoadUI ("ui_zuobiaofang_down", typeof(Texture2D));
		}else {
			leftPageButtonStyle = null;
		}
	}

	/// <summary>
	/// Mirror of LoadLeftPageButtonStyle with the right-hand textures.
	/// </summary>
	public static void LoadRightPageButtonStyle(bool isLoad){
		if (isLoad){
			rightPageButtonStyle = new GUIStyle ();
			rightPageButtonStyle.normal.background = Resource.LoadUI ("ui_youbiaofang_up", typeof(Texture2D));
			rightPageButtonStyle.active.background = Resource.LoadUI ("ui_youbiaofang_down", typeof(Texture2D));
		}else {
			rightPageButtonStyle = null;
		}
	}

	/// <summary>
	/// Image-only small arrow; its texture names carry a 1 that the mini variants lack.
	/// </summary>
	public static void LoadLeftPageBtnSmallStyle(bool isLoad){
		if (isLoad){
			leftPageBtnSmallStyle = new GUIStyle ();
			leftPageBtnSmallStyle.normal.background = Resource.LoadUI ("ui_jiantouzuo1_up", typeof(Texture2D));
			leftPageBtnSmallStyle.active.background = Resource.LoadUI ("ui_jiantouzuo1_down", typeof(Texture2D));
		}else {
			leftPageBtnSmallStyle = null;
		}
	}
	
	/// <summary>
	/// Mirror of LoadLeftPageBtnSmallStyle with right-hand textures.
	/// </summary>
	public static void LoadRightPageBtnSmallStyle(bool isLoad){
		if (isLoad){
			rightPageBtnSmallStyle = new GUIStyle ();
			rightPageBtnSmallStyle.normal.background = Resource.LoadUI ("ui_jiantouyou1_up", typeof(Texture2D));
			rightPageBtnSmallStyle.active.background = Resource.LoadUI ("ui_jiantouyou1_down", typeof(Texture2D));
		}else {
			rightPageBtnSmallStyle = null;
		}
	}

	/// <summary>
	/// Image-only mini arrow with up and down textures.
	/// </summary>
	public static void LoadLeftPageBtnMiniStyle(bool isLoad){
		if (isLoad){
			leftPageBtnMiniStyle = new GUIStyle ();
			leftPageBtnMiniStyle.normal.background = Resource.LoadUI ("ui_jiantouzuo_up", typeof(Texture2D));
			leftPageBtnMiniStyle.active.background = Resource.LoadUI ("ui_jiantouyzuo_down", typeof(Texture2D));
		}else {
			leftPageBtnMiniStyle = null;
		}
	}
	
	/// <summary>
	/// Mirror of LoadLeftPageBtnMiniStyle with right-hand textures.
	/// </summary>
	public static void LoadRightPageBtnMiniStyle(bool isLoad){
		if (isLoad){
			rightPageBtnMiniStyle = new GUIStyle ();
			rightPageBtnMiniStyle.normal.background = Resource.LoadUI ("ui_jiantouyou_up", typeof(Texture2D));
			rightPageBtnMiniStyle.active.background = Resource.LoadUI ("ui_jiantouyou_down", typeof(Texture2D));
		}else {
			rightPageBtnMiniStyle = null;
		}
	}

	/// <summary>
	/// Sets a 15-pixel border on all four sides so the frame texture keeps its corners when
	/// stretched to any button size. Normal has no background, so the button shows only its text
	/// until it is pressed or toggled on. In both of those states, the chained assignment makes
	/// onNormal and active share one texture instance.
	/// </summary>
	public static void LoadRectEmptyButtonStyle(bool isLoad)
	{
		if (isLoad) {
			rectEmptyButtonStyle = new GUIStyle ();
			int i = 15;
			rectEmptyButtonStyle.border = new RectOffset (i, i, i, i);
			rectEmptyButtonStyle.normal.textColor = CommonText.textColors [18];
			rectEmptyButtonStyle.active.textColor = CommonText.textColors [0];
			rectEmptyButtonStyle.onNormal.background = rectEmptyButtonStyle.active.background = Resource.LoadUI ("ui_gomaikuangtexiao", typeof(Texture2D));
			rectEmptyButtonStyle.alignment = TextAnchor.MiddleCenter;
			rectEmptyButtonStyle.font = CommonFont.commonFont;
			rectEmptyButtonStyle.fontSize = CommonFont.Size24;
		} else {
			rectEmptyButtonStyle = null;
		}
	}

	/// <summary>
	/// Only the active state has a texture, so the button draws nothing at rest and shows this
	/// image only while pressed. Its rect still takes clicks.
	/// </summary>
	public static void LoadFightGUIBtnStyle1(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle1 = new GUIStyle ();
			fightGUIBtnStyle1.active.background = Resource.LoadUI ("ui_zhujiemian_anniu_xiaoguo1", typeof(Texture2D));
		} else {
			fightGUIBtnStyle1 = null;
		}
	}

	/// <summary>
	/// Same active-only pattern as fightGUIBtnStyle1 with a different texture.
	/// </summary>
	public static void LoadFightGUIBtnStyle2(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle2 = new GUIStyle ();
			fightGUIBtnStyle2.active.background = Resource.LoadUI ("ui_zhujiemian_anniu_xiaoguo4", typeof(Texture2D));
		} else {
			fightGUIBtnStyle2 = null;
		}
	}

	/// <summary>
	/// Active-only, like fightGUIBtnStyle1.
	/// </summary>
	public static void LoadFightGUIBtnStyle3(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle3 = new GUIStyle ();
			fightGUIBtnStyle3.active.background = Resource.LoadUI ("ui_zhujiemian_juese_xuanzhong", typeof(Texture2D));
		} else {
			fightGUIBtnStyle3 = null;
		}
	}

	/// <summary>
	/// Has both a normal and an active image, unlike the active-only fight styles, so it stays
	/// visible at rest.
	/// </summary>
	public static void LoadFightGUIBtnStyle4(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle4 = new GUIStyle ();
			fightGUIBtnStyle4.normal.background = Resource.LoadUI ("ui_zhandoujiemian_guaji", typeof(Texture2D));
			fightGUIBtnStyle4.active.background = Resource.LoadUI ("ui_zhandoujiemian_guaji_guangxiao", typeof(Texture2D));
		} else {
			fightGUIBtnStyle4 = null;
		}
	}

	/// <summary>
	/// Active-only, like fightGUIBtnStyle1.
	/// </summary>
	public static void LoadFightGUIBtnStyle5(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle5 = new GUIStyle ();
			fightGUIBtnStyle5.active.background = Resource.LoadUI ("ui_zhujiemian_anniu_xiaoguo5", typeof(Texture2D));
		} else {
			fightGUIBtnStyle5 = null;
		}
	}

	/// <summary>
	/// Active-only, like fightGUIBtnStyle1.
	/// </summary>
	public static void LoadFightGUIBtnStyle6(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle6 = new GUIStyle ();
			fightGUIBtnStyle6.active.background = Resource.LoadUI ("ui_zhujiemian_anniu_xiaoguo6", typeof(Texture2D));
		} else {
			fightGUIBtnStyle6 = null;
		}
	}	

	/// <summary>
	/// Active-only, like fightGUIBtnStyle1.
	/// </summary>
	public static void LoadFightGUIBtnStyle7(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle7 = new GUIStyle ();
			fightGUIBtnStyle7.active.background = Resource.LoadUI ("ui_zhujiemian_renwudikuang_texiao", typeof(Texture2D));
		} else {
			fightGUIBtnStyle7 = null;
		}
	}	

	/// <summary>
	/// Normal and active images, like fightGUIBtnStyle4.
	/// </summary>
	public static void LoadFightGUIBtnStyle8(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle8 = new GUIStyle ();
			fightGUIBtnStyle8.normal.background = Resource.LoadUI ("ui_zhandoujiemian_xiaojinling", typeof(Texture2D));
			fightGUIBtnStyle8.active.background = Resource.LoadUI ("ui_zhandoujiemian_xiaojinling_down", typeof(Texture2D));
		} else {
			fightGUIBtnStyle8 = null;
		}
	}	

	/// <summary>
	/// Normal and active images, like fightGUIBtnStyle4.
	/// </summary>
	public static void LoadFightGUIBtnStyle9(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle9 = new GUIStyle ();
			fightGUIBtnStyle9.normal.background = Resource.LoadUI ("ui_zhandoujiemian_fuhuo", typeof(Texture2D));
			fightGUIBtnStyle9.active.background = Resource.LoadUI ("ui_zhandoujiemian_fuhuo_down", typeof(Texture2D));
		} else {
			fightGUIBtnStyle9 = null;
		}
	}	

	/// <summary>
	/// Normal and active images, with up and down texture names.
	/// </summary>
	public static void LoadFightGUIBtnStyle10(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle10 = new GUIStyle ();
			fightGUIBtnStyle10.normal.background = Resource.LoadUI ("ui_zhandoujiemian_likai_up", typeof(Texture2D));
			fightGUIBtnStyle10.active.background = Resource.LoadUI ("ui_zhandoujiemian_likai_down", typeof(Texture2D));
		} else {
			fightGUIBtnStyle10 = null;
		}
	}
	/// <summary>
	/// Normal and active images, with up and down texture names.
	/// </summary>
	public static void LoadFightGUIBtnStyle11(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle11 = new GUIStyle ();
			fightGUIBtnStyle11.normal.background = Resource.LoadUI ("ui_jy_jianshe_up", typeof(Texture2D));
			fightGUIBtnStyle11.active.background = Resource.LoadUI ("ui_jy_jianshe_down", typeof(Texture2D));
		} else {
			fightGUIBtnStyle11 = null;
		}
	}	
	/// <summary>
	/// Active-only, like fightGUIBtnStyle1.
	/// </summary>
	public static void LoadFightGUIBtnStyle12(bool isLoad)
	{
		if (isLoad) {
			fightGUIBtnStyle12 = new GUIStyle ();
			fightGUIBtnStyle12.active.background = Resource.LoadUI ("ui_zhujiemian_kuangti3", typeof(Texture2D));
		} else {
			fightGUIBtnStyle12 = null;
		}
	}
	
	/// <summary>
	/// Only the top and bottom are inset by i, so the image stretches across the full width while i
	/// pixels at each end keep their height. For example, with Utils.scaleX at 1, i = 9 + 1 = 10;
	/// at 0.5, 4.5 truncates to 4, so i = 5. The value is fixed when the style is built, so a later
	/// change to Utils.scaleX takes effect only after another load.
	/// </summary>
	public static void LoadSliderBarStyle(bool isLoad)
	{
		if (isLoad) {
			sliderBarStyle = new GUIStyle ();
			int i = (int)(9f * Utils.scaleX) + 1;//520~640，血量条很小，会切成两半，添加多一个像素就行了
			sliderBarStyle.border = new RectOffset (0, 0, i, i);
			sliderBarStyle.normal.background = Resource.LoadUI ("huandonganniu", typeof(Texture2D));
		} else {
			sliderBarStyle = null;
		}
	}
	/// <summary>
	/// Active-only image with centred Size24 text, so at rest only the text is drawn.
	/// </summary>
	public static void LoadCircleEmptyButtonStyle(bool isLoad)
	{
		if (isLoad) {
			circleEmptyButtonStyle = new GUIStyle ();
			circleEmptyButtonStyle.active.background = Resource.LoadUI ("ui_yuankuang_xuanze", typeof(Texture2D));
			circleEmptyButtonStyle.alignment = TextAnchor.MiddleCenter;
			circleEmptyButtonStyle.font = CommonFont.commonFont;
			circleEmptyButtonStyle.fontSize = CommonFont.Size24;
		} else {
			circleEmptyButtonStyle = null;
		}
	}
	/// <summary>
	/// Image-only with normal and active textures.
	/// </summary>
	public static void LoadRechargeBtnStyle(bool isLoad)
	{
		if (isLoad) {
			rechargeBtnStyle = new GUIStyle ();
			rechargeBtnStyle.normal.background = Resource.LoadUI ("ui_chongzhianniu_up", typeof(Texture2D));
			rechargeBtnStyle.active.background = Resource.LoadUI ("ui_chongzhianniu_down", typeof(Texture2D));
		} else {
			rechargeBtnStyle = null;
		}
	}
	
	/// <summary>
	/// Image-only with normal and active textures.
	/// </summary>
	public static void LoadVipBtnStyle(bool isLoad)
	{
		if (isLoad) {
			vipBtnStyle = new GUIStyle ();
			vipBtnStyle.normal.background = Resource.LoadUI ("ui_VIPtequan_up", typeof(Texture2D));
			vipBtnStyle.active.background = Resource.LoadUI ("ui_VIPtequan_down", typeof(Texture2D));
		} else {
			vipBtnStyle = null;
		}
	}
	
	/// <summary>
	/// Image-only with normal and active textures.
	/// </summary>
	public static void LoadGoRechargeBtnStyle(bool isLoad)
	{
		if (isLoad) {
			goRechargeBtnStyle = new GUIStyle ();
			goRechargeBtnStyle.normal.background = Resource.LoadUI ("uiqianwangchonzhi_up", typeof(Texture2D));
			goRechargeBtnStyle.active.background = Resource.LoadUI ("uiqianwangchonzhi_down", typeof(Texture2D));
		} else {
			goRechargeBtnStyle = null;
		}
	}
	/// <summary>
	/// Image-only with normal and active textures.
	/// </summary>
	public static void LoadReturnButtonStyle(bool isLoad)
	{
		if (isLoad) {
			returnButtonStyle = new GUIStyle ();
			returnButtonStyle.normal.background = Resource.LoadUI ("ui_fanhui_up", typeof(Texture2D));
			returnButtonStyle.active.background = Resource.LoadUI ("ui_fanhui_down", typeof(Texture2D));
		} else {
			returnButtonStyle = null;
		}
	}

	/// <summary>
	/// Image-only; the pressed state uses a second texture rather than a down variant.
	/// </summary>
	public static void LoadSearchButtonStyle(bool isLoad)
	{
		if (isLoad) {
			searchButtonStyle = new GUIStyle ();
			searchButtonStyle.normal.background = Resource.LoadUI ("ui_sousuo", typeof(Texture2D));
			searchButtonStyle.active.background = Resource.LoadUI ("ui_sousuo2", typeof(Texture2D));
		} else {
			searchButtonStyle = null;
		}
	}
	/// <summary>
	/// Image-only pair member; the reduce style below uses the matching textures.
	/// </summary>
	public static void LoadAddButtonCircleStyle(bool isLoad)
	{
		if (isLoad) {
			addButtonCircleStyle = new GUIStyle ();
			addButtonCircleStyle.normal.background = Resource.LoadUI ("ui_yuanjiahao_up", typeof(Texture2D));
			addButtonCircleStyle.active.background = Resource.LoadUI ("ui_yuanjiahao_down", typeof(Texture2D));
		} else {
			addButtonCircleStyle = null;
		}
	}
	/// <summary>
	/// Image-only counterpart of addButtonCircleStyle.
	/// </summary>
	public static void LoadReduceButtonCircleStyle(bool isLoad)
	{
		if (isLoad) {
			reduceButtonCircleStyle = new GUIStyle ();
			reduceButtonCircleStyle.normal.background = Resource.LoadUI ("ui_yuanjianhao_up", typeof(Texture2D));
			reduceButtonCircleStyle.active.background = Resource.LoadUI ("ui_yuanjianhao_down", typeof(Texture2D));
		} else {
			reduceButtonCircleStyle = null;
		}
	}

	/// <summary>
	/// Image-only rectangular add button.
	/// </summary>
	public static void LoadAddButtonRectStyle(bool isLoad)
	{
		if (isLoad) {
			addButtonRectStyle = new GUIStyle ();
			addButtonRectStyle.normal.background = Resource.LoadUI ("ui_fangjiahao_up", typeof(Texture2D));
			addButtonRectStyle.active.background = Resource.LoadUI ("ui_fangjiahao_down", typeof(Texture2D));
		} else {
			addButtonRectStyle = null;
		}
	}
	
	/// <summary>
	/// Image-only counterpart of addButtonRectStyle.
	/// </summary>
	public static void LoadReduceButtonRectStyle(bool isLoad)
	{
		if (isLoad) {
			reduceButtonRectStyle = new GUIStyle ();
			reduceButtonRectStyle.normal.background = Resource.LoadUI ("ui_fangjianhao_up", typeof(Texture2D));
			reduceButtonRectStyle.active.background = Resource.LoadUI ("ui_fangjianhao_down", typeof(Texture2D));
		} else {
			reduceButtonRectStyle = null;
		}
	}

	/// <summary>
	/// Image-only, using the second set of rectangular add textures.
	/// </summary>
	public static void LoadAddButtonRect2Style(bool isLoad)
	{
		if (isLoad) {
			addButtonRect2Style = new GUIStyle ();
			addButtonRect2Style.normal.background = Resource.LoadUI ("ui_fangjiahao2_up", typeof(Texture2D));
			addButtonRect2Style.active.background = Resource.LoadUI ("ui_fangjiahao2_down", typeof(Texture2D));
		} else {
			addButtonRect2Style = null;
		}
	}
	
	/// <summary>
	/// Image-only counterpart of addButtonRect2Style.
	/// </summary>
	public static void LoadReduceButtonRect2Style(bool isLoad)
	{
		if (isLoad) {
			reduceButtonRect2Style = new GUIStyle ();
			reduceButtonRect2Style.normal.background = Resource.LoadUI ("ui_fangjianhao2_up", typeof(Texture2D));
			reduceButtonRect2Style.active.background = Resource.LoadUI ("ui_fangjianhao2_down", typeof(Texture2D));
		} else {
			reduceButtonRect2Style = null;
		}
	}

	/// <summary>
	/// Size16 text with colour index 0 at rest and 18 while pressed, as in buttonStyle25.
	/// </summary>
	public static void LoadButtonStyle31(bool isLoad)
	{
		if (isLoad) {
			buttonStyle31 = new GUIStyle ();
			buttonStyle31.normal.textColor = CommonText.textColors [0];
			buttonStyle31.normal.background = Resource.LoadUI ("ui_anniu31_up", typeof(Texture2D));
			buttonStyle31.active.textColor = CommonText.textColors [18];
			buttonStyle31.active.background = Resource.LoadUI ("ui_anniu31_down", typeof(Texture2D));
			buttonStyle31.alignment = TextAnchor.MiddleCenter;
			buttonStyle31.font = CommonFont.commonFont;
			buttonStyle31.fontSize = CommonFont.Size16;
		} else {
			buttonStyle31 = null;
		}
	}

	/// <summary>
	/// The same texture is used for normal and active, so pressing changes only the text colour,
	/// from 18 to 0.
	/// </summary>
	public static void LoadModifyNameButtonStyle(bool isLoad)
	{
		if (isLoad) {
			modifyNameStyle = new GUIStyle ();
			modifyNameStyle.normal.textColor = CommonText.textColors [18];
			modifyNameStyle.normal.background = Resource.LoadUI ("ui_gaiming1", typeof(Texture2D));
			modifyNameStyle.active.textColor = CommonText.textColors [0];
			modifyNameStyle.active.background = Resource.LoadUI ("ui_gaiming1", typeof(Texture2D));
			modifyNameStyle.alignment = TextAnchor.MiddleCenter;
			modifyNameStyle.font = CommonFont.commonFont;
			modifyNameStyle.fontSize = CommonFont.Size16;
		} else {
			modifyNameStyle = null;
		}
	}

	/// <summary>
	/// Sets border = (int)(10 × Utils.scaleX) + 1 on every side. For example, scaleX 1 gives 11,
	/// and 0.75 gives (int)7.5 + 1 = 8. No background is set here, so the inset has a visible
	/// effect only once the style carries a texture.
	/// </summary>
	public static void LoadBorderStyle(bool isLoad)
	{
		if (isLoad) {
			borderStyle = new GUIStyle ();
			int border = (int)(10f * Utils.scaleX) + 1;
			borderStyle.border = new RectOffset (border, border, border, border);
		} else {
			borderStyle = null;
		}
	}

	/// <summary>
	/// Only the active state gets a texture and text colour. fontSize is left at 0, which Unity
	/// treats as the font's default size.
	/// </summary>
	public static void LoadlanternStyle(bool isLoad)
	{
		if (isLoad) {
			lanternStyle = new GUIStyle ();
			lanternStyle.active.textColor = CommonText.textColors [0];
			lanternStyle.active.background = Resource.LoadUI ("ui_denglong0", typeof(Texture2D));
			lanternStyle.alignment = TextAnchor.MiddleCenter;
			lanternStyle.font = CommonFont.commonFont;
		} else {
			lanternStyle = null;
		}
	}
	
	/// <summary>
	/// With the default true it builds every style, and Load(false) sets every field back to null.
	/// Nulling only drops the style references; no texture is destroyed or unloaded here. The call
	/// order matters in one place: LoadButtonStyle62 must precede LoadButtonStyle62Reverse.
	/// </summary>
	public static void Load(bool isLoad = true)
	{
		LoadButtonStyle (isLoad);
		LoadButtonStyle1 (isLoad);
		LoadSelectionGridUpStyle (isLoad);
		LoadSelectionGridRightStyle (isLoad);
		LoadSelectionGridDownStyle (isLoad);
		LoadButtonStyle3 (isLoad);
		LoadButtonStyle50 (isLoad);
		LoadButtonStyle7 (isLoad);
		LoadButtonStyle11 (isLoad);
		LoadButtonStyle13 (isLoad);
		LoadButtonStyle20 (isLoad);
		LoadButtonStyle21 (isLoad);
		LoadButtonStyle23 (isLoad);
		LoadButtonStyle24 (isLoad);
		LoadButtonStyle25 (isLoad);
		LoadButtonStyle26 (isLoad);
		LoadButtonStyle30 (isLoad);
		LoadButtonStyle31 (isLoad);
		LoadButtonStyle32 (isLoad);
		LoadButtonStyle33 (isLoad);
		LoadButtonStyle34 (isLoad);
		LoadButtonStyle35 (isLoad);
		LoadButtonStyle36 (isLoad);
		LoadButtonStyle37 (isLoad);
		LoadButtonStyle40 (isLoad);
		LoadButtonStyle41 (isLoad);
		LoadButtonStyle60 (isLoad);
		LoadButtonStyle61 (isLoad);
		LoadButtonStyle62 (isLoad);
		// Must stay after LoadButtonStyle62, because it copies that style's textures when loading.
		LoadButtonStyle62Reverse (isLoad);
		LoadButtonStyle63 (isLoad);
		LoadButtonStyle70 (isLoad);
		LoadModifyNameButtonStyle (isLoad);

		LoadDownButtonStyle (isLoad);
		LoadLeftPageButtonStyle (isLoad);
		LoadRightPageButtonStyle (isLoad);
		LoadLeftPageBtnSmallStyle (isLoad);
		LoadRightPageBtnSmallStyle (isLoad);
		LoadLeftPageBtnMiniStyle (isLoad);
		LoadRightPageBtnMiniStyle (isLoad);

		LoadRectEmptyButtonStyle (isLoad);

		LoadFightGUIBtnStyle1 (isLoad);
		LoadFightGUIBtnStyle2 (isLoad);
		LoadFightGUIBtnStyle3 (isLoad);
		LoadFightGUIBtnStyle4 (isLoad);
		LoadFightGUIBtnStyle5 (isLoad);
		LoadFightGUIBtnStyle6 (isLoad);
		LoadFightGUIBtnStyle7 (isLoad);
		LoadFightGUIBtnStyle8 (isLoad);
		LoadFightGUIBtnStyle9 (isLoad);
		LoadFightGUIBtnStyle10 (isLoad);
		LoadFightGUIBtnStyle11 (isLoad);
		LoadFightGUIBtnStyle12 (isLoad);
		// Border sizes in this loader and in LoadBorderStyle read Utils.scaleX at this moment, so
		// it needs its final value before Load runs.
		LoadSliderBarStyle (isLoad);
		LoadCircleEmptyButtonStyle (isLoad);
		LoadRechargeBtnStyle (isLoad);
		LoadVipBtnStyle (isLoad);
		LoadGoRechargeBtnStyle (isLoad);
		LoadSearchButtonStyle (isLoad);
		LoadReturnButtonStyle (isLoad);
		LoadAddButtonCircleStyle (isLoad);
		LoadReduceButtonCircleStyle (isLoad);
		LoadAddButtonRectStyle (isLoad);
		LoadReduceButtonRectStyle (isLoad);
		LoadAddButtonRect2Style (isLoad);
		LoadReduceButtonRect2Style (isLoad);
		LoadBorderStyle(isLoad);
		LoadlanternStyle(isLoad);
	}
}
