/*
 * Lets the player type an activation code and redeem it, and shows a scrollable description built
 * from DailyLoginManager.strCDKeyDes. Init splits that text on '|', joins the pieces with newlines
 * into strContent, and records a button position in the static dicUrl for each piece that starts
 * with "http". ShowArea draws one visit button per entry, which opens that URL. Redeeming goes
 * through GUIEvent(0), which checks the code with Utils.CheckCDKey and sends it in lowercase.
 * Close frees resources and nulls gdata, after which Action and Draw do nothing.
 */
using UnityEngine;

/// <summary>
/// CD-KEY奖励GUI
/// </summary>
public class RewardCDKEYGUI : IGUI {
	
	private GUIResource guiRes;
	private GuiData gdata;
	private GuiData mainGUIdata;
	private string strCDKey = string.Empty;
    private bool isCDKeyTrue = false;
    /// <summary>
    /// Maps a measured (width, height) to a URL; when two pieces measure the same, only the first
    /// URL is kept.
    /// </summary>
    public static System.Collections.Generic.Dictionary<Vector2, string> dicUrl = new System.Collections.Generic.Dictionary<Vector2, string>();
    /// <summary>
    /// Computed once, when the class is initialized, from the Utils scale factors.
    /// </summary>
    public static float fUrlBtnWidth = 60 * Utils.scaleX;
    public static float fUrlBtnHeight = 36 * Utils.scaleY;
    SliderControl sliderControl;
    private Rect rectSlider;
    private float fSliderY;
    /// <summary>
    /// Height of the whole description at rect 136's width; it is the slider range and the height
    /// of the inner group.
    /// </summary>
    private float fTotalHeight = 0;
    string strContent = string.Empty;

    public RewardCDKEYGUI (GuiData main){
        mainGUIdata = main;
	}
    

	public void SetGUIResourceList(){
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init(){
		gdata = new GuiData ();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_RewardCDKEYGUI;
        guiRes = new GUIResource("RewardCDKEYGUI");
		gdata.x = ( int ) guiRes.ox;
		gdata.y = ( int ) guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
        // Reset on each Init so URLs from an earlier opening do not remain.
        dicUrl = new System.Collections.Generic.Dictionary<Vector2, string>();
        if (DailyLoginManager.strCDKeyDes != null && DailyLoginManager.strCDKeyDes.Length > 0)
        {
            string[] tempArray = DailyLoginManager.strCDKeyDes.Split('|');
            for (int i = 0; i < tempArray.Length; i++)
            {
                // A piece counts as a link only if it is longer than four characters and starts
                // with "http"; "http" on its own is skipped.
                if (tempArray[i] != null && tempArray[i].Length > 4 && tempArray[i].Substring(0, 4) == "http")
                {
                    // x is the width of the link text. y is the height of the text gathered before
                    // this piece, because strContent is not yet extended. ShowArea uses x as the
                    // button's left edge and y as its bottom edge.
                    float fWidth = CommonText.str20upperleftStyles[0].CalcSize(new GUIContent(tempArray[i])).x;
                    float fHeight = CommonText.str20upperleftStyles[0].CalcHeight(new GUIContent(strContent), guiRes.rects[136].width);
                    Vector2 vec = new Vector2(fWidth, fHeight);

                    if (!dicUrl.ContainsKey(vec))
                    {
                        dicUrl.Add(vec, tempArray[i]);
                    }
                    Debuger.Log("坐标：" + vec + ",URL：" + tempArray[i]); 
                }
                strContent += tempArray[i] + "\n";

            }
        }
        // Rect 136 shifted by the parent's position, giving the slider its hit area in screen
        // space.
        rectSlider = new Rect(mainGUIdata.x + guiRes.rects[136].x, mainGUIdata.y + guiRes.rects[136].y, guiRes.rects[136].width, guiRes.rects[136].height);
        sliderControl = new SliderControl(rectSlider, Control.inputManager, mainGUIdata, guiRes.rects[136].width, 0);
        fTotalHeight = CommonText.str20upperleftStyles[0].CalcHeight(new GUIContent(strContent), guiRes.rects[136].width);
        Debuger.Log("fTotalHeight： " + fTotalHeight);
    }

	
	private void Free(){
		if( guiRes != null ){
			guiRes.Free();
			guiRes = null;
		}
		gdata = null;
        sliderControl = null;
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
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0);
        }
    }
	
	public void Draw(){
		if( gdata != null && gdata.isShow ){
			ShowArea( gdata.id );
		}
	}

	private void ShowArea( int windowID )
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14], guiRes.images[14], 50);//背景
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);//输入台布底
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);//格子布
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);//文字

        Graphics.DrawTextureWithPixBorder(guiRes.rects[7], guiRes.images[14], 10);//输入框
        // The text area exists only while the window has focus, so an unfocused window shows the
        // box and placeholder but takes no typing; input is capped at 12 characters.
        if (gdata.isFocus) {
			strCDKey = GUI.TextArea(guiRes.rects[7],strCDKey, 12, CommonText.str26middleStyles[0]);
		}

        if (strCDKey.Equals(string.Empty))
        {
            GUI.Label(guiRes.rects[7], S._("点击输入激活码"), CommonText.str26middleStyles[1]);
        }
        if (MyGUI.Button( guiRes.rects[8], S._("兑换"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(0);
        }//兑换

        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[14], 50);//描述背景

        GUI.BeginGroup(guiRes.rects[136]);
        GUI.BeginGroup(new Rect(0,fSliderY, guiRes.rects[136].width, fTotalHeight));
        GUI.Label(new Rect(0, 0, guiRes.rects[136].width, fTotalHeight), strContent, CommonText.str20upperleftStyles[0]);

        if (dicUrl != null && dicUrl.Count > 0)
        {
            foreach (var item in dicUrl)
            {
                float fx = item.Key.x;
                // Keeps the button inside the text width; for example, a link 500 wide in an area
                // 400 wide with buttons 60 wide puts the button at x 340.
                if(fx> (guiRes.rects[136].width - fUrlBtnWidth))
                {
                     fx = (guiRes.rects[136].width - fUrlBtnWidth);
                }
                if (MyGUI.Button(new Rect(fx, item.Key.y - fUrlBtnHeight, fUrlBtnWidth, fUrlBtnHeight), S._("访问"), CommonStyle.buttonStyle1))
                {
                    Application.OpenURL(item.Value);
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }
	
	public int CurrentClickButton(){
		return 0;
	}
	
	public void DrawHintBox( Rect targetposition, bool showme, HintType type )
    {
    }
	
	public GuiData GetGUIData(){
		return gdata;
	}
	
	public void GUIEvent( int eventType )
    {
        Control.guiManager.currentGUIEventType = eventType;
        // Ignored when the window has no focus or when Control.inputManager.GetState() returns
        // false; the event type is still recorded.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");
        if (eventType == 0) {
			// Only a code that passes the check is sent, in lowercase; otherwise a two-second tip
			// asks for a valid key and the typed text is kept.
			isCDKeyTrue = Utils.CheckCDKey(strCDKey);
			if(isCDKeyTrue){
                strCDKey = strCDKey.ToLower();
				Control.dailyLoginManager.SendCDKeyGetRewards(true, strCDKey);
			}else{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("请输入正确的CD-KEY"), CommonText.textColors[9]));
			}
		}
	}
	
	public void SetFoucs(bool ok){
		gdata.isFocus = ok;
        if(sliderControl!=null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
	
	/// <summary>
	/// Clears the typed code so the placeholder shows again.
	/// </summary>
	public void ResetInput(){
		strCDKey = string.Empty;
	}
}
