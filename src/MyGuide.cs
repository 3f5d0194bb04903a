/*
 * Holds one guide script: its ids and time fields, the trigger that starts it, the conditions that
 * must all hold, and its ordered steps. ComputeTrigger, ComputeConditions and ComputeSteps parse
 * '|'-separated config strings into Trigger, Conditions and AllSteps, skipping entries with too
 * few fields. MeetTheConditions then checks Conditions against live player, scene, task, GUI and
 * VIP state and fails at the first condition not met.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyGuide
{
	public int iStroyId;
	public int iMaxTime;
	public int iCurrTime;
	public int iNextStroy;

	public MyGuideCondition[]	Conditions;
	public MyGuideTrigger		Trigger;
	public List<BaseGuideStep>	AllSteps;

	public enum ETrigger
	{
		EEnterScene = 1,
		EOpenGUI = 2,
		ECloseGUI = 3,
		EAcceptMission = 4,
		ESyncMission = 5,
		EFinishMission = 6,
		ELevelUp = 7,
		ESceneEventActive = 8,
	}

	/// <summary>
	/// The numeric values are the ids written as the first field of each condition entry.
	/// </summary>
	public enum ECondition
	{
		EMissionStatus	= 1,
		ECurrLevel		= 2,
		ECurrScene		= 3,
		EShowGUI		= 4,
		EIsAutoFighting = 5,
		EShowUseProps	= 6,
		EHadVipExp	= 7,
		EHadOpenGUI = 8,
	}

	//-------------------------------------------------------
	// 触发条件
	// id，param，…
	//
	// 进入场景 场景ID BaseId
	// 打开界面 界面ID
	// 关闭界面 界面ID
	// 接受任务 任务ID
	// 同步任务 任务ID
	// 完成任务 任务ID
	// 玩家升级 玩家等级
	// 副本事件 副本事件ID

	// id
	// 1 进入场景 EnterScene
	// 2 打开界面 OpenGUI
	// 3 关闭界面 CloseGUI
	// 4 接受任务 AcceptMission
	// 5 同步任务 SyncMission
	// 6 完成任务 FinishMission
	// 7 玩家升级 LevelUp
	// 8 侧栏场景事件
	public void ComputeTrigger( string str_trigger )
	{
		if( str_trigger == null )
		{
			return;
		}

		// Each '|' entry is 'type,param'. Every well-formed entry replaces Trigger, so the last
		// one wins: '2,15|1,3' leaves EEnterScene with Fir_parm "3".
		string[] lists = str_trigger.Split( '|' );
		if( lists == null || lists.Length < 1 )
		{
			return;
		}

		foreach( string str_temp in lists )
		{
			string[] datas = str_temp.Split( ',' );
			if( datas == null || datas.Length < 2)
			{
				continue;
			}

			try
			{
				// Trigger is replaced before the parse, so an entry whose type fails to parse
				// still leaves an empty trigger.
				Trigger = new MyGuideTrigger();
				Trigger.Type = (ETrigger)int.Parse( datas[ 0 ] );
				Trigger.Fir_parm = datas[ 1 ];
			}
			catch( Exception )
			{

			}
		}
	}

	// 条件限制
	//
	// 必须接受任务 任务ID
	// 必须完成任务 任务ID
	// 等级范围 _minlv – _maxlv 角色等级
	// 场景限制 场景ID BaseID
	// 当前界面 界面ID
	// 自动战斗状态 战斗状态 0-手动 1-自动
	// 当前使用的道具界面 道具ID
	// 是否存在VIP经验 0-无 1-存在
	// 是否存在已经开启的界面 0-没有其他界面被开启 1-有其他界面被开启
	//

	public void ComputeConditions( string str_condition )
	{
		if( str_condition == null )
		{
			return;
		}

		string[] lists = str_condition.Split( '|' );
		if( lists == null || lists.Length < 1 )
		{
			return;
		}

		List<MyGuideCondition> temp = new List<MyGuideCondition>();

		foreach( string str_temp in lists )
		{
			// Each entry is 'type#p1,p2,...', and an entry whose type fails to parse is dropped.
			// For example, '2#10,20|3#5' yields a level range of 10 to 20 plus scene 5.
			string[] datas = str_temp.Split( '#' );
			if( datas == null || datas.Length < 2 )
			{
				continue;
			}

			try
			{
				MyGuideCondition con;
				con = new MyGuideCondition();
				con.Type = ( ECondition )int.Parse( datas[ 0 ] );
				con.parms = datas[ 1 ].Split( ',' );

				temp.Add( con );
			}
			catch( Exception )
			{
				
			}
		}

		// Conditions is rebuilt even when nothing parsed; the empty array then counts as always
		// met.
		Conditions = temp.ToArray();
	}
	
	public void ComputeSteps( string str_step )
	{
		if( str_step == null )
		{
			return;
		}

		// Each call discards earlier steps. A null string returns before this and leaves the
		// previous list.
		AllSteps = new List<BaseGuideStep>();

		string[] lists = str_step.Split( '|' );
		for( int i = 0; i < lists.Length; i++ )
		{
			if( lists[ i ] == null )
			{
				continue;
			}

			string[] item = lists[ i ].Split( '@' );
			if( item.Length < 2 )
			{
				continue;
			}

			// A type outside the switch leaves addItem null, and such an entry is skipped.
			MyGuideType type = (MyGuideType)(byte)int.Parse( item[ 0 ] );
			BaseGuideStep addItem = null;
			// The id was cut to a byte before the enum cast, so only its low 8 bits choose the
			// case: 257 selects the same type as 1.
			switch( type )
			{
			case MyGuideType.ETalk:
				addItem = new TalkGuideStep( item[ 1 ] );
				break;
			case MyGuideType.EOpenUI:
				addItem = new OpenUIGuideStep( item[ 1 ] );
				break;
			case MyGuideType.EMoveUIArea:
				addItem = new MoveUIGuideStep( item[ 1 ] );
				break;
			case MyGuideType.EEvent:
				addItem = new EventGuideStep( item[ 1 ] );
				break;
			case MyGuideType.EClickUIArea:
				addItem = new ClickUIGuideStep( item[ 1 ] );
				break;
			}

			if( addItem == null )
			{
				continue;
			}

			// 初始化时间
			if( item.Length > 2 )
			{
				// A malformed delay makes float.Parse throw, and nothing here catches it, so
				// parsing of the remaining steps stops.
				addItem.fStartDelay = float.Parse( item[ 2 ] );
			}

			if( item.Length > 3 )
			{
				addItem.fEndDelay = float.Parse( item[ 3 ] );
			}

			AllSteps.Add( addItem );
		}
	}

	public bool MeetTheConditions()
	{
		// With no conditions, the guide is always allowed.
		if( Conditions == null || Conditions.Length < 1 )
		{
			return true;
		}

		for( int j = 0; j < Conditions.Length; j++ )
		{
			// A type value outside the enum matches no case and passes. Parameter counts are not
			// checked when parsing, so a short parms array throws here.
			switch( Conditions[ j ].Type )
			{
			// parms[0] is the minimum and parms[1] the maximum, both inclusive: '10,20' lets
			// levels 10 through 20 pass.
			case ECondition.ECurrLevel:
				if( PlayerManager.player.iLevel > int.Parse( Conditions[ j ].parms[ 1 ] ) ||
						PlayerManager.player.iLevel < int.Parse( Conditions[ j ].parms[ 0 ] ) )
				{
					return false;
				}
				break;
			case ECondition.ECurrScene:
				if( SceneManager.sceneCore.iBaseId != int.Parse( Conditions[ j ].parms[ 0 ] ) )
				{
					return false;
				}
				break;
			// The second parameter is lowered by one before the check, so a configured 1 asks
			// CheckEventStatus about status 0.
			case ECondition.EMissionStatus:
				if( !Control.taskManager.CheckEventStatus( int.Parse( Conditions[ j ].parms[ 0 ] ),
							int.Parse( Conditions[ j ].parms[ 1 ] ) - 1 ) )
				{
					return false;
				}
				break;
			case ECondition.EShowGUI:
				if( Control.guiManager.FindGUI( int.Parse( Conditions[ j ].parms[ 0 ] ) ) == null  )
				{
					return false;
				}
				break;
			// 0 requires manual control; any other value requires AI control.
			case ECondition.EIsAutoFighting:
				if( int.Parse( Conditions[ j ].parms[ 0 ] ) == 0 )
				{
					if( PlayerManager.playerState.IsAiControl )
					{
						return false;
					}
				}
				else
				{
					if( !PlayerManager.playerState.IsAiControl )
					{
						return false;
					}
				}
				break;
			// Requires the props window to exist and to be showing the prop id given in parms[0].
			case ECondition.EShowUseProps:
				if( UsePropsGUI.Instance == null )
				{
					return false;
				}
				else
				{
					if( UsePropsGUI.Instance.GetCurShowPropsID() != int.Parse( Conditions[ j ].parms[ 0 ] ) )
					{
						return false;
					}
				}
				break;
			// 1 requires recharged ingots above zero; any other value requires none.
			case ECondition.EHadVipExp:
				if( int.Parse( Conditions[ j ].parms[ 0 ] ) == 1 )
				{
					if( VIPManager.iRechargedIngot <= 0 )
					{
						return false;
					}
				}
				else
				{
					if( VIPManager.iRechargedIngot > 0 )
					{
						return false;
					}
				}
				break;
			// 1 requires at least one open GUI; any other value requires none open.
			case ECondition.EHadOpenGUI:
				if( int.Parse( Conditions[ j ].parms[ 0 ] ) == 1 )
				{
					if( Control.guiManager.GetGUICount() <= 0 )
					{
						return false;
					}
				}
				else
				{
					if( Control.guiManager.GetGUICount() > 0 )
					{
						return false;
					}
				}
				break;
			}
		}

		return true;
	}
}

/// <summary>
/// Type selects the event, and Fir_parm keeps the first parameter as raw text.
/// </summary>
public class MyGuideTrigger
{
	public MyGuide.ETrigger Type;
	public string Fir_parm;
}
