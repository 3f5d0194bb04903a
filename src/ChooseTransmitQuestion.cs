/*
 * Two-way route choice: OK closes the question and tracks to the nearest jump point in
 * jumpPointList on line_id, while cancel closes it and opens a PilotGUI built from the
 * flight-point linkers, target position, NPC-tracking flag and line. line_id is -1 when not given.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseTransmitQuestion : IGUIEvent
{
    private List<TransmitPoint> jumpPointList;
    private List<TransmitTargetLinker> flightPointLinkerList;
    private Vector3 vect;
    private bool isTrackNpc;
    private TransmitManager.FinishTrackWildWorld trackEvent;
    private int line_id;

    public ChooseTransmitQuestion(List<TransmitPoint> jumpPointList, List<TransmitTargetLinker> flightPointLinkerList, Vector3 vect, bool isTrackNpc,
        TransmitManager.FinishTrackWildWorld trackEvent = null, int line_id = -1)
    {
        this.jumpPointList = jumpPointList;
        this.flightPointLinkerList = flightPointLinkerList;
        this.vect = vect;
        this.isTrackNpc = isTrackNpc;
        this.trackEvent = trackEvent;
        this.line_id = line_id;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.npcManager.TrackNearestJumpPoint(jumpPointList, line_id);
        // Both branches invoke the optional trackEvent after acting, so the caller is notified
        // whichever option is picked; a null callback is skipped.
        if (trackEvent != null)
        {
            trackEvent();
        }
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        Control.guiManager.OpenGUI(new PilotGUI(1, flightPointLinkerList, vect, isTrackNpc, line_id));
        if (trackEvent != null)
        {
            trackEvent();
        }
    }
}
