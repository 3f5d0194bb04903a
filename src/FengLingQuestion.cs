/*
 * OK calls EquipFengLing with the equipment position and hole given to SetData and then closes the
 * GUI, while cancel only closes it.
 */
using UnityEngine;


public class FengLingQuestion : IGUIEvent 
{  
    int iPosition;
    int iFengLingHole;

    public FengLingQuestion()
    {
    }

    public void ProcessOK()
    {
        Control.equipmentManager.EquipFengLing(true, iPosition, iFengLingHole);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int position, int iHole)
    {
        iPosition = position;
        iFengLingHole = iHole;
    }
}
