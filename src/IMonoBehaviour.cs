/*
 * Declares how an object takes sync-state messages, exposes its BaseObject data, toggles selection
 * and receives events from another implementer.
 */
using UnityEngine;

public interface IMonoBehaviour
{
    void MessageControl(SyncState ss);
    BaseObject GetData();
    void SetSelected(bool select);
    void HandlerEvent(int event_type, IMonoBehaviour sender);
}
