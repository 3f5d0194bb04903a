/*
 * Declares a single callback that receives an entered string.
 */
using UnityEngine;

public interface IGUIInputEvent
{
    void ProcessInput(string str);
}
