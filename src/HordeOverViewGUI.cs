/*
 * Renders a two-camp overview panel: the horde with id 1 fills the left column and the horde with
 * id 2 the right, each with an activity bar, up to three buff icons and a scrollable list of
 * manager rows, plus a block for the player's own camp chosen by PlayerManager.player.bCamp. Init
 * must run first, because it builds gdata, guiRes, the buff rects and the highlight material that
 * everything else reads. RefreshData then copies horde data from Control.hordeManager, builds the
 * sliders and loads buff icons. Each frame Action moves the slider offsets and the material's
 * light position, and Draw paints from that state. Button clicks go through GUIEvent, and Close
 * releases everything through Free.
 */
using System;
using UnityEngine;

/// <summary>
/// 阵营总览
/// </summary>
public class HordeOverViewGUI : IGUI
{
	/// <summary>
	/// Not read anywhere in this class; gdata.id comes from GUIDef instead.
	/// </summary>
	public const int _ID = 1254;
	#region
	private GUIResource guiRes;
	
	private GuiData gdata;

	private HordeMainGUI hordeMainGUI;

	/// <summary>
	/// Text shown as the player's own position; Draw overwrites it once the player's id is found
	/// among a horde's managers, and the new value then stays.
	/// </summary>
	private string selfZhiwei = S._("成员");

	public string hordeDes;

	/// <summary>
	/// Set by RefreshData to the very array held by Control.hordeManager, not a copy, so changes to
	/// that array show up here too.
	/// </summary>
	public HordeManager.Horde[] hordes;

	public int joinDays;

	public int zhongchengLevel;

	public int leftDays;

	public int rongyuValue;
	#endregion

	private SliderControl sliderLeft;

	/// <summary>
	/// Full scrolled height of the left manager list (row count times the row height of rects[27]);
	/// Action passes it to the slider.
	/// </summary>
	private float totalHeightLeft;

	/// <summary>
	/// Vertical offset of the left list, returned by sliderLeft each focused frame and used as the
	/// inner group's y in Draw.
	/// </summary>
	private float yLeft;

	private SliderControl sliderRight;

	private float totalHeightRight;

	private float yRight;

	/// <summary>
	/// Cost shown in the transfer prompt; RefreshData copies the transCostNum of the player's own
	/// camp here.
	/// </summary>
	public int transCost;//阵营转换花费

	private int jitianDiamond;

	private int yingtianDiamond;

	private string zhenyingNameLeft;

	private string zhenyingNameRight;

	private Rect[] buffRectLeft;

	private Rect[] buffRectRight;

	/// <summary>
	/// Activity of horde 1 and horde 2, kept so RefreshData can map them onto activePlayer and
	/// activeOpposite by camp.
	/// </summary>
	private float activeJiTian;

	private float activeYingTian;

	/// <summary>
	/// The player's camp activity and the other camp's; GUIEvent compares them to choose between
	/// two transfer prompt texts.
	/// </summary>
	private float activePlayer;

	private float activeOpposite;

	/// <summary>
	/// Position of this panel inside the parent window (parent x or y plus SonGUIRect); added to
	/// the list rects so the sliders get rects in the parent's coordinates rather than panel-local
	/// ones.
	/// </summary>
	private int TEMP_X;

	private int TEMP_Y;

	/// <summary>
	/// Highlight material used to draw the player's own camp image; its _LightPos is animated in
	/// Action and it is destroyed in Free.
	/// </summary>
	private Material material;


	public HordeOverViewGUI(HordeMainGUI horde)
	{
		this.hordeMainGUI = horde;
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		// gdata starts hidden; Open only sets isShow, so Init must have run before Open.
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_HordeOverViewGUI;
		this.guiRes = new GUIResource("HordeOverViewGUI", true, 0, 0);
		this.gdata.width = guiRes.width;
		this.gdata.height = guiRes.height;
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		// Sends a horde init request to hordeManager; the data RefreshData reads comes from
		// hordeManager, not from this call's return.
		Control.hordeManager.HandleInitHorde(true, null);
		// Reads the parent's GuiData here, so the parent HordeMainGUI must already be initialised
		// when Init runs.
		this.TEMP_X = (int)this.hordeMainGUI.GetGUIData().x + (int)this.hordeMainGUI.SonGUIRect.x;
		this.TEMP_Y = (int)this.hordeMainGUI.GetGUIData().y + (int)this.hordeMainGUI.SonGUIRect.y;
		// Buff slot rects for each side: buffer j of a horde draws into entry j, and the same
		// rects also get a frame drawn under them in Window.
		this.buffRectLeft = new Rect[3];
		this.buffRectLeft[0] = guiRes.rects[54];
		this.buffRectLeft[1] = guiRes.rects[24];
		this.buffRectLeft[2] = guiRes.rects[29];
		this.buffRectRight = new Rect[3];
		this.buffRectRight[0] = guiRes.rects[31];
		this.buffRectRight[1] = guiRes.rects[38];
		this.buffRectRight[2] = guiRes.rects[63];
		
		// The three light parameters are fixed here; only _LightPos changes, each frame in Action.
		material = new Material(Shader.Find("TalraLia/UI Effect/HighLight"));
		material.SetFloat("_LightWidth", 0.1f);
		material.SetFloat("_LightPower", 1.5f);
		material.SetFloat("_LightAngel", 0.2f);
	}

