/// <summary>
/// Defines tafang and shilian request and reply codes as `short` constants, each reply being its
/// request plus 10000. C2S_BUY_SHILIAN 1401 has no reply constant here.
/// </summary>
public class TowerTrialMessageInfo
{
    public const short C2S_GET_ALL_TAFANG_INFO = 2014;
    public const short S2C_GET_ALL_TAFANG_INFO = 12014;
    public const short C2S_GET_SHILIAN = 1400;
    public const short C2S_BUY_SHILIAN = 1401;
    public const short C2S_REFRESH_SHILIAN = 1402;
    public const short C2S_START_SHILIAN = 1403;
    public const short S2C_GET_SHILIAN = 11400;
    public const short S2C_REFRESH_SHILIAN = 11402;
    public const short S2C_START_SHILIAN = 11403;
}
