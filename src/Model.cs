/*
 * Holds plain data models for monsters, scene spawns, drops and mounts, plus a tutorial guide
 * framework in which each step is built from a '#'-separated parameter string. A driver calls
 * Start. If a start delay is armed, the driver polls IsStart each frame until Init runs; Init lays
 * out rectangles from the parameters and the shared GUIResource. While the step is active, Draw
 * paints it, Action animates it, and IsTouchRightArea tests the pointer against
 * canReciveInputRect. Ending goes through Finish, which either returns EFinish at once or arms an
 * end delay that IsFinish then counts down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Monster
{
	public float fSize = 1f;
	public int lActorId;
	public string strModel;
	public string strName;

	public bool slowFlag;//是否降低相应
	public float fAlertRange;
	public float fCharseRange;
	public string strAi;
	public byte bAiSpeed;
	public int iEvent;
	public int[] iBlindVisual;
	public int iCamp;
	public int iBornVisual;//-1为空
	public int iBornAction;
	public int iHitVisual;
	public int iNormalDeathVisual;
	public int iCritDeathVisual;
	public Color skinColor;
	public string strSkinTex;
	public Vector3 dir;
	public Vector3 bornPos;
	public int[] skills;

	/// <summary>
	/// Parses a '|'-separated list of ids into iBlindVisual, silently dropping any piece that does
	/// not parse as an int; for example "3|x|5" yields {3, 5}. A null input leaves the previous
	/// array untouched.
	/// </summary>
	public void InitBlindVisual(string visual)
	{
		if (visual == null)
			return;
		string[] strs = visual.Split('|');
		if (strs == null || strs.Length <= 0)
			return;
		List<int> tmpList = new List<int>();
		for (int i = 0; i < strs.Length; ++i)
		{
			try
			{
				tmpList.Add(int.Parse(strs[i]));
			}
			catch (Exception)
			{
			}
		}
		iBlindVisual = tmpList.ToArray();
	}
}

public class SceneMonster
{
	public int iScene;
	public int iActorId;
	public int iEventId;
	public int iFenQu;
	public int iXuhao;


	public int iTempleteId;//怪物模版id
	public string strName;
	public Vector3 dir;
	public Vector3 bornPos;
	public int iBornTime;
	public float fBornDuration;
	public string strEvents;//触发事件的id
	public string strAi;
	public string strXuluo;
}

public class DropModel : System.IComparable
{
	//...... This part of class implements interface for sorting
	public int CompareTo( object obj )
	{
		// Orders by bigType ascending, then smallType descending, then bPos descending, because
		// the last two comparisons call CompareTo on the other object. Example: {1,2,0} sorts
		// before {2,0,0}, and with equal bigType, smallType 5 comes before smallType 3.
		if( obj is DropModel )
		{
			DropModel t = (DropModel)obj ;

			if(bigType == t.bigType)
			{
				if(smallType == t.smallType)
				{
					return t.bPos.CompareTo(bPos);
				}
				return t.smallType.CompareTo(smallType);
			}
			return bigType.CompareTo(t.bigType) ;
		}
		// Anything that is not a DropModel, including null, compares as equal.
		return 0 ;
	}

	public int id;
	public short bigType;
	public short smallType;
	public short bPos;
	public short bPro;
	public float fSize = 1.0f;
	public string strModel;
}

public class Mount
{
	public int iRealId;
	public int iTemplateId;//坐骑模版id
    public int iOrigionId;
	public byte bQuality;
	public string strName;
	public string strIcon;
	public string strModel;

	public float fScale = 1f;
	public string strExistTime = S._("永久");
	public float fPosY = 0.7f;//marker点
	public float fPosZ = 1.0f;
	public float fRotY = 300.0f;
	private int iSpeed;
	public string strSpeed;
	public float fFightCoefficient;
    public Color skinColor;
	public bool isBattle;//是否正在骑乘
    public bool isHad;//是否拥有
	public float fSurTime = 0.0f;//剩余时间
    public long recordTime;
	/// <summary>
	/// Setting the speed also refreshes strSpeed as the value divided by 1000 with three decimals,
	/// so 1500 becomes "1.500".
	/// </summary>
	public int Speed 
    {
		get { return iSpeed; }
		set 
        {
			iSpeed = value;
			strSpeed = (iSpeed * 0.001f). ToString("F3");
		}
	}

	private float fMaxTime;
	/// <summary>
	/// Only a positive duration replaces strExistTime with a formatted time; zero or negative
	/// values keep the label it already holds, the initial one by default.
	/// </summary>
	public float MaxTime {
		get {
			return fMaxTime;
		}
		set {
			fMaxTime  = value;
			if (fMaxTime  > 0) {
				strExistTime = Utils.GetTimeFormat(fMaxTime, 6);
            }
		}
	}
	public Texture2D tex;
    //time = -1表示永久该坐骑;time = 0s表示有时间限制

	//坐骑外观
	public int iCurrVisualizeLevel;//当前外观等级
	public MountVisualize[] visualize;

	//额外的附加模型
	public Dictionary<string, GameObject> extraVisual = new Dictionary<string, GameObject>();
}

public class MountVisualize
{
	public string strName;
	public string strSkinTex;
	public byte iLevel;
	public bool isHad;
	public List<string> hideVisuals;//需要隐藏的外观名称
	public MountProp[] evolutionNeed;//外观进阶需要的道具

	public string strIcon;
	public Texture2D icon;
	public Texture2D skinTex;
	public GameObject modelShow;
	public string[] extraVisualName;
	public string[] extraVisualBones;
	//额外的附加模型
	public GameObject[] extraVisalModel;

	/// <summary>
	/// Splits on '|' and stores every piece, empty ones included, in a fresh hideVisuals list; a
	/// null input keeps the existing list.
	/// </summary>
	public void InitHideSkinNames(string name)
	{
		if (name == null)
			return;
		string[] strs = name.Split('|');
		if (strs != null)
		{
			hideVisuals = new List<string>();
			foreach (string str in strs)
			{
				hideVisuals.Add(str);
			}
		}
	}

	/// <summary>
	/// Reads '|'-separated "name,bone" pairs into two parallel arrays of equal length. Entries
	/// without a comma are skipped, and anything after the second comma is ignored. Example:
	/// "a,b|c|d,e,f" gives names {a, d} and bones {b, e}. A null input leaves both arrays as they
	/// were.
	/// </summary>
	public void InitExtraVisual(string extra_visal)
	{
		if (extra_visal == null)
			return;
		string[] strs = extra_visal.Split('|');
		if (strs == null || strs.Length < 1)
			return;
		List<string> nameList = new List<string>();
		List<string> boneList = new List<string>();
		foreach (string str in strs)
		{
			string[] parts = str.Split(',');
			if (parts == null || parts.Length < 2)
				continue;
			try
			{
				nameList.Add(parts[0]);
				boneList.Add(parts[1]);
			}
			catch (Exception)
			{
			}
		}
		extraVisualName = nameList.ToArray();
		extraVisualBones = boneList.ToArray();
	}
}

public class MountProp
{
	public int iProp;
	public int iPropType;
	public string strIcon;
	public string strName;
	public Texture2D icon;
	public int iNeedCount;
	private int iHadCount;
	/// <summary>
	/// Setting the owned count also picks a color index: 0 when it reaches iNeedCount, otherwise 7;
	/// for example, need 3 with 2 owned gives 7. The index is computed only when HadCount is set,
	/// so iNeedCount should be set first.
	/// </summary>
	public int HadCount 
    {
		get 
        {
            return iHadCount;
        }
		set 
        {
			iHadCount = value;
			if (iHadCount >= iNeedCount)
				iCountColor = 0;
			else
				iCountColor = 7;
		}
	}
	public int iCountColor;
	public int iQuality;
}

/////////////////////////引导配置代码（begin）///////////////////////////

[Serializable]
public abstract class BaseGuideStep
{
    public MyGuideType type = MyGuideType.EClickUIArea;
    public bool isNormalScale = true;
    public string strSoundAsset;
    public bool canTrigerUIEvent = true;//是否能够触发目标事件，该事件是否是UI事件（对于触发响应事件的引导步骤是否是UI触发的）
    public float fStartDelay;
    public float fEndDelay;
    public bool isStart;
    public bool isStartDelay;
    public bool isEndDelay;
    /// <summary>
    /// A single countdown shared by the start delay and the end delay: Start loads it from
    /// fStartDelay, Finish loads it from fEndDelay, and IsStart and IsFinish decrement it by
    /// Time.deltaTime.
    /// </summary>
    public float fDelay;
    public bool isFinish;
    public string[] parms;
    public float fCurStepDuration;
    /// <summary>
    /// The screen-space area the player may touch; the four mask windows are built around it, so it
    /// has to be set before InitMarskWindow runs.
    /// </summary>
    public Rect canReciveInputRect;//可以接收外部输入的区域
    protected Rect windowLeft;//仅仅用来接收输入的透明区域
    protected Rect windowRight;
    protected Rect windowTop;
    protected Rect windowButtom;
    protected Rect exitWindowLeft;//仅仅用来接收输入的透明区域
    protected Rect exitWindowRight;//仅仅用来接收输入的透明区域
    protected Rect exitWindowTop;//仅仅用来接收输入的透明区域
    protected Rect exitWindowButtom;//仅仅用来接收输入的透明区域
    protected Rect exitRect;//跳过按钮的绘制范围
    public abstract void InitRects();
    /// <summary>
    /// Parameters are split on '#'; a null or empty string leaves parms null, which subclass
    /// constructors check before reading parms[0].
    /// </summary>
    public BaseGuideStep(string parm)
    {
        if (parm == null || parm == string.Empty)
            return;
        parms = parm.Split('#');
    }

    /// <summary>
    /// Places invisible buttons over the four mask windows so clicks outside canReciveInputRect
    /// land on them instead of the UI beneath, then darkens those windows at half alpha.
    /// </summary>
    public void DrawMarskWindow()
    {
        GUI.Button(windowLeft, string.Empty, GUIStyle.none);
        GUI.Button(windowRight, string.Empty, GUIStyle.none);
        GUI.Button(windowTop, string.Empty, GUIStyle.none);
        GUI.Button(windowButtom, string.Empty, GUIStyle.none);

        // The buttons framing the skip area are only added while the pointer is outside the target
        // area, so they do not take a touch on the target.
        if (!canReciveInputRect.Contains(Event.current.mousePosition))
        {
            GUI.Button(exitWindowLeft, string.Empty, GUIStyle.none);
            GUI.Button(exitWindowRight, string.Empty, GUIStyle.none);
            GUI.Button(exitWindowTop, string.Empty, GUIStyle.none);
            GUI.Button(exitWindowButtom, string.Empty, GUIStyle.none);
        }

        FadeInOut.DrawAlpha(windowLeft, 0.5f);
        FadeInOut.DrawAlpha(windowRight, 0.5f);
        FadeInOut.DrawAlpha(windowTop, 0.5f);
        FadeInOut.DrawAlpha(windowButtom, 0.5f);
    }

    /// <summary>
    /// Turns "x,y,width,height" in design coordinates into screen pixels. A null string or fewer
    /// than four fields gives an empty rect, and a non-numeric field throws from float.Parse.
    /// isNormalScale must already hold its final value, since it picks the conversion.
    /// </summary>
    protected Rect GetRect(string parm)
    {
        if (parm == null)
            return new Rect(0, 0, 0, 0);
        string[] strs = parm.Split(',');
        if (strs == null || strs.Length < 4)
            return new Rect(0, 0, 0, 0);
        Rect rect = new Rect(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2]), float.Parse(strs[3]));

		float scaleUIX = GUIManager.scaleUIX;
		float scaleUIY = GUIManager.scaleUIY;
		if (!isNormalScale)
		{
			// Steps without normal scaling map the rect through the fight GUI conversion instead
			// of plain scaling.
			rect = Utils.NormalRectToFightGUIRect(rect);
		}
		else
		{
			// Scales by the UI factors; on a 4:3 screen the scaled 1280x720 layout is then
			// centered. Example: at 1024x768 with both factors 0.8 the layout is 1024x576, so x
			// shifts by 0 and y by (768 - 576) / 2 = 96.
			rect.x *= scaleUIX;
			rect.y *= scaleUIY;
			rect.width *= scaleUIX;
			rect.height *= scaleUIY;
			if (GUIManager.is43Screen)
			{
				rect.x += (Screen.width - 1280 * scaleUIX) * 0.5f;
				rect.y += (Screen.height - 720 * scaleUIY) * 0.5f;
			}
		}
		return rect;
    }

    /// <summary>
    /// Splits the screen outside canReciveInputRect into four strips: full-height left and right
    /// columns, plus top and bottom pieces only as wide as the target. Example on 1280x720 with
    /// target (100,50,200,80): left (0,0,100,720), right (300,0,980,720), top (100,0,200,50),
    /// bottom (100,130,200,590).
    /// </summary>
    protected void InitMarskWindow()
    {
        windowLeft = new Rect(0, 0, canReciveInputRect.x, Screen.height);
        windowRight = new Rect(canReciveInputRect.x + canReciveInputRect.width, 0, Screen.width - canReciveInputRect.width - canReciveInputRect.x, Screen.height);
        windowTop = new Rect(canReciveInputRect.x, 0, canReciveInputRect.width, canReciveInputRect.y);
        windowButtom = new Rect(canReciveInputRect.x, canReciveInputRect.y + canReciveInputRect.height, canReciveInputRect.width, Screen.height - canReciveInputRect.y - canReciveInputRect.height);
    }

    /// <summary>
    /// Builds the same four-strip frame around guiRes.rects[10] for the buttons DrawMarskWindow
    /// adds around the skip area.
    /// </summary>
    protected void InitSkipMarsk(GUIResource guiRes)
    {
        exitWindowLeft = new Rect(0, 0, guiRes.rects[10].x, Screen.height);
        exitWindowRight = new Rect(guiRes.rects[10].x + guiRes.rects[10].width, 0, Screen.width - guiRes.rects[10].width - guiRes.rects[10].x, Screen.height);
        exitWindowTop = new Rect(guiRes.rects[10].x, 0, guiRes.rects[10].width, guiRes.rects[10].y);
        exitWindowButtom = new Rect(guiRes.rects[10].x, guiRes.rects[10].y + guiRes.rects[10].height, guiRes.rects[10].width, Screen.height - guiRes.rects[10].y - guiRes.rects[10].height);
    }

    /// <summary>
    /// While a start delay is pending, each call counts fDelay down and returns ENone; on the frame
    /// it reaches zero, the step is marked started and Init runs. Outside a pending delay, it calls
    /// Init directly on every call.
    /// </summary>
    public GuideEvent IsStart(GUIResource guiRes)
    {
        if (isStartDelay && fDelay > 0)
        {
            fDelay -= Time.deltaTime;
            if (fDelay <= 0)
            {
                isStart = true;
                isStartDelay = false;
                return Init(guiRes);
            }
            return GuideEvent.ENone;
        }
        return Init(guiRes);
    }

    /// <summary>
    /// Counts down an end delay armed by Finish, returning ENone until the frame it reaches zero
    /// and EFinish on that frame; with no end delay pending, it returns EFinish straight away.
    /// </summary>
    public GuideEvent IsFinish()
    {
        if (isEndDelay && fDelay > 0)
        {
            fDelay -= Time.deltaTime;
            if (fDelay <= 0)
            {
                isEndDelay = false;
                return GuideEvent.EFinish;
            }
            return GuideEvent.ENone;
        }
        return GuideEvent.EFinish;
    }

    /// <summary>
    /// With a positive fStartDelay this only arms the countdown and returns ENone, leaving Init to
    /// IsStart. Otherwise the step starts now: Init lays out the rects, then the voice clip plays
    /// when one is named and the current language is the first entry of Config.LANGUAGES.
    /// </summary>
    public GuideEvent Start(GUIResource guiRes)
    {
        if (fStartDelay > 0)
        {
            fDelay = fStartDelay;
            isStartDelay = true;
            isStart = false;
            return GuideEvent.ENone;
        }

        isStart = true;
        GuideEvent initResult = Init(guiRes);
        if (Config.language == Config.LANGUAGES[0] && strSoundAsset != null && strSoundAsset != string.Empty)
        {
            Control.audioManager.PlayVoice(strSoundAsset);
        }
        return initResult;
    }

    /// <summary>
    /// Subclasses end through here. With a positive fEndDelay it arms the end countdown and returns
    /// ENone, so the driver must then poll IsFinish; otherwise it returns EFinish.
    /// </summary>
    protected GuideEvent Finish()
    {
        if (fEndDelay > 0)
        {
            fDelay = fEndDelay;
            isEndDelay = true;
            return GuideEvent.ENone;
        }
        return GuideEvent.EFinish;
    }

    public abstract GuideEvent Init(GUIResource guiRes);

    public abstract GuideEvent Draw(GUIResource guiRes);

    public abstract GuideEvent Action(GUIResource guiRes);

    public abstract GuideEvent IsTouchRightArea(ref bool triger_ui_event);
}

//对话提示
public class TalkGuideStep : BaseGuideStep
{
    private string strTalk;
    private Rect redQueRect;
    private Rect clickRect;
    private Vector2 clickBgPivot;
    private float fClickBgScale = 1;  //放大比例1.0~0.9
    private float fFlagScale;
    private Vector2 clickFlagPivot;
    private Rect clickFlagRect;
    private float fFlagScaleDuration = 0.5f;
    private float fClickScaleDuration = 0.25f;
    private float fFlagScaleStartTime;
    private float fBgScaleStartTime;

    /// <summary>
    /// Takes the dialog text from the first '#' field; later fields are rects read by InitRects.
    /// </summary>
    public TalkGuideStep(string parm)
        : base(parm)
    {
        type = MyGuideType.ETalk;
        if (parms == null || parms.Length < 1)
            return;
        strTalk = parms[0];
    }

    /// <summary>
    /// Lays out the step: the pulsing flag's top-left is placed at the center of clickRect, pivots
    /// are taken at the centers of both rects, and a 5-second lifetime is set for Action.
    /// </summary>
    public override GuideEvent Init(GUIResource guiRes)
    {
        InitRects();
        InitSkipMarsk(guiRes);
        clickFlagRect = guiRes.rects[2];
        clickFlagRect.x = clickRect.x + clickRect.width * 0.5f;
        clickFlagRect.y = clickRect.y + clickRect.height * 0.5f;
        fFlagScaleStartTime = Time.time;

        clickBgPivot = new Vector2(clickRect.x + clickRect.width * 0.5f, clickRect.y + clickRect.height * 0.5f);
        clickFlagPivot = new Vector2(clickFlagRect.x + clickFlagRect.width * 0.5f, clickFlagRect.y + clickFlagRect.height * 0.5f);
        fFlagScale = 1.5f;
        fCurStepDuration = 5f;

        exitRect = guiRes.rects[87];
        // Keeps the exit button at the same offset from the flag that rects[87] has from rects[2]
        // in the resource layout; for example, if rects[87].x - rects[2].x is 40, exitRect.x lands
        // 40 pixels right of the flag's x.
        exitRect.x = clickFlagRect.x + guiRes.rects[87].x - guiRes.rects[2].x;
        exitRect.y = clickFlagRect.y + guiRes.rects[87].y - guiRes.rects[2].y;
        //跳过按钮需要计算父子坐标，做相应的调整

        return GuideEvent.ENone;
    }

    public override GuideEvent Draw(GUIResource guiRes)
    {
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.Label(guiRes.rects[7], strTalk, CommonText.str24leftStyles[0]);
        GUI.DrawTexture(redQueRect, guiRes.images[6]);

        Graphics.DrawScaleTexture(clickRect, new Vector2(fClickBgScale, fClickBgScale), clickBgPivot, guiRes.images[3], 10);
        Graphics.DrawScaleTexture(clickFlagRect, new Vector2(fFlagScale, fFlagScale), clickFlagPivot, guiRes.images[2], 10);
        return GuideEvent.ENone;
    }

    public override GuideEvent Action(GUIResource guiRes)
    {
        // The step ends by itself once its 5 seconds run out, going through Finish so an end delay
        // still applies.
        if (fCurStepDuration > 0)
        {
            fCurStepDuration -= Time.deltaTime;
            if (fCurStepDuration <= 0)
            {
                fCurStepDuration = 0;
                return Finish();
            }
        }

        //箭头移动效果
        float delta_time = Time.time - fFlagScaleStartTime;
        // The flag pulses on a 0.5 s cycle: the first 0.25 s shrink it from 1.1 to 1.0, and the
        // second 0.25 s grow it back, with delta_time / 0.25 - 1 mapping 0.25..0.5 onto 0..1. At
        // delta_time 0.375 that is Lerp(1.0, 1.1, 0.5) = 1.05. When the cycle ends, the clock
        // restarts at 1.1.
        if (delta_time <= fFlagScaleDuration)
        {
            if (delta_time < fFlagScaleDuration * 0.5f)
            {
                fFlagScale = Mathf.Lerp(1.1f, 1.0f, delta_time / 0.25f);
            }
            else
            {
                // The first frame of the growing half also starts the background pulse if none is
                // running, with -1 marking it idle.
                if (fBgScaleStartTime == -1)
                {
                    fBgScaleStartTime = Time.time;
                }
                fFlagScale = Mathf.Lerp(1.0f, 1.1f, delta_time / 0.25f - 1);
            }
        }
        else
        {
            fFlagScale = 1.1f;
            fFlagScaleStartTime = Time.time;
        }
        //箭头与文本背景缩放效果
        if (fBgScaleStartTime != -1)
        {
            // The background pulse runs 0.25 s: 1.1 to 1.0 over the first 0.125 s, back to 1.1
            // over the second, then idle. fBgScaleStartTime starts at 0 rather than -1, so unless
            // the game has just started, the first frame sees a long elapsed time and only marks
            // it idle.
            delta_time = Time.time - fBgScaleStartTime;
            if (delta_time <= fClickScaleDuration)
            {
                if (delta_time < fClickScaleDuration * 0.5f)
                {
                    fClickBgScale = Mathf.Lerp(1.1f, 1.0f, delta_time / 0.125f);
                }
                else
                {
                    fClickBgScale = Mathf.Lerp(1.0f, 1.1f, delta_time / 0.125f - 1);
                }
            }
            else
            {
                fBgScaleStartTime = -1;
            }
        }

        // A mouse press inside clickRect also ends the step, checked in scaled screen coordinates.
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 touch_point = Control.inputManager.ScaledScreenMousePosition;
            if (clickRect.Contains(touch_point))
            {
                return Finish();
            }
        }

        return GuideEvent.ENone;
    }

    /// <summary>
    /// A touch inside canReciveInputRect finishes the step and reports through triger_ui_event
    /// whether the target UI may also receive it; a touch anywhere else clears the flag.
    /// </summary>
    public override GuideEvent IsTouchRightArea(ref bool triger_ui_event)
    {
        Vector2 touch_point = Control.inputManager.ScaledScreenMousePosition;
        if (canReciveInputRect.Contains(touch_point))
        {
            triger_ui_event = canTrigerUIEvent;
            return Finish();
        }
        triger_ui_event = false;
        return GuideEvent.ENone;
    }

    /// <summary>
    /// Field 1 is the clickable rect and field 2 the marker rect; a missing field keeps the
    /// previous value.
    /// </summary>
    public override void InitRects()
    {
        //type=0#0,0,0,0#0,0,0,0
        if (parms.Length > 1)
        {
            clickRect = GetRect(parms[1]);
        }
        if (parms.Length > 2)
        {
            redQueRect = GetRect(parms[2]);
        }
        InitMarskWindow();
    }
}

public class ClickUIGuideStep : BaseGuideStep
{
    private Rect clickRect;
    private Rect tagRect;
    private Rect tagBgRect;
    private bool isSquare;
    private TagPos tagPos = TagPos.ERightTop;
    private string strTag;
    private bool isDoubleClick;
    private float lastClickTime;
    private Vector2 clickBgPivot;
    private float fClickBgScale = 1;  //放大比例1.0~0.9
    private float fFlagScale; 
    private Vector2 clickFlagPivot;
    private Rect clickFlagRect;
    private float fFlagScaleDuration = 0.5f;
    private float fClickScaleDuration = 0.25f;
    private float fFlagScaleStartTime;
    private float fBgScaleStartTime;

    /// <summary>
    /// The first '#' field picks the scaling mode, with "1" meaning plain UI scaling. It is read
    /// here so isNormalScale is set before InitRects calls GetRect. A non-integer field throws from
    /// int.Parse.
    /// </summary>
    public ClickUIGuideStep(string parm)
        : base(parm)
    {
        type = MyGuideType.EClickUIArea;
        if (parms == null || parms.Length < 1)
            return;
        isNormalScale = int.Parse(parms[0]) == 1;
    }

    public override GuideEvent Init(GUIResource guiRes)
    {
        InitRects();
        tagBgRect = guiRes.rects[6];
        
        InitSkipMarsk(guiRes);
        // Places the tag background beside clickRect according to tagPos. Example: with clickRect
        // (100,200,80,80), a 40-pixel-tall background and ERight, x = 180 and y = 200 + (80 - 40)
        // / 2 = 220.
        switch (tagPos)
        {
            case TagPos.ERight:
                tagBgRect.x = clickRect.x + clickRect.width;
                tagBgRect.y = clickRect.y + (clickRect.height - tagBgRect.height) * 0.5f;
                break;
            case TagPos.ELeft:
                tagBgRect.x = clickRect.x - tagBgRect.width;
                tagBgRect.y = clickRect.y + (clickRect.height - tagBgRect.height) * 0.5f;
                break;
            case TagPos.ETop:
                tagBgRect.x = clickRect.x + (clickRect.width - tagBgRect.width) * 0.5f;
                tagBgRect.y = clickRect.y - tagBgRect.height;
                break;
            case TagPos.EBottom:
                tagBgRect.x = clickRect.x + (clickRect.width - tagBgRect.width) * 0.5f;
                tagBgRect.y = clickRect.y + clickRect.height;
                break;
            case TagPos.ERightTop:
                tagBgRect.x = clickRect.x + clickRect.width;
                tagBgRect.y = clickRect.y - tagBgRect.height;
                break;
            case TagPos.ELeftTop:
                tagBgRect.x = clickRect.x - tagBgRect.width;
                tagBgRect.y = clickRect.y - tagBgRect.height;
                break;
            case TagPos.ERightBottom:
                tagBgRect.x = clickRect.x + clickRect.width;
                tagBgRect.y = clickRect.y + clickRect.height;
                break;
            case TagPos.ELeftBottom:
                tagBgRect.x = clickRect.x - tagBgRect.width;
                tagBgRect.y = clickRect.y + clickRect.height;
                break;
        }
        // Only the right edge and the top are clamped to the screen.
        if (tagBgRect.x + tagBgRect.width > Screen.width)
        {
            tagBgRect.x = Screen.width - tagBgRect.width;
        }
        if (tagBgRect.y < 0)
        {
            tagBgRect.y = 0;
        }
        // tagRect and the exit button keep their offsets from rects[6] in the resource layout, so
        // they follow the background wherever it lands.
        tagRect = guiRes.rects[7];
        tagRect.x = tagBgRect.x + guiRes.rects[7].x - guiRes.rects[6].x;
        tagRect.y = tagBgRect.y + guiRes.rects[7].y - guiRes.rects[6].y;

        exitRect = guiRes.rects[5];
        if (strTag != null && strTag != string.Empty)
        {
            exitRect.x = tagBgRect.x + guiRes.rects[5].x - guiRes.rects[6].x;
            exitRect.y = tagBgRect.y + guiRes.rects[5].y - guiRes.rects[6].y;
        }
        else
        {
            // Without tag text, the exit button instead sits just above clickRect's top-right
            // corner.
            exitRect.x = clickRect.x + clickRect.width;
            exitRect.y = clickRect.y - exitRect.height;
        }

        // The flag's top-left goes to the center of clickRect, pulled left if it would run past
        // the right screen edge.
        clickFlagRect = guiRes.rects[4];
        clickFlagRect.x = clickRect.x + clickRect.width * 0.5f;
        clickFlagRect.y = clickRect.y + clickRect.height * 0.5f;
        if (clickFlagRect.x + clickFlagRect.width > Screen.width)
        {
            clickFlagRect.x = Screen.width - clickFlagRect.width;
        }
        fFlagScaleStartTime = Time.time;
        clickBgPivot = new Vector2(clickRect.x + clickRect.width * 0.5f, clickRect.y + clickRect.height * 0.5f);
        clickFlagPivot = new Vector2(clickFlagRect.x + clickFlagRect.width * 0.5f, clickFlagRect.y + clickFlagRect.height * 0.5f);
        fFlagScale = 1.5f;
        fCurStepDuration = 5f;

        return GuideEvent.ENone;
    }

    public override GuideEvent Draw(GUIResource guiRes)
    {
        // isSquare picks the square background image over the default one.
        if (!isSquare)
        {
            Graphics.DrawScaleTexture(clickRect, new Vector2(fClickBgScale, fClickBgScale), clickBgPivot, guiRes.images[2], -1);
        }
        else
        {
            Graphics.DrawScaleTexture(clickRect, new Vector2(fClickBgScale, fClickBgScale), clickBgPivot, guiRes.images[3], 40);
        }
        Graphics.DrawScaleTexture(clickFlagRect, new Vector2(fFlagScale, fFlagScale), clickFlagPivot, guiRes.images[4], -1);
        if (strTag != null && strTag != string.Empty)
        {
            GUI.DrawTexture(tagBgRect, guiRes.images[6]);
            GUI.Label(tagRect, strTag, CommonText.str26leftStyles[10]);
        }
        return GuideEvent.ENone;
    }

    public override GuideEvent Action(GUIResource guiRes)
    {
        //箭头移动效果
        float delta_time = Time.time - fFlagScaleStartTime;
        if (delta_time <= fFlagScaleDuration)
        {
            if (delta_time < fFlagScaleDuration * 0.5f)
            {
                fFlagScale = Mathf.Lerp(1.1f, 1.0f, delta_time / 0.25f);
            }
            else
            {
                if (fBgScaleStartTime == -1)
                {
                    fBgScaleStartTime = Time.time;
                }
                fFlagScale = Mathf.Lerp(1.0f, 1.1f, delta_time / 0.25f - 1);
            }           
        }
        else
        {
            fFlagScale = 1.1f;
            fFlagScaleStartTime = Time.time;
        }
        //箭头与文本背景缩放效果
        if (fBgScaleStartTime != -1)
        {
            delta_time = Time.time - fBgScaleStartTime;
            if (delta_time <= fClickScaleDuration)
            {
                if (delta_time < fClickScaleDuration * 0.5f)
                {
                    fClickBgScale = Mathf.Lerp(1.1f, 1.0f, delta_time / 0.125f);
                }
                else
                {
                    fClickBgScale = Mathf.Lerp(1.0f, 1.1f, delta_time / 0.125f - 1);
                }
            }
            else
            {
                fBgScaleStartTime = -1;                
            }
        }

        // Unlike the dialog step, Action never ends this step: the countdown just stops at zero.
        if (fCurStepDuration > 0)
        {
            fCurStepDuration -= Time.deltaTime;
            if (fCurStepDuration <= 0)
            {
                fCurStepDuration = 0;
            }
        }
        return GuideEvent.ENone;
    }

    public override GuideEvent IsTouchRightArea(ref bool triger_ui_event)
    {
        Vector2 touch_point = Control.inputManager.ScaledScreenMousePosition;
        if (canReciveInputRect.Contains(touch_point))
        {
            // In double-click mode, a touch finishes the step only when it comes within 0.3 s of
            // the previously recorded touch, timed with realtimeSinceStartup so time scale does
            // not affect it. Otherwise its time is recorded, and the call returns ENone with
            // triger_ui_event false.
            if (isDoubleClick)
            {
                if ((Time.realtimeSinceStartup - lastClickTime) <= 0.3f)
                {
                    triger_ui_event = canTrigerUIEvent;
                    return Finish();//双击
                }
                else
                {
                    lastClickTime = Time.realtimeSinceStartup;
                }
            }
            else
            {
                triger_ui_event = canTrigerUIEvent;
                return Finish();
            }
        }
        triger_ui_event = false;
        return GuideEvent.ENone;
    }

    /// <summary>
    /// Fields after the scale flag are: 1 the click rect, 2 the square flag ("1" for square), 3
    /// TagPos as a byte, 4 the tag text, 5 the voice asset, 6 whether the UI event passes through
    /// ("1" for yes). A parse error is logged, and fields read before it keep their values.
    /// </summary>
    public override void InitRects()
    {
        //1#361,266,83,83#0#0#亲，双击试试
        try
        {
            if (parms.Length > 1)
            {
                clickRect = GetRect(parms[1]);
            }
            if (parms.Length > 2)
            {
                isSquare = int.Parse(parms[2]) == 1;
            }
            if (parms.Length > 3)
            {
                tagPos = (TagPos)byte.Parse(parms[3]);
            }
            if (parms.Length > 4)
            {
                strTag = parms[4];
            }
            // Tag text containing the localized double-click word switches the step into
            // double-click mode.
            if (strTag != null && strTag.Contains(S._("双击")))
            {
                isDoubleClick = true;
            }
            if (parms.Length > 5)
            {
                strSoundAsset = parms[5];
            }
            if (parms.Length > 6)
            {
                canTrigerUIEvent = int.Parse(parms[6]) == 1;
            }
        }
        catch (Exception e)
        {
            Debuger.LogError(e.ToString());
        }

        // The touchable area is exactly the click rect, so the mask windows are framed around it.
        canReciveInputRect = clickRect;
        InitMarskWindow();
    }
}
/////////////////////////引导配置代码（end）///////////////////////////
