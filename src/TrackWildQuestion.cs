/*
 * Confirmation for travelling to a wild-map spot. It keeps the scene id, target position,
 * completion callback and line id, and OK closes the dialog and passes them all to
 * TransmitManager.Track.
 */
using UnityEngine;

public class TrackWildQuestion : IGUIEvent
{
    int scendId;
    Vector3 vect;
    TransmitManager.FinishTrackWildWorld trackEvent;
    int line_id;

    public TrackWildQuestion(int scendId, Vector3 vect, TransmitManager.FinishTrackWildWorld trackEvent,int line_id)
    {
        this.scendId = scendId;
        this.vect = vect;
        this.trackEvent = trackEvent;
        this.line_id = line_id;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        TransmitManager.Track(scendId, vect, trackEvent,line_id);
    }

    public void ProcessCancel()
    {
       Control.guiManager.CloseGUI();
    }
}
