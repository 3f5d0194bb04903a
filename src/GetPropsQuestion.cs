/*
 * Answers a confirm dialog: OK closes it and opens PropsDropInfoGUI for the stored props ID, while
 * cancel only closes it.
 */
using UnityEngine;

public class GetPropsQuestion : IGUIEvent
{
        private int iPropsID;

        public GetPropsQuestion ()
        {
        }

        public void ProcessOK ()
        {
                Control.guiManager.CloseGUI();
            Control.guiManager.OpenGUI(new PropsDropInfoGUI (iPropsID));
        }

        public void ProcessCancel ()
        {
            Control.guiManager.CloseGUI();
        }

        /// <summary>
        /// Call before ProcessOK, or the info GUI gets the default ID 0.
        /// </summary>
        public void SetData(int propsID)
        {
            iPropsID = propsID;
        }


}
