/*
 * Declares a single call that handles a selection given as an integer type code.
 */
using UnityEngine;

public interface IMenuItem
{
    void Call(int type);
}
