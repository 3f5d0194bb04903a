using UnityEngine;

/// <summary>
/// 技能
/// </summary>
public class PetSkill
{

    /// <summary>
    /// 技能ID值
    /// </summary>
    public int iSkillId;

    /// <summary>
    /// 技能图标 
    /// </summary>
    public string strIcon;

    /// <summary>
    /// 技能名称
    /// </summary>
    public string strName;

    /// <summary>
    /// 技能描述文字
    /// </summary>
    public string strDes;

    /// <summary>
    /// 技能图标图片
    /// </summary>
    public Texture2D icon;

    private byte iQuality;
    public byte Quality
    {
        get { return iQuality; }
        set
        {
            iQuality = value;
            // Clamped so the quality can always index CommonTexture2.PropsColorBGSquare; values
            // past the end take its last entry.
            iQuality = (byte)Mathf.Clamp(iQuality, 0, CommonTexture2.PropsColorBGSquare.Length - 1);
        }
    }

    /// <summary>
    /// 正常技能
    /// </summary>
    public bool isNormal;

    /// <summary>
    /// 技能1学习技能书道具ID（可为：-1）
    /// </summary>
    public int iBookID;
};
