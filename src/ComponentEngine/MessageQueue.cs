using System.Collections.Generic;

namespace ComponentEngine
{
    /// <summary>
    /// Per-role message slot; both flags start false.
    /// </summary>
    public class MessageInbox
    {
        public int iRoleKeyId;                  // uint localid

        public object       location;           // redirect reference to client app
        public List<object> stack;              // message stack

        public bool isDirty;                    // default is false
        public bool isReady;                    // default is false
    }

    /// <summary>
    /// Frame packing stub: pushing does nothing and packing reports -1.
    /// </summary>
    public class DomeMessageFrameBase
    {
        public void PushStack(List<DomeMessageFrameEvent> msgque)
        {

        }

        public int PackFrame(DomeSceneCore scene)
        {
            return -1;
        }
    }
}
