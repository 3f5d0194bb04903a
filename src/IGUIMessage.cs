/*
 * Declares a pair of calls: one builds a Message for a type code, and the other consumes one.
 */
using UnityEngine;

public interface IGUIMessage
{
    Message SendMessage(int type); 
    void ReadMessage(int type, Message msg);
}
