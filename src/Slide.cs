/*
 * A kinetic scroller along one axis, driven by calling Update once per frame. Update starts a drag
 * when the mouse is pressed inside the touch rect and moves the position by the mouse delta. On
 * release it turns the last frame's delta into a speed that decays linearly by the attenuation. It
 * clamps the position between bounds derived from MaxLength and eases back when the position is
 * past an edge, or snaps to multiples of the cell size. The position is an offset that is 0 at the
 * top and negative further down. SlideTo and related methods set a speed and target that the same
 * deceleration brings to rest on.
 */
using System;
using UnityEngine;

public class Slide
{
	// ******成员********
	private Rect m_rcTouchRect;
	/// <summary>
	/// Units per second. The sign gives the direction, and 0 means no coasting.
	/// </summary>
	private float m_fSlideSpeed;
	/// <summary>
	/// NaN means there is no target; Update snaps onto a target once the motion crosses it.
	/// </summary>
	private float m_fTargetPos = float.NaN;				// 目标位置
	private float m_fAttenuation = 1000f;					// 运动衰减速度

	private SlideType m_eSlideType = SlideType.UpDown;
	private InputManager m_InputManager;
	private bool m_bIsEnable = true;
	/// <summary>
	/// A value of 0 or less turns off snapping to cells.
	/// </summary>
	private float m_fCellSize = -1f;

	private Vector2 m_vLastMousePos;
	/// <summary>
	/// The total absolute movement since the press, used to decide whether the press is still a
	/// click.
	/// </summary>
	private float m_fMoveDistance = 0f;

	// ********	外部可读属性*********
	private float m_fSlidePos = 0f;					// 拖动条的当前位置
	public float CurrSlidePos
	{
		get { return m_fSlidePos; }
		// Setting the position also stops any coasting.
		set
		{
			m_fSlidePos = value;
			m_fSlideSpeed = 0f;
		}
	}
	private bool m_bIsDraging = false;
	public bool IsDraging
	{
		get { return m_bIsDraging; }
	}
	private Vector2 m_vMouseScreenPos;
	public Vector2 MouseScreenPos()
	{
		return m_vMouseScreenPos;
	}
	public bool Enable
	{
		get { return m_bIsEnable; }
		// Disabling ends any drag and click; enabling sets IsClick to true even if no press has
		// happened.
		set
		{
			m_bIsEnable = value;
			if (!m_bIsEnable)
			{
				m_bIsDraging = false;
				m_bIsClick = false;
			}
			else
			{
				m_bIsClick = true;
			}
		}
	}

	private bool m_bIsClick = false;
	public bool IsClick
	{
		get { return m_bIsClick; }
	}

	/// <summary>
	/// Set to the touch rect's size along the scroll axis; the position may go this far past either
	/// edge before it is clamped.
	/// </summary>
	private float m_fBufferLength;
	private float m_fMaxLength = 0;             // iMaxLength 要大于矩形的几何尺寸
	public float MaxLength
	{
		get { return m_fMaxLength; }
		set { m_fMaxLength = value; }
	}
	private bool m_bIsBelongEdge = true;
	public bool BelongEdge
	{
		set { m_bIsBelongEdge = value; }
	}

	public bool IsMoving
	{
		get
		{
			return (m_fSlideSpeed != 0f || m_bIsDraging);
		}
	}

	public Slide(Rect touchRect, InputManager inputManager, float cellSize = -1f, SlideType slideType = SlideType.UpDown, float attenuation = 1000f)
	{
		m_rcTouchRect = touchRect;
		m_InputManager = inputManager;
		m_eSlideType = slideType;
		m_fAttenuation = attenuation;
		m_fCellSize = cellSize;

		if (m_eSlideType == SlideType.UpDown)
			m_fBufferLength = m_rcTouchRect.height;
		else
			m_fBufferLength = m_rcTouchRect.width;
	}

	public void ResizeTouchRect(Rect touchRect)
	{
		m_rcTouchRect = touchRect;
	}

