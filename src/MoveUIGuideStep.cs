/*
 * Runs a drag guide. A hand icon travels from the centre of a start area toward the centre of an
 * end area, and the player is expected to press in the start area and release in the end area.
 * Init must run first: it reads the layout from parms through InitRects, then derives the hand,
 * input and exit rectangles. Action animates the hand and follows the pointer each frame.
 * IsTouchRightArea separately tracks the press and decides when to return Finish().
 */
using UnityEngine;

public class MoveUIGuideStep : BaseGuideStep
{
	Rect	startRect;
	Rect	startShowRect;
	Rect	endRect;
	Rect	endShowRect;
	Rect	tagRect;
	Rect	tagBgRect;
	string	strTag;

	float	fSpeed;

	bool isClickStartPos;
	bool isTouchMove;

	Rect	currRect;

	Vector2 start_move;
	Vector2 end_move;
	bool	autoMove;
	Vector2 uiSpeed;

	// 可移动的区域
	// startRect	startShowRect	tagRect	tagBgRect
	// endRect		endShowRect

	public MoveUIGuideStep( string parm ):base(parm)
	{
		type = MyGuideType.EMoveUIArea;
		// A null or empty parms returns here before parms[0] is read.
		if( parms == null || parms.Length < 1 )
		{
			return;
		}
		// Only the integer 1 sets isNormalScale; any other number clears it, and a non-numeric
		// field makes int.Parse throw.
		isNormalScale = int.Parse( parms[ 0 ] ) == 1;
	}

	public override GuideEvent Init( GUIResource guiRes )
	{
		InitRects();

		// The tag background pads the tag rect by 5 on each side horizontally and 2 vertically.
		// For example, a 100x20 tag at (10,10) gives a 110x24 background at (5,8).
		tagBgRect = tagRect;
		tagBgRect.x -= 5.0f;
		tagBgRect.y -= 2.0f;
		tagBgRect.width += 10.0f;
		tagBgRect.height += 4.0f;

		// Without tag text, both tag rects are given zero height.
		if( strTag == null || strTag == string.Empty )
		{
			tagRect.height = 0.0f;
			tagBgRect.height = 0.0f;
		}

		// The automatic animation runs between the centres of the start and end areas, not their
		// corners.
		start_move = new Vector2( startRect.x + startRect.width * 0.5f, startRect.y + startRect.height * 0.5f );
		end_move = new Vector2( endRect.x + endRect.width * 0.5f, endRect.y + endRect.height * 0.5f );

		currRect.x = start_move.x;
		currRect.y = start_move.y;
		currRect.width = guiRes.rects[ (int)UI_GUIDE_RECT.RECT_HAND ].width;
		currRect.height = guiRes.rects[ (int)UI_GUIDE_RECT.RECT_HAND ].height;

		autoMove = true;

		// The input area is the smallest rect that covers both the start and the end area,
		// wherever the end lies.
		canReciveInputRect = Rect.MinMaxRect( Mathf.Min( startRect.xMin, endRect.xMin ), Mathf.Min( startRect.yMin, endRect.yMin ), Mathf.Max( startRect.xMax, endRect.xMax ), Mathf.Max( startRect.yMax, endRect.yMax ) );

		// This five-second countdown runs down in Action; until it reaches zero, releases on the
		// exit button are not checked.
		fCurStepDuration = 5.0f;

		// fSpeed is the time in seconds for one pass, so the velocity is the start-to-end offset
		// divided by it. An offset of (200,-100) with fSpeed 2 moves (100,-50) per second. Zero or
		// a negative value keeps the hand still.
		if( fSpeed > 0.0f )
		{
			Vector2 v = end_move - start_move;
			uiSpeed = new Vector2( v.x / fSpeed, v.y / fSpeed );
		}
		else
		{
			uiSpeed = Vector2.zero;
		}

		// The exit button keeps the size from the resource table, but it sits just right of the
		// input area with its bottom edge on the area's top.
		exitRect = guiRes.rects[ (int)UI_GUIDE_RECT.RECT_BTN_CANCEL ];
		exitRect.x = canReciveInputRect.x + canReciveInputRect.width;
		exitRect.y = canReciveInputRect.y - exitRect.height;

		InitMarskWindow();
		InitSkipMarsk( guiRes );

		return GuideEvent.ENone;
	}

	public override GuideEvent Draw( GUIResource guiRes )
	{
		GUI.DrawTexture( startShowRect, guiRes.images[ (int)UI_GUIDE_IMG.IMG_RECT_BG ] );
		GUI.DrawTexture( endShowRect, guiRes.images[ (int)UI_GUIDE_IMG.IMG_RECT_BG ] );

		if( strTag != string.Empty )
		{
			GUI.DrawTexture( tagBgRect, guiRes.images[ (int)UI_GUIDE_IMG.IMG_RECT_TAG_BG ] );
			GUI.Label( tagRect, strTag, CommonText.str26middleStyles[10] );
		}

		GUI.DrawTexture( currRect, guiRes.images[ (int)UI_GUIDE_IMG.IMG_HAND ] );

		return GuideEvent.ENone;
	}

