/*
 * Answers a confirmation prompt: SetData stores a position and type, OK closes the prompt and
 * passes them to FashionIdentif, and Cancel only closes it.
 */
using UnityEngine;


    public class InitIdentifQuestion : IGUIEvent
    {
        int iPosition = 0;
        int iType = 0;
        public InitIdentifQuestion()
        {

        }



        public void ProcessOK()
        {
            Control.guiManager.CloseGUI();          
            Control.fashionManager.FashionIdentif(true, iPosition, iType, null);
        }
        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI();
        }
        public void SetData(int position, int type)
        {
            iPosition = position;
            iType = type;
        }
    }
