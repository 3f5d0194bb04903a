/*
 * Shows a settings panel with Unity's immediate-mode GUI and writes each change to Config as soon
 * as the player makes it. The constructor reads the current settings into fields. Init builds the
 * window layout and loads the arrow and checkbox textures. Draw runs on every GUI pass, paints the
 * stepper rows and checkboxes, and sends every click to GUIEvent, which updates the field and
 * stores it. Action closes the panel on a mouse press outside it, and page_type picks the extra
 * block drawn at the bottom: buttons for pages 0 to 2, the auto-play settings for page 3.
 */
using UnityEngine;

/// <summary>
/// 设置界面
/// </summary>
public class SettingGUI : IGUI
{
    /// <summary>
    /// Window state: position, size, visibility, focus and event filter. It is null after Close,
    /// and Draw and Action check for that before doing anything.
    /// </summary>
    private GuiData gdata;
    /// <summary>
    /// Layout loaded from the "SettingGUI" resource. Window reads its rects and images by fixed
    /// index, so the resource must hold an entry at each index used there.
    /// </summary>
    private GUIResource guiRes;

    /// <summary>
    /// Each stepper arrow comes in two forms. The "Up" texture is drawn with a clickable button
    /// when a step is possible. The "Down" texture is drawn alone, with no button, once the value
    /// reaches that end of its range.
    /// </summary>
    private Texture2D arrowLeftUp;
    private Texture2D arrowLeftDown;
    private Texture2D arrowRightUp;
    private Texture2D arrowRightDown;

    /// <summary>
    /// squareTex is the box drawn under every checkbox; tickTex is drawn over it while the option
    /// is on.
    /// </summary>
    private Texture2D squareTex;
    private Texture2D tickTex;

    //音效
    private bool isMusic;               //背景音乐
    /// <summary>
    /// Each pre field holds the value last written to Config for its checkbox. Window compares the
    /// toggle result with it on every frame and raises an event only when they differ. The handler
    /// then copies the new value into pre, so one click gives exactly one event.
    /// </summary>
    private bool preMusic;
    private bool isSoundEffect;         //游戏音效
    private bool preSoundEffect;

    private bool isVisualAngle;     //视角锁定
    private bool preVisualAngle;

    private bool isShowOtherPlayerEffect;         //显示其他玩家特效
    private bool preShowOtherPlayerEffect;

    private bool isShowEquipEffect;         //装备光效
    private bool preShowEquipEffect;

    /// <summary>
    /// Each label array pairs with the int after it, which is an index into the array. Window only
    /// lets the index move while it stays within 0 to Length-1: with two texture labels,
    /// textureValue can only be 0 or 1.
    /// </summary>
    private string[] textureStrs = new string[] { S._("低"), S._("高") };
    private int textureValue;

    private string[] shadowStrs = new string[] { S._("关"), S._("低"), S._("中"), S._("高") };
    private int shadowValue;

    private string[] viewStrs = new string[] { S._("低"), S._("中"), S._("大"), S._("极大") };
    private int fovValue;

    private string[] nopStrs = new string[] { S._("关"), S._("近"), S._("中"), S._("远") };
    private int nopValue;

    private string[] picResoStrs = new string[] { S._("低"), S._("中"), S._("高"), S._("极高"), S._("最好") };
    private int qualityValue;

    /// <summary>
    /// The whole window rect, in the same scaled screen coordinates as gdata. Action treats a press
    /// outside it as a request to close.
    /// </summary>
    private Rect rectClose;

    /// <summary>
    /// Set as soon as texture quality is stepped in either direction, and never cleared for this
    /// instance, even if the value is stepped back. On close it replaces the plain close with a
    /// restart prompt.
    /// </summary>
    private bool isNeedWarn;//是否需要警告

    /// <summary>
    /// Codes for this panel's own controls. GUIEvent switches on these together with enumGUIButton
    /// values, so both sets are handled in one int space.
    /// </summary>
    private enum enumBtnEvent
    {
        HuaZhiJiangDi = 100,//画质降低
        HuaZhiTiSheng = 101,

        YinYingJiangDi = 102,
        YinYingTiSheng = 103,

        JingTouJiangDi = 104,
        JingTouTiSheng = 105,

