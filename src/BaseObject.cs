/*
 * Minimal entity base holding an integer type, an integer state and a long id that stays -1 until
 * SetID assigns one.
 */
using UnityEngine;

public class BaseObject
{
    public int type = 0;
    public int state = 0;
    public long id = -1;
    public BaseObject()
    {
    }

    public void SetID(long id)
    {
        this.id = id;
    }

    public long GetID()
    {
        return this.id;
    }

    public void SetType(int type)
    {
        this.type = type;
    }

    public int GetType()
    {
        return this.type;
    }
}
