/*
 * Plain data for one buff: guid (default -1), level, icon, name, description, stack limit and its
 * two timer events.
 */
using UnityEngine;

public class PropsBuffer {
    public long lBufferGuid = -1;
    public int iBufferLevel;
    public string strIcon = string.Empty;
    public PropsBufferLeftTimeEvent leftTimeEvent;
    public PropsBufferUseTimeEvent useTimeEvent;

    public int iMaxStack;
    public Texture2D texIcon;
    public string strName;
    public string strDes;

    public int iUseTimeSpace;
}
