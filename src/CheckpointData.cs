/*
 * Holds the data behind a chapter map: chapters with appraisal-award progress, sub-chapters,
 * checkpoints and per-checkpoint detail records. For a checkpoint, InitDrawPos turns position
 * strings into scaled points, and ComputeRect then offsets layout rects from startPoint. Each
 * frame, Action runs before DrawIcon so the touch highlight is current. The monster model goes
 * through InitMonsterModelPos (offsets), LoadMonsterModel (asset request and view), SetModel
 * (delivery) and FreeMonsterModel (release). CheckpointData.ModifyEnterTime derives remaining
 * entries and purchases from counters and a VIP permission.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chapter
{
	public int iChapterID;
	public string strName;
	public string strDes;
	public int iCurrApp;
	public int iMaxApp;
	public int iState = 2;
	public bool hadLoadResource = false;
	public AppAward[] appAwards;
	public bool hadComputeRect = false;
	public SubChapter[] subChapters;
	public int iMaxSubIndex;
	public Rect currAppRect;

	public class AppAward
	{
		public int iNeedApp;
		public Reward[] allAwards;
		public bool hadGet;
		public bool canGet;
	}

	/// <summary>
	/// Sets the progress bar width from iCurrApp, giving each award an equal segment that fills in
	/// proportion between the previous and current threshold. Example: width 300, thresholds 10,
	/// 20, 40, iCurrApp 25 gives eachLen 100, then +100, +100, then 100*(25-20)/(40-20)=25, for 225
	/// in total. With null or empty appAwards the width stays 0.
	/// </summary>
	public void ModifyAppRect(Rect rect)
	{
		currAppRect = rect;
		// Only the width is rebuilt; x, y and height are kept from rect.
		currAppRect.width = 0;
		int hadComputer = 0;
		if(appAwards != null)
		{
			float eachLen = rect.width/appAwards.Length;
			for(int i = 0;i < appAwards.Length;i++)
			{
				// Strictly greater, so reaching a threshold exactly falls into the else branch,
				// which adds a full segment (ratio 1) and stops.
				if(iCurrApp > appAwards[i].iNeedApp)
				{
					currAppRect.width += eachLen;
					hadComputer = appAwards[i].iNeedApp;
				}
				else
				{
					currAppRect.width += eachLen*(iCurrApp - hadComputer)/(appAwards[i].iNeedApp - hadComputer);
					break;
				}
			}
		}
	}
}

public class SubChapter
{
	public int iIndex;
	public string strIcon;
	public Texture2D tex;
	public int iMaxIndex;
	public List<Checkpoint> checkpoints;
}

public class Checkpoint
{
	public bool isMain;
	public int iCheckpointId;
	public string strName;
	public string strIcon;
	public int iAppraisal;
	//type(type0->npc;type1->strong),location,startPos,linePos...,
	public Vector2 pos;
	public Vector2[] linePos;	//在地图上的线条位置，除开startPos外，其余的都是
	public List<int> regional;
	public byte bdifficulty;
	public bool Regional;

	public Vector2 startPoint;	//在地图上的起始点，该点影响到其他所有点
	public Rect modelRect;
	public Rect typeRect;
	public Rect nameRect;
	public Rect nameBgRect;
	public Rect linkRect;
	public Rect[] appRects;
	public Rect[] linkRects;

	public int iChapterIndex;
	public int iChapterId;
	public int iSubChapterIndex;
	public int iIndex;
	Drawer drawer = new Drawer();

	/// <summary>
	/// Reads "y,z,rotY" for the model view. Null, empty or "-1" keeps the current offsets, and
	/// missing trailing parts leave those fields unchanged. A non-numeric part makes float.Parse
	/// throw, because nothing here catches it.
	/// </summary>
	public void InitMonsterModelPos(string str_pos)
	{
		if(str_pos == null || str_pos == string.Empty || str_pos == "-1")
		{
			return;
		}
		string[] posIndex = str_pos.Split(',');
		if(posIndex == null || posIndex.Length < 1)
		{
			return;
		}
		fPosY = float.Parse(posIndex[0]);
		if(posIndex.Length > 1)
		{
			fPosZ = float.Parse(posIndex[1]);
		}
		if(posIndex.Length > 2)
		{
			fRotY = float.Parse(posIndex[2]);
		}
	}

	public string strMonsterModel;
	GameObject monsterModel;
	ModelView modelView;
	float fPosY, fPosZ, fRotY;
	/// <summary>
	/// The model, type, name, name-background and app rects are relative to startPoint, so
	/// InitDrawPos must run first. Link rects take their absolute positions from linePos and only
	/// their size from link. A null app leaves appRects unchanged.
	/// </summary>
	public void ComputeRect(Rect icon, Rect model, Rect type, Rect name, Rect nameBg, Rect[] app, Rect link)
	{
		modelRect = new Rect(startPoint.x + model.x, startPoint.y + model.y, model.width, model.height);
		typeRect = new Rect(startPoint.x + type.x, startPoint.y + type.y, type.width, type.height);
		nameRect = new Rect(startPoint.x + name.x, startPoint.y + name.y, name.width, name.height);
		nameBgRect = new Rect(startPoint.x + nameBg.x, startPoint.y + nameBg.y, nameBg.width, nameBg.height);
		if(app != null)
		{ 
			appRects = new Rect[app.Length];
			for(int i = 0;i < app.Length;i++)
			{
				appRects[i] = new Rect(startPoint.x + app[i].x, startPoint.y + app[i].y, app[i].width, app[i].height);
			}
		}
		if(linePos != null)
		{
			linkRects = new Rect[linePos.Length];
			for(int i = 0;i < linePos.Length;i++)
			{
				linkRects[i] = new Rect(linePos[i].x, linePos[i].y, link.width, link.height);
			}
		}
	}

	/// <summary>
	/// The first entry becomes startPoint and the rest become linePos, each "x,y" scaled by
	/// GUIManager's UI scale. Example: {"10,20","30,40"} at scale 2 gives startPoint (20,40) and
	/// linePos [(60,80)].
	/// </summary>
	public void InitDrawPos(string[] pos)
	{
		if(pos == null || pos.Length < 1)
		{
			return;
		}
		startPoint = GetVector2(pos[0]);
		List<Vector2> linePos = new List<Vector2>();
		for(int i = 1;i < pos.Length;i++)
		{
			linePos.Add(GetVector2(pos[i]));
		}
		// The local list shadows the field, so `this.` is needed to assign it.
		this.linePos = linePos.ToArray();
	}

	public void FreeMonsterModel()
	{
		// Freeing modelView first and then destroying the object releases the render view
		// before its model.
		if(modelView != null)
		{
			modelView.Free();
			modelView = null;
		}
		if(monsterModel != null)
		{
			GameObject.Destroy(monsterModel);
		}
	}

	/// <summary>
	/// Only requests the asset; the model arrives later through SetModel, which needs the modelView
	/// created here. Calling SetModel without a modelView only keeps the model.
	/// </summary>
	public void LoadMonsterModel()
	{
		if(strMonsterModel == null || strMonsterModel == string.Empty || strMonsterModel == "-1")
		{
			return;
		}
		// The asset manager receives a request identified by this checkpoint's id and model name.
		ModelViewSync mvs = new ModelViewSync();
		mvs.iInGUI = 301;
		mvs.iModelId = iCheckpointId;
		mvs.strModelName = strMonsterModel;
		mvs.strName = strMonsterModel;
		Control.assetManager.SetActorBornAsset(mvs);
		// Any earlier view is freed before being replaced. The new view is built with whatever
		// monsterModel currently holds, and SetModel later hands over the loaded object.
		if(modelView != null)
		{
			modelView.Free();
		}
		modelView = new ModelView(new Rect(100, 100, 100, 30), monsterModel, -0.8f, ViewMode.RenderBufferMode, 0.7f, 512, 180);
	}

	public void SetModel(GameObject model)
	{
		monsterModel = model;
		if(modelView != null)
		{
			// Passes the offsets read by InitMonsterModelPos, in z, y, rotation order.
			modelView.SetModel(model, fPosZ, fPosY, fRotY);
		}
	}

	/// <summary>
	/// Parses "x,y" into UI-scaled coordinates. Fewer than two parts or a parse failure returns
	/// (-1000, -1000) instead of throwing.
	/// </summary>
	Vector2 GetVector2(string pos)
	{
		string[] poss = pos.Split(',');
		if(poss != null && poss.Length >= 2)
		{
			try{
				float x = float.Parse(poss[0])*GUIManager.scaleUIX;
				float y = float.Parse(poss[1])*GUIManager.scaleUIY;
				return new Vector2(x, y);
			}catch(System.Exception){
			}
		}
		return new Vector2(-1000f, -1000f);
	}

	public void Action()
	{
		drawer.Action(typeRect);
	}

	public bool DrawIcon(Texture2D normal, Texture2D active)
	{
		if(modelView != null)
		{
			return drawer.Draw(typeRect, normal, active, modelRect, modelView.RenderTarget);
		}
		else
		{
			return drawer.Draw(typeRect, normal, active, modelRect);
		}
	}

	/// <summary>
	/// Keeps per-checkpoint touch state between Action and Draw, so each checkpoint needs its own
	/// instance.
	/// </summary>
	class Drawer
	{
		bool isTouch;
		Vector2 touchPos;
		Matrix4x4 matrix;
		/// <summary>
		/// isTouch is reset on every call, and only a Stationary touch inside rect sets it. The
		/// first matching touch ends the search.
		/// </summary>
		public void Action(Rect rect)
		{
			isTouch = false;
			int iCount = Control.inputManager.GetTouchCount();
			if(iCount > 0)
			{
				for(int i = 0;i < iCount;i++)
				{
					Touch iTouch = Control.inputManager.GetTouch(i);
					if(iTouch.phase == TouchPhase.Stationary)
					{
						touchPos = Control.inputManager.GetScaledTouchPos(i);
						if(rect.Contains(touchPos))
						{
							isTouch = true;
							break;
						}
					}
				}
			}
		}

		public bool Draw(Rect rect, Texture2D normal, Texture2D active, Rect modelRect, RenderTexture modelTex = null)
		{
			// Saves GUI.matrix because ScaleAroundPivot changes it when the icon is pressed.
			matrix = GUI.matrix;
			if(isTouch)
			{
				// A pressed icon is shrunk to 75% around its centre and drawn with the active
				// texture.
				GUIUtility.ScaleAroundPivot(new Vector2(0.75f, 0.75f), new Vector2(rect.x+rect.width*0.5f, rect.y+rect.height*0.5f));
				GUI.DrawTexture(rect, active);
			}
			else
			{
				GUI.DrawTexture(rect, normal);
			}
			if(modelTex != null)
			{
				GUI.DrawTexture(modelRect, modelTex);
			}
			// An invisible button over the icon supplies the click result after the textures are
			// drawn.
			if(GUI.Button(rect, string.Empty, GUIStyle.none))
			{
				return true;
			}
			else
			{
				// The saved matrix is restored only on the path that returns false.
				GUI.matrix = matrix;
			}
			return false;
		}
	}
}

public class CheckpointData 
{
	public int iChapterIndex;		//章节Index
	public int iMainFubenIndex;	//副本Index
	public int iCheckPointId;		//副本ID	主键
	public int iFighting;			//副本战斗力	
	public byte bdifficulty;		//难度等级
	public int iSpentTili;			//消耗体力
	int iLimitTime;
	public string strLimitTime;
	/// <summary>
	/// The setter keeps strLimitTime in step with the value. Zero or a negative value shows the
	/// unlimited-time text, and anything else is formatted by Utils.TimeFormate.
	/// </summary>
	public int LimitTime
	{
		get{
			return iLimitTime;
		}
		set{
			iLimitTime = value;
			if(iLimitTime <= 0)
			{
				strLimitTime = S._("不限时");
			}
			else
			{
				strLimitTime = Utils.TimeFormate(value, false);
			}
		}
	}
	public bool isCanTeam; 			//能否组队
	public string strName;			//副本名	
	public Texture2D fubenIcon;
	public Texture2D monsterIcon;
	public string strFubenIcon;		//副本Icon characterAssetName				
	public string strMonsterIcon; 	//首领怪物Icon characterAssetName	
	public int iAppraisal;			//战力评鉴
	public int iMopUpApp;			//扫荡战力评鉴
	public string strDes;			//副本描述	
	public byte bTyprForBuy;		//购买次数扣费类型
	public int iValueForBuy;		//扣费值
	public Reward[] firstFinishAward;	//第一次通关后的奖励信息
	public Reward[] finishAward;		//通关后的奖励信息
	public float fFinishTime;			//通关需要时间
	public class BestFinishRole
	{
		public int iRole;
		public string strName;
	}

	public List<CompleteFubenNeed> listCompleteNeed;	//通关条件变数组
	public int iHadEnterTime;			//已进入次数
	public int iHadBuyTime;				//已购次
	public int iTotalEnterTime;			//免费次
	public int iSurpTime;				//剩余次数
	public int iSurpBuyTime;			//剩余购买次数
	public string strDifficult;			//难度限制
	public string strFinish;			//完成副本数
	public bool isTeamZone;
	public int state;					//该副本是否开启（0：开启 1:完成 2:正在打 -1:未开启）
	public string strOpen;				//副本开启时间
	public int iBlindFuben;				//绑定的隐藏副本id

	public bool hadGetIndetailInfo = false;
	
	/// <summary>
	/// A total of -1 means unlimited entries, so iSurpTime becomes -1 and iSurpBuyTime is left as
	/// it was. Otherwise, for example, total 5, bought 2 and entered 4 give iSurpTime 3, and a VIP
	/// purchase cap of 3 gives iSurpBuyTime 1. Both results are clamped at 0, and a missing
	/// permission means 0 purchases.
	/// </summary>
	public void ModifyEnterTime()
	{
		if(iTotalEnterTime == -1)
		{
			iSurpTime = -1;
		}
		else
		{
			int iTotalBuy = 0;
			VIPPermission TotalBuy = Control.vipManager.GetPermissonBuyEnum(EnumPermission.FuBenBuyTotalCount);
			if(TotalBuy != null)
			{
				iTotalBuy = TotalBuy.iTotalCount;
			}
			iTotalBuy = Mathf.Max(0, iTotalBuy);
			iSurpTime = iTotalEnterTime + iHadBuyTime - iHadEnterTime;
			iSurpBuyTime = iTotalBuy - iHadBuyTime;
			iSurpTime = Mathf.Max(0, iSurpTime);
			iSurpBuyTime = Mathf.Max(0, iSurpBuyTime);
		}
	}

	public string strMonsterModel;
	public GameObject monsterModel;
}

public class CompleteFubenNeed
{
	public byte type;		//类型
	public int value;		//值	
	public bool isComplete;	//是否完成
	public string strComplete;
	public int iStar;
}
