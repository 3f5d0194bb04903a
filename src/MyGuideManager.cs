/*
 * Runs scripted tutorial sequences loaded from the "ti_yindao.dat" table into the static stroyInfo
 * map. TriggerGuide matches a trigger type and first parameter against each entry and starts the
 * first one that DoStroy accepts. DisplayStroy walks the copied step list and starts each step in
 * turn. Update and Draw, called every frame while isDoingStroy is set, poll the current step and
 * pass the resulting GuideEvent to DoGuideEvent, where EFinish moves to the next step and EExit
 * ends the run. isDoingStroy and toOpenGUI are static, so every manager instance sees the same
 * running state.
 */
#region namespaces

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion namespaces

#region MainClass

public class MyGuideManager
{
    private BaseGuideStep currStep;
    private bool currStepTrigerUiEvent;
    private GuideEvent currGuideEvent;
    private List<BaseGuideStep> currAllSteps;
    private static bool isDoingStroy = false;
    private static IGUI toOpenGUI = null;

    /// <summary>
    /// Position in currAllSteps of the step being shown; it only grows during one run and is reset
    /// to 0 when a run starts.
    /// </summary>
    private int iStroyIndex = 0;

    /// <summary>
    ///  引导剧情示意资源
    /// </summary>
    private GUIResource guideRes;

    private GUIStyle skipStyle;

    /// <summary>
    ///  当前剧情对象
    /// </summary>
    private MyGuide currGuide = null;

    private int iCurrGuide = 0;

    /// <summary>
    /// 存储: 剧情Id, 剧情数据
    /// </summary>
    private static Dictionary<int, MyGuide> stroyInfo = null;

    /// <summary>
    /// 存储每个引导的完成状态.
    /// key: 引导Id,
    /// value:    大于 -1: 次数  =-1 可以一直引导
    /// </summary>
    private static Dictionary<int, int> guideState = new Dictionary<int, int>();
    public const float UI_GUIDE_DURATION = 5.0f;
    /// <summary>
    /// Lazily builds the guide resource and the skip-button style on first access, so a caller
    /// never gets null.
    /// </summary>
    public GUIResource GuideRes
    {
        get
        {
            if (guideRes == null)
            {
                guideRes = new GUIResource("GuideGUI", true, -1, -1);
                skipStyle = new GUIStyle();
                skipStyle.normal.background = Resource.LoadUI("ui_tiaoguo_up", typeof(Texture2D));
                skipStyle.active.background = Resource.LoadUI("ui_tiaoguo_down", typeof(Texture2D));
            }
            return guideRes;
        }
    }
    public bool IsGuiding { get { return isDoingStroy; } }
    public static bool hadLoadAllGuideData = false;

    /// <summary>
    ///  退出当前插入剧情模式
    /// </summary>
    public void FreeData()
    {
        isDoingStroy = false;
        toOpenGUI = null;
    }

    /// <summary>
    /// Unknown ids give false, and iMaxTime -1 gives true. An entry in guideState above 0 is
    /// decremented and gives true (2 becomes 1), an entry of 0 or less gives false, and no entry
    /// gives true.
    /// </summary>
    public bool CanDoGuide(int guide)
    {
        if (stroyInfo == null || !stroyInfo.ContainsKey(guide))
            return false;

        int iMaxTime = stroyInfo[guide].iMaxTime;
        if (iMaxTime == -1)
            return true;

        if (guideState.ContainsKey(guide))
        {
            if (guideState[guide] > 0)
            {
                guideState[guide]--;
                return true;
            }

            return false;
        }

        return true;
    }
    /// <summary>
    /// While a guide runs, nothing else starts, so sequences never nest. Entries are tried in
    /// dictionary order, and the first whose trigger type and Fir_parm match and which DoStroy
    /// accepts wins.
    /// </summary>
    public bool TriggerGuide(MyGuide.ETrigger trigger, String parm)
    {
        if (isDoingStroy)
            return false;

        if (stroyInfo != null)
            foreach (MyGuide stroy in stroyInfo.Values)
            {
                if (stroy.Trigger == null)
                    continue;
                if (stroy.Trigger.Type != trigger)
                    continue;
                if (stroy.Trigger.Fir_parm != parm)
                    continue;
                if (DoStroy(stroy))
                    return true;
            }

        return false;
    }

    #region  读取引导数据

    /// <summary>
    /// Record layout is a short count, then for each record an int id, three strings for steps,
    /// trigger and conditions, and a short maximum run count. The order of reads must match the
    /// file.
    /// </summary>
    public void LoadGuideDataFromDat()
    {
        if (hadLoadAllGuideData) return;
        FileIO fileIO = Resource.ReadTable("ti_yindao.dat", true);

        if (fileIO != null)
        {
            try
            {
                stroyInfo = new Dictionary<int, MyGuide>();

                short count = fileIO.GetShort();
                Debuger.LogWarning("ti_yindao count =  " + count);
                for (int i = 0; i < count; i++)
                {
                    MyGuide guide = new MyGuide();
                    guide.iStroyId = fileIO.GetInt();
                    guide.ComputeSteps(fileIO.GetString());
                    guide.ComputeTrigger(fileIO.GetString());
                    guide.ComputeConditions(fileIO.GetString());
                    guide.iMaxTime = fileIO.GetShort();

                    // Negative ids are dropped, and a later record with the same id replaces the
                    // earlier one.
                    if (guide.iStroyId >= 0)
                        if (stroyInfo.ContainsKey(guide.iStroyId))
                            stroyInfo[guide.iStroyId] = guide;
                        else
                            stroyInfo.Add(guide.iStroyId, guide);
                }
            }
            catch (Exception e)
            {
                // On a parse error, records read so far stay in stroyInfo, the file is still
                // closed and the loaded flag is still set, so loading is not retried.
                Debuger.Log(e.ToString());
            }
            fileIO.Close();
        }


        hadLoadAllGuideData = true;
    }