	private void LoadIcon()
	{
		// Nothing to load before RefreshData has assigned hordes.
		if (this.hordes == null)
		{
			return;
		}
		if (this.hordes.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < this.hordes.Length; i++)
		{
			if (this.hordes[i].buffers == null)
			{
				continue;
			}
			if (this.hordes[i].buffers.Length > 0)
			{
				for (int j = 0; j < this.hordes[i].buffers.Length; j++)
				{
					// Skips empty slots and buffers with an id of zero or less; Window draws the
					// "none" label in those slots, so they need no texture.
					if (this.hordes[i].buffers[j] == null || this.hordes[i].buffers[j].id <= 0)
					{
						continue;
					}
					// The texture is stored on the shared buffer object, so anything else holding
					// the same hordes array sees it as well.
					this.hordes[i].buffers[j].icon_tex = Resource.GetIcon(this.hordes[i].buffers[j].icon, 1, 1, false, false);
				}
			}
		}
	}

	/// <summary>
	/// Walks the same buffers as LoadIcon and releases each non-null buffer's icon by name; it must
	/// run while hordes is still set, which is why Free calls it before clearing hordes.
	/// </summary>
	private void FreeIcon()
	{
		if (this.hordes == null)
		{
			return;
		}
		if (this.hordes.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < this.hordes.Length; i++)
		{
			if (this.hordes[i].buffers == null)
			{
				continue;
			}
			if (this.hordes[i].buffers.Length > 0)
			{
				for (int j = 0; j < this.hordes[i].buffers.Length; j++)
				{
					if (this.hordes[i].buffers[j] == null)
					{
						continue;
					}
					Resource.FreeIcon(this.hordes[i].buffers[j].icon);
				}
			}
		}
	}