        WanJiaJiangDi = 106,
        WanJiaTiSheng = 107,

        WenLiJiangDi = 108,
        WenLiTiSheng = 109,

        TaRenTeXiao = 110,//他人特效
        ShiJiao = 111,//视角锁定

        YinYue = 113,//音乐
        YinXiao = 114,//音效

        EquipGuangXiao = 115,//装备光效

        InputPercent = 200,//输入照料药水百分比
        InputReliveTime = 201,//输入自动复活次数
    }

    /// <summary>
    /// Picks which block Window draws after the shared settings. Values other than 0 to 3 draw
    /// none.
    /// </summary>
    private int page_type;

	/// <summary>
	/// Shared across instances. Its initial 30 lasts only until a SettingGUI is constructed,
	/// because LoadConfig overwrites it from Config.HangUpHPPecent.
	/// </summary>
	public static int iAutoUseHPPercent = 30;
	///<summary>
	///自动复活次数 从配置读取
	///</summary>
	public static int iAutoReliveTime;
	///<summary>
	///已经复活次数
	///</summary>
	public static int iAlreadyReliveTime;

    /// <summary>
    /// LoadConfig runs here, before Init, so every value Window reads is ready. It also refreshes
    /// the two static auto-play values.
    /// </summary>
    public SettingGUI(int page_type)
    {
        this.page_type = page_type;
        LoadConfig();
    }

    /// <summary>
    /// Registers the layout with the GUI manager. Init must run first, or guiRes is still null when
    /// it is added.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Each checkbox value is copied into both its current and its pre field, so the first frame
    /// finds no difference and raises no event.
    /// </summary>
    private void LoadConfig()
    {
        this.isMusic = preMusic = Config.GetIsMusic();
        this.isSoundEffect = preSoundEffect = Config.GetIsSoundEffect();
        isVisualAngle = preVisualAngle = Config.GetIsLockedVisualAngle();
        isShowOtherPlayerEffect = preShowOtherPlayerEffect = Config.ShowOtherPlayerSkillEffect;
        isShowEquipEffect = preShowEquipEffect = Config.ShowEquipEffect;
        textureValue = Config.TextureValue;
        shadowValue = Config.ShadowValue;
        // The camera index is clamped to the four view labels, so a stored 7 becomes 3 and a
        // stored -1 becomes 0.
        fovValue = Mathf.Clamp(Config.GetFieldOfView(), 0, viewStrs.Length - 1);
        nopValue = Config.NopValue;
        qualityValue = Config.QualityValue;
        // Overwrites the static values for every instance each time a panel is constructed.
        iAutoReliveTime = Config.HangUpReliveTime;
        iAutoUseHPPercent = Config.HangUpHPPecent;
    }

    /// <summary>
    /// Must run before Open, Draw or SetGUIResourceList, because those use gdata or guiRes.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.id = ((int)GUIType.SETTING);
        guiRes = new GUIResource("SettingGUI", true, -1, -1);
        // Position and size come from the resource, so the window sits wherever the layout places
        // it.
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        gdata.isShowBlack = true;


        arrowLeftUp = Resource.LoadUI("ui_jiantouzuo_up", typeof(Texture2D)) as Texture2D;
        arrowLeftDown = Resource.LoadUI("ui_jiantouyzuo_down", typeof(Texture2D)) as Texture2D;
        arrowRightUp = Resource.LoadUI("ui_jiantouyou_up", typeof(Texture2D)) as Texture2D;
        arrowRightDown = Resource.LoadUI("ui_jiantouyou_down", typeof(Texture2D)) as Texture2D;

        squareTex = Resource.LoadUI("ui_quanquandikuang", typeof(Texture2D)) as Texture2D; ;
        tickTex = Resource.LoadUI("ui_gou", typeof(Texture2D)) as Texture2D;
        
