/*
 * A three-tab character window built on IGUI. Init creates the shared GuiData and three
 * GUIResource layouts: the main one, _SW and _CH. Each frame, Draw renders the tab chosen by
 * iStoreSelectGrid, and Action scrolls the slide only while tab 1 is shown. The tab grid and all
 * buttons go through GUIEvent, which records the event type and stops unless the window has focus
 * and input is enabled. Otherwise it plays a sound, then switches the tab or opens another window.
 * Open, SetFoucs and GUIEvent dereference gdata or slide, so Init has to run before them.
 */
using System;
using UnityEngine;
using ComponentEngine;

public class PlayerAttributeGUI : IGUI
{
	/// <summary>
	/// Window id looked up once in Open to cache the full-screen GUI in fullGUI.
	/// </summary>
	private const int FullScreenGUIID = 15;
	/// <summary>
	/// Event codes handled by GUIEvent. 0 comes from the rename button, 1 from the tab grid, and
	/// 200 to 204 from the buttons on tab 2. Code 1 is the only one that plays the tab-switch
	/// sound.
	/// </summary>
	private const int PlayerAttributeGUIGUIEventRename = 0;
	private const int PlayerAttributeGUIGUIJumpAttribute = 1;
	/// <summary>
	/// 100 and 101 are handled in GUIEvent, but the matching buttons in DrawChengHao open HonorGUI
	/// and HonorShowGUI directly.
	/// </summary>
	private const int PlayerAttributeGUIGUIEventActiveTitle = 100;
	private const int PlayerAttributeGUIGUIEventShowTitle = 101;
	private const int iWeiWangShop = 200;
	private const int PlayerAttributeGUIGUIEventShopping = 201;
	private const int PlayerAttributeGUIGUIEventBrawlPlatform = 202;
	private const int PlayerAttributeGUIGUIEventSpaceTime = 203;
	private const int PlayerAttributeGUIGUIEventTask = 204;

	/// <summary>
	/// Tab labels; their order must match indices 0, 1 and 2 as tested in showWindow, GetCurTitle
	/// and GUIEvent, and the array length sets the grid height.
	/// </summary>
	private string[] selStrings = new string[]
	{
		S._("属性"),
		S._("称号"),
		S._("威望"),
	};
	/// <summary>
	/// Background for the honor effects block. DrawChengHao draws it before recomputing it, so each
	/// frame uses the size measured in the previous frame, and the first frame uses an empty rect.
	/// </summary>
	private UnityEngine.Rect effects_bg_rect = new UnityEngine.Rect();
	/// <summary>
	/// Main layout, used for the window background, the tab grid and tab 0.
	/// </summary>
	private GUIResource guiRes;
	/// <summary>
	/// Layout for tab 2 (DrawShengWang).
	/// </summary>
	private GUIResource guiRes_SW;
	/// <summary>
	/// Layout for tab 1 (DrawChengHao), including the scroll area rects[7].
	/// </summary>
	private GUIResource guiRes_CH;
	private GuiData gdata;
	/// <summary>
	/// Offset handed to every GUIResource in Init; the constructor sets it.
	/// </summary>
	private int startpositionX;
	private int startpositionY;
	/// <summary>
	/// Tab actually displayed; iSelectGrid holds the grid's live selection until GUIEvent copies it
	/// here.
	/// </summary>
	private int iStoreSelectGrid;
	private int iSelectGrid;
	/// <summary>
	/// Explanation text built once in Init and shown by the explain button on tab 0.
	/// </summary>
	string strAttrExplain;
	/// <summary>
	/// Vertical scroller for tab 1. Action updates it, DrawChengHao reads CurrSlidePos and sets
	/// MaxLength, and SetFoucs toggles Enable.
	/// </summary>
	private Slide slide;
	private Honor curShowHonor;
	private FullScreenGUI fullGUI;
	/// <summary>
	/// isRight places the window at x = 660, otherwise at x = 0, and y is 0 either way. These
	/// values only take effect when Init creates the resources.
	/// </summary>
	public PlayerAttributeGUI(bool isRight)
	{
		if (isRight) {
			startpositionX = 660;
			startpositionY = 0;
		} else {
			startpositionX = 0;
			startpositionY = 0;
		}
	}

	/// <summary>
	/// Registers all three layouts with the manager, so it must come after Init, which creates
	/// them.
	/// </summary>
	public void SetGUIResourceList()
	{
	    Control.guiManager.guiResources.Add(guiRes);
	    Control.guiManager.guiResources.Add(guiRes_SW);
	    Control.guiManager.guiResources.Add(guiRes_CH);
	}
	/// <summary>
	/// Shows the window; the full-screen GUI is fetched only on the first Open and reused on later
	/// ones.
	/// </summary>
	public void Open()
	{
		gdata.isShow = true;
		if (fullGUI == null)
			fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(FullScreenGUIID);
	}