	/// <summary>
	/// Runs on Close and drops gdata, so Draw and the slider part of Action do nothing until Init
	/// builds a new gdata.
	/// </summary>
	private void Free()
	{
		if(guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.gdata = null;
		this.sliderLeft = null;
		this.sliderRight = null;
		// Must stay before hordes is cleared, or FreeIcon would find nothing to release.
		this.FreeIcon();
		this.hordes = null;
		if(material != null)
		{
			GameObject.DestroyImmediate(material);
		}
	}
	
	public void Open()
	{
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
		
		// Runs every frame, even while hidden, so the highlight keeps moving; Time.time times 0.4
		// gives a position that grows by 0.4 per second.
		material.SetFloat("_LightPos", Time.time * 0.4f);
		// The scroll offsets only change while the panel is shown and has focus; otherwise they
		// keep their last values.
		if(this.gdata != null && this.gdata.isShow && this.gdata.isFocus)
		{
			if(this.sliderLeft != null)
			{
				// Returns the new offset for content of the given total height; Window uses it as
				// the y of the inner list group.
				this.yLeft = this.sliderLeft.SliderUpDown(totalHeightLeft, 0, false);
			}
			if(this.sliderRight != null)
			{
				this.yRight = this.sliderRight.SliderUpDown(totalHeightRight, 0, false);
			}
		}
	}

	public void Draw()
	{
		if(this.gdata != null && this.gdata.isShow)
		{
			// Window draws with panel-local coordinates because of this group, which starts at
			// gdata.x and gdata.y.
			GUI.BeginGroup(new Rect((float)this.gdata.x, (float)this.gdata.y, (float)this.gdata.width, (float)this.gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Draws the fixed frames, then runs the per-horde sections keyed on horde id (2 on the right,
	/// 1 on the left), then the player-camp block, which sits inside the same horde loop. After the
	/// loop it draws the portrait area for the player's camp. Rect and image indexes refer to
	/// entries of the HordeOverViewGUI resource.
	/// </summary>
	private void Window(int id)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 50);//系统窗口背景
		Graphics.DrawTextureWithPixBorder(guiRes.rects[84], guiRes.images[3], 50);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[90], guiRes.images[3], 50);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[11], this.guiRes.images[3], 50);
		GUI.DrawTexture(this.guiRes.rects[4], this.guiRes.images[4]);//标题底图
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[4]);
		MyGUI.Label(this.guiRes.rects[40], S._("阵营活跃度"), CommonText.str20middleStyles[0]);
		MyGUI.Label(this.guiRes.rects[14], S._("个人信息"), CommonText.str20middleStyles[0]);
		GUI.DrawTexture(this.guiRes.rects[6], this.guiRes.images[6]);//个人信息背景
		GUI.DrawTexture(guiRes.rects[92], guiRes.images[6]);
		GUI.DrawTexture(this.guiRes.rects[23], this.guiRes.images[23]);//阵营属性底图
		if(GUI.Button(this.guiRes.rects[39], string.Empty, CommonStyle.buttonStyle61))//阵营介绍按钮
		{
			this.GUIEvent(1);
		}
		// Frames behind the six buff slots; the rects match the entries placed in buffRectLeft and
		// buffRectRight in Init.
		GUI.DrawTexture(this.guiRes.rects[54], this.guiRes.images[54]);
		GUI.DrawTexture(this.guiRes.rects[24], this.guiRes.images[54]);
		GUI.DrawTexture(this.guiRes.rects[29], this.guiRes.images[54]);
		GUI.DrawTexture(this.guiRes.rects[31], this.guiRes.images[54]);
		GUI.DrawTexture(this.guiRes.rects[38], this.guiRes.images[54]);
		GUI.DrawTexture(this.guiRes.rects[63], this.guiRes.images[54]);
		if(this.hordes != null && this.hordes.Length > 0)
		{
			for(int i = 0; i < this.hordes.Length; i++)
			{
				if(this.hordes[i] == null)
				{
					continue;
				}
				if(this.hordes[i].id == 2)
				{
					GUI.DrawTexture(this.guiRes.rects[43], this.guiRes.images[41]);//阵营活跃度
					// The group clips to the bar area; the fill width is the bar width times
					// active, so 200 px at active 0.35 draws 70 px and the label below shows
					// 35.00%.
					GUI.BeginGroup(this.guiRes.rects[44]);
					GUI.DrawTexture(new Rect(0, 0, this.guiRes.rects[44].width * this.hordes[i].active, this.guiRes.rects[44].height), this.guiRes.images[42]);//阵营活跃度的黄绿条
					GUI.EndGroup();
					MyGUI.Label(this.guiRes.rects[46], string.Format("{0:F2}%", this.hordes[i].active * 100), CommonText.str14middleStyles[0]);//阵营活跃度描述
					if(this.hordes[i].activeAward > 0)
					{
						// The bonus shown is (activeAward + 1) * 100, so an activeAward of 0.2
						// displays 120; an award of zero or less shows the fixed "none" text
						// instead.
						GUI.Label(this.guiRes.rects[37],string.Format(S._("({0}%) 阵营任务奖励加成"), (this.hordes[i].activeAward + 1) * 100),CommonText.str16rightStyles[7]);
					}
					else
					{
						GUI.Label(this.guiRes.rects[37],S._("(无) 阵营任务奖励加成"),CommonText.str16rightStyles[7]);
					}
					GUI.Label(this.guiRes.rects[68],S._("活跃度BUFF"),CommonText.str16rightStyles[7]);
					if(this.hordes[i].buffers != null && this.hordes[i].buffers.Length > 0)
					{
						for(int j = 0; j < this.hordes[i].buffers.Length; j++)
						{
							if(this.hordes[i].buffers[j] != null && this.hordes[i].buffers[j].id > 0)
							{
								// Buffer position j picks the j-th rect set up in Init, and the
								// icon is the texture LoadIcon put on the buffer.
								GUI.DrawTexture(buffRectRight[j], this.hordes[i].buffers[j].icon_tex);
								// An empty-styled button over the icon opens a popup with the
								// buff's name and description.
								if(GUI.Button(this.buffRectRight[j], string.Empty, CommonStyle.rectEmptyButtonStyle))
								{
									Control.guiManager.OpenGUI(new ExplainGUI(this.hordes[i].buffers[j].name, this.hordes[i].buffers[j].des, 1.0f));
								}
							}
							else
							{
								GUI.Label(this.buffRectRight[j], S._("无"), CommonText.str16middleStyles[7]);
							}
						}
					}
					GUI.Label(this.guiRes.rects[85], string.Format(S._("{0} 阵营平均等级"), this.hordes[i].levelAverage), CommonText.str16rightStyles[7]);
					if(this.hordes[i].managers != null && this.hordes[i].managers.Length > 0)
					{
						// The outer group clips to the list area rects[83]; the inner group is
						// shifted by yRight so the rows scroll and is totalHeightRight tall.
						GUI.BeginGroup(this.guiRes.rects[83]);
						GUI.BeginGroup(new Rect(0, this.yRight, this.guiRes.rects[83].width, totalHeightRight));
						for(int j = 0; j < this.hordes[i].managers.Length; j++)
						{
							// Row rects are in panel coordinates, so the list origin is subtracted
							// to make them group-local, and each row moves down by one row height
							// (rects[82].height); with a row height of 60, row 2 sits 120 px below
							// row 0.
							float oxRight = -this.guiRes.rects[83].x;
							float oyRight = -this.guiRes.rects[83].y + j * this.guiRes.rects[82].height;
							// A null entry still takes up its row slot, since the offset is worked
							// out from j before this check.
							if(this.hordes[i].managers[j] == null)
							{
								continue;
							}
							GUI.DrawTexture(new Rect(this.guiRes.rects[51].x + oxRight, this.guiRes.rects[51].y + oyRight, this.guiRes.rects[51].width, this.guiRes.rects[51].height), this.guiRes.images[51]);//成员的背景
							GUI.Label(new Rect(this.guiRes.rects[36].x + oxRight, this.guiRes.rects[36].y + oyRight, this.guiRes.rects[36].width, this.guiRes.rects[36].height), this.hordes[i].managers[j].zhiweiName, CommonText.str16middleStyles[9]);//职位名
							// A manager id of zero or less marks a vacant post: a placeholder
							// image and the vacant label stand in for the profession icon and
							// name.
							if(this.hordes[i].managers[j].id <= 0)//空缺
							{
								GUI.DrawTexture(new Rect(this.guiRes.rects[48].x + oxRight, this.guiRes.rects[48].y + oyRight, this.guiRes.rects[48].width, this.guiRes.rects[48].height), this.guiRes.images[69]);
								GUI.Label(new Rect(this.guiRes.rects[47].x + oxRight, this.guiRes.rects[47].y + oyRight, this.guiRes.rects[47].width, this.guiRes.rects[47].height), S._("空缺"), CommonText.str18middleStyles[10]);//空缺
							}
							else
							{
								// zhiye indexes CommonIcon.ProfessorIcon directly, and the VIP
								// icon below is indexed by vip.
								GUI.DrawTexture(new Rect(this.guiRes.rects[49].x + oxRight, this.guiRes.rects[49].y + oyRight, this.guiRes.rects[49].width, this.guiRes.rects[49].height), CommonIcon.ProfessorIcon[this.hordes[i].managers[j].zhiye]);
								if(this.hordes[i].managers[j].vip > 0)
								{
									GUI.DrawTexture(new Rect(this.guiRes.rects[52].x + oxRight, this.guiRes.rects[52].y + oyRight, this.guiRes.rects[52].width, this.guiRes.rects[52].height), CommonTexture2.VipIcon[this.hordes[i].managers[j].vip]);
								}
								GUI.Label(new Rect(this.guiRes.rects[47].x + oxRight, this.guiRes.rects[47].y + oyRight, this.guiRes.rects[47].width, this.guiRes.rects[47].height), this.hordes[i].managers[j].playerName, CommonText.str18middleStyles[7]);//名字
								// The whole row is an empty-styled button; clicks on the player's
								// own row do nothing.
								if(GUI.Button(new Rect(this.guiRes.rects[82].x + oxRight, this.guiRes.rects[82].y + oyRight, this.guiRes.rects[82].width, this.guiRes.rects[82].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
								{
									if(this.hordes[i].managers[j].id != PlayerManager.player.id)
									{
										// The social menu opens only when the slider reports
										// IsClick; the manager record goes in as the menu's object
										// and comes back to OnMenuCallBack.
										if (sliderRight.IsClick) {
											Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, this.hordes[i].managers[j], new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[1].ToArray(), this.hordes[i].managers[j].playerName));
										}
									}
								}
							}
						}
						GUI.EndGroup();
						GUI.EndGroup();
					}
				}
				else if(this.hordes[i].id == 1)
				{
					GUI.Label(this.guiRes.rects[35],string.Format(S._("阵营平均等级：{0}"), this.hordes[i].levelAverage),CommonText.str16leftStyles[2]);//阵营平均等级
					GUI.DrawTexture(this.guiRes.rects[41], this.guiRes.images[41]);
					// Unlike the right bar, the left bar shrinks the group itself to width times
					// active and draws the full-width image inside it, so the image is cut off
					// rather than scaled.
					GUI.BeginGroup(new Rect(this.guiRes.rects[42].x, this.guiRes.rects[42].y, this.guiRes.rects[42].width * this.hordes[i].active, this.guiRes.rects[42].height));
					GUI.DrawTexture(new Rect(0, 0, this.guiRes.rects[42].width, this.guiRes.rects[42].height), this.guiRes.images[42]);//阵营活跃度
					GUI.EndGroup();
					MyGUI.Label(this.guiRes.rects[45], string.Format("{0:F2}%", this.hordes[i].active * 100), CommonText.str14middleStyles[0]);//阵营活跃度描述 
					if(this.hordes[i].activeAward > 0)
					{
						GUI.Label(this.guiRes.rects[50],string.Format(S._("阵营任务奖励加成 ({0}%)"), (this.hordes[i].activeAward + 1) * 100),CommonText.str16leftStyles[2]);//营任务奖励加成 
					}
					else
					{
						GUI.Label(this.guiRes.rects[50],S._("阵营任务奖励加成 (无)"),CommonText.str16leftStyles[2]);//营任务奖励加成 
					}
					GUI.Label(this.guiRes.rects[53],S._("活跃度BUFF"),CommonText.str16leftStyles[2]);
					if(this.hordes[i].buffers != null && this.hordes[i].buffers.Length > 0)
					{
						for(int j = 0; j < this.hordes[i].buffers.Length; j++)
						{
							if(this.hordes[i].buffers[j] != null && this.hordes[i].buffers[j].id > 0)
							{
								GUI.DrawTexture(this.buffRectLeft[j], this.hordes[i].buffers[j].icon_tex);
								if(GUI.Button(this.buffRectLeft[j], string.Empty, CommonStyle.rectEmptyButtonStyle))
								{
									Control.guiManager.OpenGUI(new ExplainGUI(this.hordes[i].buffers[j].name, this.hordes[i].buffers[j].des, 1.0f));
								}
							}
							else
							{
								GUI.Label(this.buffRectLeft[j], S._("无"), CommonText.str16middleStyles[2]);
							}
						}
					}
					if(this.hordes[i].managers != null && this.hordes[i].managers.Length > 0)
					{
						GUI.BeginGroup(this.guiRes.rects[28]);
						// Same scrolling layout as the right list, but with rects[28] as the
						// viewport, rects[27] as the row and yLeft and totalHeightLeft as the
						// scroll state.
						GUI.BeginGroup(new Rect(0, this.yLeft, this.guiRes.rects[28].width, totalHeightLeft));
						for(int j = 0; j < this.hordes[i].managers.Length; j++)
						{
							float oxLeft = -this.guiRes.rects[28].x;
							float oyLeft = -this.guiRes.rects[28].y + j * this.guiRes.rects[27].height;
							if(this.hordes[i].managers[j] == null)
							{
								continue;
							}
							GUI.DrawTexture(new Rect(this.guiRes.rects[32].x + oxLeft, this.guiRes.rects[32].y + oyLeft, this.guiRes.rects[32].width, this.guiRes.rects[32].height), this.guiRes.images[32]);
							GUI.Label(new Rect(this.guiRes.rects[25].x + oxLeft, this.guiRes.rects[25].y + oyLeft, this.guiRes.rects[25].width, this.guiRes.rects[25].height), this.hordes[i].managers[j].zhiweiName, CommonText.str16middleStyles[11]);
							if(this.hordes[i].managers[j].id <= 0)//空缺
							{
								GUI.DrawTexture(new Rect(this.guiRes.rects[69].x + oxLeft, this.guiRes.rects[69].y + oyLeft, this.guiRes.rects[69].width, this.guiRes.rects[69].height), this.guiRes.images[69]);
								GUI.Label(new Rect(this.guiRes.rects[26].x + oxLeft, this.guiRes.rects[26].y + oyLeft, this.guiRes.rects[26].width, this.guiRes.rects[26].height), S._("空缺"), CommonText.str18middleStyles[10]);
							}
							else
							{
								GUI.DrawTexture(new Rect(this.guiRes.rects[33].x + oxLeft, this.guiRes.rects[33].y + oyLeft, this.guiRes.rects[33].width, this.guiRes.rects[33].height), CommonIcon.ProfessorIcon[this.hordes[i].managers[j].zhiye]);
								if(this.hordes[i].managers[j].vip > 0)
								{
									GUI.DrawTexture(new Rect(this.guiRes.rects[34].x + oxLeft, this.guiRes.rects[34].y + oyLeft, this.guiRes.rects[34].width, this.guiRes.rects[34].height), CommonTexture2.VipIcon[this.hordes[i].managers[j].vip]);
								}
								GUI.Label(new Rect(this.guiRes.rects[26].x + oxLeft, this.guiRes.rects[26].y + oyLeft, this.guiRes.rects[26].width, this.guiRes.rects[26].height), this.hordes[i].managers[j].playerName, CommonText.str18middleStyles[2]);
								if(GUI.Button(new Rect(this.guiRes.rects[27].x + oxLeft, this.guiRes.rects[27].y + oyLeft, this.guiRes.rects[27].width, this.guiRes.rects[27].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
								{
									if(this.hordes[i].managers[j].id != PlayerManager.player.id)
									{
										if (sliderLeft.IsClick) {
											Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, this.hordes[i].managers[j], new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[1].ToArray(), this.hordes[i].managers[j].playerName));
										}
									}
								}
							}
						}
						GUI.EndGroup();
						GUI.EndGroup();
					}
				}
				// This block is inside the horde loop, so it is drawn once for each non-null horde
				// entry.
				if(PlayerManager.player.bCamp == 2)
				{
					// buttonStyle21 is a shared style: its font size is saved, changed for this
					// button and put back so other users of the style keep their size.
					int normalSizeTianCamp = CommonStyle.buttonStyle21.fontSize;
					CommonStyle.buttonStyle21.fontSize = CommonFont.Size18;
					if(MyGUI.Button(this.guiRes.rects[7], S._("转移"), CommonStyle.buttonStyle21))
					{
						// Camp 2 players use event 6, which offers a transfer to horde 1.
						this.GUIEvent(6);
					}
					CommonStyle.buttonStyle21.fontSize = normalSizeTianCamp;
					GUI.Label(this.guiRes.rects[15],string.Format(S._("当前阵营：<color={0}>{1}</color>"), CommonText.strTextColors[2],EnumManager.strEnumCamp[2]),CommonText.str16leftStyles[16]);
					GUI.Label(this.guiRes.rects[16], string.Format(S._("加入时间：<color={0}>{1}天</color>"), CommonText.strTextColors[2], this.joinDays), CommonText.str16leftStyles[16]);
					GUI.Label(this.guiRes.rects[20], string.Format(S._("忠诚等级：<color={0}>{1}级</color>(<color={0}>{2}天</color>后提升忠诚等级)"), CommonText.strTextColors[2], this.zhongchengLevel, this.leftDays), CommonText.str16leftStyles[16]);
					GUI.Label(this.guiRes.rects[30], S._("个人荣誉："), CommonText.str16leftStyles[16]);
					GUI.DrawTexture(this.guiRes.rects[9], this.guiRes.images[72]);
					GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
					GUI.Label(this.guiRes.rects[12], this.rongyuValue.ToString(), CommonText.str18leftStyles[0]);//荣誉等级
					//议事厅按钮
					int normalSizeMeng18 = CommonStyle.buttonStyle21.fontSize;
					CommonStyle.buttonStyle21.fontSize = CommonFont.Size16;
					if(MyGUI.Button(this.guiRes.rects[18], S._("议事厅"), CommonStyle.buttonStyle21))
					{
						this.GUIEvent(2);
					}
					CommonStyle.buttonStyle21.fontSize = normalSizeMeng18;
					int normalSizeMengButton = CommonStyle.buttonStyle.fontSize;
					CommonStyle.buttonStyle.fontSize = CommonFont.Size18;
					if(MyGUI.Button(this.guiRes.rects[21], S._("盟主选拔"), CommonStyle.buttonStyle,CommonText.outLineColors[1]))
					{
						this.GUIEvent(3);
					}
					CommonStyle.buttonStyle.fontSize = normalSizeMengButton;
				}
				else if(PlayerManager.player.bCamp == 1)
				{
					int normalSizeMeng = CommonStyle.buttonStyle21.fontSize;
					CommonStyle.buttonStyle21.fontSize = CommonFont.Size18;
					if(MyGUI.Button(guiRes.rects[7], S._("转移"), CommonStyle.buttonStyle21))
					{
						// Camp 1 players use event 4, which offers a transfer to horde 2.
						this.GUIEvent(4);
					}
					CommonStyle.buttonStyle21.fontSize = normalSizeMeng;
					GUI.Label(guiRes.rects[15],string.Format(S._("当前阵营：<color={0}>{1}</color>"), CommonText.strTextColors[2],EnumManager.strEnumCamp[1]),CommonText.str16leftStyles[16]);
					GUI.Label(guiRes.rects[16], string.Format(S._("加入时间：<color={0}>{1}天</color>"), CommonText.strTextColors[2], this.joinDays), CommonText.str16leftStyles[16]);
					GUI.Label(this.guiRes.rects[20], string.Format(S._("忠诚等级：<color={0}>{1}级</color>(<color={0}>{2}天</color>后提升忠诚等级)"), CommonText.strTextColors[2], this.zhongchengLevel, this.leftDays), CommonText.str16leftStyles[16]);
					GUI.Label(this.guiRes.rects[30], S._("个人荣誉："), CommonText.str16leftStyles[16]);
					GUI.DrawTexture(this.guiRes.rects[9], this.guiRes.images[72]);
					GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
					GUI.Label(this.guiRes.rects[12], this.rongyuValue.ToString(), CommonText.str18leftStyles[0]);//荣誉等级
					//议事厅按钮
					int normalSizeTian16 = CommonStyle.buttonStyle21.fontSize;
					CommonStyle.buttonStyle21.fontSize = CommonFont.Size16;
					if(MyGUI.Button(this.guiRes.rects[18], S._("议事厅"), CommonStyle.buttonStyle21))
					{
						this.GUIEvent(2);
					}
					CommonStyle.buttonStyle21.fontSize = normalSizeTian16;
					int normalSizeTianButton = CommonStyle.buttonStyle.fontSize;
					CommonStyle.buttonStyle.fontSize = CommonFont.Size18;
					if(MyGUI.Button(this.guiRes.rects[21], S._("盟主选拔"), CommonStyle.buttonStyle,CommonText.outLineColors[1]))
					{
						this.GUIEvent(3);
					}
					CommonStyle.buttonStyle.fontSize = normalSizeTianButton;
				}
			}
		}
		// The player's own camp image is drawn normally (one of its images through the highlight
		// material), and the other camp's images are drawn gray.
		if(PlayerManager.player.bCamp == 1)
		{
			GUI.DrawTexture(guiRes.rects[91], guiRes.images[91]);
			if (material != null) {
				UnityEngine.Graphics.DrawTexture(guiRes.rects[5], guiRes.images[5], material);
			}
			Graphics.DrawGrayTexture(guiRes.rects[1], guiRes.images[1]);
			Graphics.DrawGrayTexture(guiRes.rects[2], guiRes.images[2]);

			GUI.DrawTexture(guiRes.rects[56], guiRes.images[32]);
			GUI.DrawTexture(guiRes.rects[57], CommonIcon.ProfessorIcon[PlayerManager.player.iProfessionID]);
			if(this.hordes != null)
			{
				for(int i = 0; i < this.hordes.Length; i++)
				{
					if(this.hordes[i] == null)
					{
						continue;
					}
					if(this.hordes[i].id == 1)
					{
						// The null check is part of the loop condition, so a horde without
						// managers leaves selfZhiwei unchanged.
						for(int j = 0; this.hordes[i].managers != null && j < this.hordes[i].managers.Length; j++)
						{
							if(this.hordes[i].managers[j] != null && this.hordes[i].managers[j].id == PlayerManager.player.id)
							{
								this.selfZhiwei = this.hordes[i].managers[j].zhiweiName;
								break;
							}
						}
						// These labels are drawn once per horde entry with id 1, after the search
						// above.
						GUI.Label(guiRes.rects[58],selfZhiwei, CommonText.str18middleStyles[11]);
						GUI.Label(guiRes.rects[59], PlayerManager.player.strName, CommonText.str18middleStyles[2]);
					}
				}
			}
		}
		else if(PlayerManager.player.bCamp == 2)
		{
			GUI.DrawTexture(this.guiRes.rects[1], this.guiRes.images[1]);
			
			if (material != null) {
				UnityEngine.Graphics.DrawTexture(guiRes.rects[2], guiRes.images[2], material);
			}
			
			Graphics.DrawGrayTexture(guiRes.rects[91], guiRes.images[91]);
			Graphics.DrawGrayTexture(guiRes.rects[5], guiRes.images[5]);


			if(this.hordes != null)
			{
				for(int i = 0; i < this.hordes.Length; i++)
				{
					if(this.hordes[i] == null)
					{
						continue;
					}
					if(this.hordes[i].id == 2)
					{
						GUI.DrawTexture(this.guiRes.rects[70], this.guiRes.images[51]);
						GUI.DrawTexture(this.guiRes.rects[71], CommonIcon.ProfessorIcon[PlayerManager.player.iProfessionID]);
						for(int j = 0; this.hordes[i].managers != null && j < this.hordes[i].managers.Length; j++)
						{
							if(this.hordes[i].managers[j] != null && this.hordes[i].managers[j].id == PlayerManager.player.id)
							{
								this.selfZhiwei = this.hordes[i].managers[j].zhiweiName;
								break;
							}
						}
						GUI.Label(this.guiRes.rects[73],this.selfZhiwei, CommonText.str18middleStyles[9]);
						GUI.Label(this.guiRes.rects[74], PlayerManager.player.strName , CommonText.str18middleStyles[7]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles a choice from the social menu opened on a manager row; obj is the manager record
	/// that was given to GameMenuGUI. Menu items with no case here do nothing.
	/// </summary>
	private void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
	{
		HordeManager.Horde.HordeManager player = (HordeManager.Horde.HordeManager)obj;
		switch(item)
		{
		case SocialMenuItem.checkPlayer:
			Control.playerManager.RequestOtherPlayerData(true, player.id, null);
			break;
		case SocialMenuItem.chat:
			// The profession value is narrowed to byte for the chat call.
			ChatSystemGUI.SetToPrivateChat(player.id, player.playerName, (byte)player.zhiye);
			break;
		case SocialMenuItem.addFriend:
			SocialManager.Add(true, player.playerName, player.id, (int)FriendRelation.FR_FRIEND, null);
			break;
		case SocialMenuItem.blackList:
			SocialManager.Add(true, player.playerName, player.id, (int)FriendRelation.FR_BLACKLIST, null);
			break;
		case SocialMenuItem.mail:
			SocialGUI.WriteMailToPlayer(player.id, player.playerName, null);
			break;
		case SocialMenuItem.copyName:
			// Adds the name to any text already in the chat input, then opens the chat window.
			ChatMainGUI.Instance.InputContent += player.playerName;
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
			break;
		}
	}
	
	/// <summary>
	/// Event codes: 0 closes the overview, 1 explains the camps, 2 shows a not-open tip, 3 requests
	/// vote init, and 4 and 6 confirm a transfer to horde 2 or horde 1.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		// The event type is recorded before the focus and input check, so it is stored even when
		// the click is then ignored.
		Control.guiManager.currentGUIEventType = eventType; //socket返回后自动打开gui的类型

		// Clicks are ignored while the panel lacks focus or the input manager's state check fails.
		if(!gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}

		Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
		if(eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIType.HORDEOVERVIEW);
		}
		else if(eventType == 1)
		{
			Control.guiManager.OpenGUI(new ExplainGUI(hordeDes, S._("说明")));
		}
		else if(eventType == 2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f,S._("未开放！")));
		}
		else if (eventType == 3)
		{
			// Only sends the vote init request here; no GUI opens directly from this branch.
			Control.hordeManager.HandleVoteInit(true, null);
		}
		else if(eventType == 4)
		{
			// The question carries the target horde id, which ProcessOK sends with the transfer
			// request.
			HordeOverViewGUI.HordeTransQuestion question = new HordeOverViewGUI.HordeTransQuestion(2);
			// With activePlayer 0.6 and activeOpposite 0.4 the first prompt is used; equal values
			// or a less active own camp pick the second, whose closing note differs.
			if (activePlayer > activeOpposite)
			{
				QuestionGUI questGUI = new QuestionGUI(string.Format(S._("是否确定转移阵营？\n<color={0}>需要花费（钻石{1}）</color>\n\n（转移后忠诚等级清0，荣誉值不变，请谨慎操作！）"), CommonText.strTextColors[7], transCost), question, false);
				Control.guiManager.OpenGUI(questGUI);
			}
			else
			{
				QuestionGUI questGUI = new QuestionGUI(string.Format(S._("是否确定转移阵营？\n<color={0}>需要花费（钻石{1}）</color>\n\n（转移后忠诚等级清0，荣誉值将减半，请谨慎操作！）"), CommonText.strTextColors[7], transCost), question, false);
				Control.guiManager.OpenGUI(questGUI);
			}
		}
		else if(eventType == 6)
		{
			HordeOverViewGUI.HordeTransQuestion question = new HordeOverViewGUI.HordeTransQuestion(1);
			if (activePlayer > activeOpposite)
			{
				QuestionGUI questGUI = new QuestionGUI(string.Format(S._("是否确定转移阵营？\n<color={0}>需要花费（钻石{1}）</color>\n\n（转移后忠诚等级清0，荣誉值不变，请谨慎操作！）"), CommonText.strTextColors[7], transCost), question, false);
				Control.guiManager.OpenGUI(questGUI);
			}
			else
			{
				QuestionGUI questGUI = new QuestionGUI(string.Format(S._("是否确定转移阵营？\n<color={0}>需要花费（钻石{1}）</color>\n\n（转移后忠诚等级清0，荣誉值将减半，请谨慎操作！）"), CommonText.strTextColors[7], transCost), question, false);
				Control.guiManager.OpenGUI(questGUI);
			}
		}
	}

	/// <summary>
	/// Focus goes to gdata and to both sliders, if they exist, so scrolling input follows the
	/// panel's focus.
	/// </summary>
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
		if(this.sliderLeft != null)
		{
			this.sliderLeft.SetFoucs(ok);
		}
		if(this.sliderRight != null)
		{
			this.sliderRight.SetFoucs(ok);
		}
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
		return this.gdata;
	}

	/// <summary>
	/// Copies the latest data from hordeManager; it reads guiRes.rects and TEMP_X and TEMP_Y, so it
	/// must run after Init and before Close.
	/// </summary>
	public void RefreshData()
	{
		// The personal fields are refreshed only when a description has arrived; otherwise the
		// earlier values stay.
		if(Control.hordeManager.des != null)
		{
			this.hordeDes = Control.hordeManager.des;
			this.joinDays = Control.hordeManager.joinDays;
			this.zhongchengLevel = Control.hordeManager.zhongchengLevel;
			this.leftDays = Control.hordeManager.leftDays;
			this.rongyuValue = PlayerManager.player.iRongYu;
		}
		if(Control.hordeManager.hordes != null && Control.hordeManager.hordes.Length > 0)
		{
			// Each refresh builds new sliders for the horde ids it finds, which resets their
			// scroll state.
			this.hordes = Control.hordeManager.hordes;
			for(int i = 0; i < this.hordes.Length; i++)
			{
				if(this.hordes[i].id == 2)
				{
					this.sliderRight = new SliderControl(new Rect(this.guiRes.rects[83].x + TEMP_X,this.guiRes.rects[83].y + TEMP_Y,this.guiRes.rects[83].width, this.guiRes.rects[83].height), Control.inputManager, null);
					if(this.hordes[i].managers != null && this.hordes[i].managers.Length > 0)
					{
						// Total list height is rows times row height, e.g. 5 managers with 60 px
						// rows give 300; with no managers the previous total is kept.
						this.totalHeightRight = this.hordes[i].managers.Length * this.guiRes.rects[82].height;
					}
					this.jitianDiamond = this.hordes[i].transCostNum;
					this.activeJiTian = this.hordes[i].active;
					this.zhenyingNameRight = EnumManager.strEnumCamp[this.hordes[i].id];
				}
				else if(this.hordes[i].id == 1)
				{
					this.sliderLeft = new SliderControl(new Rect(this.guiRes.rects[28].x + TEMP_X,this.guiRes.rects[28].y + TEMP_Y,this.guiRes.rects[28].width, this.guiRes.rects[28].height), Control.inputManager, null);
					if(this.hordes[i].managers != null && this.hordes[i].managers.Length > 0)
					{
						this.totalHeightLeft = this.hordes[i].managers.Length * this.guiRes.rects[27].height;
					}
					this.yingtianDiamond = this.hordes[i].transCostNum;
					this.activeYingTian = this.hordes[i].active;
					this.zhenyingNameLeft = EnumManager.strEnumCamp[this.hordes[i].id];
				}
				
			}
		}
		// Maps the camp values onto the player's side: for camp 1 the own values come from horde
		// 1, and for camp 2 from horde 2. Other bCamp values leave the earlier settings in place.
		if(PlayerManager.player.bCamp == 1)
		{
			this.activePlayer = this.activeYingTian;
			this.activeOpposite = this.activeJiTian;
			this.transCost = this.yingtianDiamond;
		}
		else if(PlayerManager.player.bCamp == 2)
		{
			this.activePlayer = this.activeJiTian;
			this.activeOpposite = this.activeYingTian;
			this.transCost = this.jitianDiamond;
		}
		// Icons load last, after hordes points at the new array.
		this.LoadIcon();
	}

	/// <summary>
	/// Confirmation handler for the transfer prompt: it holds the target horde id given by
	/// GUIEvent.
	/// </summary>
	public class HordeTransQuestion : IGUIEvent
	{
		private short id;

		public HordeTransQuestion(short hordeID)
		{
			this.id = hordeID;
		}

		public void ProcessOK()
		{
			// Sends the transfer request for the stored horde id, then calls CloseGUI with no
			// argument, as the cancel path also does.
			Control.hordeManager.HandleTransferHorde(true, id, null);
			Control.guiManager.CloseGUI();
		}	

		public void ProcessCancel()
		{
			Control.guiManager.CloseGUI();
		}
	}
}
