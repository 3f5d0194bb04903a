/*
 * Plain data for one reward entry; iType holds a number named by the nested type enum, and strIcon
 * starts empty while texIcon holds the icon texture.
 */
using UnityEngine;

/// <summary>
/// 奖品数据结构。
/// </summary>
public class Reward {
    // Values of iType (see PackageManager.ViewReward).
    public enum type { Type_Reward = 1, Type_Props = 2 }

    public int id;
    public int iNum;
    public int iType;
    public string strName;
    public Texture2D texIcon;
    public string strIcon = string.Empty;
    public string strModel;
    public string strDes;
    public int iPlayerLevel;
    public int iQuality;
    public bool IsPicked;
    public bool isFirstFinish;
    public byte delete;
}
