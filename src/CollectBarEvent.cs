/// <summary>
/// Holds the start time, duration, tip text and completion callback for a timed bar event.
/// </summary>
public class CollectBarEvent
{
    public float start_time;
    public VoidDelegate OnEventDone;
    public float totel_time = 1; //单位：秒
    public string tips = string.Empty; 
    public static implicit operator bool(CollectBarEvent exist)
    {
        // A null reference converts to false and any instance converts to true.
        return !object.ReferenceEquals(exist, null);
    }  
}
