/*
 * Shows the panel opened from an NPC: its name and talk text, a vertically scrolling column of
 * function buttons and a rendered copy of the NPC model. Init builds the button list from the
 * NPC's function ids through the NPC manager's button dictionary. It then sizes the scroll range
 * from the button count and puts a clone of the NPC's scene object into a ModelView. Action
 * updates the scroll offset and the model view each frame and closes the panel on a click outside
 * it, and Draw lays out the buttons at that offset. A button press stores the chosen button and
 * goes through GUIEvent, which opens another GUI or hands an event to the NPC manager, and Close
 * frees everything and reopens the mini chat GUI that Open hid.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 点击npc功能按钮后弹出的界面 如点击任务npc带出来的面板
/// </summary>
public class NPCFunctionGUI : IGUI
{
    private GuiData gdata;
    private GUIResource guiRes;
    private NPC npc;
    private SliderControl sliderControl;
    private float sliderY = 0;
    private float sideHeight = 0;      //容器高度
    /// <summary>
    /// Offset of the first button inside the scroll area, taken as rects[8] minus rects[4]; each
    /// later row adds one rects[4] height.
    /// </summary>
    private float x_1, y_1;
    private Rect rectClose;
    /// <summary>
    /// Cloned buttons, one per function id found in the NPC manager's dictionary; ids not found
    /// there are skipped.
    /// </summary>
    private List<FunctionBtn> fbs = new List<FunctionBtn>();
    private GameObject npcModel; //npc模型
    private ModelView modelView_1;
    private FunctionBtn selectedFB;
    public NPCFunctionGUI(NPC npc)
    {
        this.npc = npc;
    }
    /// <summary>
    /// 再自己创建的 有资源需要释放的GUI里面先将要释放的资源加入 GUIResource数组
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_NPCFunctionGUI;
        gdata.ForceShowScene = true;

        guiRes = new GUIResource("NPCFunctionGUI", true, 0, 0);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        InitUIIDS();
        sliderControl = new SliderControl(new Rect(guiRes.rects[9].x + gdata.x, guiRes.rects[9].y + gdata.y, guiRes.rects[9].width, guiRes.rects[9].height), Control.inputManager, gdata, 1, 0);

        // Must follow InitUIIDS, which fills fbs. The scroll range is one rects[4]-high row per
        // button, e.g. 5 buttons with 60-high rows give 300.
        sideHeight = fbs.Count * guiRes.rects[4].height;
        sliderY = 0.0f;
        x_1 = guiRes.rects[8].x - guiRes.rects[4].x;
        y_1 = guiRes.rects[8].y - guiRes.rects[4].y;

        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

        modelView_1 = new ModelView(guiRes.rects[2], null, 0.5f, ViewMode.RenderBufferMode, 0.7f, 512, 512, 0f);

        // The preview uses a copy of the NPC's scene object; the animation, the NPCState removal
        // and the shader change all apply to the copy.
        npcModel = GameObject.Instantiate(npc.npcState.gameObject) as GameObject;
        Utils.PlayAniamtion(npcModel, "jiaotan", WrapMode.Loop);

        GameObject.Destroy(npcModel.GetComponent<NPCState>());
        Utils.ChangeCharacterSkinShader(npcModel);
        modelView_1.SetModel(npcModel);
    }
    void InitUIIDS()
    {
        if (npc != null && npc.functionIDS != null)
        {

            FunctionBtn fb;
            for (int i = 0; i < npc.functionIDS.Length; i++)
            {
                // Name and param come from the NPC's arrays at the same index, so functionNames
                // and functionParams must be at least as long as functionIDS.
                if (Control.npcManager.btnDic.TryGetValue(npc.functionIDS[i], out fb))
                {
                    fb.name = npc.functionNames[i];
                    fb.param = npc.functionParams[i];
                    fbs.Add((FunctionBtn)fb.Clone());
                }
            }
        }
    }
    public void Open()
    {
        ChatMiniGUI.Instance.Close();
        gdata.isShow = true;
    }

    public void Close()
    {
        // Clearing gdata stops Action and Draw, since both test it for null.
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        fbs.Clear();
        fbs = null;
        sliderControl = null;
        npc = null;
        if (npcModel != null)
        {
            GameObject.DestroyImmediate(npcModel);
        }
        modelView_1.Free();
        ChatMiniGUI.Instance.Open();
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            Vector2 cMousePosition = Control.inputManager.ScaledScreenMousePosition;
            // A click outside the window closes the panel (event 0) and skips the slider and model
            // update for that frame.
            if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(cMousePosition))
            {
                GUIEvent(0);
                return;
            }
            if (sliderControl != null)
            {
                sliderY = sliderControl.SliderUpDown(sideHeight, 0, false);
            }
            if (modelView_1 != null)
            {
                modelView_1.Update();
            }
        }
    }

    /// <summary>
    /// 画GUI
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            Window(gdata.id);
        }
    }
    private void Window(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
        GUI.Label(guiRes.rects[65], npc.name, CommonText.str30leftStyles[0]);
        GUI.Label(guiRes.rects[1], npc.talk, CommonText.str24leftStyles[10]);

        GUI.BeginGroup(guiRes.rects[9]);
        // The inner group is shifted by sliderY and extended by sideHeight, so rows below the
        // visible area scroll into the clipping outer group.
        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[9].width, guiRes.rects[9].height + sideHeight));
        for (int i = 0; i < fbs.Count; i++)
        {
            if (MyGUI.Button(new Rect(x_1, y_1 + i * guiRes.rects[4].height, guiRes.rects[8].width, guiRes.rects[8].height), fbs[i].name,
                CommonStyle.buttonStyle24, CommonText.outLineColors[1]) && sliderControl.IsClick)
            {
                selectedFB = fbs[i];
                GUIEvent(1);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        modelView_1.Show();
        if (modelView_1.RenderTarget)
        {
            GUI.DrawTexture(guiRes.rects[2], modelView_1.RenderTarget);
        }
    }

    /// <summary>
    /// 本窗口除closewindow外，其他窗口都没有设立
    /// </summary>
    /// <returns></returns>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
    /// <summary>
    /// 所有用到的事件都在这里写
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // When filterEvent is not -1, only that event type passes; the type is recorded on the GUI
        // manager even if focus then blocks it.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType) return;
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus) return;

        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI();
                break;
            case 1:
                // UI buttons open the GUI built from the function id, param and name; Event
                // buttons go to the NPC manager; other types do nothing.
                if (selectedFB.type == FunctionBtnType.UI)
                {
                    Control.guiManager.OpenGUI(Control.guiManager.GetGUIFromID(selectedFB.functionId, selectedFB.param, selectedFB.name));
                }
                else if (selectedFB.type == FunctionBtnType.Event)
                {
                    Control.npcManager.HandleFunctionEvent(selectedFB.functionId, selectedFB.param);
                }
                break;

        }
    }
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;

        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
}
