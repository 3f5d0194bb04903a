/*
 * Draws a match's bracket in a window laid out by the "MatchTreeGUI" resource, whose rects give
 * the frame, title, tree area, cell size, tip, bet button and reward button. Init must run first
 * because it creates guiRes and guiData. Open and Close notify the match event, and Close also
 * frees the resource. A press outside the window while it has focus closes it through the GUI
 * manager. WindowFunc draws the tree recursively from match_tree_root, then shows at most one
 * action button, chosen by the event's state.
 */
using UnityEngine;

/// <summary>
/// The bracket of a tree match: the final on top, each lower row one round earlier, winners
/// lit. While bets are open the bet window is one tap away; after the end a right bet is cashed
/// here.
/// </summary>
public class MatchTreeGUI : IGUI
{
    private GuiData guiData;
    private GUIResource guiRes;
    private MatchEvent match_event;

    public MatchTreeGUI(MatchEvent match_event)
    {
        this.match_event = match_event;
    }

    public void SetGUIResourceList()
    {
        // Adds the resource built in Init, so calling this before Init adds null.
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        // The resource supplies the window origin and size copied below, plus the rects and images
        // used while drawing.
        guiRes = new GUIResource("MatchTreeGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_MatchTreeGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
    }

    public void Open()
    {
        guiData.isShow = true;
        match_event.OnOpenGUI();
    }

    public void Close()
    {
        guiData.isShow = false;
        match_event.OnCloseGUI();
        guiRes.Free();
    }

    public void Action()
    {
        // Compares the scaled mouse position with guiData's rect, so both must be in the same
        // scaled space.
        if (guiData.isShow && guiData.isFocus && Control.inputManager.GetMouseButtonDown(0)
            && !new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            SceneManager.isTouchGUIButton = true;
            Control.guiManager.CloseGUI(this);
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc();
            GUI.EndGroup();
        }
    }

    private void WindowFunc()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[0], guiRes.images[0], 30);
        MyGUI.Label(guiRes.rects[1], match_event.gui_title, CommonText.str28middleStyles[0]);

        // With no tree yet, a centered notice fills the tree area instead.
        if (match_event.match_tree_root != null)
        {
            GUI.BeginGroup(guiRes.rects[2]);
            DrawNode(match_event.match_tree_root, 1, 0);
            GUI.EndGroup();
        }
        else
        {
            GUI.Label(guiRes.rects[2], S._("当前没有对战信息"), CommonText.str24middleStyles[9]);
        }

        GUI.Label(guiRes.rects[4], match_event.gui_tip, CommonText.str16leftStyles[0]);

        if (match_event.state == MatchState.Biding)
        {
            if (MyGUI.Button(guiRes.rects[5], S._("竞猜"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                match_event.OnClickBetButton();
            }
        }
        else if (match_event.state == MatchState.Ended && match_event.bet_object != null && !match_event.is_got_reward)
        {
            if (MyGUI.Button(guiRes.rects[6], S._("领取奖励"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
            {
                match_event.OnPickBetReward();
            }
        }
    }

    /// <summary>
    /// A node at level l (1 is the final) sits in the middle of its share of the row width.
    /// </summary>
    private void DrawNode(MatchNode node, int level, int index)
    {
        if (node == null)
        {
            return;
        }
        Rect area = guiRes.rects[2];
        Rect cell = guiRes.rects[3];
        // Level l splits the area width into 2^(l-1) slots: a 400-wide area gives 400 at level 1,
        // 200 at level 2 and 100 at level 3.
        float slot = area.width / (1 << (level - 1));
        // Each level gets an equal share of the height by tree depth, and Max(1, …) keeps a depth
        // of 0 from dividing by zero.
        float row = area.height / Mathf.Max(1, (int)match_event.match_tree_depth);
        // Centers the cell in its slot and row: with slot 100, cell width 80 and index 2, x = 200
        // + 10 = 210.
        Rect rect = new Rect(slot * index + (slot - cell.width) / 2f, row * (level - 1) + (row - cell.height) / 2f, cell.width, cell.height);
        Graphics.DrawTextureWithPixBorder(rect, guiRes.images[3], 10);
        if (node.is_win)
        {
            Graphics.DrawTextureWithPixBorder(rect, CommonTexture2.SelectFrameWidth, 10);
        }
        string name = node.match_object != null ? node.match_object.name : S._("轮空");
        // Compares by reference, so style 4 marks the node holding the same object the player bet
        // on.
        int style = match_event.bet_object != null && (object)match_event.bet_object == (object)node.match_object ? 4 : 0;
        GUI.Label(rect, name, CommonText.str16middleStyles[style]);
        // Children take indices 2i and 2i+1 on the next level, so they fall in the two halves of
        // their parent's slot.
        DrawNode(node.left, level + 1, index * 2);
        DrawNode(node.right, level + 1, index * 2 + 1);
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
    }

    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
}
