/*
 * Handles GM commands typed as text starting with '$'. The first command seen with no list loaded
 * is stored, list request 4000 is sent, and HandleGMListMessage parses the reply into gm and
 * replays the stored command. Once the list is loaded, "area" and "help" are handled locally.
 * Other commands are matched by name, their parameters are type-checked, and they are sent as
 * message 4001 carrying the matched item id. Replies arrive through the Handle*Message methods
 * with isreq false. A list reply of -1 is stored in resultOfList and stops all GM handling until
 * ClearGM.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class GMSystemManager
{
    /// <summary>
    /// Stays null until a list reply with result 0 has been parsed.
    /// </summary>
    private GM gm = null;
    /// <summary>
    /// Set by IsValidGMCommand to the matched item's id and read when message 4001 is built, so
    /// validation must come before building the message.
    /// </summary>
    private int tempId;
    /// <summary>
    /// 获取GM列表的结果类型
    /// </summary>
    private short resultOfList = 0;
    /// <summary>
    /// 获取GM列表前，最后输入的GM命令
    /// </summary>
    private string lastCommand = null;
    /// <summary>
    /// 获取GM列表前，最后输入的GM命令是否使用了‘\u001F’作为分割符
    /// </summary>
    private bool lastSep = false;
    /// <summary>
    /// 判断是否为GM调试信息，以及是否满足GM基础命令格式
    /// </summary>
    /// <returns></returns>
    public bool IsGMInfo(string str, bool sepFlag = false)
    {
        bool isTrue = false;
        char sep = sepFlag ? ' ' : '\u001F';
        if(str.Trim().StartsWith("$"))//通过是否以$开头判断是否是gm命令
        {
            Regex regex = new Regex(@"\s+");
            // Runs of whitespace collapse to one space. This collapsed text is both stored for
            // replay and sent to the server.
            str = regex.Replace(str, " ");
            // A nonzero resultOfList means the list request was refused, so the input is not
            // handled and any pending command is dropped.
            if (resultOfList == 0)
            {
                if (gm == null)
                {
                    lastCommand = str;
                    lastSep = sepFlag;
                    // Returns true after requesting the list, so the caller treats the text as
                    // consumed while the reply is pending.
                    HandleGMListMessage(true, null);
                    MessageHandler.EnableSendingStatus(14000);
                    isTrue = true;
                }
                else
                {
                    string command = str.Substring(1);
                    if (command.Trim().Equals("area", StringComparison.CurrentCultureIgnoreCase))//显示区域切换界面
                    {
                        isTrue = true;
                    }
                    else if (command.Trim().Equals("help", StringComparison.CurrentCultureIgnoreCase))//显示GM命令界面
                    {
                        Control.guiManager.OpenGUI(new GMMainGUI(gm, this));
                        isTrue = true;
                    }
                    else if (IsValidGMCommand(command.Trim(), sep))
                    {
                        Message msg = new Message(4001);
                        msg.PutInt(tempId);
                        // The full text, including the '$', is sent along with the item id.
                        msg.PutString(str);
                        HandleGMExecMessage(true, msg);
                        msg = null;
                        isTrue = true;
                    }
                    // Clearing the pending command here means the replay from HandleGMListMessage
                    // runs only once.
                    lastCommand = null;
                    lastSep = false;
                }
            }
            else
            {
                lastCommand = null;
                lastSep = false;
            }
        }
        return isTrue;
    }
    /// <summary>
    /// 当玩家切换角色时，清除GM列表信息
    /// </summary>
    public void ClearGM()
    {
        // Resetting both fields makes the next '$' input fetch the list again.
        gm = null;
        resultOfList = 0;
    }
    /// <summary>
    /// 检测是否有效的GM命令，并且返回对应的函数定义
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public bool IsValidGMCommand(string str,char sep)
    {
        bool isTrue = false;
        int sepIndex = str.IndexOf(sep);
        string cmdName = null;
        string cmdParam = null;
        bool bContinue = true;
        if (sepIndex == -1)
        {
            cmdName = str;
        }
        else
        {
            cmdName = str.Substring(0, sepIndex);
            cmdParam = str.Substring(sepIndex+1);
        }
        for (int i = 0; i < gm.GMGroupList.Count; i++)
        {
            GMGroup group = gm.GMGroupList[i];
            if (bContinue)
            {
                for (int j = 0; j < group.GMItemList.Count; j++)
                {
                    GMItem item = group.GMItemList[j];
                    if (cmdName.Equals(item.name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        tempId = item.id;
                        // A format with no space means the command takes no parameters, and any
                        // text after the name is ignored.
                        if (item.format.IndexOf(' ') == -1)
                        {
                            isTrue = true;
                        }
                        else
                        {
                            isTrue = validateParams(cmdParam, item, sep);
                        }
                        bContinue = false;
                        break;
                    }
                }
            }
            else
            {
                break;
            }
            
        }
        return isTrue;
    }
    /// <summary>
    /// 验证参数，如果不匹配则弹出相应提示框
    /// </summary>
    /// <param name="cmdParam"></param>
    /// <returns></returns>
    private bool validateParams(string cmdParam, GMItem gmItem, char sep)
    {
        if (cmdParam == null)
        {
            Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("命令提示：\n{0}"), gmItem.format), null));
            return false;
        }
        bool result = true;
        string[] param = cmdParam.Split(sep);
        string validateParam = gmItem.param;
        string[] validateParams = validateParam.Split(' ');
        if (param.Length != validateParams.Length)
        {
            result = false;
            Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("命令提示：\n{0}"), gmItem.format), null));
        }
        else
        {
            string intPattern = @"^([+-]?)\d+$";//匹配带符号整数
            Regex intReg = new Regex(intPattern);
            // Accepts any text with no double quotes, or a brace-wrapped, comma-separated list of
            // "key":value pairs.
            string jsonPattern = @"(^[^""]*$)|(^{("".+?"":.+?,)*("".+?"":.+?)}$)";
            Regex jsonReg = new Regex(jsonPattern);
            string floatPattern = @"^([+-]?)[0-9]*(?:\.[0-9]*)?$";//匹配带符号小数
            Regex floatReg = new Regex(floatPattern);
            for(int i = 0; i < validateParams.Length; i++)
            {
                switch (int.Parse(validateParams[i]))
                {
                    case 0://整数
                        if (!intReg.IsMatch(param[i]))
                        {
                            result = false;
                        }
                        break;
                    case 1://json
                        if (!jsonReg.IsMatch(param[i]))
                        {
                            result = false;
                        }
                         break;
                    case 2://小数
                        if (!floatReg.IsMatch(param[i]))
                        {
                            result = false;
                        }
                        break;
                    default:
                        result = false;
                        break;
                 }
                 if (!result)
                 {
                     Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("命令提示：\n{0}"), gmItem.format), null));
                 }
            }
        }
        return result;
    }
    /// <summary>
    /// GM命令发送和回应
    /// </summary>
    /// <param name="isreq"></param>
    /// <param name="msg"></param>
    public void HandleGMExecMessage(bool isreq, Message msg)
    {
        if (isreq)
        {
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                string json = msg.GetString();
                Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format(S._("返回的json：\n{0}"), json), null));
            }
        }
    }
    /// <summary>
    /// 获取GM请求信息
    /// </summary>
    /// <param name="isreq"></param>
    /// <param name="msg"></param>
	public void HandleGMListMessage(bool isreq, Message msg)
	{
	    if (isreq)
	    {
	        Message message = new Message(4000);
			message.Send ();
            message = null;
	    }
	    else
	    {
	        short result = msg.GetShort();
	        switch (result)
	        {
	            case 0:
	                gm = new GM();
	                short groupCount = msg.GetShort();
	                for (short i = 0; i < groupCount; i++)
	                {
	                    GMGroup group = new GMGroup();
	                    group.id = msg.GetInt();
	                    group.name = msg.GetString();
	                    short itemCount = msg.GetShort();
	                    for (short j = 0; j < itemCount; j++)
	                    {
	                        GMItem item = new GMItem();
	                        item.id = msg.GetInt();
	                        item.name = msg.GetString();
	                        item.name_desc = msg.GetString();
	                        item.format = msg.GetString();
	                        item.func = msg.GetString();
	                        item.param = msg.GetString();
	                        group.GMItemList.Add(item);
	                    }
	                    gm.GMGroupList.Add(group);
	                }

                    // Replays the command that triggered the request. gm is set now, so IsGMInfo
                    // takes the execute path and does not request the list again.
                    if (lastCommand != null)
                    {
                        IsGMInfo(lastCommand, lastSep);
                    }
	                break;
	            case -1://角色还没创建
                    // Only -1 is stored. Other nonzero codes leave gm null, so the next '$' input
                    // sends a new list request.
                    resultOfList = result;
	                break;
	            default:
	                break;
	        }
	    }
	}
}
