/*
 * Downloads resource sections gated by player level and tracks the reward for each level. Setting
 * status to STATUS_CHECK_SECTION makes Update find the sections, up to the player's level, whose
 * fl_N.dat is missing, and open a download question. DownloadSectionResource instead queues one
 * section directly. Update then runs two phases. First it fetches each section's list file into
 * fl_N_bak.dat and parses it into fileList. Then it fetches every listed file into S_DIR, one
 * coroutine at a time, paced by download_status. At the end the lists are renamed to .dat and
 * reward status is refreshed; INIT and ReceiveReward handle the reward messages, and OnGUI draws
 * progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class UpdateSectionResourceManager : MonoBehaviour
{
	public static int STATUS_NULL = 0;
	public static int STATUS_CHECK_SECTION = 1;
	public static int STATUS_DOWNLOAD_FILELIST = 2;
	public static int STATUS_DOWNLOAD_FILE = 3;
	/// <summary>
	/// These three values belong to download_status, a separate field from status, so sharing
	/// numbers with the constants above causes no clash.
	/// </summary>
	public static int STATUS_DOWNLOAD = 0;
	public static int STATUS_DOWNLOADING = 1;
	public static int STATUS_DOWNLOADED = 2;
	public static int status = STATUS_NULL;
	/// <summary>
	/// Update acts only when this is STATUS_DOWNLOADING and flips it to STATUS_DOWNLOAD before
	/// starting a coroutine. DownloadToLocal sets it back when it ends, so at most one download
	/// started here is in flight.
	/// </summary>
	public static int download_status = STATUS_DOWNLOAD;
	public static bool isNeedShowProcessingBar = false;
	/// <summary>
	/// Level chosen in DownloadSectionResource, used for the reward lookup and the completion tip;
	/// -1 means none.
	/// </summary>
	public static int currentDownloadFilelevel = -1;
	/// <summary>
	/// Indexes sections_str during the list phase and fileList during the file phase; it is set
	/// back to 0 between the two.
	/// </summary>
	private int current_file_index = 0;
	public int fileCount = 0;
	/// <summary>
	/// fileSize sums the total on each list's second line; fileCurrentSize sums the bytes actually
	/// received.
	/// </summary>
	public int fileSize = 0;
	public int fileCurrentSize = 0;
	/// <summary>
	/// Holds indices into Control.updateManager.sections, not levels; it runs parallel to
	/// sections_str by position.
	/// </summary>
	private List<int> sections = new List<int>();
	private List<string> sections_str = new List<string>();
	private List<MyFileInfo> fileList = new List<MyFileInfo>();
	private List<string> localFileListNums;
	/// <summary>
	/// Keyed by level, so a reply that repeats a level makes Dictionary.Add throw.
	/// </summary>
	public Dictionary<int, ResReward> resRewards = new Dictionary<int, ResReward>();
	public static int rewardLevel = 0;

	/// <summary>
	/// The end of each phase sets sections_str, fileList and sections to null, so this must run
	/// before a new download reuses them.
	/// </summary>
	public void Reset()
	{
		this.sections = new List<int>();
		this.sections_str = new List<string>();
		this.current_file_index = 0;
		this.fileList = new List<MyFileInfo>();
		this.fileCount = 0;
		this.fileSize = 0;
		this.fileCurrentSize = 0;
		UpdateSectionResourceManager.currentDownloadFilelevel = -1;
	}

	private void Start()
	{
	}

	private void OnGUI()
	{
		if (UpdateSectionResourceManager.isNeedShowProcessingBar)
		{
			GUI.matrix = GUIManager.gui_matrix;
			if (UpdateSectionResourceManager.status == UpdateSectionResourceManager.STATUS_DOWNLOAD_FILELIST)
			{
				// sections_str becomes null when the list phase ends, hence this check.
				if (this.sections_str != null)
				{
					MyGUI.Label(Control.rectTips, string.Format(S._("正在初始化列表文件({0}/{1})"), this.current_file_index + 1, this.sections_str.Count), CommonText.str24middleStyles[0]);
				}
			}
			else if (UpdateSectionResourceManager.status == UpdateSectionResourceManager.STATUS_DOWNLOAD_FILE)
			{
				GUI.Label(Control.rectTips, string.Format(S._("下载：{0}M / {1}M"), this.GetCurrentSendSizeString(), this.GetMaxSendSizeString()), CommonText.str24middleStyles[0]);
				float currentSend = this.GetCurrentSend100();
				Graphics.DrawProcessingBar(Control.rectBG, Control.rectBar, Control.rectSpirit, currentSend, 100f);
				MyGUI.Label(Control.rectLoadPercent, (int)currentSend + "%", CommonText.str20middleStyles[0]);
			}
		}
	}

	/// <summary>
	/// Both sizes are used as double, so 3,145,728 of 6,291,456 bytes gives 50. With fileSize 0 the
	/// division is 0/0, NaN passes the cap check and NaN is returned.
	/// </summary>
	public float GetCurrentSend100()
	{
		float num = (float)(this.GetCurrentSendSize() / this.GetMaxSendSize() * 100.0);
		if (num > 100f)
		{
			num = 100f;
		}
		return num;
	}

	public string GetCurrentSendSizeString()
	{
		// This caps the stored counter itself, so later GetCurrentSend100 calls also see the
		// capped value; 2,621,440 bytes prints as "2.50".
		if (this.fileCurrentSize > this.fileSize)
		{
			this.fileCurrentSize = this.fileSize;
		}
		return ((float)this.fileCurrentSize / 1048576f).ToString("f2");
	}

	public double GetCurrentSendSize()
	{
		return (double)this.fileCurrentSize;
	}

	public string GetMaxSendSizeString()
	{
		return ((float)this.fileSize / 1048576f).ToString("f2");
	}

	public double GetMaxSendSize()
	{
		return (double)this.fileSize;
	}

	public int GetCurrentFileNum()
	{
		return this.current_file_index;
	}

	public int GetMaxFileNum()
	{
		return this.fileCount;
	}

	private void Update()
	{
		if (UpdateSectionResourceManager.status == UpdateSectionResourceManager.STATUS_NULL)
		{
		}
		else
		{
			if (UpdateSectionResourceManager.status == UpdateSectionResourceManager.STATUS_CHECK_SECTION)
			{
				// status is cleared first so the check runs once per request, whatever the
				// outcome.
				UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_NULL;
				this.Reset();
				// num is the index of the highest section at or below the player's level, or -1,
				// in which case the loop runs zero times.
				int num = this.UpdateSectionResource(PlayerManager.player.iLevel);
				for (int i = 0; i <= num; i++)
				{
					if (this.IsNeedDownloadRes(i))
					{
						this.sections.Add(i);
					}
				}
				if (this.sections.Count > 0)
				{
					for (int j = 0; j < this.sections.Count; j++)
					{
						// These are server names; DownloadToLocal saves each as fl_N_bak.dat
						// locally.
						this.sections_str.Add("fl_" + this.sections[j] + ".txt");
					}
					Control.guiManager.OpenGUI(new QuestionGUI(S._("根据目前等级，检测到强制资源更新，要继续游戏，必须下载！"), new UpdateResourceQuestion(), S._("下载"), S._("退出游戏"), false, -1f, true));
				}
				else
				{
					UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_NULL;
				}
				return;
			}
			if (UpdateSectionResourceManager.status == UpdateSectionResourceManager.STATUS_DOWNLOAD_FILELIST)
			{
				if (UpdateSectionResourceManager.download_status == UpdateSectionResourceManager.STATUS_DOWNLOAD)
				{
					// A coroutine is still running; wait for it to hand control back.
					return;
				}
				if (UpdateSectionResourceManager.download_status == UpdateSectionResourceManager.STATUS_DOWNLOADING)
				{
					UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOAD;
					// All lists are fetched, so switch to the file phase and leave download_status
					// at STATUS_DOWNLOADING so the next frame starts file 0.
					if (this.current_file_index >= this.sections_str.Count)
					{
						this.sections_str.Clear();
						this.sections_str = null;
						this.current_file_index = 0;
						UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_DOWNLOAD_FILE;
						UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOADING;
					}
					else
					{
						base.StartCoroutine(this.DownloadToLocal());
					}
					return;
				}
			}
			else if (UpdateSectionResourceManager.status == UpdateSectionResourceManager.STATUS_DOWNLOAD_FILE)
			{
				if (UpdateSectionResourceManager.download_status == UpdateSectionResourceManager.STATUS_DOWNLOAD)
				{
					return;
				}
				if (UpdateSectionResourceManager.download_status == UpdateSectionResourceManager.STATUS_DOWNLOADING)
				{
					UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOAD;
					// Every listed file has been written.
					if (this.current_file_index >= this.fileList.Count)
					{
						this.fileList.Clear();
						this.fileList = null;
						for (int k = 0; k < this.sections.Count; k++)
						{
							// The lists become .dat only after all files are on disk, so if the
							// run stops partway IsNeedDownloadRes still reports those sections as
							// missing.
							File.Move(Resource.S_DIR + "client/fl_" + this.sections[k] + "_bak.dat", Resource.S_DIR + "client/fl_" + this.sections[k] + ".dat");
						}
						this.sections.Clear();
						this.sections = null;
						UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_NULL;
						UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOAD;
						// The fight UI is restored only on the path that showed the progress bar.
						if (Control.fightGUI != null && UpdateSectionResourceManager.isNeedShowProcessingBar)
						{
							Control.fightGUI.HideAllUI--;
							Control.inputManager.HideJoystickTex(false);
						}
						ResReward resReward;
						// These are the values CheckStatus gives when the local list is present: 0
						// if unclaimed, 2 if claimed.
						if (this.resRewards.TryGetValue(UpdateSectionResourceManager.currentDownloadFilelevel, out resReward))
						{
							if (resReward.received == 0)
							{
								resReward.status = 0;
							}
							else
							{
								resReward.status = 2;
							}
						}
						// On the bar path currentDownloadFilelevel is not cleared here; the next
						// Reset does that.
						if (UpdateSectionResourceManager.isNeedShowProcessingBar)
						{
							Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("分段资源已更新完"), Color.green, false));
							UpdateSectionResourceManager.isNeedShowProcessingBar = false;
						}
						else
						{
							Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("等级【{0}】分段资源已下载完。"), UpdateSectionResourceManager.currentDownloadFilelevel), Color.green, false));
							UpdateSectionResourceManager.currentDownloadFilelevel = -1;
						}
						// Runs after the renames, so the reload reads the new .dat lists.
						AssetManager.Instance.ClearFailedAssetList();
						Control.InitAssetDir();
						Resource.LoadAllResourcesNameFromDat();
					}
					else
					{
						base.StartCoroutine(this.DownloadToLocal());
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// Counts the leading entries whose number is at most level and returns that count minus one.
	/// With sections ["0","10","20"] and level 15, the count is 2 and the result is 1. With fewer
	/// than two entries the result is 0, and int.Parse throws on a non-numeric entry.
	/// </summary>
	public int UpdateSectionResource(int level)
	{
		if (Control.updateManager.sections.Length < 2)
		{
			return 0;
		}
		int num = 0;
		for (int i = 0; i < Control.updateManager.sections.Length; i++)
		{
			if (int.Parse(Control.updateManager.sections[i]) <= level)
			{
				num++;
			}
			else
			{
				break;
			}
		}
		return num - 1;
	}

	/// <summary>
	/// A leftover fl_N_bak.dat does not count; only the final .dat marks a section as present.
	/// </summary>
	public bool IsNeedDownloadRes(int fileIndex)
	{
		string path = Resource.S_DIR + "client/fl_" + fileIndex + ".dat";
		return !File.Exists(path);
	}

	private IEnumerator DownloadToLocal()
	{
		string url = null;
		string fileName = null;
		if (UpdateSectionResourceManager.status == UpdateSectionResourceManager.STATUS_DOWNLOAD_FILELIST)
		{
			// sections_str and sections are read at the same index, so the two lists must stay
			// parallel.
			url = UpdateManager.DOWNLOAD_URL + Control.updateManager.resourceRootDir + "/android/" + this.sections_str[this.current_file_index];
			fileName = Resource.S_DIR + "client/fl_" + this.sections[this.current_file_index] + "_bak.dat";
		}
		else
		{
			url = UpdateManager.DOWNLOAD_URL + Control.updateManager.resourceRootDir + "/android/" + this.fileList[this.current_file_index].name;
			// The list name is a relative path used both in the URL and under S_DIR. File.Create
			// does not make folders, so its folder must already exist, as SetupDir provides.
			fileName = Resource.S_DIR + this.fileList[this.current_file_index].name;
		}
		// Only spaces are escaped; the rest of the path goes into the URL as it is.
		url = url.Replace(" ", "%20");
		WWW www = new WWW(url);
		// Suspends the coroutine until the request finishes or fails.
		yield return www;
		if (www.error == null)
		{
			byte[] temp_bytes = www.bytes;
			int temp_length = temp_bytes.Length;
			FileStream fs = File.Create(fileName);
			fs.Write(temp_bytes, 0, temp_length);
			fs.Flush();
			fs.Close();
			if (UpdateSectionResourceManager.status == UpdateSectionResourceManager.STATUS_DOWNLOAD_FILELIST)
			{
				// A list holds the file count, then the total size, then three lines per file:
				// name, md5 and size. With a count of 2, lines_count is 8 and i takes 2 and 5; i
				// only counts entries, and ReadLine moves through the file.
				StringReader sr = new StringReader(Encoding.GetEncoding("utf-8").GetString(temp_bytes));
				int tempFileCount = int.Parse(sr.ReadLine());
				// Count and size add up across all the sections being fetched.
				this.fileCount += tempFileCount;
				this.fileSize += int.Parse(sr.ReadLine());
				int lines_count = tempFileCount * 3 + 2;
				for (int i = 2; i < lines_count; i += 3)
				{
					this.fileList.Add(new MyFileInfo(sr.ReadLine(), sr.ReadLine(), int.Parse(sr.ReadLine())));
				}
			}
			else
			{
				// Progress counts the bytes received, not the size declared in the list.
				this.fileCurrentSize += temp_length;
			}
			temp_bytes = null;
			// The index advances only on success.
			this.current_file_index++;
			UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOADING;
		}
		else
		{
			Debuger.Log(www.error);
			// The index stays put, so the next Update asks for the same file again.
			UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOADING;
		}
	}

	/// <summary>
	/// With isReq true this sends message 4700; otherwise msg is the reply, starting with a short
	/// result code.
	/// </summary>
	public void INIT(bool isReq, Message msg)
	{
		if (isReq)
		{
			Message message = new Message(4700);
			message.Send();
			message = null;
			MessageHandler.EnableSendingStatus(14700);
			return;
		}
		short result = msg.GetShort();
		if (result == 0)
		{
			this.resRewards.Clear();
			// Loaded here because CheckStatus reads it in the loop below.
			this.localFileListNums = Control.updateManager.GetLocalFileListNums();
			// Each entry is id, level, two strings, reward amount and a received byte, read in
			// that order.
			short count = msg.GetShort();
			for (int i = 0; i < (int)count; i++)
			{
				ResReward resReward = new ResReward();
				resReward.id = msg.GetInt();
				resReward.level = msg.GetInt();
				resReward.level_desc = msg.GetString();
				resReward.size_desc = msg.GetString();
				resReward.reward = msg.GetInt();
				resReward.received = msg.GetByte();
				this.resRewards.Add(resReward.level, resReward);
			}
			if (Control.updateManager.sections != null)
			{
				for (int j = 0; j < Control.updateManager.sections.Length; j++)
				{
					ResReward resReward2;
					// CheckStatus gets j, the section index, because localFileListNums is checked
					// by index, while resRewards is keyed by the level value.
					if (this.resRewards.TryGetValue(int.Parse(Control.updateManager.sections[j]), out resReward2))
					{
						this.CheckStatus(j, resReward2);
					}
				}
				IGUI iGUI = Control.guiManager.FindGUI(GUIDef.GUI_RewardMainGUI);
				if (iGUI != null)
				{
					ResourceGUI resourceGUI = ((RewardMainGUI)iGUI).resourceGUI;
					if (resourceGUI != null)
					{
						resourceGUI.SetSideHeight();
					}
				}
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("远程分段资源标识为空！"), Color.red, false));
			}
			return;
		}
		// Result codes other than 0, -1 and -2 are ignored.
		if (result == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化资源奖励请求失败！（错误码：-1）"), Color.red, false));
			return;
		}
		if (result == -2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化资源奖励服务器错误！（错误码：-2）"), Color.red, false));
			return;
		}
	}

	/// <summary>
	/// received 0 with the list present gives 0, and absent gives 1; received 1 with it present
	/// gives 2, and absent gives 3. Other received values keep the current status.
	/// </summary>
	private void CheckStatus(int i, ResReward reward)
	{
		if (reward.received == 0)
		{
			if (this.localFileListNums.Contains(i.ToString()))
			{
				reward.status = 0;
			}
			else
			{
				reward.status = 1;
			}
		}
		else if (reward.received == 1)
		{
			if (this.localFileListNums.Contains(i.ToString()))
			{
				reward.status = 2;
			}
			else
			{
				reward.status = 3;
			}
		}
	}

	/// <summary>
	/// With isReq true this sends message 4701 carrying reward_id; otherwise msg is the reply.
	/// </summary>
	public void ReceiveReward(bool isReq, int reward_id, Message msg = null)
	{
		if (isReq)
		{
			Message message = new Message(4701);
			message.PutInt(reward_id);
			message.Send();
			message = null;
			MessageHandler.EnableSendingStatus(14701);
			return;
		}
		short result = msg.GetShort();
		if (result == 0)
		{
			short count = msg.GetShort();
			for (int i = 0; i < (int)count; i++)
			{
				// Each grant is a byte type and an int amount, applied to the player in order.
				byte valueType = msg.GetByte();
				int value = msg.GetInt();
				PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)valueType, value, 3, "领取资源下载奖励");
			}
			ResReward resReward;
			// The reply does not name the reward, so rewardLevel must already hold the claimed
			// level when the reply arrives.
			if (this.resRewards.TryGetValue(UpdateSectionResourceManager.rewardLevel, out resReward))
			{
				resReward.received = 1;
				resReward.status = 2;
			}
			return;
		}
		if (result == -1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取资源奖励-请求失败！（错误码：-1）"), Color.red, false));
			return;
		}
		if (result == -2)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取资源奖励-服务器错误！（错误码：-2）"), Color.red, false));
			return;
		}
		if (result == -3)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取资源奖励-背包已满！（错误码：-3）"), Color.red, false));
			return;
		}
		if (result == -4)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("领取资源奖励-奖励已领取！（错误码：-4）"), Color.red, false));
			return;
		}
	}

	public void DownloadSectionResource(int level)
	{
		if (Control.updateManager.sections == null)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("连接资源服务器失败！"), Color.red, false));
			return;
		}
		// num stays 0 when no entry matches, and the check below rejects 0, so unknown levels and
		// the first section are both refused. With ["0","10","20"] and level 20, num is 2 and
		// fl_2.txt is queued.
		int num = 0;
		for (int i = 0; i < Control.updateManager.sections.Length; i++)
		{
			if (int.Parse(Control.updateManager.sections[i]) == level)
			{
				num = i;
				break;
			}
		}
		if (num <= 0 || num > Control.updateManager.sections.Length - 1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("不存在该段资源！"), Color.red, false));
		}
		else
		{
			// Reset sets currentDownloadFilelevel to -1, so the level is assigned after it.
			this.Reset();
			this.sections.Add(num);
			this.sections_str.Add("fl_" + num + ".txt");
			UpdateSectionResourceManager.currentDownloadFilelevel = level;
			// The next Update starts the first list download; the bar stays hidden, so completion
			// shows the tip that names the level.
			UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_DOWNLOAD_FILELIST;
			UpdateSectionResourceManager.download_status = UpdateSectionResourceManager.STATUS_DOWNLOADING;
			UpdateSectionResourceManager.isNeedShowProcessingBar = false;
		}
	}
}
