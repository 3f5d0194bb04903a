/*
 * Adds profession id, profession name and several integer scores to Military, with no logic.
 */
using UnityEngine;
using NSpeex;
public class OtherPlayer : Military
{
    public int iProfessionID;
    public string strProfessionName;
    public int iPlayerTotalZhanLi;
    public int iPlayerStoreZhanLi;
    public int iEuqipScore;
    public int iFashionDressScore;

}
