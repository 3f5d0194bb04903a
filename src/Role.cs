using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a role in game
/// This contains lots of information for this role.
/// </summary>
public class Role: BaseObject {

    ////////////////
    //shell / 标签//
    public int iRoleID;
    public int iProfession;
    public string strProfessionName;
    public byte bSex;
    public string strNickName;
    public string strPhoto = string.Empty;
    public int iRoleLevel;
    public Texture2D texPhoto;
    public Texture2D texPhotoGray;

    //base body 基础模型//
    public string strBaseModel;
    public string strBaseHatModel;
    public string strBaseClothesModel;
    public string strBaseWeaponModel;

    //show up body 展示模型//
    public string strShowHatModel;
    public string strShowClothesModel;
    public string strShowWeaponModel;
    public string strShowChiBang;
    public string strShowXiangYun;
    public string strDes;
    public Vector3 pos;
    public Vector3 dir;
    public Vector3 scale;
    public string strAction;
//////////////////////////////////////////

    public string strEffects;       //特效

    /// <summary>
    /// Keyed by string; the constructor sets it to empty so callers can add to it without a null
    /// check.
    /// </summary>
    public Dictionary<string, CharacterElement> elements;

    //装备开发
    //衣服和武器星级
    public int iWeaponStarLevel;
    public int iBodyStarLevel;

    //时装
    public FashionDress[] fashoinDress;

    /// <summary>
    /// 默认构造
    /// </summary>
    public Role() {
        elements = new Dictionary<string, CharacterElement>();
    }

}
