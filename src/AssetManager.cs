/*
 * Loads Unity asset bundles from disk one at a time, caches them by name with reference counts,
 * and paces character downloads. SetAssetDir indexes every file under a root into file_pool and
 * asset_dirs. LoadAsset resolves a request's path and queues it. Update drains the queue: cached
 * names are answered at once, and the first uncached name starts the Load coroutine, whose
 * doing_event pauses all queue work until it finishes. Once a scene has loaded, Update then
 * advances one step per frame through three BornSync queues in fixed priority. UnLoadAsset frees
 * non-resident assets when their count reaches zero.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Callback contract for one load request; FullPath stays unset until AssetManager resolves it or
/// copies it from a cache hit.
/// </summary>
public abstract class IAssetEvent
{
	private string file_name;
	private string location_dir;

	public abstract bool OnAssetLoad(Asset asset);

	public abstract void OnAssetLoadFailed(string error);

	public IAssetEvent(string file_name)
	{
		this.file_name = file_name;
	}

	//资源的名称
	public string AssetName
	{
		get { return file_name; }
	}

	public string FullPath
	{
		get { return location_dir; }
		set { location_dir = value; }
	}
}

//加载全局共享asset
public class SceneSharedAssetEvent : IAssetEvent
{
	public SceneSharedAssetEvent(string file_name)
		: base(file_name)
	{
	}

	/// <summary>
	/// Splits the bundle into one resident cache entry per object with a reference count of 1.
	/// Materials get ".mat" appended, and each path sits beside the bundle: object "rock" from
	/// ".../sc/SharedSceneAssetBundle" becomes "rock.mat" at ".../sc/rock.mat".
	/// </summary>
	public override bool OnAssetLoad(Asset asset)
	{
		Object[] objs = asset.assset_bundle.LoadAll();
		if(asset != null && objs.Length > 0)
		{
			for(int i=0; i<objs.Length; ++i)
			{
				Asset curr_asset = new Asset();
				curr_asset.asset_name = objs[i].name;
				curr_asset.main_asset = objs[i];
				curr_asset.reference_count = 1;
				// Every entry shares the same bundle object; is_reside keeps UnLoadAsset from ever
				// freeing them.
				curr_asset.assset_bundle = asset.assset_bundle;
				if(objs[i] is Material)
				{
					curr_asset.asset_name+=".mat";
				}
				curr_asset.full_path = Path.GetDirectoryName(asset.full_path)+'/'+curr_asset.asset_name;
				curr_asset.is_reside = true;
				// A later object with the same name replaces the earlier entry.
				AssetManager.Instance.AddAssetToCache(curr_asset);
			}
		}

		return true;
	}

	public override void OnAssetLoadFailed(string error)
	{
	}
}

public class AssetManager : MonoBehaviour
{
	//AssetDirectory
	public List<string> asset_dirs = new List<string>();

	//存储所有待处理文件的完整路径
	private List<string> file_pool = new List<string>();

	//已经从磁盘中读取过的资源将被存储在缓存表中
	private Dictionary<string, Asset> asset_cache = new Dictionary<string, Asset>();

	//无法加载文件列表
	private List<string> failed_asset = new List<string>();

	//正在执行的资源操作
	private IAssetEvent doing_event = null;

	//等待中的资源操作
	private Queue<IAssetEvent> event_list = new Queue<IAssetEvent>();
	/// <summary>
	/// Character loads go through these queues in priority order: local player, then the first
	/// batch, then the other actors.
	/// </summary>
	private Queue<BornSync> localPlayerBornQueue = new Queue<BornSync>();
	private Queue<BornSync> firstBornQueue = new Queue<BornSync>();
	private Queue<BornSync> actorBornQueue = new Queue<BornSync>();
	private Queue<UnLoadEvent> unload_events = new Queue<UnLoadEvent>();
	public bool isLocalPlayerLoaded = false;
	public bool isFirstActorLoaded = false;
	/// <summary>
	/// Created in the constructor and shared by every instance.
	/// </summary>
	public static CharacterDownloader characterDownloader ;
    public const string url_head = "file://";
    public AssetManager()
	{
		// instance always points at the most recently constructed AssetManager.
		instance = this;
		characterDownloader = new CharacterDownloader();
	}
	
	private class UnLoadEvent
	{
		public string asset_name;
		public bool need_gc;

		public UnLoadEvent(string asset_name, bool need_gc)
		{
			this.asset_name = asset_name;
			this.need_gc = need_gc;
		}
	}

	private static AssetManager instance = null;
	public static AssetManager Instance
	{
		get
		{
			return instance;
		}
	}

	//向缓存列表中添加asset
	public void AddAssetToCache(Asset asset)
	{
		// Overwrites an existing entry without changing the old entry's reference count.
		if(asset_cache.ContainsKey(asset.asset_name))
		{
			asset_cache[asset.asset_name] = asset;
		}
		else
		{
			asset_cache.Add(asset.asset_name, asset);
		}
	}

	//清除无法加载的列表
	public void ClearFailedAssetList()
	{
		failed_asset.Clear();
	}

	//设置图片资源位置
	public void SetAssetDir(string dir)
	{
		// Both lists are cleared first, so an invalid dir leaves them empty.
		if(file_pool != null)
		{
			file_pool.Clear();
		}

		if(asset_dirs != null)
		{
			asset_dirs.Clear();
		}

		if(dir == null || dir.Length<1 || !Directory.Exists(dir))  //非法路径
		{
			Debuger.LogError(string.Format("未找到资源目录:{0}", dir));
			return;
		}
		// A trailing separator keeps later concatenations such as target_dir + name well formed.
		if(!dir.EndsWith("/") && !dir.EndsWith("\\"))
		{
			//警告自动为路径添加“/”
			dir += "/";
		}
		
		string[] s_ary,f_ary = null;

		// Subdirectories are found recursively, but GetFiles is not recursive, so each file is
		// added to file_pool once; the root is added last.
		s_ary = Directory.GetDirectories(dir,"*",SearchOption.AllDirectories);
		for(int i=0;i<s_ary.Length;i++)
		{
			if(!s_ary[i].EndsWith("/") && !s_ary[i].EndsWith("\\"))
			{
				//警告自动为路径添加“/”
				s_ary[i] += "/";
            }
			f_ary = Directory.GetFiles(s_ary[i]);
			foreach(string file in f_ary)
			{
				file_pool.Add(file);
			}
			asset_dirs.Add(s_ary[i]);
		}

		//文件加入路径表中
		f_ary = Directory.GetFiles(dir);
		foreach(string file in f_ary)
		{
			file_pool.Add(file);
		}

		//资源根目录也添加
		asset_dirs.Add(dir);

        //添加scene全局共享的资源
        LoadAsset(new SceneSharedAssetEvent("SharedSceneAssetBundle"), Resource.S_DIR + "sc/" );
    }

	//文件池中是否存在该文件
	public bool HasFile(string file)
	{
		// Matches by substring of the full path, so "ab" would also match ".../cab.txt".
		return file_pool.Exists(delegate(string item) 
		{
			return item.Contains(file);
		});
	}

	//移除路径
	public void RemoveAssetDir(string dir)
	{
		asset_dirs.Remove(dir);
	}

	//获取指定资源的全路径
	public string GetAssetPath(string asset_name)
	{
		// Searches the disk on every call rather than file_pool; the first match in asset_dirs
		// order wins, and null means no match.
		for(int i=0; i < asset_dirs.Count; ++i)
		{
			string[] files = Directory.GetFiles(asset_dirs[i], asset_name, SearchOption.AllDirectories);
			if(files.Length > 0)
			{
				return files[0];
			}
		}

		return null;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// If there are running events, return.
		if(doing_event != null)
		{
			return;
		}
		
		// StartCoroutine runs Load up to its first yield at once, setting doing_event, so the
		// break leaves the rest queued until Load ends.
		while(event_list.Count > 0)
		{
			IAssetEvent asset_req = event_list.Dequeue();
			if(asset_cache.ContainsKey(asset_req.AssetName))
			{
				Asset asset = asset_cache[asset_req.AssetName];
				asset_req.FullPath = asset.full_path;
				bool result = asset_req.OnAssetLoad(asset);
				asset.reference_count++;
			}
			else
			{
				//开始独立任务迭代处理资源首次加载操作
				StartCoroutine(Load(asset_req));
				break;
			}
		}

		// Born queues wait until a scene manager exists, isn't loading, and reports completion.
		if(Control.sceneManager == null || Control.sceneManager.isLoadingScene()	) 
		{
			return;
		}		
		if(!Control.sceneManager.isLoadingSceneCompleted)
		{
			return;
		}

		// Each return makes sure only one queue advances per frame.
		if(localPlayerBornQueue.Count > 0)
		{
			LoadCharacterBornQueue(localPlayerBornQueue);
			return;
		}

		// The first batch waits for isLocalPlayerLoaded; draining it marks isFirstActorLoaded and
		// notifies actorManager.
		if(isLocalPlayerLoaded && firstBornQueue.Count>0)
		{
			LoadCharacterBornQueue(firstBornQueue);
			if(firstBornQueue.Count <= 0)
			{
				isFirstActorLoaded = true; 
				Control.actorManager.HandleFinishFirstBorn();
			}			
			return;
		}

		if(actorBornQueue.Count>0)
		{
			LoadCharacterBornQueue(actorBornQueue);
			return;
		}

		if(doing_event != null && event_list.Count<1)
		{
			return;
		}
	}

	/// <summary>
	/// Works on the head item in two phases. The first visit starts a download and sets isload.
	/// Later visits wait for characterDownloader.IsDone, then hand over the object and dequeue.
	/// Only one download is in flight at a time.
	/// </summary>
	private void LoadCharacterBornQueue(Queue<BornSync> bornQueue)
	{
		BornSync bornSync = bornQueue.Peek();
		if(!bornSync.isload)
		{
			// Military syncs that aren't mount syncs skip downloading in two cases: the local
			// player's own data, which is applied in place with rim colours, and a real id that
			// already exists in the scene.
			if(bornSync is MilitaryBornSync && !(bornSync is MountBornSync))
			{
				//处理本地自己退图后跨图登陆情况
				MilitaryBornSync defBornSync = (MilitaryBornSync) bornSync;
				if(defBornSync!=null && defBornSync.isSetLocalPlayerData && defBornSync.iRealId == SceneManager.sceneCore.LocalPlayerId)
				{
					MilitaryBornSync.SetUnitData(ref PlayerManager.playerState, defBornSync);
					Color weaponColor = Control.equipmentManager.GetEquipColor(PlayerManager.playerState.iWeaponStarLevel);
					Color clothColor = Control.equipmentManager.GetEquipColor(PlayerManager.playerState.iClothStarLevel);
					Utils.ChangeSkinRimColor(PlayerManager.playerState.BaseGameObject, weaponColor, "wq");
					Utils.ChangeSkinRimColor(PlayerManager.playerState.BaseGameObject, clothColor, "yf");
					PlayerManager.playerState.Action.ResetRimColor();
					PlayerManager.playerState.ModifyComponent();
					bornQueue.Dequeue();
					return;
				}

				//加载过本角色，在下载模型前提前退出
				if(ComponentEngine.DomeSceneCore.Instance.HadExistRealId(bornSync.iRealId))
				{
					bornQueue.Dequeue();
					return;
				}
			}

			//发起资源下载
			bool success = false;
			if(bornSync is ModifyElementsSync)
			{
				success = characterDownloader.DownloadElements(bornSync.elements);
			}else{
				success = characterDownloader.DownloadCharacter(bornSync.strModelName,bornSync.strAnimations,bornSync.elements,bornSync.bornPos,new Vector3());
			}
			// A download that fails to start is dropped at once; isload is still set on the
			// dropped item.
			if(!success)
			{
				bornQueue.Dequeue();				
			}
			bornSync.isload = true;
		}
		else if(characterDownloader.IsDone())
		{
			GameObject go = characterDownloader.GetCurrCharacterObject(bornSync.iRealId);
			// ModifyElementsSync gets OnCharacterLoad even when no object came back.
			if(go != null || bornSync is ModifyElementsSync)
			{
				bornSync.OnCharacterLoad(go);
			}
			bornQueue.Dequeue();
						
		}
	}

	// Load Asset
	private IEnumerator Load(IAssetEvent asset_req)
	{
		doing_event = asset_req;
		// A name that failed before fails again without touching disk until ClearFailedAssetList
		// runs; the cache is checked again because an earlier request may have filled it.
		if(failed_asset.Contains(asset_req.AssetName))
		{
			asset_req.OnAssetLoadFailed(S._("资源不存在"));
		}
		else if(asset_cache.ContainsKey(asset_req.AssetName))
		{
			Asset asset = asset_cache[asset_req.AssetName];
			asset_req.FullPath = asset.full_path;
			asset_req.OnAssetLoad(asset);
			asset.reference_count++;
		}
		else
		{
			string url = url_head + asset_req.FullPath;
			WWW www = new WWW(url);
			yield return www;
			
			// 如果读取出错
			if(www.error != null)
			{
				string error = string.Format(S._("无法加载资源文件:{0}"), www.error);
				Debuger.LogError(error);
				// Recorded so later requests for this name fail straight away.
				failed_asset.Add(asset_req.AssetName);
				asset_req.OnAssetLoadFailed(error);
			}
			else
			{
				try
				{
					AssetBundle asset_bundle = www.assetBundle;
					
					if(asset_bundle != null)
					{
						Asset asset = new Asset();
						
						asset.asset_name = asset_req.AssetName;
						asset.full_path = asset_req.FullPath;
						asset.assset_bundle = asset_bundle;
						asset.main_asset = asset_bundle.mainAsset;
						
						asset_cache.Add(asset_req.AssetName, asset);
						
						// The callback runs before Unload(false), so it can still read from the
						// bundle, for example through LoadAll; objects already loaded stay alive.
						asset_req.OnAssetLoad(asset);
						
						asset.reference_count++;
						
						asset_bundle.Unload(false);
					}
					else //文件内无资源 放入失败表
					{
						string error = string.Format(S._("无法加载资源文件:{0}"), asset_req.AssetName);
						Debuger.LogError(error);
						failed_asset.Add(asset_req.AssetName);
						asset_req.OnAssetLoadFailed(error);
					}
				}
				catch(Exception e)
				{
					Debuger.LogError(e.Message + " --->" + asset_req.AssetName);
					// Exceptions are not added to failed_asset, so the same name is retried on a
					// later request.
					asset_req.OnAssetLoadFailed(e.Message);
				}
			}
			
			www.Dispose();
			www = null;
		}
		// Cleared on every path so that Update resumes draining the queue.
		doing_event = null;
	}

	//添加资源请求,如果成功返回True,如果失败返回False
	//target_dir不为空,文件将从指定路径读取
	private bool AddAssetReq(ref IAssetEvent asset_req, Queue<IAssetEvent> target_list, string target_dir = null)
	{
		// Without target_dir, the name must equal a file name in file_pool exactly, unlike
		// HasFile. With target_dir, the path is built by concatenation without an existence check
		// and the call returns true. When no file is found, the failure callback runs at once.
		if(target_dir == null)
		{
			string asset_name = asset_req.AssetName;
			string path = file_pool.Find(delegate(string item) 
			{
				return Path.GetFileName(item) == asset_name;
			});
			
			if(path != null)
			{
				asset_req.FullPath = path;

				if(target_list != null)
				{
					target_list.Enqueue(asset_req);
				}

				return true;
			}
		}
		else
		{
			asset_req.FullPath = target_dir + asset_req.AssetName;

			if(target_list != null)
			{
				target_list.Enqueue(asset_req);
			}
			
			return true;
		}
		
		string info = string.Format(S._("无法找到资源文件:{0}"), asset_req.AssetName);
		Debuger.LogError(info);
		asset_req.OnAssetLoadFailed(info);

		return false;
	}
	/// <summary>
	/// 加载资源.
	/// </summary>
	/// <param name="asset_req">Asset_req.</param>
	/// <param name="target_dir">Target dir.</param>
	public bool LoadAsset(IAssetEvent asset_req, string target_dir = null)
	{
		// A null or empty name returns false without any callback.
		if(asset_req.AssetName == null || asset_req.AssetName.Length==0)
		{
			return false;
		}

		//将请求加入等待执行队列
		return AddAssetReq(ref asset_req, event_list, target_dir);
	}

	//卸载资源
	//need_gc表示是否需要马上gc资产
	public void UnLoadAsset(string asset_name, bool need_gc = false)
	{
		// Each unload takes one reference, and only non-resident assets reach zero and get freed.
		// For example, after two loads the count is 2: one unload leaves 1, and a second frees the
		// asset. Unknown names are ignored.
		if(asset_cache.ContainsKey(asset_name))
		{
			Asset asset = asset_cache[asset_name];
			asset.reference_count--;
			if(!asset.is_reside && asset.reference_count<=0 && asset.main_asset != null)
			{
				//释放内存资产
				Object.DestroyImmediate(asset.main_asset,true);
				Resources.UnloadAsset(asset.assset_bundle);
				asset_cache.Remove(asset_name);
				
				// Full unused-asset unloading and GC run only for a freed asset and only when
				// asked.
				if(need_gc)
				{
					Resources.UnloadUnusedAssets();
					GC.Collect();
				}
			}
		}
	}

	public void FinishLoadLocalPlayer()
	{
		isLocalPlayerLoaded = true;
		// Update only sets these when it drains a non-empty first queue, so an already empty queue
		// is handled here.
		if(firstBornQueue.Count <= 0)
		{
			isFirstActorLoaded = true;
			Control.actorManager.HandleFinishFirstBorn();
		}
	}

	public void SetLocalPlayerAsset(BornSync asset_req)
	{
		localPlayerBornQueue.Enqueue(asset_req);
	}

	public void SetFirstBornAsset(BornSync asset_req)
	{
		firstBornQueue.Enqueue(asset_req);
	}

	public void SetActorBornAsset(BornSync asset_req)
	{
		actorBornQueue.Enqueue(asset_req);
	}

	/// <summary>
	/// Drops pending items, including a head whose download is in progress; characterDownloader is
	/// left as is.
	/// </summary>
	public void ClearBornQueue()
	{
		localPlayerBornQueue.Clear();
		firstBornQueue.Clear();
		actorBornQueue.Clear();
	}

	public void FreeAssetLoad()
	{
		
	}
}
