/*
 * Draws an in-game command window with three scrolling panes and routes its button presses through
 * GUIEvent. The left pane lists either command groups (UI_FLAG 1) or a command list (UI_FLAG 2).
 * The middle pane shows the chosen command's description, and the right pane has one text field
 * per format argument. Init must run before SetGUIResourceList, Action or Draw, because it builds
 * guiRes, the sliders and the styles. Each frame, Action turns slider input into the offsets
 * sliderY_1..3 that Draw applies. GUIEvent changes the shared state (UI_FLAG, the dictionaries,
 * isNeedDraw, the recalculation flags) that the next Draw reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GMMainGUI: IGUI {
	/// <summary>
	/// 1 means the left pane shows groupDictionary; 2 means it shows searchDictionary below a
	/// return button.
	/// </summary>
	private int UI_FLAG = 1;

	private GuiData gdata;
	private GUIResource guiRes;

	//最左边滑动
	private SliderControl sliderControl_1;
	//中间部分滑动
	private SliderControl sliderControl_2;
	//最右边滑动
	private SliderControl sliderControl_3;

	/// <summary>
	/// Scroll offsets written by Action and used as the y of each pane's inner group; GUIEvent
	/// resets them to 0 when a pane's content changes.
	/// </summary>
	private float sliderY_1;
	private float sliderY_2;
	private float sliderY_3;

	/// <summary>
	/// Content heights passed to SliderUpDown. Draw recomputes the first when isNeedCalcHeight_1 is
	/// set, and the other two when isNeedCalcHeight_2 is set.
	/// </summary>
	private float sideHeight_1;
	private float sideHeight_2;
	private float sideHeight_3;

	private GM gm;
	private GMSystemManager manager;

	private string searchString = string.Empty;
	//指令分类名称 -- 指令分类ID 
	private Dictionary<string, int> groupDictionary;
	//指令描述 -- 指令ID 
	private Dictionary<string, int> searchDictionary;

	/// <summary>
	/// Set by a Warp in mode 2; gates the detail pane, the argument fields and the send button,
	/// which all read formatStr.
	/// </summary>
	private bool isNeedDraw;


	private Texture2D redSquareTex;
	private Texture2D greenSquareTex;
	private Texture2D blueSquareTex;
	private Texture2D orangeSquareTex;
	private GUIStyle groupBtnStyle_1; //指令列表样式1
	private GUIStyle groupBtnStyle_2; //指令列表样式2
	private GUIStyle groupBtnStyle_3; //指令列表样式3
	private GUIStyle returnBtnStyle;
	private GUIStyle inputStrStyle;

	//指令选中ID
	private int groupID;
	private int commandID;
	//指令详细信息
	private string commandName;
	private string commandName_desc;
	private string formatStr;
	private string funcStr;
	private string paramStr; //无任何参数的指令为空字符串
	//客户的输入
	private string[] inputParams;
	/// <summary>
	/// Keeps each argument field's text between frames, indexed by argument position, because
	/// inputParams is rebuilt on every Draw.
	/// </summary>
	private string[] tempInput = new string[10];

	//计算出来的格子宽度
	private float labelWidth;
	private float fieldWidth;
	private float serialBtnWidth;
	//计算出来的按钮高度
	private float itemBtnHeight;

	//是否需要计算高度
	private bool isNeedCalcHeight_1 = true;
	private bool isNeedCalcHeight_2 = true;

	/// <summary>
	/// Only groups with at least one item are listed; Dictionary.Add throws if two such groups
	/// share a name.
	/// </summary>
	public GMMainGUI(GM gm, GMSystemManager manager) {
		this.gm = gm;
		this.manager = manager;

		groupDictionary = new Dictionary<string, int>();
		for (int i = 0; i < gm.GMGroupList.Count; i++) {
			if (gm.GMGroupList[i].GMItemList.Count > 0) {
				groupDictionary.Add(gm.GMGroupList[i].name, gm.GMGroupList[i].id);
			}
		}

		searchDictionary = new Dictionary<string, int>();
	}

	/// <summary>
	/// guiRes is created in Init, so this must be called after it.
	/// </summary>
	public void SetGUIResourceList() {
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init() {
		//窗体
		gdata = new GuiData();
		gdata.id = GUIDef.GUI_GMMainGUI;

		//资源
		guiRes = new GUIResource("GMMainGUI", true);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// Each slider gets its pane rect shifted by the window origin into absolute coordinates,
		// plus the width of rect 76, whose height is the row height.
		sliderControl_1 = new SliderControl(new Rect(guiRes.rects[6].x + gdata.x, guiRes.rects[6].y + gdata.y, guiRes.rects[6].width, guiRes.rects[6].height), Control.inputManager, gdata, guiRes.rects[76].width);
		sliderControl_2 = new SliderControl(new Rect(guiRes.rects[9].x + gdata.x, guiRes.rects[9].y + gdata.y, guiRes.rects[9].width, guiRes.rects[9].height), Control.inputManager, gdata, guiRes.rects[76].width);
		sliderControl_3 = new SliderControl(new Rect(guiRes.rects[13].x + gdata.x, guiRes.rects[13].y + gdata.y, guiRes.rects[13].width, guiRes.rects[13].height), Control.inputManager, gdata, guiRes.rects[76].width);

		// Counts every group, empty ones included; the first Draw replaces this because
		// isNeedCalcHeight_1 starts true.
		sideHeight_1 = guiRes.rects[76].height * gm.GMGroupList.Count;

		//Style=====
		redSquareTex = Resource.LoadUI("ui_lioatian_shurukuang", typeof(Texture2D));
		greenSquareTex = Resource.LoadUI("ui_beibao_diese2", typeof(Texture2D));
		blueSquareTex = Resource.LoadUI("ui_zhujiemian_sekuai1", typeof(Texture2D));
		orangeSquareTex = Resource.LoadUI("ui_anniu11_down", typeof(Texture2D));

		groupBtnStyle_1 = new GUIStyle();
		groupBtnStyle_1.normal.textColor = Color.white;
		groupBtnStyle_1.normal.background = greenSquareTex;
		groupBtnStyle_1.active.background = blueSquareTex;
		groupBtnStyle_1.alignment = TextAnchor.MiddleCenter;
		groupBtnStyle_1.font = CommonFont.commonFont;
		groupBtnStyle_1.fontSize = CommonFont.Size22;

		groupBtnStyle_2 = new GUIStyle();
		groupBtnStyle_2.normal.textColor = Color.white;
		groupBtnStyle_2.normal.background = orangeSquareTex;
		groupBtnStyle_2.active.background = greenSquareTex;
		groupBtnStyle_2.alignment = TextAnchor.MiddleCenter;
		groupBtnStyle_2.font = CommonFont.commonFont;
		groupBtnStyle_2.fontSize = CommonFont.Size22;

		groupBtnStyle_3 = new GUIStyle();
		groupBtnStyle_3.normal.textColor = Color.white;
		groupBtnStyle_3.normal.background = greenSquareTex;
		groupBtnStyle_3.alignment = TextAnchor.MiddleRight;
		groupBtnStyle_3.font = CommonFont.commonFont;
		groupBtnStyle_3.fontSize = CommonFont.Size22;

		returnBtnStyle = new GUIStyle();
		returnBtnStyle.normal.textColor = Color.white;
		returnBtnStyle.normal.background = blueSquareTex;
		returnBtnStyle.active.background = orangeSquareTex;
		returnBtnStyle.alignment = TextAnchor.MiddleLeft;
		returnBtnStyle.fontSize = CommonFont.Size24;
		returnBtnStyle.padding = new RectOffset((int)guiRes.rects[76].width, 0, 0, 0);

		inputStrStyle = new GUIStyle();
		inputStrStyle.normal.textColor = Color.white;
		inputStrStyle.normal.background = redSquareTex;
		inputStrStyle.alignment = TextAnchor.MiddleLeft;
		inputStrStyle.font = CommonFont.commonFont;
		inputStrStyle.fontSize = CommonFont.Size22;

		//动态赋值
		labelWidth = guiRes.rects[13].width * 2 / 5;
		fieldWidth = guiRes.rects[13].width * 3 / 5;
		serialBtnWidth = guiRes.rects[6].width;
		itemBtnHeight = guiRes.rects[76].height;
	}

	public void Open() {
		gdata.isShow = true;
	}

	/// <summary>
	/// After this, Action and Draw do nothing because they check gdata for null.
	/// </summary>
	public void Close() {
		gdata = null;

		//资源管理
		if (guiRes != null) {
			guiRes.Free();
			guiRes = null;
		}

		gm = null;
		manager = null;

		sliderControl_1 = null;
		sliderControl_2 = null;
		sliderControl_3 = null;

		groupDictionary.Clear();
		groupDictionary = null;
		searchDictionary.Clear();
		searchDictionary = null;
		searchString = null;

		Resources.UnloadAsset(redSquareTex);
		redSquareTex = null;
		Resources.UnloadAsset(greenSquareTex);
		greenSquareTex = null;
		Resources.UnloadAsset(blueSquareTex);
		blueSquareTex = null;
		Resources.UnloadAsset(orangeSquareTex);
		orangeSquareTex = null;
		groupBtnStyle_1 = null;
		groupBtnStyle_2 = null;
		groupBtnStyle_3 = null;
		returnBtnStyle = null;
		inputStrStyle = null;

		commandName = null;
		commandName_desc = null;
		formatStr = null;
		funcStr = null;
		paramStr = null;
		inputParams = null;
		tempInput = null;
	}

	public void Action() {
		if (gdata != null && gdata.isShow) {
			sliderY_1 = sliderControl_1.SliderUpDown(sideHeight_1, 0);
			sliderY_2 = sliderControl_2.SliderUpDown(sideHeight_2, 0);
			sliderY_3 = sliderControl_3.SliderUpDown(sideHeight_3, 0);
		}
	}

	public void Draw() {
		if (gdata != null && gdata.isShow) {
			GUI.BeginGroup(new Rect(0, 0, gdata.width, gdata.height));
			GMInfo(gdata.id);
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Every early return below first ends the groups opened so far, so that BeginGroup and
	/// EndGroup stay balanced.
	/// </summary>
	private void GMInfo(int windowID) {
		GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
		GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
		if (UI_FLAG == 1) {
			GUI.Label(guiRes.rects[2], S._("指令分类列表"), CommonText.str24middleStyles[0]);
		} else {
			GUI.Label(guiRes.rects[2], S._("指令列表"), CommonText.str24middleStyles[0]);
		}
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[10]);
		GUI.Label(guiRes.rects[4], S._("指令详细信息"), CommonText.str24middleStyles[0]);

		//返回按钮
		if (GUI.Button(guiRes.rects[3], string.Empty, CommonStyle.returnButtonStyle)) {
			// Returning skips the rest of the drawing after the window is closed.
			GUIEvent((int)GUIConstant.GMMainGUIEvent.Close);
			return;
		}

		GUI.BeginGroup(guiRes.rects[6]);
		// The inner group is moved by the scroll offset and made taller by the content height, so
		// the outer group clips the scrolled list.
		GUI.BeginGroup(new Rect(0, sliderY_1, guiRes.rects[6].width, guiRes.rects[6].height + sideHeight_1));
		// Heights are computed lazily here, after GUIEvent has refilled a dictionary. In mode 2
		// one extra row holds the return button, e.g. 5 hits with rows of 40 give 240.
		if (isNeedCalcHeight_1) {
			isNeedCalcHeight_1 = false;
			if (UI_FLAG == 1) {
				sideHeight_1 = itemBtnHeight * groupDictionary.Count;
			} else if (UI_FLAG == 2) {
				sideHeight_1 = itemBtnHeight * (searchDictionary.Count + 1); //+1为返回按钮
			}
		}

		int index = 0;
		if (UI_FLAG == 1) { //显示分类列表
			foreach (KeyValuePair<string, int> kvp in groupDictionary) {
				if (GUI.Button(new Rect(0, index * itemBtnHeight, serialBtnWidth, itemBtnHeight), kvp.Key, groupBtnStyle_1)) {
					// A press only counts when sliderControl_1 reports IsClick; otherwise the
					// button press is ignored.
					if (sliderControl_1.IsClick) {
						groupID = kvp.Value;
						GUIEvent((int)GUIConstant.GMMainGUIEvent.Warp);
						GUI.EndGroup();
						GUI.EndGroup();
						return;
					}
				}
				index++;
			}
		} else if (UI_FLAG == 2) { //显示指令
			if (GUI.Button(new Rect(0, 0, serialBtnWidth, itemBtnHeight), S._("返回到命令分类列表"), returnBtnStyle)) {
				GUIEvent((int)GUIConstant.GMMainGUIEvent.Return);
				GUI.EndGroup();
				GUI.EndGroup();
				return;
			}
			foreach (KeyValuePair<string, int> kvp in searchDictionary) {
				// Rows start at index + 1 because row 0 holds the return button.
				if (GUI.Button(new Rect(0, (index + 1) * itemBtnHeight, serialBtnWidth, itemBtnHeight), kvp.Key, groupBtnStyle_2)) {
					if (sliderControl_1.IsClick) {
						commandID = kvp.Value;
						GUIEvent((int)GUIConstant.GMMainGUIEvent.Warp);
						GUI.EndGroup();
						GUI.EndGroup();
						return;
					}
				}
				index++;
			}
		}
		GUI.EndGroup();
		GUI.EndGroup();

		GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
		searchString = GUI.TextArea(guiRes.rects[18], searchString, 65535, CommonText.str24leftStyles[0]);

		//查询指令
		if (MyGUI.Button(guiRes.rects[20], S._("搜索指令"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) {
			GUIEvent((int)GUIConstant.GMMainGUIEvent.Search);
		}


		if (isNeedDraw) {
			// formatStr is "$name" plus the format, so the first token is the command and each
			// later token labels one argument; "$give id count" gives 3 tokens and 2 parameters.
			string[] formatStr_array = formatStr.Split(new char[] { ' ' }); //指令格式字符串
			inputParams = null;
			inputParams = new string[formatStr_array.Length - 1];

			if (isNeedCalcHeight_2) {
				isNeedCalcHeight_2 = false;
				// The description height is measured at the pane's width; the argument pane gets
				// one row per token plus one.
				sideHeight_2 = CommonText.str24leftStyles[0].CalcHeight(new GUIContent(commandName_desc + "：$" + commandName + "\n\n" + funcStr), guiRes.rects[9].width); //指令详细大于一定大小才显示滑块条
				sideHeight_3 = itemBtnHeight * (formatStr_array.Length + 1); //指令输入格式大于一定大小才显示滑块条
			}

			//指令详细信息
			GUI.BeginGroup(guiRes.rects[9]);
			GUI.BeginGroup(new Rect(0, sliderY_2, guiRes.rects[9].width, guiRes.rects[9].height + sideHeight_2));
			GUI.Label(new Rect(0, 0, guiRes.rects[9].width, sideHeight_2), commandName_desc + "：$" + commandName + "\n\n" + funcStr, CommonText.str24leftStyles[0]);
			GUI.EndGroup();
			GUI.EndGroup();

			//指令输入格式
			GUI.BeginGroup(guiRes.rects[13]);
			GUI.BeginGroup(new Rect(0, sliderY_3, guiRes.rects[13].width, guiRes.rects[13].height + sideHeight_3));
			// Starting at 1 leaves row 0 empty and maps token i to input slot i - 1.
			for (int i = 1; i < formatStr_array.Length; i++) { //第一个为指令
				GUI.Label(new Rect(0, itemBtnHeight * i, labelWidth, itemBtnHeight), formatStr_array[i] + "：", groupBtnStyle_3);
				// A null slot is shown as empty text.
				tempInput[i - 1] = GUI.TextArea(new Rect(labelWidth, itemBtnHeight * i, fieldWidth, itemBtnHeight), tempInput[i - 1] != null ? tempInput[i - 1] : string.Empty, 65535, inputStrStyle); //控件失去焦点tempInput[i - 1]值不变
				// The trimmed copy is what gets sent; tempInput keeps the raw text.
				inputParams[i - 1] = tempInput[i - 1].Trim(); //去除前后空字符
			}
			GUI.EndGroup();
			GUI.EndGroup();

			//发送指令
			if (MyGUI.Button(guiRes.rects[7], S._("发送指令"), CommonStyle.buttonStyle, CommonText.outLineColors[1])) {
				GUIEvent((int)GUIConstant.GMMainGUIEvent.Send);
				// Returning skips the slider bars and outlines for this frame.
				return;
			}
		}

		//滑动条
		if (sliderControl_1.IsNeedDrawBar) {
			GUI.Label(sliderControl_1.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}
		if (sliderControl_2.IsNeedDrawBar) {
			GUI.Label(sliderControl_2.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}
		if (sliderControl_3.IsNeedDrawBar) {
			GUI.Label(sliderControl_3.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
		}

		//显示分隔线
		Graphics.DrawSinglePixelRect(guiRes.rects[6], Color.red);
		Graphics.DrawSinglePixelRect(guiRes.rects[9], Color.green);
		Graphics.DrawSinglePixelRect(guiRes.rects[13], Color.blue);
	}

	public int CurrentClickButton() {
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type) {
	}

	public GuiData GetGUIData() {
		return gdata;
	}

	/// <summary>
	/// The event type is recorded on the manager even when the window lacks focus, but then nothing
	/// else happens.
	/// </summary>
	public void GUIEvent(int eventType) {
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus) {
			return;
		}

		if (eventType == (int)GUIConstant.GMMainGUIEvent.Close) {
			Control.guiManager.CloseGUI();
		} else if (eventType == (int)GUIConstant.GMMainGUIEvent.Search) { //指令检索
			// Matches substrings of name_desc across every group; an empty search text matches all
			// commands. Add throws if two matching commands share a description.
			searchDictionary.Clear();
			for (int i = 0; i < gm.GMGroupList.Count; i++) {
				GMGroup GMGroupTmp = gm.GMGroupList[i];
				for (int j = 0; j < GMGroupTmp.GMItemList.Count; j++) {
					if (GMGroupTmp.GMItemList[j].name_desc.Contains(searchString)) {
						searchDictionary.Add(GMGroupTmp.GMItemList[j].name_desc, GMGroupTmp.GMItemList[j].id);
					}
				}
			}
			if (UI_FLAG == 1) {
				sliderY_1 = 0; //重置为0以准确算出sideHeight_1
				UI_FLAG = 2;
				isNeedCalcHeight_1 = true;
			}
			// In either mode, the left pane is scrolled to the top and its height is recomputed on
			// the next Draw.
			sliderY_1 = 0;
			isNeedCalcHeight_1 = true;
		} else if (eventType == (int)GUIConstant.GMMainGUIEvent.Send) { //发送指令
			// A command without parameters is sent as just "$name".
			if (paramStr.Equals(string.Empty)) {
				if (manager.IsGMInfo("$" + commandName)) {
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("命令发送成功！"), Color.green));
				}
			} else {
				// The number of parameters expected is the number of space-separated tokens in
				// paramStr, e.g. "a b" expects 2 fields.
				if (inputParams.Length != paramStr.Split(new char[] { ' ' }).Length) {
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("输入参数个数不对！"), Color.red));
					return;
				}

				// Arguments are joined with the U+001F unit separator, e.g. "$give", "10", "3"
				// become "$give␟10␟3". The success tip shows only when IsGMInfo returns true.
				if (manager.IsGMInfo("$" + commandName + '\u001f' + string.Join('\u001f'.ToString(), inputParams))) {
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("命令发送成功！"), Color.green));
				}
			}
		} else if (eventType == (int)GUIConstant.GMMainGUIEvent.Warp) { //跳转
			// Loads the chosen group's commands into searchDictionary, replacing any search
			// results.
			if (UI_FLAG == 1) { //到指令列表
				searchDictionary.Clear();
				for (int i = 0; i < gm.GMGroupList.Count; i++) {
					if (gm.GMGroupList[i].id == groupID) {
						for (int j = 0; j < gm.GMGroupList[i].GMItemList.Count; j++) {
							searchDictionary.Add(gm.GMGroupList[i].GMItemList[j].name_desc, gm.GMGroupList[i].GMItemList[j].id);
						}
						break;
					}
				}
				sliderY_1 = 0; //重置为0以准确算出sideHeight_1
				UI_FLAG = 2;
				isNeedCalcHeight_1 = true;
			} else if (UI_FLAG == 2) { //到指令输入框
				// Copies the details of the command whose id matches commandID. If none matches,
				// the previous details stay, but isNeedDraw is still set.
				bool findOK = false;
				for (int i = 0; i < gm.GMGroupList.Count; i++) {
					GMGroup GMGroupTmp = gm.GMGroupList[i];
					for (int j = 0; j < GMGroupTmp.GMItemList.Count; j++) {
						if (GMGroupTmp.GMItemList[j].id == commandID) {
							commandName = GMGroupTmp.GMItemList[j].name;
							commandName_desc = GMGroupTmp.GMItemList[j].name_desc;
							formatStr = "$" + commandName + ' ' + GMGroupTmp.GMItemList[j].format;
							funcStr = GMGroupTmp.GMItemList[j].func;
							paramStr = GMGroupTmp.GMItemList[j].param;
							findOK = true;
							break;
						}
					}
					if (findOK) {
						break; //跳出父循环
					}
				}

				isNeedDraw = true;
				isNeedCalcHeight_2 = true;
			}
		} else if (eventType == (int)GUIConstant.GMMainGUIEvent.Return) { //返回
			// Going back to the group list also clears the search text.
			if (UI_FLAG == 2) {
				sliderY_1 = 0; //计算SliderControl用到SliderBar
				searchString = string.Empty; //到指令分类列表时清空搜索文本框
				UI_FLAG = 1;
				isNeedCalcHeight_1 = true;
			}
			// Hides the detail and input panes, scrolls them to the top and empties every stored
			// argument.
			if (isNeedDraw) { //清空输入框
				isNeedDraw = false;
				sliderY_2 = 0;
				sliderY_3 = 0;
				for (int i = 0; i < tempInput.Length; i++) {
					tempInput[i] = string.Empty;
				}
				isNeedCalcHeight_2 = true;
			}
		}
	}

	/// <summary>
	/// Focus is passed on to all three sliders so that they only react while this window is
	/// focused.
	/// </summary>
	public void SetFoucs(bool ok) {
		gdata.isFocus = ok;
		sliderControl_1.SetFoucs(ok);
		sliderControl_2.SetFoucs(ok);
		sliderControl_3.SetFoucs(ok);
	}

}