	public override GuideEvent Action( GUIResource guiRes )
	{
		// The exit check is in the else branch, so it starts on the frame after the countdown has
		// been clamped to zero.
		if( fCurStepDuration > 0.0f )
		{
			fCurStepDuration -= Time.deltaTime;
			if( fCurStepDuration <= 0.0f )
			{
				fCurStepDuration = 0.0f;
			}
		}
		else
		{
			if( Control.inputManager.GetMouseButtonUp( 0 ) && exitRect.Contains( Control.inputManager.ScaledScreenMousePosition ) )
			{
				return GuideEvent.EExit;
			}
		}

		Vector2 pos = Control.inputManager.ScaledScreenMousePosition;

		// A press inside the start area stops the animation and snaps the hand to the start
		// centre. A hold after that puts the hand's corner on the pointer.
		if( Control.inputManager.GetMouseButtonDown( 0 ) )
		{
			if( startRect.Contains( pos ) )
			{
				isClickStartPos = true;
				currRect.x = start_move.x;
				currRect.y = start_move.y;
				autoMove = false;
			}
		}
		else if( Control.inputManager.GetMouseButton( 0 ) )
		{
			if( isClickStartPos )
			{
				isTouchMove = true;

				currRect.x = pos.x;
				currRect.y = pos.y;
			}
		}
		else if( Control.inputManager.GetMouseButtonUp( 0 ) )
		{
			// After a drag, a release outside the end area sends the hand back to start and
			// resumes the animation. A release inside the end area leaves it where it was dropped.
			if( isTouchMove )
			{
				if( !endRect.Contains( pos ) )
				{
					currRect.x = start_move.x;
					currRect.y = start_move.y;
					autoMove = true;
				}
			}
		}

		if( autoMove )
		{
			currRect.x += Time.deltaTime * uiSpeed.x;
			currRect.y += Time.deltaTime * uiSpeed.y;

			// When the hand has covered the start-to-end distance on both axes, it jumps back to
			// start and loops. If only one axis has arrived, that axis is pinned to the end value.
			// With start (0,0) and end (100,0), the y offset 0 already satisfies 0 >= 0, so the
			// hand resets as soon as x covers 100.
			if( Mathf.Abs( currRect.x - start_move.x ) >= Mathf.Abs( end_move.x - start_move.x ) )
			{
				if( Mathf.Abs( currRect.y - start_move.y ) >= Mathf.Abs( end_move.y - start_move.y ) )
				{
					currRect.x = start_move.x;
					currRect.y = start_move.y;
				}
				else
				{
					currRect.x = end_move.x;
				}
			}
			else
			{
				if( Mathf.Abs( currRect.y - start_move.y ) >= Mathf.Abs( end_move.y - start_move.y ) )
				{
					currRect.y = end_move.y;
				}
			}
		}

		return GuideEvent.ENone;
	}

	/// <summary>
	/// canTouchMoveFinish comes from parms[8]. hadTouchRightStartArea records a press or hold seen
	/// inside the start area.
	/// </summary>
	bool canTouchMoveFinish;
	bool hadTouchRightStartArea;

	public override GuideEvent IsTouchRightArea( ref bool triger_ui_event )
	{
		Vector2 pos = Control.inputManager.ScaledScreenMousePosition;

		// Input counts only inside the union of the start and end areas. Outside it, the UI event
		// flag is cleared and a release forgets any start press.
		if( canReciveInputRect.Contains( pos ) )
		{
			triger_ui_event = canTrigerUIEvent;

			if( Control.inputManager.GetMouseButtonDown( 0 ) )
			{
				if( startRect.Contains( pos ) )
				{
					hadTouchRightStartArea = true;
				}
			}
			else if( Control.inputManager.GetMouseButtonUp( 0 ) )
			{
				// Finishing needs a release inside the end area after the start area was touched.
				// Any other release inside the input area clears the flag.
				if( hadTouchRightStartArea && endRect.Contains( pos ) )
				{
					return Finish();
				}
				hadTouchRightStartArea = false;
			}
			else if( Control.inputManager.GetMouseButton( 0 ) )
			{
				// Dragging into the start area while the button is held also counts, so a press
				// that began elsewhere in the input area can still complete.
				if( startRect.Contains( pos ) && !hadTouchRightStartArea )
				{
					hadTouchRightStartArea = true;
				}

				// With canTouchMoveFinish set, any hold inside the input area returns EFinish
				// directly, without going through Finish().
				if( canTouchMoveFinish )
				{
					return GuideEvent.EFinish;
				}
			}
		}
		else
		{
			if( Control.inputManager.GetMouseButtonUp( 0 ) )
			{
				hadTouchRightStartArea = false;
			}
			triger_ui_event = false;
		}

		return GuideEvent.ENone;
	}

	/// <summary>
	/// Reads optional fields by position: 1 speed, 2 start rect, 3 end rect, 4 tag rect, 5 tag
	/// text, 6 and 7 the drawn start and end rects, 8 the hold-finish flag. Absent fields keep
	/// their defaults, and parms must be non-null here because its Length is read directly.
	/// </summary>
	public override void InitRects()
	{
		if( parms.Length > 1 )
		{
			fSpeed = float.Parse( parms[ 1 ] );
		}

		if( parms.Length > 2 )
		{
			startRect = GetRect( parms[ 2 ] );
		}

		if( parms.Length > 3 )
		{
			endRect = GetRect( parms[ 3 ] );
		}

		if( parms.Length > 4 )
		{
			tagRect = GetRect( parms[ 4 ] );
		}

		if( parms.Length > 5 )
		{
			strTag = parms[ 5 ];
		}

		if( parms.Length > 6 )
		{
			startShowRect = GetRect( parms[ 6 ] );
		}

		if( parms.Length > 7 )
		{
			endShowRect = GetRect( parms[ 7 ] );
		}

		if( parms.Length > 8 )
		{
			canTouchMoveFinish = parms[ 8 ] == "1";
		}
	}
}
