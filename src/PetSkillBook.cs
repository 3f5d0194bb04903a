using UnityEngine;

/// <summary>
/// 宠物技能书
/// </summary>
public class PetSkillBook
{
    /// <summary>
    /// 技能书名字
    /// </summary>
    public string strName;

    /// <summary>
    /// 技能书ID
    /// </summary>
    public int iPropsId;

    /// <summary>
    /// 技能书图片名
    /// </summary>
    public string strPictureName;

    /// <summary>
    /// 技能书描述
    /// </summary>
    public string strDes;

    /// <summary>
    /// 技能书已学
    /// </summary>
    public bool hadLearnToPet;

    /// <summary>
    /// 图标
    /// </summary>
    public Texture2D texPicture;

    /// <summary>
    /// 品质
    /// </summary>
    public int iQuality;
};
