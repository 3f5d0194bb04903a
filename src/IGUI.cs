/*
 * Declares the contract of a GUI panel: init, open and close, per-frame action and drawing, hint
 * boxes, focus, click queries and event handling.
 */
using UnityEngine;

public interface IGUI
{
    void Init();
    void Open();
    void Close();
    void Action();
    void Draw();
    int  CurrentClickButton();
    void DrawHintBox(Rect targetposition, bool showme, HintType type);
    GuiData GetGUIData();
    void GUIEvent(int eventType);
    void SetFoucs(bool ok);
    void SetGUIResourceList();

   
}
