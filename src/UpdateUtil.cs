/*
 * Status codes for the update flow, plus helpers that split the dotted sections string and create
 * the local resource folders.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal class UpdateUtil
{
	public static int STATUS_CODE_NULL = 0;
	public static int MAX_BYTE = 65536;
	public static int STATUS_CHECK_UPDATE = 1;
	public static int STATUS_START = 2;
	public static int STATUS_REQ_FILE = 3;
	public static int STATUS_SEND_FILE = 4;
	public static int STATUS_WAIT_DATA = 5;
	public static int STATUS_SEND_FINISH = 6;
	public static int STATUS_COMPLETE = 7;
	public static int STATUS_CODE_REQUIRE_ERROR = -5;
	public static int STATUS_CODE_DELAY_ERROR = -4;
	public static int STATUS_CODE_NETWORK_ERROR = -3;
	public static int STATUS_CODE_FILE_ERROR = -2;
	public static int STATUS_CODE_ERROR = -1;
	public static int STATUS_CODE_OK = 1;
	public static int STATUS_CODE_SEND = 2;
	public static int STATUS_CODE_FINISH = 4;
	public static int STATUS_CODE_TIPSGUI1 = 5;
	public static int STATUS_CODE_TIPSGUI2 = 6;
	public static int STATUS_CODE_TIPS_UPDATE_CLIENT = 7;
	public static int STATUS_CODE_TIPS_UPDATE_RESOURCE = 8;
	public static int UPDATE_DOWNLOAD = 1;
	public static int UPDATE_TIPS = 2;
	public static int UPDATE_URL = 3;
	public static int UPDATE_SDK = 4;
	public static int TYPE_NO = 0;
	public static int TYPE_CLIENT = 1;
	public static int TYPE_RESOURCE = 2;

	/// <summary>
	/// Splits on '.' and sorts the pieces as text, not as numbers: "0.30.10" gives ["0","10","30"].
	/// An empty string yields one empty entry, and a null argument throws before the split.
	/// </summary>
	public static string[] HandleSectionsString(string sections)
	{
		string[] array = sections.Split(new char[]
		{
			'.'
		});
		if (array != null)
		{
			List<string> list = new List<string>(array);
			list.Sort();
			string[] result = list.ToArray();
			return result;
		}
		return null;
	}

	/// <summary>
	/// Directory.CreateDirectory makes any missing parents and leaves existing folders alone, so
	/// calling this again changes nothing. client/ holds the fl_N.dat lists that
	/// UpdateSectionResourceManager checks and writes. Entries 0, 1 and 2 of Config.LANGUAGES are
	/// used, so that array must have at least three.
	/// </summary>
	public static void SetupDir()
	{
		Directory.CreateDirectory(Resource.S_DIR);
		Directory.CreateDirectory(Resource.S_DIR + "ef/");
		Directory.CreateDirectory(Resource.S_DIR + "ef/cm");
		Directory.CreateDirectory(Resource.S_DIR + "ef/sk");
		Directory.CreateDirectory(Resource.S_DIR + "au/");
		Directory.CreateDirectory(Resource.S_DIR + "au/ui");
		Directory.CreateDirectory(Resource.S_DIR + "i/");
		Directory.CreateDirectory(Resource.S_DIR + "i/" + Config.LANGUAGES[1]);
		Directory.CreateDirectory(Resource.S_DIR + "i/" + Config.LANGUAGES[2]);
		Directory.CreateDirectory(Resource.S_DIR + "i/" + Config.LANGUAGES[0]);
		Directory.CreateDirectory(Resource.S_DIR + "sc/");
		Directory.CreateDirectory(Resource.S_DIR + "sc/m");
		Directory.CreateDirectory(Resource.S_DIR + "a/");
		Directory.CreateDirectory(Resource.S_DIR + "d/");
		Directory.CreateDirectory(Resource.S_DIR + "d/" + Config.LANGUAGES[1]);
		Directory.CreateDirectory(Resource.S_DIR + "d/" + Config.LANGUAGES[2]);
		Directory.CreateDirectory(Resource.S_DIR + "d/" + Config.LANGUAGES[0]);
		Directory.CreateDirectory(Resource.S_DIR + "o/");
		Directory.CreateDirectory(Resource.S_DIR + "s/");
		Directory.CreateDirectory(Resource.S_DIR + "client/");
		Directory.CreateDirectory(Resource.S_DIR + "bt/");
		Directory.CreateDirectory(Resource.S_DIR + "sk/");
	}
}
