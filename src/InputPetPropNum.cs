/// <summary>
/// Number-pad handler for how many of one prop to use on one pet, from 0 to the given maximum. OK
/// sends the use request with the count narrowed to short.
/// </summary>
public class InputPetPropNum : INumPadEvent
{
    public int iPetId;
    public int iPropId;
    public int iMaxNumber;

    public InputPetPropNum(int petid, int propid,int number):base()
    {
        iPetId = petid;
        iPropId = propid;
        iMaxNumber = number;
    }

    public int CalculationMax()
    {
        return iMaxNumber;
    }

    public int CalculationMin()
    {
        return 0;
    }

    public void ProcessOK(int inputNum)
    {
        PlayerManager.petManager.HandleUseProp(true, iPetId, iPropId, (short)inputNum,null);
    }

    public void ProcessCancel()
    {
    }
}
