/*
 * Per-window GUI state: placement, size, flags, movement values, and a four-state lifecycle.
 * OnStatus is meant to be called once per GUI pass. It moves NOSHOW to OPEN, fades alpha up 0.05
 * per call in OPEN until 1, then switches to SHOW. In CLOSE it fades alpha down until 0 and
 * returns to NOSHOW.
 */
using UnityEngine;

public class GuiData
{
	public static int STATUS_NOSHOW = 0;

	public static int STATUS_OPEN = 1;

	public static int STATUS_SHOW = 2;

	public static int STATUS_CLOSE = 3;

	public static int ANI_MODE1 = 1;

	public static int ANI_MODE2 = 2;

	public int id;

	public long guid;

	public float x;

	public float y;

	public float width;

	public float height;

	public bool ForceShowScene;

	public bool isShowBlack;

	public int status;

	public bool isCloseLastGUI;

	public bool isFocus;

	public bool isShow;

	public int filterEvent;

	public float moveTime;

	public float startMoveTime;

	public float fMoveDistance;

	public float fMoveSpeed;

	public bool isSingleUI;

	/// <summary>
	/// Starts fully transparent, so opening fades in from alpha 0.
	/// </summary>
	private Color guiColor = new Color(1f, 1f, 1f, 0f);

	public GuiData()
	{
		this.status = GuiData.STATUS_NOSHOW;
		this.filterEvent = -1;
	}

	public int OnStatus()
	{
		// Nothing in this method enters CLOSE or leaves SHOW; it returns the status after any
		// step.
		if (this.status == GuiData.STATUS_NOSHOW)
		{
			this.status = GuiData.STATUS_OPEN;
		}
		else if (this.status == GuiData.STATUS_OPEN)
		{
			if (this.guiColor.a >= 1f)
			{
				this.guiColor.a = 1f;
				this.status = GuiData.STATUS_SHOW;
			}
			else
			{
				// GUI.color is set before the step, so this pass draws with the current alpha.
				// From 0, about 20 OPEN calls reach 1.
				GUI.color = this.guiColor;
				this.guiColor.a += 0.05f;
			}
		}
		else if (this.status == GuiData.STATUS_CLOSE)
		{
			if (this.guiColor.a <= 0f)
			{
				this.guiColor.a = 0f;
				this.status = GuiData.STATUS_NOSHOW;
			}
			else
			{
				GUI.color = this.guiColor;
				this.guiColor.a -= 0.05f;
			}
		}
		return this.status;
	}
}
