/*
 * Turns mouse movement along one axis into slideValue for a press that began inside rect. Every
 * Slide call clamps the value between -Range and 0, where Range is how far the content exceeds the
 * view. The caller passes the content size each Action. SliderBarRect and the shade and arrow
 * checks read the size and axis stored by the latest Slide call, so they belong after it. A drag
 * beyond CLICK_DISTANCE clears IsClick. Releasing a drag at the far end sets
 * IsActiveSliderBottomEvent, which the class itself only ever sets.
 */
using UnityEngine;

/// <summary>
/// Drag-to-scroll list area. The rect is in the scaled screen space of
/// InputManager.ScaledScreenMousePosition; SliderUpDown/SliderLeftRight read the mouse each
/// Action and return the content offset (0 at the start, down to view size - total).
/// </summary>
public class SliderControl
{
	private const float CLICK_DISTANCE = 10f;
	private const float BAR_WIDTH = 10f;
	private const float BAR_MIN_LENGTH = 30f;

	private Rect rect;
	private InputManager input;
	private GuiData gdata;
	private float barX;

	private bool isFocus = true;
	private bool isPressed;
	private Vector2 startPos;
	private Vector2 lastPos;
	private float slideValue;
	private float totalSize;
	private bool isHorizontal;
	private Texture2D arrowTexture;

	public bool IsClick = true;

	public bool IsActiveSliderBottomEvent;

	public SliderControl(Rect rect, InputManager input, GuiData gdata = null, float barX = -1f, int barGap = 0)
	{
		this.rect = rect;
		this.input = input;
		this.gdata = gdata;
		// By default the bar hugs the right edge: width 300 and no barX give 290, plus barGap.
		this.barX = (barX < 0f ? rect.width - BAR_WIDTH : barX) + barGap;
	}

	public float SetSlideValue
	{
		get { return slideValue; }
		set { slideValue = value; }
	}

	private float ViewSize
	{
		get { return isHorizontal ? rect.width : rect.height; }
	}

	private float Range
	{
		// Content of 500 in a 200 view gives 300. Content smaller than the view gives 0, so
		// nothing scrolls.
		get { return Mathf.Max(0f, totalSize - ViewSize); }
	}

	public bool IsNeedDrawBar
	{
		get { return Range > 0f; }
	}

	public bool isNeedDrawTopShade
	{
		get { return slideValue < 0f; }
	}

	public bool isNeedDrawEndShade
	{
		get { return slideValue > -Range; }
	}

	public void SetFoucs(bool ok)
	{
		isFocus = ok;
		if (!ok)
		{
			isPressed = false;
		}
	}

	public void SlideToTop()
	{
		slideValue = 0f;
		isPressed = false;
	}

	public float SliderUpDown(float total, float step = 0f, bool isAlign = false)
	{
		isHorizontal = false;
		return Slide(total, step, isAlign);
	}

	public float SliderLeftRight(float total, float step = 0f, bool isAlign = false)
	{
		isHorizontal = true;
		return Slide(total, step, isAlign);
	}

	private float Slide(float total, float step, bool isAlign)
	{
		totalSize = total;
		// Without focus or input, or while the owning window is hidden, the value is only clamped,
		// for example to a smaller new total.
		if (isFocus && input != null && (gdata == null || gdata.isShow))
		{
			Vector2 pos = input.ScaledScreenMousePosition;
			if (input.GetMouseButtonDown(0))
			{
				// Only a press inside rect starts a drag, and every press resets IsClick.
				isPressed = rect.Contains(pos);
				IsClick = true;
				startPos = pos;
				lastPos = pos;
			}
			else if (isPressed && input.GetMouseButton(0))
			{
				if (Vector2.Distance(pos, startPos) > CLICK_DISTANCE)
				{
					IsClick = false;
				}
				// Adds the movement since the last frame along the active axis; the clamp below
				// bounds the result.
				slideValue += isHorizontal ? pos.x - lastPos.x : pos.y - lastPos.y;
				lastPos = pos;
			}
			if (isPressed && input.GetMouseButtonUp(0))
			{
				isPressed = false;
				// The bottom event needs a drag, not a click, that ends at or past the far end.
				if (!IsClick && slideValue <= -Range)
				{
					IsActiveSliderBottomEvent = true;
				}
				if (isAlign && step > 0f)
				{
					// Snaps to the nearest multiple of step: with step 50, -120 gives
					// -floor(2.9)*50 = -100 and -130 gives -floor(3.1)*50 = -150.
					slideValue = -Mathf.Floor(-slideValue / step + 0.5f) * step;
				}
			}
		}
		slideValue = Mathf.Clamp(slideValue, -Range, 0f);
		return slideValue;
	}

	public Rect SliderBarRect()
	{
		float view = ViewSize;
		// Bar length is view²/total but at least 30: view 200 and total 800 give 50, and a total
		// no larger than the view fills it.
		float length = Mathf.Max(BAR_MIN_LENGTH, view * view / Mathf.Max(totalSize, view));
		// Maps slideValue from 0..-Range onto 0..view-length, so at -Range the bar ends flush with
		// the view.
		float pos = Range > 0f ? -slideValue / Range * (view - length) : 0f;
		if (isHorizontal)
		{
			return new Rect(rect.x + pos, rect.y + rect.height - BAR_WIDTH, length, BAR_WIDTH);
		}
		return new Rect(rect.x + barX, rect.y + pos, BAR_WIDTH, length);
	}

	public void DrawFlashingArrow(bool horizontal = false)
	{
		// No arrow once the content is scrolled to its end.
		if (!isNeedDrawEndShade)
		{
			return;
		}
		if (arrowTexture == null)
		{
			arrowTexture = Resource.LoadUI("ui_jiantouyou_up", typeof(Texture2D));
			if (arrowTexture == null)
			{
				return;
			}
		}
		Color color = GUI.color;
		// Alpha pulses with |sin(3t)| between zero and the current alpha.
		GUI.color = new Color(color.r, color.g, color.b, color.a * Mathf.Abs(Mathf.Sin(Time.time * 3f)));
		float w = arrowTexture.width;
		float h = arrowTexture.height;
		if (horizontal)
		{
			GUI.DrawTexture(new Rect(rect.xMax - w, rect.y + (rect.height - h) / 2f, w, h), arrowTexture);
		}
		else
		{
			Matrix4x4 matrix = GUI.matrix;
			Rect r = new Rect(rect.x + (rect.width - w) / 2f, rect.yMax - h, w, h);
			// The vertical arrow is the same texture turned 90° about its rect's center, and the
			// saved matrix is restored after drawing.
			GUIUtility.RotateAroundPivot(90f, r.center);
			GUI.DrawTexture(r, arrowTexture);
			GUI.matrix = matrix;
		}
		GUI.color = color;
	}

	public void Free()
	{
		input = null;
		gdata = null;
		arrowTexture = null;
	}
}
