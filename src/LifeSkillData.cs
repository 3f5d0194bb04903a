using UnityEngine;
using ComponentEngine;


/// <summary>
/// OK sends the boss request and then closes; Cancel only closes.
/// </summary>
public class OpenHomeBossAsk : IGUIEvent
{
    public void ProcessOK()
    {
        GuildManager.OpenGuildHomeBoss(true);
        Control.guiManager.CloseGUI( 2 );
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI( 2 );
    }
}

/// <summary>
/// Always asks for GuildSPAType.SPA_1.
/// </summary>
public class EnjoySpaAsk : IGUIEvent
{
    public void ProcessOK()
    {
        GuildManager.EnjoyGuildSPA(true, GuildSPAType.SPA_1);
        Control.guiManager.CloseGUI(2);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(2);
    }
}
