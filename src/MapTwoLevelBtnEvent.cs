/// <summary>
/// Handles the map's two-level button list. First-level clicks do nothing, and a second-level click
/// acts by its group: group 1 tracks an NPC by id, and group 2 looks up a transmit point and tracks
/// its NPC. Groups 3 and 4 walk by waypoint to a transmit point or a monster track position. Each
/// successful branch closes the four-corner window first, and a failed lookup shows a red
/// two-second tip instead.
/// </summary>
public class MapTwoLevelBtnEvent : ITwoLevelBtnEvent
{
    public MapTwoLevelBtnEvent()
    {
    }

    public void ClickFirstLevelBtn(int iFirstLevelBtnID)
    {
        //do nothing
    }
    public void ClickSecondLevelBtn(int iFirstLevelBtnID, int iSecondLevelBtnID)
    {
        // Any other first-level id does nothing.
        switch (iFirstLevelBtnID)
        {
            case 1:    //NPC列表
                Control.guiManager.CloseGUI(NewGUIManager.EnumGUIType.FourCornerGUI);
                Control.npcManager.TrackNPC(iSecondLevelBtnID, true);
                break;

            case 2:    //停泊点
                {
                    // Here the second-level id is the transmit point id. A null result keeps the
                    // four-corner window open and shows the tip.
                    TransmitPoint tp = TransmitManager.GetTransmitPoint(iSecondLevelBtnID);
                    if (tp != null)
                    {
                        Control.guiManager.CloseGUI(NewGUIManager.EnumGUIType.FourCornerGUI);
                        Control.npcManager.TrackNPC(tp.npc, true);
                    }
                    else
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("寻找停泊点失败"), UnityEngine.Color.red, false));
                }
                break;

            case 3:    //跳转点
                {
                    TransmitPoint tp = TransmitManager.GetTransmitPoint(iSecondLevelBtnID);
                    if (tp != null)
                    {
                        Control.guiManager.CloseGUI(NewGUIManager.EnumGUIType.FourCornerGUI);
                        // Walks to the point's position instead of tracking its NPC as group 2
                        // does.
                        Control.playerManager.WaypontToGoal(tp.position);
                    }
                    else
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("寻找跳转点失败"), UnityEngine.Color.red, false));
                }
                break;

            case 4:    //怪物追踪
                {
                    MonsterTrack mt = TransmitManager.GetMonsterTrack(iSecondLevelBtnID);
                    if (mt != null)
                    {
                        Control.guiManager.CloseGUI(NewGUIManager.EnumGUIType.FourCornerGUI);
                        Control.playerManager.WaypontToGoal(mt.position);
                    }
                    else
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("追踪怪物失败"), UnityEngine.Color.red, false));
                }
                break;
        }
    }
}
