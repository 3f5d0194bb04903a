/*
 * Declares OK and cancel callbacks, plus a numeric-pad variant that also reports the lower and
 * upper input bounds.
 */
using UnityEngine;

public interface IGUIEvent
{
    void ProcessOK();
    void ProcessCancel();
}

public interface INumPadEvent
{
    int CalculationMax();
    int CalculationMin();

    void ProcessOK(int inputNum);
    void ProcessCancel();
}