    #endregion 读取引导数据
    public bool DoStroy(MyGuide guide)
    {
        // With iMaxTime 2, the guide is refused once iCurrTime reaches 2; -1 means no limit.
        if (guide.iMaxTime != -1 && guide.iMaxTime <= guide.iCurrTime)
        {
            return false;
        }

        if (!guide.MeetTheConditions())
            return false;

        if (guideRes == null)
        {
            guideRes = new GUIResource("GuideGUI", true, -1, -1);
            skipStyle = new GUIStyle();
            skipStyle.active.background = Resource.LoadUI("ui_tiaoguo_up", typeof(Texture2D));
            skipStyle.normal.background = Resource.LoadUI("ui_tiaoguo_down", typeof(Texture2D));
        }

        currGuide = guide;
        // Steps are copied into a fresh list because ExitStroyMode clears currAllSteps, and the
        // guide's own AllSteps must survive for later runs.
        currAllSteps = new List<BaseGuideStep>();
        if (currGuide.AllSteps != null)
        {
            foreach (BaseGuideStep step in currGuide.AllSteps)
            {
                currAllSteps.Add(step);
            }
        }

        InitToStroyMode();

        return true;
    }

    private void InitToStroyMode()
    {
        Debuger.LogError(" -----------InitToStroyMode----------  " + currGuide.iStroyId);

        isDoingStroy = true;
        iStroyIndex = 0;
        DisplayStroy();
    }

    private void ExitStroyMode()
    {
        isDoingStroy = false;
        currAllSteps.Clear();

        currGuide.iCurrTime++;

        currGuide = null;
        if (toOpenGUI != null)
        {
            Control.guiManager.OpenGUI(toOpenGUI);
            toOpenGUI = null;
        }
    }

    public void Update()
    {
        if (!isDoingStroy)
            return;

        // Start delay takes priority over end delay, and Action runs only when neither is pending.
        if (currStep.isStartDelay)
        {
            currGuideEvent = currStep.IsStart(guideRes);
        }
        else if (currStep.isEndDelay)
        {
            currGuideEvent = currStep.IsFinish();
        }
        else
        {
            currGuideEvent = currStep.Action(guideRes);
        }
        // A click released inside rects[10], the area where the skip texture is drawn, overrides
        // whatever the step returned and ends the run.
        if (Control.inputManager.GetMouseButtonUp(0))
        {
            if (guideRes.rects[10].Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                currGuideEvent = GuideEvent.EExit;
            }
        }
        DoGuideEvent();
    }

    public void Draw()
    {
        if (!isDoingStroy)
            return;
        // Nothing is drawn while a step waits on its start or end delay.
        if (currStep.isStartDelay || currStep.isEndDelay)
            return;
        currStep.DrawMarskWindow();
        currGuideEvent = currStep.Draw(guideRes);
        Graphics.DrawFlashTexture(guideRes.rects[10], skipStyle.normal.background, 3f);
        DoGuideEvent();
    }

    public void DoGuideEvent()
    {
        switch (currGuideEvent)
        {
            case GuideEvent.EFinish:
                FinishCurrSubStep();
                break;
            case GuideEvent.EExit:
                ExitStroyMode();
                break;
        }
    }

    /// <summary>
    /// Null steps are skipped. Running past the end exits the run, which counts it in the guide's
    /// iCurrTime.
    /// </summary>
    public void DisplayStroy()
    {
        while (currAllSteps.Count > iStroyIndex)
        {
            currStep = currAllSteps[iStroyIndex];
            if (currStep == null)
            {
                iStroyIndex++;
                continue;
            }
            DoStep(currStep);
            return;
        }
        ExitStroyMode();
    }

    /// <summary>
    /// Outside a guide, UI events always pass. While a step has not started they are blocked;
    /// otherwise the step decides through the ref flag and may also finish or exit the run.
    /// </summary>
    public bool CanTriggerUiEvent()
    {
        if (!isDoingStroy)
            return true;

        if (currStep != null && !currStep.isStart)
            return false;

        currGuideEvent = currStep.IsTouchRightArea(ref currStepTrigerUiEvent);
        DoGuideEvent();
        return currStepTrigerUiEvent;
    }
    private void DoStep(BaseGuideStep step)
    {

        if (step == null)
            return;
        // Start can return EFinish at once, which advances through FinishCurrSubStep and
        // DisplayStroy recursively to the next step.
        currGuideEvent = step.Start(guideRes);
        DoGuideEvent();
    }

    public void FinishCurrSubStep()
    {
        currStep.isFinish = true;
        iStroyIndex++;

        DisplayStroy();
    }
}
#endregion