	/// <summary>
	/// Closing releases resources through Free.
	/// </summary>
	public void Close()
	{
		Free();
	}

	/// <summary>
	/// Starts hidden. It builds the layouts and the scroller, resets both tab indices to 0, and
	/// loads fashion data only when none exists yet.
	/// </summary>
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_PlayerAttributeGUI;

		// gdata's position and size are copied from the main layout, so the manager sees the same
		// bounds as the drawn window.
		guiRes = new GUIResource("PlayerAttributeGUI", true, startpositionX, startpositionY);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

		guiRes_SW = new GUIResource("PlayerAttributeGUI_SW", true, startpositionX, startpositionY);

		guiRes_CH = new GUIResource("PlayerAttributeGUI_CH", true, startpositionX, startpositionY);
		// Scrolls up and down inside rects[7] of the _CH layout; the remaining constructor
		// arguments are passed as given.
		slide = new Slide(guiRes_CH.rects[7], Control.inputManager, -1, SlideType.UpDown, 1000f);

		iSelectGrid = 0;
		iStoreSelectGrid = 0;
		// Runs once at init, before the rename button can be used.
		Control.playerManager.CheckModifyNameCost();
		// Fashion identification data is shared and static, so it is initialised only when still
		// null.
		if (FashionManager.fashionIdentifData == null)
			Control.fashionManager.InitIdentifData(true, null);