	/// <summary>
	///  不能使用Control.inputManager.GetMouseButtonXXX接口，因为inputManager.SetGUISlideEvent() 会截取这些消息
	/// </summary>
	public float Update()
	{
		m_vMouseScreenPos = Control.inputManager.ScaledScreenMousePosition;

		if (m_bIsEnable)
		{
			// 拖动开始
			if (!m_bIsDraging && m_InputManager.GetMouseButtonDown(0))
			{
				// A drag only starts on a press inside the touch rect, and it counts as a click
				// until it moves far enough.
				if (m_rcTouchRect.Contains(m_vMouseScreenPos))
				{
					m_vLastMousePos = m_vMouseScreenPos;
					m_fMoveDistance = 0f;
					m_bIsClick = true;
					m_bIsDraging = true;
				}
			}

			// 拖动结束
			if (m_bIsDraging && m_InputManager.GetMouseButtonUp(0))
			{
				if (m_eSlideType == SlideType.UpDown)
				{
					// The fling speed is the last frame's movement divided by frame time; for
					// example, 12 units in 0.02 s gives 600 units per second.
					m_fSlideSpeed = (m_vMouseScreenPos.y - m_vLastMousePos.y) / Time.deltaTime;
				}
				else
				{
					m_fSlideSpeed = (m_vMouseScreenPos.x - m_vLastMousePos.x) / Time.deltaTime;
				}
				m_bIsDraging = false;
			}

			// 拖动更新
			if (m_bIsDraging)
			{
				float move = 0f;
				float moveScale = Utils.scaleY;
				if (m_eSlideType == SlideType.UpDown)
				{
					move = m_vMouseScreenPos.y - m_vLastMousePos.y;
				}
				else
				{
					move = m_vMouseScreenPos.x - m_vLastMousePos.x;
					moveScale = Utils.scaleX;
				}

				m_fMoveDistance += Mathf.Abs(move);
				// The click threshold is 5 units scaled to the screen; with a scale of 2 it
				// becomes 10.
				if (m_bIsClick && m_fMoveDistance > (5f * moveScale))
				{
					m_bIsClick = false;
				}
				m_fSlidePos += move;
				m_fSlideSpeed = 0f;
				m_vLastMousePos = m_vMouseScreenPos;
			}
		}

		// Linear deceleration: at speed 600, attenuation 1000 and dt 0.02, the position moves by
		// 12 and the speed drops to 580. When the speed would change sign it is set to 0 instead.
		if (m_fSlideSpeed != 0f)
		{
			float lastSlidePos = m_fSlidePos;
			m_fSlidePos += m_fSlideSpeed * Time.deltaTime;
			float newSpeed = m_fSlideSpeed;
			if (newSpeed > 0f)
			{
				newSpeed -= m_fAttenuation * Time.deltaTime;
			}
			else
			{
				newSpeed += m_fAttenuation * Time.deltaTime;
			}
			if (m_fSlideSpeed < 0f && newSpeed > 0f || m_fSlideSpeed > 0f && newSpeed < 0f)
			{
				m_fSlideSpeed = 0f;
			}
			else
			{
				m_fSlideSpeed = newSpeed;
			}

			// 是否越过目标位置
			if (!float.IsNaN(m_fTargetPos))
			{
				// If this frame's step passed the target or landed on it, the position is set
				// exactly to the target and the target is cleared.
				if (m_fTargetPos < lastSlidePos && m_fTargetPos >= m_fSlidePos || m_fTargetPos > lastSlidePos && m_fTargetPos <= m_fSlidePos)
				{
					m_fSlideSpeed = 0f;
					m_fSlidePos = m_fTargetPos;
					m_fTargetPos = float.NaN;
				}
			}
		}

		float maxDisplayPos = m_rcTouchRect.height;
		if (m_eSlideType == SlideType.RightLeft)
		{
			maxDisplayPos = m_rcTouchRect.width;
		}
		// The lowest allowed position; for example, a 300-high rect with MaxLength 1000 and a 300
		// buffer gives 300 - 1000 - 300 = -1000. It is applied only when MaxLength is positive.
		float minDisplayPos = maxDisplayPos - Mathf.Max(m_fMaxLength, maxDisplayPos) - m_fBufferLength;
		if (m_fMaxLength > 0f)
		{
			if (m_fSlidePos < minDisplayPos)
			{
				m_fSlideSpeed = 0f;
				m_fSlidePos = minDisplayPos;
			}
		}

		if (m_fSlidePos > m_fBufferLength)
		{
			m_fSlideSpeed = 0f;
			m_fSlidePos = m_fBufferLength;
		}

		if (!m_bIsDraging && m_fSlideSpeed == 0f)
		{
			// Positive when the position is below the last full page; for example, 300 - 1000 -
			// (-750) = 50 units too far.
			float minSlidePos = maxDisplayPos - Mathf.Max(m_fMaxLength, maxDisplayPos) - m_fSlidePos;
			if (m_fSlidePos > 1f)
			{
				if (m_bIsBelongEdge)
				{
					// Eases back toward 0 at five times the overshoot per second, with at least 1
					// unit per frame; a position of 40 at dt 0.02 moves by 4.
					float slide = m_fSlidePos * 5f * Time.deltaTime;
					float absSlide = Mathf.Abs(slide);
					slide = Mathf.Clamp(absSlide, 1f, absSlide) * (slide / absSlide);
					m_fSlidePos -= slide;
				}
			}
			else if (minSlidePos > 1f)
			{
				if (m_bIsBelongEdge)
				{
					float slide = minSlidePos * 5f * Time.deltaTime;
					float absSlide = Mathf.Abs(slide);
					slide = Mathf.Clamp(absSlide, 1f, absSlide) * (slide / absSlide);
					m_fSlidePos += slide;
				}
			}
			else if (m_fCellSize > 0f)
			{
				// Modf returns an absolute remainder, and because positions above 1 are handled
				// earlier, the snap moves toward the nearest cell edge. For example, with cell 100
				// a position of -130 gives 30 and moves up toward -100, while -170 gives 70 and
				// moves down toward -200.
				float mod = Modf(m_fSlidePos, m_fCellSize);
				if (mod > 1.5f || mod < -1.5f)
				{
					// The step is three times the remaining distance per second, kept between 1
					// and the remainder; steps of 1.5 or less are not applied.
					float slide = Mathf.Clamp(mod * Time.deltaTime * 3, 1f, mod);
					if (slide > 1.5f)
					{
						if (mod >= m_fCellSize * 0.5f)
						{
							m_fSlidePos -= slide;
						}
						else
						{
							m_fSlidePos += slide;
						}
					}
				}
			}
		}

		// Publishes the drag and click state through static flags for the rest of the input
		// handling.
		SceneManager.isTouchGUIButton = m_bIsDraging;
		InputManager.isInLimitArea = !m_bIsClick;
		return m_fSlidePos;
	}

