/// <summary>
/// Timer that sets isDonnotDel in its constructor and, on time-up, calls HeardPacket on
/// Control.messageHandler when that handler is not null.
/// </summary>
public class SendHeartPacketEvent : EventTimer
{
    public SendHeartPacketEvent(int endTime, bool isRemove)
        : base(endTime, isRemove)
    {
        isDonnotDel = true;
    }

    public override void OnTimeUp()
    {
        if (Control.messageHandler != null)
        {
            Control.messageHandler.HeardPacket();
        }
    }
}