		// Twelve lines, each an attribute's display name followed by its localized explanation.
		// Every line but the last ends in a newline.
		strAttrExplain = string.Empty;
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.iHit] + S._("：命中值越高，攻击时越容易击中敌人\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.iDodge] + S._("：闪避值越高，越不容易被敌人击中\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.iCrit] + S._("：暴击值越高，攻击时出现暴击的概率越高\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.iTenacity] + S._("：韧性值越高，被敌人暴击的概率越低\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.iRecoveryHp] + S._("：每秒自动恢复的生命值\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.fAttackRecHp] + S._("：按输出伤害值的百分比增加自身的生命值\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.iRecEnergy] + S._("：每秒自动恢复的能量值\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.iAttackRecEnergy] + S._("：每次普通攻击命中目标后所恢复的能量值\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.fCritHurtRate] + S._("：攻击出现暴击时，对目标造成伤害的比例\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.fHarmAddRate] + S._("：对敌人造成伤害加成比例\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.fHarmRedRate] + S._("：受到攻击时伤害减免比例\n");
		strAttrExplain += EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.fReduceSkillCold] + S._("：技能冷却时间减免比例");
	}

	/// <summary>
	/// Title follows the displayed tab, not the grid's pending selection; any other index falls
	/// back to a generic title.
	/// </summary>
	public string GetCurTitle()
	{
		if (iStoreSelectGrid == 0)
			return S._("角色属性");
		else if (iStoreSelectGrid == 1)
			return S._("角色称谓");
		else if (iStoreSelectGrid == 2)
			return S._("角色威望");
		else 
			return S._("标题");
	}

	/// <summary>
	/// Frees the activated honor and the main layout, then nulls gdata, so Draw stops rendering
	/// afterwards.
	/// </summary>
	private void Free()
	{
		if (HonorManager.activated_honor != null)
			HonorManager.activated_honor.Free();
		// The null check lets Free run more than once without freeing guiRes twice.
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
	}

	/// <summary>
	/// Only tab 1 scrolls, so the slide handles no input while the other tabs are shown.
	/// </summary>
	public void Action()
	{
		// 对菜单分页的滑动处理
		if (iStoreSelectGrid == 1)
			slide.Update();
	}

	/// <summary>
	/// Nothing is drawn until Open sets isShow, or after Free has cleared gdata.
	/// </summary>
	public void Draw()
	{
		if (gdata != null && gdata.isShow == true)
		{
			showWindow(gdata.id);
		}
	}

	/// <summary>
	/// Draws the frame, then the body of the displayed tab, then the tab grid on top.
	/// </summary>
	private void showWindow(int windowID)
	{
		GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);

		if (iStoreSelectGrid == 0) {
			DrawAttr();
		} else if (iStoreSelectGrid == 1) {
			DrawChengHao();
		} else if (iStoreSelectGrid == 2) {
			DrawShengWang();
		}

		// 切换显示内容的按钮组
		bool tempEnabled = GUI.enabled;
		// The grid is clickable only while the window has focus and the input manager's state is
		// true. The old GUI.enabled is restored right after, so later controls are not affected.
		if (gdata != null)
			GUI.enabled = tempEnabled 
					&& gdata.isFocus
					&& Control.inputManager.GetState();
		// 将selectionGrid修改为纵向排列
		Rect rect = new Rect(guiRes.rects[12].x, guiRes.rects[12].y, guiRes.rects[12].width, guiRes.rects[12].height * selStrings.Length);
		// Returns the clicked index, or the passed-in one if nothing was clicked.
		iSelectGrid = MyGUI.SelectionGrid(rect, iSelectGrid, selStrings, 1, CommonStyle.buttonStyle3);
		GUI.enabled = tempEnabled;

		// A new selection is applied only through GUIEvent. If GUIEvent rejects it for lack of
		// focus, the mismatch stays and is retried on the next frame.
		if (iSelectGrid != iStoreSelectGrid)
		{
			GUIEvent(PlayerAttributeGUIGUIJumpAttribute);
		}
	}

	/// <summary>
	/// Formats the fight bonus for one attribute. It returns an empty string when the fight data,
	/// its additions map or the key is missing, or when the bonus is 0, so rows without a bonus
	/// show only the base value.
	/// </summary>
	private string GetFightAddAttrString(EnumAttrType type)
	{
		if (PlayerManager.playerFightAttr == null ||
			PlayerManager.playerFightAttr.AttrAdditions == null ||
			!PlayerManager.playerFightAttr.AttrAdditions.ContainsKey (type)) {
			return string.Empty;
		}
		int value = PlayerManager.playerFightAttr.AttrAdditions[type];
		if (value == 0) {
			return string.Empty;
		}
		return EnumManager.GetFightAttrString (type, value);
	}

	/// <summary>
	/// Tab 0: portrait, name, profession, level, experience bar, HP and energy, a row per combat
	/// attribute, two score lines, and the help button.
	/// </summary>
	private void DrawAttr()
	{
		GUI.DrawTexture (guiRes.rects [45], guiRes.images [45]);
		// 角色头像
		GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]); // 头像背景
		// The default portrait is drawn first, and the player's photo covers it in the same rect
		// when one exists.
		GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]); // 默认头像
		if (PlayerManager.player.texPhoto != null)
			GUI.DrawTexture(guiRes.rects[17], PlayerManager.player.texPhoto);
		
		// 角色名,职业，改名
		GUI.Label(guiRes.rects[16], "" + PlayerManager.player.strName, CommonText.str22leftStyles[0]);
		GUI.Label(guiRes.rects[15], PlayerManager.player.strProfessionName, CommonText.str18leftStyles[0]);
		if (MyGUI.Button(guiRes.rects[6], S._("改名"),CommonStyle.buttonStyle31))
			GUIEvent(PlayerAttributeGUIGUIEventRename);

		// 角色等级
		string level = "Lv." + PlayerManager.player.iLevel;
		MyGUI.Label(guiRes.rects[18], level, CommonText.str22leftStyles[5], 1f, CommonText.textColors[7]);

		// 角色经验
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]); // 进度条背景
		// With iUpdateExp at 0 or below, the bar is skipped and the label shows 0/0, so there is
		// never a division by zero.
		if (PlayerManager.player.iUpdateExp > 0)
		{
			// Fill ratio clamped to 1. Example: 30 of 120 gives 0.25, and 150 of 100 is capped at
			// 1.
			float fMaxValue = (float)PlayerManager.player.iCurExp / (float)PlayerManager.player.iUpdateExp;
			if (fMaxValue >= 1f)
				fMaxValue = 1f;
			
			// The group is only ratio × width wide, while the texture inside is drawn at full
			// width. The bar is therefore clipped rather than squashed.
			GUI.BeginGroup(new Rect(guiRes.rects[8].x, guiRes.rects[8].y, fMaxValue * guiRes.rects[8].width, guiRes.rects[8].height));
				GUI.DrawTexture(new Rect(0, 0, guiRes.rects[8].width, guiRes.rects[8].height), guiRes.images[8]);
			GUI.EndGroup();
			MyGUI.Label(guiRes.rects[19], PlayerManager.player.iCurExp + "/" + PlayerManager.player.iUpdateExp, CommonText.str20middleStyles[0]);
		}
		else
			MyGUI.Label(guiRes.rects[19], "0/0", CommonText.str20middleStyles[0]);

		// 专属属性
		GUI.Label(guiRes.rects[22], EnumManager.strEnumAttrName[(int)EnumManager.EnumAttrType.iMaxHp], CommonText.str22leftStyles[0]);//角色生命值
		//生命值条背景
		GUI.DrawTexture(guiRes.rects [46], guiRes.images[46]);
		//生命值条
		GUI.DrawTexture(guiRes.rects [49], guiRes.images[49]);
		//生命值
		MyGUI.Label(guiRes.rects[51], PlayerManager.player.iMaxHp + "/" + PlayerManager.player.iMaxHp + GetFightAddAttrString(EnumAttrType.iMaxHp), CommonText.str16middleStyles[0]);

		// Energy row, laid out like the HP row above it.
		GUI.Label(guiRes.rects[20], EnumManager.strEnumAttrName [(int)EnumManager.EnumAttrType.iMaxEnergy], CommonText.str22leftStyles [0]);//角色能量值
		//能量值条背景
		GUI.DrawTexture(guiRes.rects [47], guiRes.images [46]);
		//能量值条
		GUI.DrawTexture(guiRes.rects [50], guiRes.images [50]);
		//能量值
		MyGUI.Label(guiRes.rects[52], PlayerManager.player.iMaxEnergy + "/" + PlayerManager.player.iMaxEnergy + GetFightAddAttrString(EnumAttrType.iMaxEnergy), CommonText.str16middleStyles[0]);

		// 各属性数值
		string attackStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iAttack, PlayerManager.player.iAttack, true, false, null, CommonText.strTextColors[5], false);
		// Each attribute row draws the base text in the 20 style. Its fight bonus then goes in the
		// smaller 16 style, starting at the x where the base text ends.
		GUI.Label(guiRes.rects[21], attackStr, CommonText.str20leftStyles[0]);
		// CalcSize measures the base string in the same style it was drawn with, so the bonus sits
		// right after it. Example: rect x 100 and text 80 px wide puts the bonus at x 180.
		GUI.Label (new Rect (guiRes.rects [21].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (attackStr)).x, 
			guiRes.rects [21].y, guiRes.rects [21].width, guiRes.rects [21].height), GetFightAddAttrString (EnumAttrType.iAttack), CommonText.str16leftStyles [0]);

		string defenseStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iDefense, PlayerManager.player.iDefense, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[24], defenseStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [24].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (defenseStr)).x, 
			guiRes.rects [24].y, guiRes.rects [24].width, guiRes.rects [24].height), GetFightAddAttrString (EnumAttrType.iDefense), CommonText.str16leftStyles [0]);

		string pofangStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iPoFang, PlayerManager.player.iPoFang, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[25], pofangStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [25].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (pofangStr)).x, 
			guiRes.rects [25].y, guiRes.rects [25].width, guiRes.rects [25].height), GetFightAddAttrString (EnumAttrType.iPoFang), CommonText.str16leftStyles [0]);

		string hitStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iHit, PlayerManager.player.iHit, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[26], hitStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [26].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (hitStr)).x, 
			guiRes.rects [26].y, guiRes.rects [26].width, guiRes.rects [26].height), GetFightAddAttrString (EnumAttrType.iHit), CommonText.str16leftStyles [0]);

		string dodgeStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iDodge, PlayerManager.player.iDodge, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[27], dodgeStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [27].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (dodgeStr)).x, 
			guiRes.rects [27].y, guiRes.rects [27].width, guiRes.rects [27].height), GetFightAddAttrString (EnumAttrType.iDodge), CommonText.str16leftStyles [0]);

		string critStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iCrit, PlayerManager.player.iCrit, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[28], critStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [28].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (critStr)).x, 
			guiRes.rects [28].y, guiRes.rects [28].width, guiRes.rects [28].height), GetFightAddAttrString (EnumAttrType.iCrit), CommonText.str16leftStyles [0]);

		string tenacityStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iTenacity, PlayerManager.player.iTenacity, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[29], tenacityStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [29].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (tenacityStr)).x, 
			guiRes.rects [29].y, guiRes.rects [29].width, guiRes.rects [29].height), GetFightAddAttrString (EnumAttrType.iTenacity), CommonText.str16leftStyles [0]);

		string recoveryHpStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iRecoveryHp, PlayerManager.player.iRecoveryHp, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[30], recoveryHpStr, CommonText.str20leftStyles[0]);
		// The bonus looked up for this row uses EnumAttrType.fRecoveryHp, while the base value
		// uses iRecoveryHp.
		GUI.Label (new Rect (guiRes.rects [30].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (recoveryHpStr)).x, 
			guiRes.rects [30].y, guiRes.rects [30].width, guiRes.rects [30].height), GetFightAddAttrString (EnumAttrType.fRecoveryHp), CommonText.str16leftStyles [0]);

		string attackRecHpStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.fAttackRecHp, PlayerManager.player.fAttackRecHp, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[31], attackRecHpStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [31].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (attackRecHpStr)).x, 
			guiRes.rects [31].y, guiRes.rects [31].width, guiRes.rects [31].height), GetFightAddAttrString (EnumAttrType.fAttackRecHp), CommonText.str16leftStyles [0]);

		string recoveryEnergyStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iRecEnergy, PlayerManager.player.iRecEnergy, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[32], recoveryEnergyStr, CommonText.str20leftStyles[0]);
		// As with recovery HP, the bonus key here (fRecEnergy) is a different enum member from the
		// base value's (iRecEnergy).
		GUI.Label (new Rect (guiRes.rects [32].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (recoveryEnergyStr)).x, 
			guiRes.rects [32].y, guiRes.rects [32].width, guiRes.rects [32].height), GetFightAddAttrString (EnumAttrType.fRecEnergy), CommonText.str16leftStyles [0]);

		string attackRecEnergyStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.iAttackRecEnergy, PlayerManager.player.iAttackRecEnergy, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[33], attackRecEnergyStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [33].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (attackRecEnergyStr)).x, 
			guiRes.rects [33].y, guiRes.rects [33].width, guiRes.rects [33].height), GetFightAddAttrString (EnumAttrType.fAttackRecEnergy), CommonText.str16leftStyles [0]);

		string critHurtRateStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.fCritHurtRate, PlayerManager.player.fCritHurtRate, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[34], critHurtRateStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [34].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (critHurtRateStr)).x, 
			guiRes.rects [34].y, guiRes.rects [34].width, guiRes.rects [34].height), GetFightAddAttrString (EnumAttrType.fCritHurtRate), CommonText.str16leftStyles [0]);

		string harmAddRateStr =EnumManager.GetAttrString(EnumManager.EnumAttrType.fHarmAddRate, PlayerManager.player.fHarmAddRate, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[35], harmAddRateStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [35].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (harmAddRateStr)).x, 
			guiRes.rects [35].y, guiRes.rects [35].width, guiRes.rects [35].height), GetFightAddAttrString (EnumAttrType.fHarmAddRate), CommonText.str16leftStyles [0]);

		string harmRedRateStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.fHarmRedRate, PlayerManager.player.fHarmRedRate, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[36], harmRedRateStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [36].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (harmRedRateStr)).x, 
			guiRes.rects [36].y, guiRes.rects [36].width, guiRes.rects [36].height), GetFightAddAttrString (EnumAttrType.fHarmRedRate), CommonText.str16leftStyles [0]);

		string skillColdStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.fReduceSkillCold, PlayerManager.player.fReduceSkillCold, true, false, null, CommonText.strTextColors[5], false);
		GUI.Label(guiRes.rects[37], skillColdStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [37].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (skillColdStr)).x, 
			guiRes.rects [37].y, guiRes.rects [37].width, guiRes.rects [37].height), GetFightAddAttrString (EnumAttrType.fReduceSkillCold), CommonText.str16leftStyles [0]);

		// Move speed is the only row that passes true as the last GetAttrString argument.
		string moveSpeedStr = EnumManager.GetAttrString(EnumManager.EnumAttrType.fMoveSpeed, PlayerManager.player.fMoveSpeed, true, false, null, CommonText.strTextColors[5], true);
		GUI.Label(guiRes.rects[38], moveSpeedStr, CommonText.str20leftStyles[0]);
		GUI.Label (new Rect (guiRes.rects [38].x + CommonText.str20leftStyles[0].CalcSize (new GUIContent (moveSpeedStr)).x, 
			guiRes.rects [38].y, guiRes.rects [38].width, guiRes.rects [38].height), GetFightAddAttrString (EnumAttrType.fMoveSpeed), CommonText.str16leftStyles[0]);

		// 装备战力
		MyGUI.Label(guiRes.rects[39], string.Format(S._("装备战力：<color={0}>{1}</color>"), CommonText.strTextColors[5], PlayerManager.player.iEuqipScore), CommonText.str22leftStyles[0]);
		// 时装战力
		MyGUI.Label(guiRes.rects[40], string.Format(S._("时装战力：<color={0}>{1}</color>"), CommonText.strTextColors[5], PlayerManager.player.iFashionDressScore), CommonText.str22leftStyles[0]);
		// 属性说明
		if (GUI.Button(guiRes.rects[71], string.Empty, CommonStyle.buttonStyle61))
			Control.guiManager.OpenGUI(new ExplainGUI(strAttrExplain, S._("属性说明"), 1f));
	}

	/// <summary>
	/// Tab 1 shows the activated honor in a scrollable area: icon or name, condition, attribute
	/// bonuses and special effects. Two buttons open the honor windows.
	/// </summary>
	private void DrawChengHao()
	{
		GUIResource res = guiRes_CH;
		// Without an activated honor, only a hint label and the two buttons are drawn.
		if (HonorManager.activated_honor != null)
		{
			// 滑动显示内容
			GUI.BeginGroup (res.rects[7]);
			//原坐标系参照的是整个屏幕   现坐标系参照的是PlayerAttributeGUI_CH.png这个背景图片
			float xFor = -res.rects[7].x, yFor = slide.CurrSlidePos - res.rects[7].y;

			// 底部箱子图片
			GUI.BeginGroup (new Rect (xFor, yFor ,res.rects[7].width + Mathf.Abs(xFor), res.rects[7].height + Mathf.Abs(yFor)));
			// The inner group shifts the origin by minus rects[7] plus the slide offset, so the
			// layout's screen-space rects can be used unchanged. Example: rects[7].y = 100 and
			// slide position 0 give yFor = −100, so a rect at y = 120 lands 20 px inside. The
			// outer group clips to rects[7], and the inner one is widened by the offsets so
			// content is not cut early.
			GUI.DrawTexture (res.rects[29], res.images[29]);
			// 显示称号文字绘画
			if (HonorManager.activated_honor.icon) {
				GUI.DrawTexture (res.rects [2], HonorManager.activated_honor.icon);  
			} 
			else
				MyGUI.Label (res.rects [2], HonorManager.activated_honor.name, CommonText.str30middleStyles[5]);
			// 获得条件
			GUI.Label(res.rects[30], S._("获取条件:"), CommonText.str24leftStyles[5]);
			GUI.Label (res.rects [4], HonorManager.activated_honor.desc, CommonText.str20leftStyles[0]);
			// 属性加成
			GUI.Label(res.rects[5], S._("属性加成:"), CommonText.str24leftStyles[5]);
			// Copy of rects[21] used as one grid cell.
			Rect rect = new Rect (res.rects [21]);
			for (int i = 0; i < HonorManager.activated_honor.attris.Count; i++)
			{
				// Bonuses fill two columns: i % 2 picks the column and i / 2 the row. Example: i =
				// 3 goes to column 1, row 1.
				rect.x = res.rects [21].x + i % 2 * rect.width;
				rect.y = res.rects [21].y + i / 2 * rect.height;
				GUI.Label (rect, EnumManager.GetAttrString((EnumManager.EnumAttrType)(HonorManager.activated_honor.attris [i].type), HonorManager.activated_honor.attris [i].value), CommonText.str22leftStyles[0]);
			}
			// 特殊效果
			if (HonorManager.activated_honor.effects.Count > 0)
			{
				// The block is sized from the text. Each effect's height is measured at the width
				// of rects[41] and stacked downward, and the total plus the title spacing becomes
				// next frame's background height.
				float effectsH = 0;
				GUI.DrawTexture(effects_bg_rect, res.images[29]);
				// Spacing is the difference between the block rect's height and the text rect's
				// height.
				float biaoTiSpacing = res.rects [18].height - res.rects [41].height;

				Rect tempShow = new Rect(res.rects [41].x, res.rects [41].y, res.rects [41].width,0);
				for (int i = 0; i < HonorManager.activated_honor.effects.Count; i++)
				{
					tempShow.height = CommonText.str20upperleftStyles[10].CalcHeight (new GUIContent(HonorManager.activated_honor.effects [i]), res.rects [41].width);
					effectsH += tempShow.height;
					GUI.Label(tempShow, HonorManager.activated_honor.effects [i], CommonText.str20upperleftStyles[0]);
					tempShow.y += tempShow.height;
				}
				effects_bg_rect = new Rect(res.rects [18].x, 
					res.rects [18].y, res.rects [18].width, effectsH + biaoTiSpacing);

				// Scroll range is the distance from the top of the scroll area to the bottom of
				// the last drawn content: the effects block here, or the base image when there are
				// no effects.
				slide.MaxLength = effects_bg_rect.yMax - res.rects[7].y;
			}
			else
				slide.MaxLength = res.rects[29].yMax - res.rects[7].y;
			// Closes the inner group, then the outer one, matching the two BeginGroup calls.
			GUI.EndGroup ();
			GUI.EndGroup ();
		}
		else
		{
			// Placeholder shown when no honor is activated.
			GUI.Label(res.rects[28], S._("当前未激活称号"), CommonText.str24middleStyles[9]);// 提示信息
		}
		// 称号激活按钮
		if (MyGUI.Button (res.rects [25],  S._("称号激活"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) {
			// Opens the honor activation window directly, without going through GUIEvent.
			Control.guiManager.OpenGUI(new HonorGUI());
		}
		// 称号显示按钮
		if (MyGUI.Button (res.rects [39],  S._("称号显示"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) {
			// Opens the honor display window directly, without going through GUIEvent.
			Control.guiManager.OpenGUI(new HonorShowGUI());
		}
	}

	/// <summary>
	/// Tab 2: level, available points, progress bar, current and next-level attribute columns, four
	/// jump buttons and an explanation line.
	/// </summary>
	private void DrawShengWang()
	{
		//  标题
		GUI.DrawTexture(guiRes_SW.rects[48], guiRes_SW.images[48]);
		// 等级
		MyGUI.Label(guiRes_SW.rects[18], S._("威望等级："), CommonText.str24leftStyles[0]);
		// Level and name are joined with a dot.
		MyGUI.Label(guiRes_SW.rects[16], PlayerManager.player.iShengWangLevel + "." + PlayerManager.player.strShengWangName, CommonText.str26leftStyles[5]);
		// 值
		MyGUI.Label(guiRes_SW.rects[33], S._("可用威望值："), CommonText.str18leftStyles[0]);
		MyGUI.Label(guiRes_SW.rects[20], "" + PlayerManager.player.iShengWang, CommonText.str18leftStyles[5]);
		// 经验
		GUI.DrawTexture(guiRes_SW.rects[5], guiRes_SW.images[5]);
		// 按钮背景
		GUI.DrawTexture(guiRes_SW.rects[6], guiRes_SW.images[6]);
		// Transparent button laid over the same image; a click goes through GUIEvent as code 200.
		if (GUI.Button(guiRes_SW.rects[6], string.Empty, CommonStyle.circleEmptyButtonStyle))
			GUIEvent(iWeiWangShop);
		// 经验值背景框
		GUI.DrawTexture(guiRes_SW.rects[7], guiRes_SW.images[7]);
		// 经验值条
		if (PlayerManager.player.iUpdateShengWang > 0)
		{
			// Fill width is current / required × rect width, with no upper clamp. Example: 40 of
			// 160 fills a quarter.
			GUI.DrawTexture(new Rect(guiRes_SW.rects[8].x, guiRes_SW.rects[8].y, (float)PlayerManager.player.iCurShengWang / (float)PlayerManager.player.iUpdateShengWang * guiRes_SW.rects[8].width, guiRes_SW.rects[8].height), guiRes_SW.images[8]);
			MyGUI.Label(guiRes_SW.rects[19], PlayerManager.player.iCurShengWang + "/" + PlayerManager.player.iUpdateShengWang, CommonText.str16middleStyles[0]);
		}
		else
			MyGUI.Label(guiRes_SW.rects[19], "0/0", CommonText.str16middleStyles[0]);
		//  属性背景
		GUI.DrawTexture(guiRes_SW.rects[17], guiRes_SW.images[48]);
		GUI.Label(guiRes_SW.rects[36], S._("当前属性"), CommonText.str20middleStyles[0]);
		// iUpdateShengWang at 0 or below is treated as max level, both here and in the attribute
		// rows.
		if (PlayerManager.player.iUpdateShengWang <= 0)
			GUI.Label(guiRes_SW.rects[37], S._("已满级"), CommonText.str20middleStyles[7]);
		else
			GUI.Label(guiRes_SW.rects[37], S._("下一级属性"), CommonText.str20middleStyles[0]);

		// Current attributes, one row per entry. i only advances for entries that format to
		// non-null and have a display name, so skipped entries leave no gap. At max level, each
		// value is also repeated in the next-level column with the marker image.
		if ((PlayerManager.player.curShengWangAttr != null) && (PlayerManager.player.curShengWangAttr.Count > 0))
		{
			int i = 0;
			foreach (var kvp in PlayerManager.player.curShengWangAttr)
			{
				string attrStr = EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false, true);
				if(attrStr != null && EnumManager.strEnumAttrName.ContainsKey((int)kvp.Key))
				{
					// Rows are spaced by the height of rects[24].
					float space = i * guiRes_SW.rects[24].height;
					GUI.Label(new Rect(guiRes_SW.rects[38].x, guiRes_SW.rects[38].y + space, guiRes_SW.rects[38].width, guiRes_SW.rects[38].height), EnumManager.strEnumAttrName[(int)kvp.Key], CommonText.str20leftStyles[0]);
					GUI.Label(new Rect(guiRes_SW.rects[46].x, guiRes_SW.rects[46].y + space, guiRes_SW.rects[46].width, guiRes_SW.rects[46].height), attrStr, CommonText.str20leftStyles[10]);

					if (PlayerManager.player.iUpdateShengWang <= 0)
					{
						GUI.DrawTexture(new Rect(guiRes_SW.rects[22].x, guiRes_SW.rects[22].y + space, guiRes_SW.rects[22].width, guiRes_SW.rects[22].height), guiRes_SW.images[22]);
						GUI.Label(new Rect(guiRes_SW.rects[35].x, guiRes_SW.rects[35].y + space, guiRes_SW.rects[35].width, guiRes_SW.rects[35].height), attrStr, CommonText.str20leftStyles[5]);
					}
					++i;
				}
			}
		}
		// Next-level attributes use the same row spacing, so each lines up with the current row at
		// the same index. This assumes both maps yield the shown entries in the same order.
		if ((PlayerManager.player.nextShengWangAttr != null) && (PlayerManager.player.nextShengWangAttr.Count > 0))
		{
			int i = 0;
			foreach (var kvp in PlayerManager.player.nextShengWangAttr)
			{
				string attrStr = EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false, true);
				if(attrStr != null && EnumManager.strEnumAttrName.ContainsKey((int)kvp.Key))
				{
					float space = i * guiRes_SW.rects[24].height;
					// 威望等级为0时需要提示下一等级可以提供才属性
					if (PlayerManager.player.iShengWangLevel == 0)
					{
						GUI.Label(new Rect(guiRes_SW.rects[38].x, guiRes_SW.rects[38].y + space, guiRes_SW.rects[38].width, guiRes_SW.rects[38].height), EnumManager.strEnumAttrName[(int)kvp.Key], CommonText.str20leftStyles[14]);
						GUI.Label(new Rect(guiRes_SW.rects[46].x, guiRes_SW.rects[46].y + space, guiRes_SW.rects[46].width, guiRes_SW.rects[46].height), "0", CommonText.str20leftStyles[10]);
					}
					GUI.DrawTexture(new Rect(guiRes_SW.rects[22].x, guiRes_SW.rects[22].y + space, guiRes_SW.rects[22].width, guiRes_SW.rects[22].height), guiRes_SW.images[22]);
					GUI.Label(new Rect(guiRes_SW.rects[35].x, guiRes_SW.rects[35].y + space, guiRes_SW.rects[35].width, guiRes_SW.rects[35].height), attrStr, CommonText.str20leftStyles[4]);
					++i;
				}
			}
		}
		// 功能按钮  竞技场 乱斗擂台 时空塔防 任务
		if (MyGUI.Button(guiRes_SW.rects[25],  S._("竞技"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			GUIEvent(PlayerAttributeGUIGUIEventShopping);
		if (MyGUI.Button(guiRes_SW.rects[27],  S._("擂台"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			GUIEvent(PlayerAttributeGUIGUIEventBrawlPlatform);
		if (MyGUI.Button(guiRes_SW.rects[39],  S._("塔防"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			GUIEvent(PlayerAttributeGUIGUIEventSpaceTime);
		if (MyGUI.Button(guiRes_SW.rects[44],  S._("任务"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			GUIEvent(PlayerAttributeGUIGUIEventTask);
		// 说明
		GUI.Label(guiRes_SW.rects[56], S._("说明：获取一定数量的威望值可自动提高威望等级，提高威望等级可以增强角色属性。"), CommonText.str18upperleftStyles[10]);
	}

	/// <summary>
	/// Always returns 0.
	/// </summary>
	public int CurrentClickButton()
	{
		return 0;
	}

	/// <summary>
	/// Empty; this window draws no hint box.
	/// </summary>
	public void DrawHintBox(Rect targetposition, bool showme,HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return gdata;
	}

	/// <summary>
	/// Records the event type in the manager before the focus check, so even a rejected event is
	/// recorded. Work happens only when the window has focus and the input manager's state is true.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if(!gdata.isFocus || !Control.inputManager.GetState())
			return;
		
		// 音效播放
		switch(eventType)
		{
		// Tab switches use their own sound; every other event uses the click sound.
		case PlayerAttributeGUIGUIJumpAttribute:
			Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
			break;
		default:
			Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
			break;
		}

		if (eventType == PlayerAttributeGUIGUIEventRename)
			Control.guiManager.OpenGUI(new ChangeRoleNameGUI());
		else if (eventType == PlayerAttributeGUIGUIJumpAttribute)
		{
			// Commits the tab change. Entering tab 2 loads the level data if either attribute map
			// is still null, so DrawShengWang has data to show.
			iStoreSelectGrid = iSelectGrid;
			if (iStoreSelectGrid == 2) // 威望
			{
				if (PlayerManager.player.curShengWangAttr == null || PlayerManager.player.nextShengWangAttr == null)
					Control.playerManager.InitShengWangLevel(true, null);
			}
		}
		else if (eventType == PlayerAttributeGUIGUIEventActiveTitle)
			Control.guiManager.OpenGUI(new HonorGUI());
		else if (eventType == PlayerAttributeGUIGUIEventShowTitle)
			Control.guiManager.OpenGUI(new HonorShowGUI());
		else if (eventType == iWeiWangShop)
		{
			// Every open GUI is closed before the shop opens; the id and title are passed to
			// NPCBusinessGUI as given.
			Control.guiManager.CloseAllGUI();
			Control.guiManager.OpenGUI(new NPCBusinessGUI(10401, S._("威望商店")));
		}
		else if (eventType == PlayerAttributeGUIGUIEventShopping)  // 竞技场
		{
			// When OpenModule returns false, nothing is closed and the window stays as it is. The
			// next two branches follow the same rule.
			if (Control.fightGUI.OpenModule(BtnFunc.zhanduijingji))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new AthleticsGUI());
			}
		}
		else if (eventType == PlayerAttributeGUIGUIEventBrawlPlatform) // 乱斗擂台
		{
			if (Control.fightGUI.OpenModule(BtnFunc.quanminleitai))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new ArenaGUI());
			}
		}
		else if (eventType == PlayerAttributeGUIGUIEventSpaceTime) // 数码防御
		{
			if (Control.fightGUI.OpenModule(BtnFunc.jiqingtafang))
			{
				Control.guiManager.CloseAllGUI();
				Control.guiManager.OpenGUI(new TowerGUI());
			}
		}
		else if (eventType == PlayerAttributeGUIGUIEventTask)
		{
			// Closes everything and opens the task window with argument 2.
			Control.guiManager.CloseAllGUI();
			Control.guiManager.OpenGUI(new TaskGUI(2));
		}
	}

	/// <summary>
	/// Focus and slide input are switched together, so the tab 1 list scrolls only while this
	/// window has focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		slide.Enable = gdata.isFocus = ok;
	}
}
