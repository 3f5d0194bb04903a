/// <summary>
/// Guide step whose parameter string holds an integer event id in its first field. Init, Draw and
/// Action do nothing. IsTouchRightArea hands canTrigerUIEvent back to the caller and returns
/// Finish() on the first poll.
/// </summary>
public class EventGuideStep : BaseGuideStep
{
	int iEventId;

	public EventGuideStep( string parm ):base(parm)
	{
		type = MyGuideType.EEvent;
		// A null or empty parms returns before the parse.
		if( parms == null || parms.Length < 1 )
		{
			return;
		}
		iEventId = int.Parse( parms[ 0 ] );
	}

	public override GuideEvent Init( GUIResource guiRes )
	{
		return GuideEvent.ENone;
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
		// nothing to do
	}
}
