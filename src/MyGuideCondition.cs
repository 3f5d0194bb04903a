/*
 * Pairs a guide condition type with its string parameters. As a struct, a default instance has a
 * null parms array.
 */
using UnityEngine;

public struct MyGuideCondition
{
    public MyGuide.ECondition Type;
    public string[] parms;
}