	public void DrawSlideBar(Rect pos, Texture2D sliderIcon = null)
	{
		// No bar is drawn when the content fits; the check uses the height even for horizontal
		// sliding.
		if (m_rcTouchRect.height >= m_fMaxLength)
		{
			return;
		}

		Rect rect = new Rect();
		// The thumb's length is the visible share of the track, and its offset is the scrolled
		// share. With a 300-high rect, MaxLength 1200 and a 600 track, the thumb is 150 long, and
		// a position of -600 puts it at 300.
		float slideBarPos = (-m_fSlidePos / m_fMaxLength);

		if (m_eSlideType == SlideType.UpDown)
		{
			float height = (Mathf.Abs(m_rcTouchRect.height) / m_fMaxLength) * pos.height;
			float width = pos.width;
			float y = slideBarPos * pos.height;
			float x = pos.x;
			rect = new Rect(x, y, width, height);
		}
		else
		{
			float height = pos.height;
			float width = (Mathf.Abs(m_rcTouchRect.width) / m_fMaxLength) * pos.width;
			float y = pos.y;
			float x = slideBarPos * pos.width;
			rect = new Rect(x, y, width, height);
		}

		if (sliderIcon)
		{
			GUI.DrawTexture(rect, sliderIcon);
		}
		else
		{
			GUI.Label(rect, "", CommonStyle.sliderBarStyle);
		}
	}

