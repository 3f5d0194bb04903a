/*
 * Activates an NPC and starts its talk, task story or function menu. Refresh compares sqr_dist,
 * which this class only reads, against squared thresholds: it runs one head-status lookup and,
 * when the pathfinding flag is set, calls Active near the NPC. Active resets the GUI and player,
 * then plays the pending task story from npcManager, else this NPC's task entry, else the plain
 * talk line. SetFunction and SetFunctionParam fill parallel arrays that HandleFuncUI reads.
 */
using System;

public class NPC : BaseObject
{
    public string name;
    public string strPhoto;
    public int headTaskStatus;
    public float sqr_dist;
    public bool checkFindroad;
    public NPCState npcState;
    public string talk;
    public string[] functionNames;
    public string[] functionIDS;
    public string[] functionParams;
    public string boardcastTak;
    public bool isShowBoardcastTalk = false;
    public float showStartTime = 0f;
    /// <summary>
    /// Starts true, so the head-status lookup runs once, the first time Refresh sees the NPC within
    /// range; this class never sets it back to true.
    /// </summary>
    public bool needCheckHeadStatus = true;
    public NPC(NPCState npcState)
    {
        this.npcState = npcState;
    }

    public void Refresh()
    {
        if (SceneManager.isReady)
        {
            // 30 * 30 = 900, so a squared distance of 900 or less means within 30 units.
            if (needCheckHeadStatus && sqr_dist <= 30 * 30)
            {
                needCheckHeadStatus = false;
                CheckHeadStatus();
            }

            // 3 * 3 = 9. The flag is cleared before Active, so a later Refresh in range does not
            // activate the NPC a second time.
            if (checkFindroad && sqr_dist <= 3 * 3)
            {
                npcState.SetSelected(false);
                checkFindroad = false;
                Active();
            }

        }

    }

    public void CheckHeadStatus()
    {
        int status;
        // When the task manager has no entry for this id, the head status is left as it was.
        if (Control.taskManager.npcHeadStates.TryGetValue((int)id, out status))
        {
            npcState.SetHeadStatus(status);
        }
    }

    /// <summary>
    /// Expects "id:name" pairs joined by '|': "3:Shop|5:Repair" gives functionIDS {"3","5"} and
    /// functionNames {"Shop","Repair"}. Null or "-1" returns early and keeps the previous arrays.
    /// </summary>
    public void SetFunction(string list)
    {
        if (list == null || list.Equals("-1"))
        {
            return;
        }
        string[] splitstring = list.Split('|');
        functionNames = new string[splitstring.Length];
        functionIDS = new string[splitstring.Length];
        for (int i = 0; i < splitstring.Length; i++)
        {
            functionIDS[i] = splitstring[i].Split(':')[0];
            functionNames[i] = splitstring[i].Split(':')[1];
        }
    }

    public void SetFunctionParam(string list)
    {
        if (list == null || list.Equals("-1"))
        {
            return;
        }
        // Split by position, so entry i goes with functionIDS[i]; HandleFuncUI reads only index 0.
        functionParams = list.Split('|');
    }

    public void Active()
    {
        Control.guiManager.CloseAllGUI();
        Control.playerManager.Idle();
        npcState.FaceToPlayer();
        Control.guideManager.ProcessGuide();
        Control.npcManager.SetCurrentNPC(this);
        // A taskid other than -1 means a task is already chosen on npcManager, and its talk id is
        // played.
        if (Control.npcManager.taskid != -1)
        {
            Control.gameStoryManager.PlayStoryWithID(Control.npcManager.taskTalkid);
        }
        else if (Control.taskManager.npcCurrentTaskId.ContainsKey((int)this.id))
        {
            // The entry has the form "taskId|templetId|rest"; the third part goes to
            // SetTrackTaskValue, and taskTalkid is read after that call.
            string taskInfo = Control.taskManager.npcCurrentTaskId[(int)id];
            string[] strInfo = taskInfo.Split('|');
            int taskId = Convert.ToInt32(strInfo[0]);
            int templetId = Convert.ToInt32(strInfo[1]);

            if (taskId != -1)
            {
                Control.npcManager.SetTrackTaskValue(taskId, templetId, strInfo[2]);
                Control.gameStoryManager.PlayStoryWithID(Control.npcManager.taskTalkid);
            }
            else
            {
                SingleTalk();
            }
        }
        else
        {
            SingleTalk();
        }
    }

    private void SingleTalk()
    {
        if (talk == null)
        {
            // Replaces null with an empty string before the dialog is built.
            talk = string.Empty;
        }
        Control.guiManager.OpenGUI(new GameStoryGUI(1, "-1", "Target", talk));
    }

    public void HandleFuncUI()
    {
        // An id missing from btnDic or of another button type does nothing. A null array does
        // nothing, and an empty one matches neither branch.
        if (functionIDS != null && functionIDS.Length == 1)
        {
            FunctionBtn tempBtn;
            if (Control.npcManager.btnDic.TryGetValue(functionIDS[0], out tempBtn))
            {
                if (tempBtn.type == FunctionBtnType.UI)
                {
                    Control.guiManager.OpenGUI(Control.guiManager.GetGUIFromID(tempBtn.functionId, functionParams[0], functionNames[0]));
                }
                else if (tempBtn.type == FunctionBtnType.Event)
                {
                    Control.npcManager.HandleFunctionEvent(tempBtn.functionId, functionParams[0]);
                }
            }
        }
        else if (functionIDS != null && functionIDS.Length > 1)
        {
            // More than one function opens a chooser built from this NPC.
            Control.guiManager.OpenGUI(new NPCFunctionGUI(this));
        }
    }
}
