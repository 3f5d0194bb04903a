/*
 * A confirmation popup asks whether to hand in the goods that one task event requires. Init builds
 * the layout resource and picks the event at index from the task. Draw renders up to three
 * required items with their counts, plus submit and cancel buttons. Button clicks and clicks
 * outside the panel all go through GUIEvent, where event 1 closes the GUI through the manager and
 * event 2 reports the event to the task manager. Close frees the resource and nulls gdata, so Draw
 * and Action do nothing afterward.
 */
using UnityEngine;

public class TaskSubmitGoodsGUI : IGUI
{
	private GuiData gdata;
	private GUIResource guiRes;
	
	private Task task;
	private int index;
	private TaskEvent te;
	private Rect rectClose;

	/// <summary>
	/// Only stores its arguments; Init must run before Open, Draw or GUIEvent, since they read
	/// gdata, te and guiRes.
	/// </summary>
	public TaskSubmitGoodsGUI(Task task, int index)
	{
		this.task = task;
		this.index = index;			
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.id = GUIDef.GUI_TaskSubmitGoodsGUI;
		guiRes = new GUIResource("TaskSubmitGoodsGUI", true, -1, -1);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = (int)guiRes.width;
		gdata.height = (int)guiRes.height;
		// index is zero-based into task_event and is read once here, so the popup keeps this event
		// object for its whole life.
		te = task.task_event[index];
		// rectClose spans the whole panel, so in Action any left click outside the panel counts as
		// cancel.
		rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
	}

	public void Open()
	{
		Control.audioManager.PlaySound("yx_ui_chuangkou2", 0f, 0f);
		gdata.isShow = true;
	}


	public void Close()
	{
		gdata = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}	
	}

	public void Action()
	{
		if (gdata!=null && gdata.isShow && gdata.isFocus)
		{
			Vector2 pt = Control.inputManager.ScaledScreenMousePosition;
			if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(pt))
			{
				GUIEvent(1);
				return;
			}
		}
	}

	public void Draw()
	{
		if (gdata!=null && gdata.isShow)
		{
			GUI.BeginGroup( new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
				Window(gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int windowID)
	{
		
		GUI.DrawTexture(guiRes.rects[3], guiRes.images[3] as Texture);
		GUI.Label(guiRes.rects[6], S._("是否提交以下物品"), CommonText.str24middleStyles[10]); 
		// The slot layout depends on the item count: one item uses slot 21, two use slots 9 and 7,
		// and three or more use slots 4, 21 and 5, so items past the third are never shown. A null
		// list closes the popup before the buttons are drawn.
		if (te.xuqiu_wupin!=null)
		{
			if (te.xuqiu_wupin.Length==1)
			{
				// images[21] is the frame drawn under each item icon, with the count label drawn
				// in its lower right corner.
				GUI.DrawTexture(guiRes.rects[21], guiRes.images[21] as Texture);
				GUI.DrawTexture(guiRes.rects[21], te.xuqiu_wupin[0].texIcon as Texture);
				GUI.Label(guiRes.rects[21], te.xuqiu_wupin[0].iNum.ToString(), CommonText.str16lowerrightStyles[2]); 
			}
			else if (te.xuqiu_wupin.Length==2)
			{
				GUI.DrawTexture(guiRes.rects[9], guiRes.images[21] as Texture);
				GUI.DrawTexture(guiRes.rects[9], te.xuqiu_wupin[0].texIcon as Texture);
				GUI.Label(guiRes.rects[9], te.xuqiu_wupin[0].iNum.ToString(), CommonText.str16lowerrightStyles[2]); 
				GUI.DrawTexture(guiRes.rects[7], guiRes.images[21] as Texture);
				GUI.DrawTexture(guiRes.rects[7], te.xuqiu_wupin[1].texIcon as Texture);
				GUI.Label(guiRes.rects[7], te.xuqiu_wupin[1].iNum.ToString(), CommonText.str16lowerrightStyles[2]); 
			}
			else
			{
				GUI.DrawTexture(guiRes.rects[4], guiRes.images[21] as Texture);
				GUI.DrawTexture(guiRes.rects[4], te.xuqiu_wupin[0].texIcon as Texture);
				GUI.Label(guiRes.rects[4], te.xuqiu_wupin[0].iNum.ToString(), CommonText.str16lowerrightStyles[2]); 
				GUI.DrawTexture(guiRes.rects[21], guiRes.images[21] as Texture);
				GUI.DrawTexture(guiRes.rects[21], te.xuqiu_wupin[1].texIcon as Texture);
				GUI.Label(guiRes.rects[21], te.xuqiu_wupin[1].iNum.ToString(), CommonText.str16lowerrightStyles[2]); 
				GUI.DrawTexture(guiRes.rects[5], guiRes.images[21] as Texture);
				GUI.DrawTexture(guiRes.rects[5], te.xuqiu_wupin[2].texIcon as Texture);
				GUI.Label(guiRes.rects[5], te.xuqiu_wupin[2].iNum.ToString(), CommonText.str16lowerrightStyles[2]); 
			}
		}
		else
		{
			GUIEvent(1);
			return;
		}	
			if (MyGUI.Button(guiRes.rects[8], S._("提交"), CommonStyle.buttonStyle, CommonText.outLineColors[1])==true)
			{
				GUIEvent(2);
				return;
			}
			if (MyGUI.Button(guiRes.rects[1], S._("取消"), CommonStyle.buttonStyle, CommonText.outLineColors[1])==true)
			{
				GUIEvent(1);
				return;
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
		return gdata;
	}

	public void GUIEvent(int eventType)
	{
		// A filterEvent of -1 lets every event through; otherwise only the matching type passes.
		// currentGUIEventType is recorded even without focus, but no action runs then.
		if (gdata.filterEvent!=-1 && gdata.filterEvent!=eventType)
		{
			return;
		}
		Control.guiManager.currentGUIEventType = eventType;		
		if (!gdata.isFocus)
		{
			return;
		}

		switch (eventType)
		{
			case 1:
				{
					Control.guiManager.CloseGUI();
					break;
				}
			case 2:
				{
					// The step number is one-based, so index 0 is reported as step 1; submitting
					// does not close the popup here.
					Control.taskManager.TaskEventState(true, task.id, (byte)(index + 1), 0, string.Empty,null);
					break;
				}
		}	
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
		
}
