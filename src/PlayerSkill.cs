/*
 * Holds one skill's upgrade data and checks whether PlayerManager.player can level it. The checks
 * compare iUpNeedLevel with the player's level, and each iUpNeedType balance, read through
 * GetEconomicValue, with the matching iUpNeedValue. Check runs every test at once and sets the
 * colour fields, while CheckNextLevel, CheckEnoughPlayerLevel and CheckEnoughEconomicValue each
 * test one condition.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class PlayerSkill
{
    // Values of iCurrState: 1 locked, 3 learned and usable.
    public enum State { Enable = 3 }

    public string strName;

    public string strIcon;

    public int iBaseSkill;

    public int iBaseLevel;

    public int iRealSkill;

    public int iRealLevel;

    public string strDes;

    public int iNextRealSkill;

    public string strNextDes;

    public float fColdTime;

    public int iCostEnergy;

    public float fReduceEnergy;

    public float fReduceSkillCold;

    public float fHarmAddRate;

    public int iExtraBuff;

    public int[] iRecoveryEnergy;

    public int iCurrState;

    public int iEquipPos;

    public int iUpNeedLevel;

    /// <summary>
    /// Parallel to iUpNeedValue: entry i names an economic type and iUpNeedValue[i] its required
    /// amount, so iUpNeedValue must be at least as long.
    /// </summary>
    public int[] iUpNeedType;

    public int[] iUpNeedValue;

    public Texture2D texPicture;

    public int NeedLevelColor = 10;

    public int firUpNeedValue;

    public int firUpNeedColor = 4;

    public Texture2D firUpNeedTex;

    public bool canLevelUp;

    /// <summary>
    /// Expects iUpNeedType to be assigned. A first type outside the icon range clears the icon but
    /// leaves firUpNeedValue unchanged.
    /// </summary>
    public void InitUpNeed()
    {
        if (iUpNeedType.Length > 0)
        {
            int num = iUpNeedType[0];
            if (num < 0 || num >= CommonTexture2.EconomicIcon.Length)
            {
                firUpNeedTex = null;
            }
            else
            {
                firUpNeedTex = CommonTexture2.EconomicIcon[num];
                firUpNeedValue = iUpNeedValue[0];
            }
        }
    }

    public int Check()
    {
        // Colours are reset on each call and set to 7 on any shortfall. With no next skill the
        // method returns 0 at once and the reset colours remain.
        canLevelUp = true;
        NeedLevelColor = 8;
        firUpNeedColor = 10;
        if (this.iNextRealSkill <= 0)
        {
            canLevelUp = false;
            return 0;
        }
        
        if (iUpNeedLevel > PlayerManager.player.iLevel)
        {
            NeedLevelColor = 7;
            canLevelUp = false;
        }
        
        if (iUpNeedType != null && iUpNeedType.Length > 0)
        {
            for (int i = 0; i < iUpNeedType.Length; i++)
            {
                int value = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iUpNeedType[i]);
                // Example: needs [100, 30] against balances 120 and 10 set firUpNeedColor to 7 and
                // return 0. The loop does not stop early.
                if (iUpNeedValue[i] > value)
                {
                    firUpNeedColor = 7;
                    canLevelUp = false;
                }
            }
        }
        return (canLevelUp ? 1 : 0);
    }

    public bool CheckNextLevel()
    {
        if (this.iNextRealSkill <= 0)
        {
            return false;
        }
        return true;
    }

    public bool CheckEnoughPlayerLevel()
    {
        if (this.iUpNeedLevel > PlayerManager.player.iLevel)
        {
            return false;
        }
        return true;
    }

    public bool CheckEnoughEconomicValue(ref EnumManager.EnumEconomicValue valueType)
    {
        if (this.iUpNeedType != null && this.iUpNeedType.Length > 0)
        {
            for (int i = 0; i < this.iUpNeedType.Length; i++)
            {
                int economicValue = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)this.iUpNeedType[i]);
                if (this.iUpNeedValue[i] > economicValue)
                {
                    // Reports the first short type through valueType; on success valueType keeps
                    // the value passed in.
                    valueType = (EnumManager.EnumEconomicValue)this.iUpNeedType[i];
                    return false;
                }
            }
        }
        return true;
    }
}
