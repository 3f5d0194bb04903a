using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class DeviceInterface
{
	[DllImport("__Internal")]
	private static extern string _Call(string cmd, string parm1, string parm2, string parm3, string parm4, string parm5, string parm6);
	
	public static string Call(string cmd, 
		string parm1, string parm2, string parm3, string  parm4, string parm5, string parm6)
	{
		string resultStr = string.Empty;
		
		#if UNITY_IPHONE && !UNITY_EDITOR
		resultStr = _Call(cmd, parm1, parm2, parm3, parm4, parm5, parm6);
		#endif 
		
		#if UNITY_ANDROID && !UNITY_EDITOR // call Android native

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//要注意这个package的路径
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");//uniyt提供的android中与Java对接的类
		//调用java类中声明的call方法
		resultStr = jo.Call<string>("call", cmd, parm1, parm2, parm3, parm4, parm5, parm6);
		#endif

		return resultStr;
	}
	
	public static void Login()
	{
		Call("Login", string.Empty,  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static void Logout()
	{
		Call("Logout", string.Empty,  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static void Pay(string parm1, string parm2, string parm3, string parm4, string parm5, string parm6)
	{
		Call("Pay", parm1, parm2, parm3, parm4, parm5, parm6);
	}
	
	public static string GetMetaData(string key)
	{	
        return Call("GetMetaData", key, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}

    public static void CallURL(string type)
    {
        Call("CallURL", type, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }
    
	
	public static void InstallClient(string name)
	{
		Call("InstallClient", name, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}

    private static void AutoInstall(string filename)
    {
        string filepath = Resource.S_DIR + "client/" + filename;
        Call("AutoInstall", filepath, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

	public static string[] GetDeveiceInfo()
	{
		string[] infos = new string[5]{"2.3","wifi","wcdma","cmcc","cn"};
            infos[0] = Call("GetOS", string.Empty,  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            infos[1] = Call("GetNetworkType", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            infos[2] = Call("Get3GType", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            infos[3] = Call("GetProvider", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            infos[4] = Call("GetArea", string.Empty,  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		return infos;
	}
	
	public static string IsJailbroken()
	{
		return Call("IsJailbroken", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static bool CheckSDcard()
	{
        string ischeck = Call("CheckSDcard", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        return ischeck.Equals("true") ? true : false;
	}
	
	public static string GetSDDir()
	{
		return  Call("GetSDDir", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static bool GetWifiConnect()
	{
        string flag = Call("GetWifiConnect", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        return flag.Equals("true") ? true : false;
	}

	public static void NotiInfo(String info)
	{
		Call("NotiInfo", info,  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	// 退出SDK界面
	public static void ExitSDKUI()
	{
		Call("ExitSDKUI", string.Empty,  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	// 退出游戏
	public static void ExitSDK()
	{
		Call("ExitSDK", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static void SetServer(string data1, string data2)
	{
		Call("SetServer", data1, data2, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static void TransData(string d1, string d2, string d3, string d4, string d5, string d6)
	{
		Call("TransData", d1, d2, d3, d4, d5, d6);
	}
	
	public static void NotiInfo()
	{
		string dateDir = Resource.S_DIR + "d/noti_" + Config.language+".dat";
		if (!File.Exists(dateDir))
		{
            dateDir = Resource.S_DIR + "d/noti.dat";
            if (!File.Exists(dateDir))
            {
                return;
            }
		}
		StreamReader sr = new StreamReader(dateDir);
		if (sr != null)
		{
			List<String> list = new List<String>();
			string line;
			while ((line = sr.ReadLine()) != null)
			{
                list.Add(line);
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < list.Count; i++)
			{
				sb.Append(list[i]).Append("#");
			}
			line = null;
			list = null;
			sr.Close();
            string info = sb.ToString();
            if (info.Length == 0)
            {
                return;
            }
            info = info.Substring(0, info.Length - 1);
            //发送android消息
			Call("NotiInfo", info, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		}
	}
	
	public static void InstallService()
	{
		Call("InstallService", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static void FBPlugins(String serverid, String roleid, string ext)
	{
		Call("FBPlugins", serverid, roleid, ext, string.Empty, string.Empty, string.Empty);
	}
	
	public static void ShowAD(int type, String ext)
	{
		Call("ShowAD", type.ToString(), ext, string.Empty, string.Empty, string.Empty, string.Empty);
    }
	
	public static void EventCount(String eventid, string ext)
	{
		Call("EventCount", eventid, ext, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static string GetInstallFlag()
	{
		return Call("GetInstallFlag", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static string GetDeviceID()
	{
		return Call("GetDeviceID", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public static bool CheckClient(string type)
	{
        string ischeck = Call("CheckClient", type, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        return ischeck.Equals("true") ? true : false;
	}
	
	public static void Share(string title, string msgTitle, string msgText, string imgPath)
	{
		Call("Share", title, msgTitle, msgText , imgPath, string.Empty, string.Empty);
	}
	
	public static string GetCountry()
    {
        return Call("GetCountry", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }
	
	public static string GetSDKData(String key){
		 return Call("GetSDKData", key, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}

    public static string AnySDK_GetChannelID()
    {
        return null;
    }
}
