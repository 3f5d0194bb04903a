/*
 * Lays out and draws a strip of icon buttons in the fight GUI, with optional notification badges
 * and a sliding animation. BtnItem holds one button's rect, texture, click function and notify
 * count, and it orders by sort_id. A ButtonList is filled with Add. CalculListLength then sizes
 * and anchors the strip rect from the alignment and direction codes, and SortOrder sorts the items
 * and places each rect inside that strip. SortOrder reads listLength, so CalculListLength must run
 * first. UpdateRects shifts the rects by an animation factor between 0 and 1, and Draw renders the
 * buttons and forwards clicks to Control.fightGUI.GUIEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using flatmsg;
using ComponentEngine;

/// <summary>
/// Both interfaces compare by sort_id alone, so List.Sort orders BtnItems ascending by sort_id;
/// items with equal sort_id may come out in any order.
/// </summary>
internal class BtnItem : IComparer<BtnItem>, IComparable<BtnItem>
{
    /// <summary>
    /// Relative to the strip's group; SortOrder sets it and UpdateRects moves it.
    /// </summary>
    public Rect rect;
    public Texture2D texture;
    public int level;
    public int open_level;
    public ShowArea showArea;
    public BtnFunc btnFunc;
    public int sort_id;

    /// <summary>
    /// Badge count; Draw shows no badge at 0 or below and shows "N" above 9.
    /// </summary>
    public int notifyCount;

    public string name;
    public Dictionary<int, int> notifyDict = new Dictionary<int, int>();

    #region IComparer<BtnItem> 成员

    public int Compare(BtnItem b1, BtnItem b2)
    {
        if (b1.sort_id > b2.sort_id)
        {
            return 1;
        }
        if (b1.sort_id < b2.sort_id)
        {
            return -1;
        }

        return 0;
    }

    #endregion IComparer<BtnItem> 成员

    #region IComparable 成员

    public int CompareTo(BtnItem b)
    {
        return Compare(this, b);
    }

    #endregion IComparable 成员
}

internal class ButtonList
{
    /// <summary>
    /// Side length of the square badge in the button's top-right corner, scaled once when the class
    /// is loaded.
    /// </summary>
    public  static float NOTIFY_BG_WIDTH = 35f * Utils.fightGUIScale;
    /// <summary>
    /// 0 lays the strip out horizontally and 1 vertically; any other value leaves listRect
    /// unchanged in CalculListLength.
    /// </summary>
    private int alignment;
    private List<BtnItem> buttonList = new List<BtnItem>();
    /// <summary>
    /// Value 1 or 3 anchors the strip's right edge at x instead of its left edge; value 2 or 3
    /// anchors its bottom edge at y, so 3 grows the strip up and to the left of (x, y).
    /// </summary>
    private int direction;
    private float iconWidth;
    public float listLength;
    private Rect listRect;
    private GUIStyle tempStyle;
    private float x;
    private float y;

    public ButtonList(int alignment, int direction, float iconWidth, float x, float y)
    {
        this.alignment = alignment;
        this.direction = direction;
        this.iconWidth = iconWidth;
        this.x = x;
        this.y = y;
        // The button style is chosen by matching iconWidth against the two FightGUI widths; any
        // other width leaves tempStyle unset.
        if (iconWidth == FightGUI.iconWidth_1)
        {
            this.tempStyle = CommonStyle.fightGUIBtnStyle2;
        }
        else if (iconWidth == FightGUI.iconWidth_2)
        {
            this.tempStyle = CommonStyle.fightGUIBtnStyle1;
        }
    }

    public void Add(BtnItem bi)
    {
        this.buttonList.Add(bi);
    }

    public void CalculListLength(bool isNeedCalc = false)
    {
        // Example: iconWidth 50 and 4 buttons give listLength 200; with alignment 0 and direction
        // 1 at x = 800, the strip is (600, y, 200, 50).
        listLength = iconWidth * buttonList.Count;

        if (alignment == 0)
        {
            if (direction == 0)
            {
                listRect = new Rect(x, y, listLength, iconWidth);
            }
            else if (direction == 1)
            {
                listRect = new Rect(x - listLength, y, listLength, iconWidth);
            }
            else if (direction == 2)
            {
                listRect = new Rect(x, y - iconWidth, listLength, iconWidth);
            }
            else if (direction == 3)
            {
                listRect = new Rect(x - listLength, y - iconWidth, listLength, iconWidth);
            }
        }
        else if (alignment == 1)
        {
            if (direction == 0)
            {
                listRect = new Rect(x, y, iconWidth, listLength);
            }
            else if (direction == 1)
            {
                listRect = new Rect(x - iconWidth, y, iconWidth, listLength);
            }
            else if (direction == 2)
            {
                listRect = new Rect(x, y - listLength, iconWidth, listLength);
            }
            else if (direction == 3)
            {
                listRect = new Rect(x - iconWidth, y - listLength, iconWidth, listLength);
            }
        }
        // dynRect sits one icon to the left of a right-anchored horizontal strip: with the numbers
        // above its x is 800 - 200 - 50 = 550. The same formula is used for every alignment and
        // direction.
        if (isNeedCalc)
        {
            Control.fightGUI.dynRect = new Rect(x - listLength - iconWidth, y, iconWidth, iconWidth);
        }
    }

    public void Clear()
    {
        buttonList.Clear();
    }

    /// <summary>
    /// A new dictionary is assigned rather than clearing the old one, so any other reference to the
    /// old dictionary keeps its entries.
    /// </summary>
    public void Reset()
    {
        foreach (var item in buttonList)
        {
            item.notifyCount = 0;
            item.notifyDict = new Dictionary<int, int>();
        }
    }
    public  void Draw()
    {
        // The outer group clips to the strip, and the inner group at the origin makes item rects
        // strip-relative, so rects that UpdateRects moves outside the strip are hidden.
        GUI.BeginGroup(listRect);
        GUI.BeginGroup(new Rect(0, 0, listRect.width, listRect.height));
        foreach (BtnItem i in buttonList)
        {
            // The transparent button is drawn first and the icon on top of it; clicks are ignored
            // while any GUI window is open.
            if (GUI.Button(new Rect(i.rect.x, i.rect.y, i.rect.width, i.rect.height), string.Empty, tempStyle)
                && !Control.guiManager.IsHaveOpenGUI())
            {
                Control.fightGUI.GUIEvent((int)i.btnFunc);
            }
            if (i.texture != null)
            {
                GUI.DrawTexture(i.rect, i.texture);
            }
            else
            {
                GUI.DrawTexture(i.rect, CommonTexture2.RGBTex[0]);
            }
            if (i.notifyCount > 0)
            {
                // The animated frame is drawn only for the default ShowArea value; its frame index
                // advances by 80 per second of Time.time.
                if (i.showArea == default(ShowArea))
                {
                    Graphics.DrawFrameTexture(i.rect, CommonTexture2.frameTex, 8, 8, (int)(Time.time * 80), Graphics.addtiveTextureMaterial);
                }
                GUI.DrawTexture(new Rect(i.rect.x + (i.rect.width - NOTIFY_BG_WIDTH), i.rect.y, NOTIFY_BG_WIDTH, NOTIFY_BG_WIDTH), CommonTexture2.notifyBG);
                // Counts of 10 or more are shown as "N" to fit the badge.
                GUI.Label(new Rect(i.rect.x + (i.rect.width - NOTIFY_BG_WIDTH), i.rect.y, NOTIFY_BG_WIDTH, NOTIFY_BG_WIDTH), i.notifyCount > 9 ? "N" : i.notifyCount.ToString(), CommonText.str16middleStyles[0]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Needs listLength from CalculListLength for the current count; otherwise right- or
    /// bottom-anchored layouts are offset.
    /// </summary>
    public void SortOrder()
    {
        //---将每一项的排序由小到大排好
        buttonList.Sort();
        for (int i = 0; i < buttonList.Count; i++)
        {
            if (alignment == 0)//---横排
            {
                if (direction == 0 || direction == 2)
                {
                    buttonList[i].rect = new Rect(i * iconWidth, 0, iconWidth, iconWidth);
                }
                else if (direction == 1 || direction == 3)
                {
                    // When listLength equals count times iconWidth, this reduces to i times
                    // iconWidth: 3 buttons of width 50 give listLength 150, so item 0 sits at 150
                    // - 3*50 = 0.
                    buttonList[i].rect = new Rect(listLength - (buttonList.Count - i) * iconWidth, 0, iconWidth, iconWidth);
                }
            }
            else if (alignment == 1)//---竖排
            {
                if (direction == 0 || direction == 2)
                {
                    buttonList[i].rect = new Rect(0, i * iconWidth, iconWidth, iconWidth);
                }
                else if (direction == 1 || direction == 3)
                {
                    buttonList[i].rect = new Rect(0, listLength - (buttonList.Count - i) * iconWidth, iconWidth, iconWidth);
                }
            }
        }
    }

    /// <summary>
    /// speed is the Lerp factor, which Mathf.Lerp clamps to 0..1. Each case moves items along the
    /// strip's length or across its thickness, and isMenuStatus chooses the opposite direction of
    /// travel.
    /// </summary>
    public void UpdateRects(float speed, bool isMenuStatus)
    {
        for (int i = 0; i < buttonList.Count; ++i)
        {
            switch (direction)
            {
                case 0:
                    if (alignment == 0)
                    {
                        // Example with listLength 200 and item width 50, for item 1: speed 0 gives
                        // x = 0 - 200 + 50 = -150, outside the group, and speed 1 gives x = 50,
                        // its SortOrder slot. With isMenuStatus the same item moves from 50 to
                        // -150.
                        float tmpFloat = Mathf.Lerp(0, listLength, speed);
                        if (!isMenuStatus)
                        {
                            buttonList[i].rect = new Rect(tmpFloat - listLength + i * buttonList[i].rect.width, buttonList[i].rect.y, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                        else
                        {
                            buttonList[i].rect = new Rect(i * buttonList[i].rect.width - tmpFloat, buttonList[i].rect.y, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                    }
                    else if (alignment == 1)
                    {
                        // For a vertical strip only x changes, between 0 and iconWidth; at
                        // iconWidth the item lies just outside the strip's width.
                        float tmpFloat = Mathf.Lerp(0, iconWidth, speed);
                        if (!isMenuStatus)
                        {
                            buttonList[i].rect = new Rect(tmpFloat, buttonList[i].rect.y, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                        else
                        {
                            buttonList[i].rect = new Rect(iconWidth - tmpFloat, buttonList[i].rect.y, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                    }
                    break;
                case 1:
                    if (alignment == 0)
                    {
                        float tmpFloat = Mathf.Lerp(0, listLength, speed);
                        if (!isMenuStatus)
                        {
                            // Mirror of case 0: at speed 0 each item is pushed right by
                            // listLength, and at speed 1 it sits in its slot.
                            buttonList[i].rect = new Rect(listLength - tmpFloat + i * buttonList[i].rect.width, buttonList[i].rect.y, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                        else
                        {
                            buttonList[i].rect = new Rect(tmpFloat + i * buttonList[i].rect.width, buttonList[i].rect.y, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                    }
                    else if (alignment == 1)
                    {
                        float tmpFloat = Mathf.Lerp(0, iconWidth, speed);
                        if (!isMenuStatus)
                        {
                            buttonList[i].rect = new Rect(iconWidth - tmpFloat, buttonList[i].rect.y, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                        else
                        {
                            buttonList[i].rect = new Rect(tmpFloat, buttonList[i].rect.y, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                    }

                    break;
                case 2:
                    if (alignment == 0)
                    {
                        float tmpFloat = Mathf.Lerp(0, iconWidth, speed);
                        if (!isMenuStatus)
                        {
                            // Horizontal strip anchored at the bottom: only y moves, from
                            // -iconWidth at speed 0 to 0 at speed 1.
                            buttonList[i].rect = new Rect(buttonList[i].rect.x, tmpFloat - iconWidth, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                        else
                        {
                            buttonList[i].rect = new Rect(buttonList[i].rect.x, iconWidth - tmpFloat, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                    }
                    else if (alignment == 1)
                    {
                        float tmpFloat = Mathf.Lerp(0, listLength, speed);
                        if (!isMenuStatus)
                        {
                            // Vertical counterpart of case 0 on the y axis, spacing items by their
                            // height instead of their width.
                            buttonList[i].rect = new Rect(buttonList[i].rect.x, tmpFloat - listLength + i * buttonList[i].rect.height, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                        else
                        {
                            buttonList[i].rect = new Rect(buttonList[i].rect.x, listLength - tmpFloat + i * buttonList[i].rect.height, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                    }
                    break;
                case 3:
                    if (alignment == 0)
                    {
                        float tmpFloat = Mathf.Lerp(0, iconWidth, speed);
                        if (!isMenuStatus)
                        {
                            // y goes from iconWidth at speed 0, below the strip, to 0 at speed 1.
                            buttonList[i].rect = new Rect(buttonList[i].rect.x, iconWidth - tmpFloat, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                        else
                        {
                            buttonList[i].rect = new Rect(buttonList[i].rect.x, tmpFloat, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                    }
                    else if (alignment == 1)
                    {
                        float tmpFloat = Mathf.Lerp(0, listLength, speed);
                        if (!isMenuStatus)
                        {
                            // Speed 0 pushes items down by listLength and speed 1 returns them to
                            // their slots; isMenuStatus reverses this.
                            buttonList[i].rect = new Rect(buttonList[i].rect.x, listLength - tmpFloat + i * buttonList[i].rect.height, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                        else
                        {
                            buttonList[i].rect = new Rect(buttonList[i].rect.x, tmpFloat + i * buttonList[i].rect.height, buttonList[i].rect.width, buttonList[i].rect.height);
                        }
                    }
                    break;
            }
        }
    }
}
