/*
 * Listens to Unity log output and turns each new entry into a text report holding device details,
 * the log type, the current time, the message and the stack trace. Exception entries are sent to
 * the server right away as a Message. Both CaptureLog overloads share the same dictionary of stack
 * traces they have already seen, so a repeated trace is reported only once, and they share
 * debugText, which the coroutine reads. Awake registers the Unity callback, so nothing is captured
 * before it runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ErrorReporter : MonoBehaviour
{
    /// <summary>
    /// Keys are stack traces already handled. The values only count insertions and are never read.
    /// </summary>
    Dictionary<string, int> infoDict = new Dictionary<string, int>();
    private string debugText = string.Empty;

    void Awake() 
    {
        Application.RegisterLogCallback(CaptureLog);
    }

    IEnumerator SendDebugToServer()
    {
        Message msg = new Message(MessageHandler.C2S_ERROR_REPORT);
        msg.PutString(debugText);
        msg.Send();
        msg = null;

        yield return new WaitForSeconds(0.1f);
    }

    void CaptureLog(string condition, string stacktrace, LogType type)
    {
        if (infoDict.ContainsKey(stacktrace))
        {
            return;
        }
        // When the dictionary already holds 51 traces, the 52nd new one empties it first, so older
        // traces can be reported again after that.
        if (infoDict.Count > 50)
        {
            infoDict.Clear();
        }
        // Every log type is recorded here, not only exceptions, so any later entry with the same
        // stack trace is dropped before the exception check below.
        infoDict[stacktrace] = infoDict.Count;

        string line1 = "------------------------------------------------------------------------------\r\n";
        string line2 = SystemInfo.deviceName + "\n" + SystemInfo.operatingSystem + "\n" + SystemInfo.deviceType + "\n" + SystemInfo.deviceModel + "\r\n";
        debugText = line1 + line2 + type + " " + System.DateTime.Now + "\r\n" + condition + "\r\n" + stacktrace;

        if (type == LogType.Exception)
        {
            StartCoroutine(SendDebugToServer());

            if (!Application.isEditor)
            {
                SomethingReallyBadHappened();
            }
        }
    }

    void SomethingReallyBadHappened()
    {
    }

    /// <summary>
    /// Entry point for traces passed in by other code. It always sends, labelling the report as an
    /// exception with a fixed condition line, but it uses the same duplicate filter as the
    /// callback.
    /// </summary>
    public void CaptureLog(string stacktrace)
    {
        if (infoDict.ContainsKey(stacktrace))
        {
            return;
        }
        if (infoDict.Count > 50)
        {
            infoDict.Clear();
        }
        infoDict[stacktrace] = infoDict.Count;

        string line1 = "------------------------------------------------------------------------------\r\n";
        string line2 = SystemInfo.deviceName + "\n" + SystemInfo.operatingSystem + "\n" + SystemInfo.deviceType + "\n" + SystemInfo.deviceModel + "\r\n";
        debugText = line1 + line2 + "Exception " + System.DateTime.Now + "\r\n" + "ComponentEngine" + "\r\n" + stacktrace;
        StartCoroutine(SendDebugToServer());
    }
}
