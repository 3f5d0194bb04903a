/*
 * Loads up to three sequences of guide steps from one table file and runs one of them step by step
 * over the fight GUI. StartGuide reads a header of three counts, then that many records per
 * sequence through GetGuideData. ChangeStatusStep picks a sequence and Enable starts it at step 0.
 * DoGuide limits GUI events and player input to what a step allows, and NextGuide advances,
 * honouring each step's stop and pause flags. Draw runs per frame, tracks the skip countdown and
 * passes the GUI's last event to CheckEventActive. Disable restores input and filters once the
 * last step is passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideManager
{
	/// <summary>
	/// Seconds before isShowSkipBtn is set; until then timeShow counts down, e.g. 3.4 s elapsed
	/// gives 10 - 3 = 7.
	/// </summary>
	public static int SKIP_GUIDE_TIME = 10;
	private static int ANI_TYPE_ARROW = 1;
	private static int ANI_TYPE_ANI = 2;
	private static int ANI_TYPE_UI = 3;
	/// <summary>
	/// Scaled once at type initialization, so later changes to Utils.fightGUIScale do not affect
	/// it.
	/// </summary>
	private static float SHIFT_10 = 10f * Utils.fightGUIScale;
	public static List<Vector2> positionList = new List<Vector2>();
	private bool isShowSkipBtn;
	/// <summary>
	/// Sequence being run, indexed by statusStep; null before a start and after Disable.
	/// </summary>
	private GuideData[] currentGuideData;
	private GuideData[] guideData1;
	private GuideData[] guideData2;
	private GuideData[] guideData3;
	/// <summary>
	/// size is the total record count stored in the file; size1 to size3 are the per-sequence
	/// counts from the header.
	/// </summary>
	private int size;
	private int size1;
	private int size2;
	private int size3;
	private int statusStep;
	private bool isEnable;
	/// <summary>
	/// Set by NextGuide when a step's own flag asks to halt; the next advance clears it instead,
	/// and Draw draws nothing while either is set.
	/// </summary>
	private bool isPause;
	private bool isStop;
	private float startTime;
	private int timeShow;
	public static int draw_type;
	public static float bg_x;
	public static float bg_y;
	public static float arrow_x;
	public static float arrow_y;

	/// <summary>
	/// Any other index leaves currentGuideData as it was. Starting with isPause true keeps Draw and
	/// CheckEventActive idle on step 0; the first NextGuide call clears it and goes straight on to
	/// step 1.
	/// </summary>
	public void ChangeStatusStep(int eventIndex)
	{
		this.statusStep = 0;
		this.isPause = true;
		this.isStop = false;
		if (eventIndex == 0)
		{
			this.currentGuideData = this.guideData1;
		}
		else if (eventIndex == 1)
		{
			this.currentGuideData = this.guideData2;
		}
		else if (eventIndex == 2)
		{
			this.currentGuideData = this.guideData3;
		}
		if (this.currentGuideData == null)
		{
			return;
		}
		this.Enable(0);
	}

	public void StartGuide(string name, int eventIndex)
	{
		// Everything is cleared first, so a missing table leaves no guide and returns without
		// ChangeStatusStep.
		this.size = 0;
		this.size1 = 0;
		this.size2 = 0;
		this.size3 = 0;
		this.currentGuideData = null;
		this.guideData1 = null;
		this.guideData2 = null;
		this.guideData3 = null;
		FileIO fileIO = Resource.ReadTable(name, true);
		if (fileIO != null)
		{
			string header = fileIO.GetString();
			// A header such as "3|0|2" gives size1 3, size2 0, size3 2; a missing or unparsable
			// part stays 0 and that sequence stays null, and parts past the third are ignored.
			string[] sizes = header.Split(new char[]
			{
				'|'
			});
			for (int i = 0; i < sizes.Length; i++)
			{
				if (i == 0)
				{
					int.TryParse(sizes[i], out this.size1);
				}
				else if (i == 1)
				{
					int.TryParse(sizes[i], out this.size2);
				}
				else if (i == 2)
				{
					int.TryParse(sizes[i], out this.size3);
				}
			}
			this.size = fileIO.GetInt();
			// Logs the error text when the stored total differs from the header sum, otherwise
			// just the table name; loading continues either way.
			Debuger.LogError((this.size != this.size1 + this.size2 + this.size3) ? ("------------------------引导文件[" + name + "]错误！ ") : name);
			// Records are read in order, so all first-sequence records come before the second's.
			if (this.size1 > 0)
			{
				this.guideData1 = new GuideData[this.size1];
				for (int i = 0; i < this.size1; i++)
				{
					this.guideData1[i] = this.GetGuideData(fileIO);
				}
			}
			if (this.size2 > 0)
			{
				this.guideData2 = new GuideData[this.size2];
				for (int i = 0; i < this.size2; i++)
				{
					this.guideData2[i] = this.GetGuideData(fileIO);
				}
			}
			if (this.size3 > 0)
			{
				this.guideData3 = new GuideData[this.size3];
				for (int i = 0; i < this.size3; i++)
				{
					this.guideData3[i] = this.GetGuideData(fileIO);
				}
			}
			fileIO.Close();
		}
		else
		{
			return;
		}
		this.ChangeStatusStep(eventIndex);
	}

	private GuideData GetGuideData(FileIO file)
	{
		// Reads one record in a fixed field order; a malformed number makes int.Parse throw and
		// ends the whole load.
		GuideData guideData = new GuideData();
		guideData.guiID = file.GetShort();
		guideData.eventID = file.GetShort();
		guideData.aniType = file.GetByte();
		guideData.rectType = file.GetByte();
		// With rectType 0 each string is "resource,rect", e.g. "4,2" gives resIndex 4 and rectID
		// 2; otherwise each is "x,y,w,h".
		if (guideData.rectType == 0)
		{
			string[] first = file.GetString().Split(new char[]
			{
				','
			});
			guideData.resIndex1 = int.Parse(first[0]);
			guideData.rectID1 = int.Parse(first[1]);
			string[] second = file.GetString().Split(new char[]
			{
				','
			});
			guideData.resIndex2 = int.Parse(second[0]);
			guideData.rectID2 = int.Parse(second[1]);
		}
		else
		{
			string[] firstRect = file.GetString().Split(new char[]
			{
				','
			});
			guideData.rect1 = new Rect(int.Parse(firstRect[0]), int.Parse(firstRect[1]), int.Parse(firstRect[2]), int.Parse(firstRect[3]));
			string[] secondRect = file.GetString().Split(new char[]
			{
				','
			});
			guideData.rect2 = new Rect(int.Parse(secondRect[0]), int.Parse(secondRect[1]), int.Parse(secondRect[2]), int.Parse(secondRect[3]));
		}
		string menuText = file.GetString();
		string[] menus = menuText.Split(new char[]
		{
			'|'
		});
		// A menu string such as "1|0" opens only the first menu before the step runs.
		guideData.openMenu_1 = int.Parse(menus[0]);
		guideData.openMenu_2 = int.Parse(menus[1]);
		guideData.info = file.GetString();
		// Read as whole seconds and compared with realtime in Draw.
		guideData.delayTime = file.GetInt();
		string flagText = file.GetString();
		string[] flags = flagText.Split(new char[]
		{
			'|'
		});
		// Needs at least three parts; only an exact "1" counts as true.
		guideData.isPlayerControl = (flags[0].Equals("1") ? true : false);
		guideData.isPause = (flags[1].Equals("1") ? true : false);
		guideData.isStop = (flags[2].Equals("1") ? true : false);
		// Draw sets this after opening the image GUI, so a UI step opens it once per load.
		guideData.isOpenGUI = false;
		return guideData;
	}

	public bool GetState()
	{
		return this.isEnable;
	}

	public void Enable(int step)
	{
		this.isEnable = true;
		// Requires a loaded sequence and a step in range. Clearing the event type stops an earlier
		// event from completing the new step.
		Control.guiManager.currentGUIEventType = -1;
		this.statusStep = step;
		if (this.currentGuideData[this.statusStep].openMenu_1 == 1)
		{
			Control.fightGUI.OpenMenu_1();
		}
		if (this.currentGuideData[this.statusStep].openMenu_2 == 1)
		{
			Control.fightGUI.OpenMenu_2();
		}
		this.DoGuide(this.statusStep);
	}

	public void Disable()
	{
		// Does nothing when not enabled. Re-enables input and clears both event filters so the GUI
		// responds normally, then drops the sequence so Draw returns early.
		if (this.isEnable)
		{
			this.isEnable = false;
			this.isPause = false;
			this.isStop = false;
			this.isShowSkipBtn = false;
			this.statusStep = 0;
			Control.inputManager.SetEnable(true);
			GuiData guiData = Control.fightGUI.GetGUIData();
			guiData.filterEvent = -1;
			Control.guiManager.currentGUIFilterEventType = -1;
			Control.guiManager.RestoreAllGUI();
			this.currentGuideData = null;
		}
	}

	public void ResetGuide()
	{
		if (this.currentGuideData != null && this.currentGuideData.Length > 0)
		{
			this.Disable();
		}
	}

	public void HandlerGuiderMessage(int message)
	{
		if (!this.isEnable)
		{
			return;
		}
		// Only message 1 advances; other values are ignored.
		if (message == 1)
		{
			this.ProcessGuide();
		}
	}

	private void DoGuide(int step)
	{
		// A step with no GUI target is skipped through NextGuide, which may still stop or pause on
		// its flags.
		if (this.currentGuideData[step].guiID == -1 || this.currentGuideData[step].eventID == -1)
		{
			this.NextGuide();
			return;
		}
		if (this.currentGuideData[step].aniType == GuideManager.ANI_TYPE_ARROW)
		{
			// The resource rect is offset by the current GUI's position, e.g. GUI at (100,50) and
			// rect (20,30,40,40) give (120,80,40,40).
			if (this.currentGuideData[step].rectType == 0)
			{
				GUIResource resource = Control.guiManager.guiResources[this.currentGuideData[step].resIndex1];
				int rectID = this.currentGuideData[step].rectID1;
				IGUI currentGUI = Control.guiManager.GetCurrentGUI();
				GuiData guiData = currentGUI.GetGUIData();
				this.CalcPositions(new Rect(guiData.x + resource.rects[rectID].x, guiData.y + resource.rects[rectID].y, resource.rects[rectID].width, resource.rects[rectID].height));
			}
			else
			{
				this.CalcPositions(this.currentGuideData[step].rect1);
			}
		}
		else if (this.currentGuideData[step].aniType == GuideManager.ANI_TYPE_ANI)
		{
			if (this.currentGuideData[step].rectType == 0)
			{
				GUIResource fromResource = Control.guiManager.guiResources[this.currentGuideData[step].resIndex1];
				int fromRectID = this.currentGuideData[step].rectID1;
				GUIResource toResource = Control.guiManager.guiResources[this.currentGuideData[step].resIndex2];
				int toRectID = this.currentGuideData[step].rectID2;
				IGUI currentGUI = Control.guiManager.GetCurrentGUI();
				GuiData guiData = currentGUI.GetGUIData();
				Vector2 from = new Vector2(guiData.x + fromResource.rects[fromRectID].x + fromResource.rects[fromRectID].width / 2f, guiData.y + fromResource.rects[fromRectID].y + fromResource.rects[fromRectID].height / 2f);
				Vector2 to = new Vector2(guiData.x + toResource.rects[toRectID].x + toResource.rects[toRectID].width / 2f, guiData.y + toResource.rects[toRectID].y + toResource.rects[toRectID].height / 2f);
			}
			else
			{
				Vector2 from = new Vector2(this.currentGuideData[step].rect1.x + this.currentGuideData[step].rect1.width / 2f, this.currentGuideData[step].rect1.y + this.currentGuideData[step].rect1.height / 2f);
				Vector2 to = new Vector2(this.currentGuideData[step].rect2.x + this.currentGuideData[step].rect2.width / 2f, this.currentGuideData[step].rect2.y + this.currentGuideData[step].rect2.height / 2f);
			}
		}
		// Only this step's GUI and event pass the filter, and player input follows the step's
		// flag.
		Control.guiManager.SetFilterEvent(this.currentGuideData[step].guiID, this.currentGuideData[step].eventID);
		Control.inputManager.SetEnable(this.currentGuideData[step].isPlayerControl);
		// Restarts the clock Draw uses for the delay and skip countdown.
		this.startTime = Time.realtimeSinceStartup;
		this.isShowSkipBtn = false;
	}

	private void NextGuide()
	{
		if (!this.isStop)
		{
			// The first call on a stop step halts, giving input back and clearing the fight GUI
			// filter; the next call clears isStop and goes on to the pause check.
			if (this.currentGuideData[this.statusStep].isStop)
			{
				Control.inputManager.SetEnable(true);
				GuiData guiData = Control.fightGUI.GetGUIData();
				guiData.filterEvent = -1;
				this.isStop = true;
				return;
			}
		}
		else
		{
			this.isStop = false;
		}
		// Pause works the same way: one call sets it and returns, the next clears it and advances.
		if (!this.isPause)
		{
			if (this.currentGuideData[this.statusStep].isPause)
			{
				this.isPause = true;
				return;
			}
		}
		else
		{
			this.isPause = false;
		}
		this.statusStep++;
		// Moving past the last step ends the guide.
		if (this.statusStep >= this.currentGuideData.Length)
		{
			this.Disable();
		}
		else
		{
			if (this.currentGuideData[this.statusStep].openMenu_1 == 1)
			{
				Control.fightGUI.OpenMenu_1();
			}
			if (this.currentGuideData[this.statusStep].openMenu_2 == 1)
			{
				Control.fightGUI.OpenMenu_2();
			}
			this.DoGuide(this.statusStep);
		}
	}

	public void ProcessGuide()
	{
		if (this.isEnable)
		{
			this.NextGuide();
		}
	}

	public void Draw()
	{
		if (!this.isEnable || this.currentGuideData == null)
		{
			return;
		}
		if (this.isPause)
		{
			return;
		}
		// Nothing is drawn until the step's delayTime has passed since DoGuide.
		if (Time.realtimeSinceStartup - this.startTime < this.currentGuideData[this.statusStep].delayTime)
		{
			return;
		}
		if (this.isStop)
		{
			return;
		}
		if (Time.realtimeSinceStartup - this.startTime >= GuideManager.SKIP_GUIDE_TIME)
		{
			this.isShowSkipBtn = true;
			this.timeShow = 0;
		}
		else
		{
			this.timeShow = GuideManager.SKIP_GUIDE_TIME - (int)(Time.realtimeSinceStartup - this.startTime);
		}
		if (this.currentGuideData[this.statusStep].aniType == GuideManager.ANI_TYPE_ARROW)
		{
			this.DrawArrowGuide();
		}
		else if (this.currentGuideData[this.statusStep].aniType != GuideManager.ANI_TYPE_ANI && this.currentGuideData[this.statusStep].aniType == GuideManager.ANI_TYPE_UI && !this.currentGuideData[this.statusStep].isOpenGUI)
		{
			this.currentGuideData[this.statusStep].isOpenGUI = true;
			Control.guiManager.OpenGUI(new ShowImageGUI(this.currentGuideData[this.statusStep].info));
		}
		// Lets the step's event, once performed in the GUI, advance the guide.
		this.CheckEventActive(Control.guiManager.currentGUIEventType);
	}

	public void CalcPositions(Rect rect)
	{
	}

	public void DrawArrowGuide()
	{
		float shift = 0f;
		// The first 250 ms of each 500 ms cycle gives SHIFT_10, the rest 0.
		if (Utils.GetSystemMillisecond() % 500L < 250L)
		{
			shift = GuideManager.SHIFT_10;
		}
		else
		{
			shift = 0f;
		}
	}

	public void CheckEventActive(int eventtype)
	{
		// Matches only while running, unpaused and unstopped. All current event fields are reset
		// before advancing, so the same event is not matched again next frame.
		if (this.currentGuideData != null && !this.isPause && !this.isStop && this.currentGuideData[this.statusStep].eventID == eventtype)
		{
			Control.guiManager.currentGUIEventType = -1;
			Control.guiManager.currentGUIType = -1;
			Control.guiManager.currentEventType = -1;
			Control.guiManager.currentGUIFilterEventType = -1;
			this.NextGuide();
		}
	}
}
