/*
 * Two answer handlers for the question dialog. OK sends a guild request, opening the home boss or
 * enjoying SPA_1, and then closes GUI_QuestionGUI; Cancel only closes it.
 */
using UnityEngine;
using ComponentEngine;


public class OpenHomeBossAsk : IGUIEvent
{
    public void ProcessOK()
    {
        // The request is sent before the dialog is closed.
        GuildManager.OpenGuildHomeBoss(true);
        Control.guiManager.CloseGUI( GUIDef.GUI_QuestionGUI );
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI( GUIDef.GUI_QuestionGUI );
    }
}

public class EnjoySpaAsk : IGUIEvent
{
    public void ProcessOK()
    {
        GuildManager.EnjoyGuildSPA(true, GuildSPAType.SPA_1);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
}