        // Built from gdata after it is filled in, so it covers exactly the area Draw's group uses.
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }
    
    /// <summary>
    /// Only makes the window visible. Calling it before Init throws, because gdata is still null.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Tears the panel down. Afterwards Draw and Action do nothing, but GUIEvent and SetFoucs read
    /// gdata and must not be called.
    /// </summary>
    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        // The label arrays are dropped here. Window indexes them, but the null gdata stops Draw
        // from reaching it.
        textureStrs = null;
        shadowStrs = null;
        viewStrs = null;
        nopStrs = null;
        picResoStrs = null;

        // Each texture is unloaded and its field cleared. The null checks let Close run more than
        // once without error.
        if (arrowLeftUp != null)
        {
            Resources.UnloadAsset(arrowLeftUp);
            arrowLeftUp = null;
        }
        if (arrowLeftDown != null)
        {
            Resources.UnloadAsset(arrowLeftDown );
            arrowLeftDown = null;
        }
        if (arrowRightUp != null)
        {
            Resources.UnloadAsset(arrowRightUp);
            arrowRightUp = null;

        }
        if (arrowRightDown != null)
        {
            Resources.UnloadAsset(arrowRightDown);
            arrowRightDown = null;

        }
        if (squareTex != null)
        {
            Resources.UnloadAsset(squareTex);
            squareTex = null;
        }
        if (tickTex != null)
        {
            Resources.UnloadAsset(tickTex);
            tickTex = null;
        }
    }

    /// <summary>
    /// The input check that runs each frame. It applies only while the panel is shown and focused.
    /// A left press outside rectClose sends CLOSE. Presses inside the window are left to the
    /// buttons and toggles in Window.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isShow)
        {
            if (gdata.isFocus)
            {
                // The scaled mouse position is used because rectClose is in the same scaled
                // coordinates.
                Vector2 vec = Control.inputManager.ScaledScreenMousePosition;
                if (Control.inputManager.GetMouseButtonDown(0))
                {
                    if (!rectClose.Contains(vec))
                    {
                        GUIEvent(((int)enumGUIButton.CLOSE));
                        return;
                    }
                }
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // Inside the group, every rect in Window is measured from the window's top-left
            // corner.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Each stepper row uses one pattern: left arrow, value box, right arrow. At the lower or upper
    /// end, the arrow is drawn as "Down" with no button, so GUIEvent's ++ and -- can never push an
    /// index out of its label array.
    /// </summary>
    private void Window(int windowID)
    {
        //背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 60);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);//标题背景
        
        MyGUI.Label(guiRes.rects[9], S._("系统设置"), CommonText.str30middleStyles[0]);//系统设置
        GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);//设置分割线
        GUI.Label(guiRes.rects[12], S._("画面效果："), 
           CommonText.str26rightStyles[(int)(enumtxtColor.YELLOW)]);
        //画质
        GUI.Label(guiRes.rects[13], S._("画面质量"),
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        // Worked case: when qualityValue is 0, the left arrow is inert; when it is 4, the fifth
        // and last label, the right arrow is inert.
        if (qualityValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[3], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[3], arrowLeftUp);
            if (GUI.Button(guiRes.rects[3], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.HuaZhiJiangDi));
            }
        }

        // The value box is drawn with a 20-pixel border, and the current label is centred over it.
        Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 20);
        GUI.Label(guiRes.rects[2], picResoStrs[qualityValue],
            CommonText.str20middleStyles[(int)(enumtxtColor.YELLOW)]);
        if (qualityValue >=picResoStrs.Length-1)
        {
            GUI.DrawTexture(guiRes.rects[8], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[8], arrowRightUp);
            if (GUI.Button(guiRes.rects[8], "", GUIStyle.none))
            {

                GUIEvent(((int)enumBtnEvent.HuaZhiTiSheng));
            }
        }
        //视野
        GUI.Label(guiRes.rects[14], S._("镜头角度"),
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        if (fovValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[21], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[21], arrowLeftUp);
            if (GUI.Button(guiRes.rects[21], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.JingTouJiangDi));
            }
        }
        
        // The stepper rows reuse images[2] as their value box, each in its own rect.
        Graphics.DrawTextureWithPixBorder(guiRes.rects[20], guiRes.images[2], 20);
        GUI.Label(guiRes.rects[20], viewStrs[fovValue],
            CommonText.str20middleStyles[(int)(enumtxtColor.YELLOW)]);
        if (fovValue>= viewStrs.Length - 1)
        {
            GUI.DrawTexture(guiRes.rects[22], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[22], arrowRightUp);
            if (GUI.Button(guiRes.rects[22], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.JingTouTiSheng));
            }
        }

        GUI.Label(guiRes.rects[15], S._("纹理质量"), 
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        if (textureValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[27], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[27], arrowLeftUp);
            if (GUI.Button(guiRes.rects[27], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.WenLiJiangDi));
            }
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[26], guiRes.images[2], 20);
        GUI.Label(guiRes.rects[26], textureStrs[textureValue],
            CommonText.str20middleStyles[(int)(enumtxtColor.YELLOW)]);
        if (textureValue >= textureStrs.Length - 1)
        {
            GUI.DrawTexture(guiRes.rects[32], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[32], arrowRightUp);
            if (GUI.Button(guiRes.rects[32], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.WenLiTiSheng));
            }
        }
        // This red notice sits by the texture row. It matches the restart prompt that isNeedWarn
        // triggers on close.
        GUI.Label(guiRes.rects[45], S._("（重启生效）"),
            CommonText.str18rightStyles[(int)(enumtxtColor.RED)]);

        GUI.Label(guiRes.rects[34], S._("阴影质量"),
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        if (shadowValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[29], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[29], arrowLeftUp);
            if (GUI.Button(guiRes.rects[29], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.YinYingJiangDi));
            }
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[28], guiRes.images[2], 20);
        GUI.Label(guiRes.rects[28], shadowStrs[shadowValue],
            CommonText.str20middleStyles[(int)(enumtxtColor.YELLOW)]);
        if (shadowValue >= shadowStrs.Length - 1)
        {
            GUI.DrawTexture(guiRes.rects[30], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[30], arrowRightUp);
            if (GUI.Button(guiRes.rects[30], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.YinYingTiSheng));
            }
        }

        GUI.Label(guiRes.rects[35], S._("显示玩家"),
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        if (nopValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[49], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[49], arrowLeftUp);
            if (GUI.Button(guiRes.rects[49], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.WanJiaJiangDi));
            }

        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[48], guiRes.images[2], 20);
        // nopStrs has four labels, so nopValue runs from 0 to 3.
        GUI.Label(guiRes.rects[48], nopStrs[nopValue], CommonText.str20middleStyles[(int)(enumtxtColor.YELLOW)]);
        if (nopValue >= nopStrs.Length - 1)
        {
            GUI.DrawTexture(guiRes.rects[50], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[50], arrowRightUp);
            if (GUI.Button(guiRes.rects[50], "", GUIStyle.none))
            {
                GUIEvent(((int)enumBtnEvent.WanJiaTiSheng));
            }
        }

        GUI.Label(guiRes.rects[64], S._("装备光效"),
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        // Each checkbox follows one pattern: draw the box, draw the tick if the option is on, then
        // place an invisible Toggle over the box. When clicked, the Toggle returns the flipped
        // value.
        GUI.DrawTexture(guiRes.rects[69], squareTex);
        if (isShowEquipEffect)
        {
            // The tick uses its own rect, 70, while clicks land on the box rect, 69.
            GUI.DrawTexture(guiRes.rects[70], tickTex);
        }
        // When a click flips the value here, the comparison below raises the event in the same
        // frame.
        isShowEquipEffect = GUI.Toggle(guiRes.rects[69], isShowEquipEffect, "", GUIStyle.none);
        if (isShowEquipEffect != preShowEquipEffect)
        {
            GUIEvent(((int)enumBtnEvent.EquipGuangXiao));
        }

        GUI.Label(guiRes.rects[16], S._("他人特效"), 
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        GUI.DrawTexture(guiRes.rects[10], squareTex);
        if (isShowOtherPlayerEffect)
        {
            GUI.DrawTexture(guiRes.rects[10], tickTex);
        }
        // This checkbox draws its tick in the box rect itself.
        isShowOtherPlayerEffect = GUI.Toggle(guiRes.rects[10], isShowOtherPlayerEffect, "", GUIStyle.none);
        if (isShowOtherPlayerEffect != preShowOtherPlayerEffect)
        {
            GUIEvent(((int)enumBtnEvent.TaRenTeXiao));
        }


        GUI.Label(guiRes.rects[36], S._("视角锁定"),
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        GUI.DrawTexture(guiRes.rects[24], squareTex);
        if (isVisualAngle)
        {
            GUI.DrawTexture(guiRes.rects[24], tickTex);
        }
        isVisualAngle = GUI.Toggle(guiRes.rects[24], isVisualAngle, "", GUIStyle.none);
        if (isVisualAngle != preVisualAngle)
        {
            GUIEvent(((int)enumBtnEvent.ShiJiao));
        }


        //音效
        GUI.Label(guiRes.rects[17], S._("音效："), 
            CommonText.str26rightStyles[(int)(enumtxtColor.YELLOW)]);

        //背景音乐
        GUI.Label(guiRes.rects[18], S._("背景音乐"), 
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        GUI.DrawTexture(guiRes.rects[52], squareTex);
        if (isMusic)
        {
            GUI.DrawTexture(guiRes.rects[52], tickTex);
        }
        isMusic = GUI.Toggle(guiRes.rects[52], isMusic, "", GUIStyle.none);
        if (isMusic != preMusic)
        {
            GUIEvent(((int)enumBtnEvent.YinYue));
        }

        //游戏音效
        GUI.Label(guiRes.rects[37], S._("游戏音效"), 
            CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
        GUI.DrawTexture(guiRes.rects[54], squareTex);
        if (isSoundEffect)
        {
            GUI.DrawTexture(guiRes.rects[54], tickTex);
        }
        isSoundEffect = GUI.Toggle(guiRes.rects[54], isSoundEffect, "", GUIStyle.none);
        if (isSoundEffect != preSoundEffect)
        {
            GUIEvent(((int)enumBtnEvent.YinXiao));
        }

        // Each button below returns right after sending its event, because those handlers close
        // this panel, and nothing more should be drawn in that frame.
        if (page_type == 0)
        {//登录界面显示
            //卡死脱离
            if (MyGUI.Button(guiRes.rects[38], S._("脱离卡死"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(((int)enumGUIButton.KASITUOLI));
                return;
            }

            //联系客服
            if (MyGUI.Button(guiRes.rects[40], S._("联系客服"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(((int)enumGUIButton.CONTACT));
                return;
            }

            //返回角色
            if (MyGUI.Button(guiRes.rects[42], S._("返回角色"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(((int)enumGUIButton.FANHUIJUESE));
                return;
            }

            //设置语言
            if (MyGUI.Button(guiRes.rects[46], S._("设置语言"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(((int)enumGUIButton.SETTINGLANGUAGE));
                return;
            }
        }
        else if (page_type == 1)
        {//游戏主界面显示
            //找回密码
            if (MyGUI.Button(guiRes.rects[38], S._("找回密码"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(((int)enumGUIButton.FoundPwd));
                return;
            }

            //修改密码
            if (MyGUI.Button(guiRes.rects[40], S._("修改密码"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(((int)enumGUIButton.ModifyPwd));
                return;
            }

            //设置语言
            if (MyGUI.Button(guiRes.rects[42], S._("设置语言"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(((int)enumGUIButton.SETTINGLANGUAGE));
                return;
            }
        }
        else if (page_type == 2)
        {//建角界面显示
            //设置语言
            if (MyGUI.Button(guiRes.rects[46], S._("设置语言"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent(((int)enumGUIButton.SETTINGLANGUAGE));
                return;
            }
        }
		else if(page_type==3)
		{
			// Page 3 draws the auto-play block: an HP threshold and a revive limit, each shown as
			// a number box that opens a number pad when clicked.
			GUI.DrawTexture(guiRes.rects[61], guiRes.images[44]);//设置分割线
	        GUI.Label(guiRes.rects[62], S._("挂机设置："), CommonText.str24rightStyles[(int)(enumtxtColor.YELLOW)]);
			GUI.Label(guiRes.rects[1], S._("生命值低于："),CommonText.str20leftStyles[(int)(enumtxtColor.YELLOW)]);
			Graphics.DrawTextureWithPixBorder(guiRes.rects[56], guiRes.images[2], 20);
			GUI.Label(guiRes.rects[56],iAutoUseHPPercent.ToString(),CommonText.str20middleStyles[1]);
			GUI.Label(guiRes.rects[57],S._("%，自动使用生命药水。"),CommonText.str20leftStyles[(int)(enumtxtColor.YELLOW)]);
			
			// A transparent button laid over the number box, so clicking the shown value starts
			// the input.
			if(GUI.Button(guiRes.rects[56], "", CommonStyle.rectEmptyButtonStyle))
	        {
				GUIEvent(((int)enumBtnEvent.InputPercent));
	        }
			
			GUI.Label(guiRes.rects[58],S._("自动复活："),CommonText.str20leftStyles[(int)(enumtxtColor.YELLOW)]);
			
			Graphics.DrawTextureWithPixBorder(guiRes.rects[59], guiRes.images[2], 20);
			GUI.Label(guiRes.rects[59],iAutoReliveTime.ToString(),CommonText.str20middleStyles[1]);
			if(GUI.Button(guiRes.rects[59], "", CommonStyle.rectEmptyButtonStyle))
	        {
				GUIEvent(((int)enumBtnEvent.InputReliveTime));
	        }
			
			
			GUI.Label(guiRes.rects[60],S._("次"),CommonText.str20leftStyles[(int)(enumtxtColor.YELLOW)]);
			
			//已经复活次数
			//是处于自动挂机中
			if(PlayerManager.playerState.IsAiControl&&iAutoReliveTime>0&&iAutoReliveTime-iAlreadyReliveTime>=0){
				GUI.Label(guiRes.rects[63],string.Format(S._("剩余<color={0}>{1}</color>次"),CommonText.strTextColors[1],iAutoReliveTime-iAlreadyReliveTime), CommonText.str18middleStyles[(int)enumtxtColor.YELLOW]);
			}
			
			
		
		}

    }

    /// <summary>
    /// Always returns 0; this panel reports no tracked button.
    /// </summary>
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

    /// <summary>
    /// Handles every control on the panel and applies three gates before acting. First, a
    /// filterEvent other than -1 lets through only that one code. Next comes the guide manager's
    /// veto, then focus. Stepper cases move their index by one and store it, relying on Window for
    /// the bounds. Checkbox cases sync their pre field and store the new value.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
            return;

        // This is recorded before the guide and focus checks, so it is set even for events that
        // are then dropped.
        Control.guiManager.currentGUIEventType = eventType;
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }

        if (!gdata.isFocus)
            return;

        switch (eventType)
        {
            case ((int)enumGUIButton.FANKUI)://反馈
                Control.guiManager.CloseGUI();
                Control.guiManager.OpenGUI(new FeedbackGUI());
                break;
            case ((int)enumGUIButton.KASITUOLI)://脱离卡死
                Control.playerManager.HandleDivorceStuck(true);//传送房间内的角色进入客户端默认场景
                Control.guiManager.CloseGUI();
                break;
            case ((int)enumGUIButton.FANHUIJUESE)://返回角色
                Control.guiManager.CloseGUI();
                Control.playerManager.RoleExitGame(true);
                break;
            case ((int)enumGUIButton.SETTINGLANGUAGE): //设置语言
                Control.guiManager.CloseGUI();
                Control.guiManager.OpenGUI(new SetLanguageGUI(Config.language));
                break;
            case ((int)enumGUIButton.CLOSE)://关闭设置界面
                // After texture quality has changed, closing opens a two-choice question with an
                // exit handler instead of simply closing.
                if (isNeedWarn)
                {
                    Control.guiManager.CloseGUI();
                    ExitGameQuestion questionEvent = new ExitGameQuestion();
                    QuestionGUI question = new QuestionGUI(S._("修改了纹理质量，请重启游戏生效"),
                                           questionEvent, S._("离开游戏"), S._("继续游戏"), false);
                    Control.guiManager.OpenGUI(question);
                }
                else
                {
                    Control.guiManager.CloseGUI();
                }
                break;
            case ((int)enumGUIButton.FoundPwd)://找回密码
                Control.guiManager.CloseGUI();
                Control.guiManager.OpenGUI(new FoundPwdGUI());
                break;
            case ((int)enumGUIButton.ModifyPwd)://修改密码
                Control.guiManager.CloseGUI();
                Control.guiManager.OpenGUI(new ModifyPasswordGUI());
                break;
            case (int)enumBtnEvent.HuaZhiJiangDi://画质降低
                // No bounds check is made here; the left arrow is only clickable while
                // qualityValue is above 0.
                qualityValue--;
                Config.QualityValue = qualityValue;
                break;
            case (int)enumBtnEvent.HuaZhiTiSheng://画质提升
                qualityValue++;
                Config.QualityValue = qualityValue;
                break;
            case (int)enumBtnEvent.JingTouJiangDi://镜头拉近
                fovValue--;
                // The index itself is saved, the same value LoadConfig later reads back through
                // GetFieldOfView.
                Config.SaveFieldOfView(fovValue);
                break;
            case (int)enumBtnEvent.JingTouTiSheng://镜头拉远
                fovValue++;
                Config.SaveFieldOfView(fovValue);
                break;
            case (int)enumBtnEvent.WenLiJiangDi://纹理质量--
                textureValue--;
                Config.TextureValue = textureValue;

                // The restart prompt on close depends on this flag.
                isNeedWarn = true;
                break;
            case (int)enumBtnEvent.WenLiTiSheng://纹理质量++
                textureValue++;
                Config.TextureValue = textureValue;
                isNeedWarn = true;
                break;
            case (int)enumBtnEvent.YinYingJiangDi://阴影降低
                shadowValue--;
                Config.ShadowValue = shadowValue;
                break;
            case (int)enumBtnEvent.YinYingTiSheng://阴影提升
                shadowValue++;
                Config.ShadowValue = shadowValue;
                break;


            case (int)enumBtnEvent.WanJiaJiangDi://玩家降低
                nopValue--;
                Config.NopValue = nopValue;
                break;
            case (int)enumBtnEvent.WanJiaTiSheng://玩家提升
                nopValue++;
                Config.NopValue = nopValue;
                break;
            case (int)enumBtnEvent.TaRenTeXiao://他人特效
                // pre is updated first, so the next frame's comparison in Window stops raising
                // this event.
                preShowOtherPlayerEffect = isShowOtherPlayerEffect;
                Config.ShowOtherPlayerSkillEffect = isShowOtherPlayerEffect;
                break;
            case (int)enumBtnEvent.EquipGuangXiao://装备光效
                preShowEquipEffect = isShowEquipEffect;
                Config.ShowEquipEffect = isShowEquipEffect;
                break;
            case (int)enumBtnEvent.ShiJiao://视角锁定
                // After the lock flag is stored, setVisualAngle is called.
                preVisualAngle = isVisualAngle;
                Config.SetIsLockedVisualAngle(isVisualAngle);
                Config.setVisualAngle();
                break;
            case (int)enumBtnEvent.YinYue://音乐
                preMusic = isMusic;
                // After the flag is stored in Config, the audio manager reloads its sound values.
                Config.SetIsMusic(isMusic);
                Control.audioManager.LoadSoundValue();
                break;
            case (int)enumBtnEvent.YinXiao://效果
                preSoundEffect = isSoundEffect;
                Config.SetIsSoundEffect(isSoundEffect);
                Control.audioManager.LoadSoundValue();
                break;
			case (int)enumBtnEvent.InputPercent:
				// The number pad opens on top of this panel, which stays open. The InputHPPercent
				// object receives what is typed.
				InputHPPercent inputHpPercent = new InputHPPercent();
				NumberPadGUI inputHpgui = new NumberPadGUI(inputHpPercent,S._("请输入百分比"));
				Control.guiManager.OpenGUI(inputHpgui);
				break;
			case (int)enumBtnEvent.InputReliveTime:
				// As with the HP input, the panel stays open, and InputReliveTimes receives the
				// entered count.
				InputReliveTimes inputReliveTimes = new InputReliveTimes();
				NumberPadGUI inputReliveGui = new NumberPadGUI(inputReliveTimes,S._("请输入自动复活次数"));
				Control.guiManager.OpenGUI(inputReliveGui);
				break;
        }
    }

    /// <summary>
    /// Set by the GUI manager. While it is false, Action ignores clicks and GUIEvent drops every
    /// event.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