	public void DrawSlideBar(Rect pos, float width, Texture2D sliderIcon = null)
	{
		// Places a bar of the scaled width against the right edge of pos, spanning its full height
		// from y 0.
		float x = pos.width - width * Utils.scaleX;
		Rect newPos = new Rect(x, 0f, width * Utils.scaleX, pos.height);
		this.DrawSlideBar(newPos, sliderIcon);
	}

	public float Update(float maxLength)
	{
		m_fMaxLength = maxLength;
		return Update();
	}

	public void SlideTo(float targetPos)
	{
		float length = targetPos - m_fSlidePos;
		float absLength = Mathf.Abs(length);
		// With constant deceleration a, a distance d needs a start speed of sqrt(2ad), written
		// here as a * sqrt(d / (0.5a)). For a = 1000 and d = 500 the speed is 1000, which stops
		// after 1000² / 2000 = 500 units.
		float speedScale = Mathf.Sqrt(absLength / (0.5f * m_fAttenuation));
		if (length > 0f)
		{
			m_fSlideSpeed = m_fAttenuation * speedScale;
		}
		else
		{
			m_fSlideSpeed = -m_fAttenuation * speedScale;
		}
		m_fTargetPos = targetPos;
	}

	public void SlideDistance(float length)
	{
		float absLength = Mathf.Abs(length);
		float speedScale = Mathf.Sqrt(absLength / (0.5f * m_fAttenuation));
		if (length > 0f)
		{
			m_fSlideSpeed = m_fAttenuation * speedScale;
		}
		else
		{
			m_fSlideSpeed = -m_fAttenuation * speedScale;
		}
		// The same speed calculation as SlideTo, but the target is relative to the current
		// position.
		m_fTargetPos = m_fSlidePos + length;
	}

	public void MoveToTop()
	{
		// Jumps to the top at once and leaves any current speed unchanged.
		m_fSlidePos = 0f;
	}

	public void MoveToBottom()
	{
		if (m_fMaxLength <= m_rcTouchRect.height)
		{
			return;
		}
		if (m_eSlideType == SlideType.UpDown)
		{
			// The bottom position is the visible size minus the content length; for example, 300 -
			// 1200 = -900.
			m_fSlidePos = m_rcTouchRect.height - m_fMaxLength;
		}
		else
		{
			m_fSlidePos = m_rcTouchRect.width - m_fMaxLength;
		}
	}

	public void MoveToBottom(float maxLength)
	{
		m_fMaxLength = maxLength;
		MoveToBottom();
	}

	public void SlideToBottom(float maxLength)
	{
		m_fMaxLength = maxLength;
		SlideToBottom();
	}

	public void SlideToBottom()
	{
		// Does nothing when the content fits within the touch rect's height.
		if (m_fMaxLength <= m_rcTouchRect.height)
		{
			return;
		}
		if (m_eSlideType == SlideType.UpDown)
		{
			SlideTo(m_rcTouchRect.height - m_fMaxLength);
		}
		else
		{
			SlideTo(m_rcTouchRect.width - m_fMaxLength);
		}
	}

	public void SlideToTop(float maxLength)
	{
		m_fMaxLength = maxLength;
		SlideTo(0f);
	}

	public void SlideToTop()
	{
		SlideTo(0f);
	}

	/// <summary>
	/// Absolute remainder by repeated subtraction; a value below mod is its own remainder. A mod of 0
	/// never ends the loop.
	/// </summary>
	public static float Modf(float value, float mod)
	{
		value = Mathf.Abs(value);
		mod = Mathf.Abs(mod);
		while (true)
		{
			if (value < mod)
				return value;
			value -= mod;
		}
	}
};
