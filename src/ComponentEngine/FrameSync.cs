using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// One command for one unit, due at a logic frame (10 frames a second). The scene core queues
	/// them per unit and applies each once its begin frame is reached.
	/// </summary>
	public class FrameSync
	{
		public int iRole;                       // 单位引用ID
		public uint iBeginFrameo;               // 开始帧
		public EFrameSyncType actionType = EFrameSyncType.EBase;

		public FrameSync(int role, uint begin_frameo)
		{
			iRole = role;
			iBeginFrameo = begin_frameo;
		}
	}

	public class FrameMoveSync : FrameSync
	{
		public EMoveType iType;
		public Vector3 startPos;
		public Vector3 goalPos;
		public Vector3 dir;
		public float fSpeed;                    // 0: the unit's own move speed
		public uint iExpectedFameno;

		public FrameMoveSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EMove;
		}

		/// <summary>
		/// A move from start to goal, facing along it on the ground plane.
		/// </summary>
		public FrameMoveSync(int role, uint begin_frameo, Vector3 start, Vector3 goal, EMoveType type) : this(role, begin_frameo)
		{
			startPos = start;
			goalPos = goal;
			iType = type;
			dir = goal - start;
			dir.y = 0;
			dir.Normalize();
		}
	}

	public class FrameTravelSync : FrameSync
	{
		public Vector3 startPos;
		public Vector3 goalPos;
		public float fSpeed;                    // 0: the unit's own move speed
		public float fAnimationSpeed = 1;
		public byte actionFlag = 1;             // 移动动作
		public uint iEndFameno;                 // 服务器给的结束帧
		public uint iExpectedFameno;            // 按距离和速度预估的结束帧
		public bool needToFace;
		public Vector3 faceDir;
		public bool isLocalPlayer;
		public bool isAiControl;

		public FrameTravelSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.ETravel;
		}

		public FrameTravelSync(int role, uint begin_frameo, Vector3 start, Vector3 goal) : this(role, begin_frameo)
		{
			startPos = start;
			goalPos = goal;
		}
	}

	public class FrameAttackSync : FrameSync
	{
		public int iAttackNumber;               // 攻击次数(施放ID)
		public int iSkillId;
		public byte iSkillType;
		public int iActionBaseId = -1;
		public Vector3 goalPos;
		public bool hadTargetPos;
		public Skill skillData;
		public float fSpeed = 1;                // 播放速度
		public uint iEndFameno;

		public FrameAttackSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EAttack;
		}

		/// <summary>
		/// An attack from the server; pos is the target point in thousandths of a metre.
		/// </summary>
		public FrameAttackSync(int role, uint begin_frameo, int cast_id, int skill_id, Vector2 pos, int action_baseid) : this(role, begin_frameo)
		{
			iAttackNumber = cast_id;
			iSkillId = skill_id;
			goalPos = new Vector3(pos.x * 0.001f, 0, pos.y * 0.001f);
			iActionBaseId = action_baseid;
		}

		/// <summary>
		/// The attack lasts its skill's first action, as AttackQueueComponent.PlaySkill plays it; an
		/// unknown skill ends where it begins.
		/// </summary>
		public void ComputeEndFrameo()
		{
			Skill skill = skillData ?? FightManager.Instance.GetSkill(iSkillId);
			float time = (skill != null && skill.actions.Count > 0) ? skill.actions[0].time : 0f;
			iEndFameno = iBeginFrameo + (uint)Mathf.CeilToInt(time * 10);
		}
	}

	public class FrameHitSync : FrameSync
	{
		public class HitDamage
		{
			public int iRole;                   // 受伤单位
			public int iCast;                   // 伤害来源
			public int iElemBaseid;
			public int iFactor;                 // 伤害系数, 1000以上为暴击
			public int iHurt;
			public int iHpAfter;
		}

		public class HitEffect
		{
			public int iRole;
			public int iElemBaseId;
		}

		public int iAttackNumber;
		public int iEmiterBaseId;
		public int iBulletIndex;
		public int iEnergyRegain;
		public int iEnergyAfter;
		public int iHpRegain;
		public Hit skill_hit;
		public Dictionary<int, HitDamage> hurts;
		public List<HitEffect> effects;
		public List<int> dodges;
		public List<FrameShiftSync> shifts;

		public FrameHitSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EHit;
		}
	}

	/// <summary>
	/// The damage of a hit, applied to the unit that takes it; castUnit is the hitter.
	/// </summary>
	public class FrameHitDamageSync : FrameSync
	{
		public int iCast;
		public int iElemBaseid;
		public int iFactor;
		public int iHurt;
		public int iHpAfter;
		public Hit skill_hit;
		public DomeUnitCore castUnit;

		public FrameHitDamageSync(int role, uint begin_frameo, FrameHitSync.HitDamage hurt, Hit skill_hit) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EHitDamage;
			iCast = hurt.iCast;
			iElemBaseid = hurt.iElemBaseid;
			iFactor = hurt.iFactor;
			iHurt = hurt.iHurt;
			iHpAfter = hurt.iHpAfter;
			this.skill_hit = skill_hit;
		}
	}

	public class FrameHitEffectSync : FrameSync
	{
		public int iElemBaseId;
		public Hit skill_hit;
		public DomeUnitCore castUnit;

		public FrameHitEffectSync(int role, uint begin_frameo, FrameHitSync.HitEffect effect, Hit skill_hit) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EHitEffect;
			iElemBaseId = effect.iElemBaseId;
			this.skill_hit = skill_hit;
		}
	}

	/// <summary>
	/// A unit knocked from hit_pos to dst_pos by a hit.
	/// </summary>
	public class FrameShiftSync : FrameSync
	{
		public Hit hit;
		public Vector3 hit_pos;
		public Vector3 dst_pos;
		public DomeUnitCore attacker;

		public FrameShiftSync(int role, uint begin_frameo, Hit hit, Vector3 hit_pos, Vector3 dst_pos, DomeUnitCore attacker) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EShift;
			this.hit = hit;
			this.hit_pos = hit_pos;
			this.dst_pos = dst_pos;
			this.attacker = attacker;
		}
	}

	public class FrameDeathSync : FrameSync
	{
		public int iBigType;
		public int iSmallType;

		public FrameDeathSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EDeath;
		}
	}

	public class FrameReviveSync : FrameSync
	{
		public byte type;                       // 0 假血, 1 满血
		public int iCurrHp;

		public FrameReviveSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.ERevive;
		}
	}

	/// <summary>
	/// The server's full list of unit ids in the scene (role -1).
	/// </summary>
	public class FrameRoleSync : FrameSync
	{
		public List<int> unitList = new List<int>();

		public FrameRoleSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.ERoleSync;
		}
	}

	public class FrameEmitSync : FrameSync
	{
		public int iCastId;
		public short sEmiterBaseId;
		public short sBulletIndex;
		public Vector3 pos;
		public Vector3 dir;

		public FrameEmitSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EEmit;
		}
	}

	public class FrameAISync : FrameSync
	{
		public enum AiType
		{
			EChat = 1,
			EStandy = 2,
		}

		public AiType type;
		public string strMsg;
		public float fDuration;

		public FrameAISync(int role, uint begin_frameo, AiType type) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EAi;
			this.type = type;
		}
	}

	public class FrameStatusSync : FrameSync
	{
		public short iStatus;

		public FrameStatusSync(int role, uint begin_frameo, short status) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EStatusSync;
			iStatus = status;
		}
	}

	public class FrameAppendBonusSync : FrameSync
	{
		public int iBonusRefid;
		public EnumAttrType attrName;
		public int iBonusValue;
		public char bonusType;

		public FrameAppendBonusSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.EAppendBonus;
		}
	}

	public class FrameRemoveBonusSync : FrameSync
	{
		public int iBonusRefid;

		public FrameRemoveBonusSync(int role, uint begin_frameo) : base(role, begin_frameo)
		{
			actionType = EFrameSyncType.ERemoveBonus;
		}
	}
}
