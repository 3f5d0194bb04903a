/*
 * Confirmation for a bulk action on a list of item guids. Type 0 sells them to an NPC and type 1
 * extracts them, passing -1 alongside the list. Cancel reopens the extract config window, flagged
 * false for type 0 and true for type 1.
 */
using System;
using System.Collections.Generic;

public class SellBuyOneKeyQuestion : IGUIEvent
{
    private int iOperateType;
    private List<Int64> listRemoveGuid;

    public SellBuyOneKeyQuestion()
    {

    }

    public void ProcessOK()
    {
        if (iOperateType == 0)
            Control.businessManager.SoldToNPC(true, -1, listRemoveGuid, null);
        else if (iOperateType == 1)
            Control.packageManager.PropsExtract(true, -1, listRemoveGuid, null);

        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();

        if (iOperateType == 0)
            Control.guiManager.OpenGUI(new EquipExtractConfigGUI(false));
        else if (iOperateType == 1)
            Control.guiManager.OpenGUI(new EquipExtractConfigGUI(true));
    }

    public void SetOperateType(int iType, List<long> listRemove)
    {
        iOperateType = iType;
        listRemoveGuid = listRemove;
    }
}
