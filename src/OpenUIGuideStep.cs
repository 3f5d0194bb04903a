/*
 * Guide step that parses a GUI id and optional comma-split UI parameters from its parameter
 * string. It returns Finish() from Init and again from IsTouchRightArea, while Draw and Action do
 * nothing.
 */
using UnityEngine;

public class OpenUIGuideStep : BaseGuideStep
{
	int	iGUI;

	string[] uiParms;

	public OpenUIGuideStep( string parm ):base(parm)
	{
		type = MyGuideType.EOpenUI;
		if( parms == null || parms.Length < 1 )
		{
			return;
		}
		iGUI = int.Parse( parms[ 0 ] );
		if( parms.Length > 1 )
		{
			uiParms = parms[ 1 ].Split( ',' );
		}
	}

	public override GuideEvent Init( GUIResource guiRes )
	{
		return Finish();
	}

	public override GuideEvent Draw( GUIResource guiRes )
	{
		return GuideEvent.ENone;
	}

	public override GuideEvent Action( GUIResource guiRes )
	{
		return GuideEvent.ENone;
	}

	public override GuideEvent IsTouchRightArea( ref bool triger_ui_event )
	{
		triger_ui_event = canTrigerUIEvent;
		return Finish();
	}

	public override void InitRects()
	{

	}
}
