// FlatBuffers tables of the server's frame updates, in the form flatc --csharp gives them.
using Google.FlatBuffers;

namespace flatmsg.battlemsg
{
	public sealed class FrameUpdateResRevive : IFlatbufferObject
	{
		/// <summary>
		/// Every accessor reads through __p, so the object must be positioned with __init or
		/// __assign before its first use.
		/// </summary>
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResRevive __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Offsets 4, 6 and 8 are the vtable slots of fields 0, 1 and 2; a field missing from the
		/// vtable reads as 0, which cannot be told apart from a stored 0.
		/// </summary>
		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// A single byte read with Get, so it holds 0 to 255; absent reads as 0.
		/// </summary>
		public byte ReviveType { get { int o = __p.__offset(6); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public int ShengMing { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	/// <summary>
	/// In this file only this table has a Create method, so it is the only one here that can be
	/// built as well as read.
	/// </summary>
	public sealed class FrameUpdateResAttack : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResAttack __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int CastId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int SkillId { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Positions here are ints, unlike the float coordinates of FrameUpdateResBlockCenterPos.
		/// </summary>
		public int PosX { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PosZ { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ActionBaseid { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

		/// <summary>
		/// Each argument equal to 0 is skipped by the builder unless defaults are forced, so a zero
		/// field takes no bytes and still reads back as 0.
		/// </summary>
		public static int CreateFrameUpdateResAttack(FlatBufferBuilder builder, int unitRefid = 0, int castId = 0, int skillId = 0, int posX = 0, int posZ = 0, int actionBaseid = 0)
		{
			// StartTable(6) reserves six vtable slots; AddInt index i fills slot 4 + 2i, so posX
			// at index 3 lands in slot 10, which PosX reads, and actionBaseid at index 5 lands in
			// slot 14.
			builder.StartTable(6);
			builder.AddInt(0, unitRefid, 0);
			builder.AddInt(1, castId, 0);
			builder.AddInt(2, skillId, 0);
			builder.AddInt(3, posX, 0);
			builder.AddInt(4, posZ, 0);
			builder.AddInt(5, actionBaseid, 0);
			// EndTable writes the vtable and returns the table's offset within the builder, which
			// a parent table then stores.
			return builder.EndTable();
		}
	}

	public sealed class FrameUpdateResEmit : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResEmit __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int CastId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// EmiterBaseid and BulletIndex are 2-byte shorts read with GetShort; the other fields are
		/// 4-byte ints.
		/// </summary>
		public short EmiterBaseid { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetShort(o + __p.bb_pos) : (short)0; } }
		public short BulletIndex { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetShort(o + __p.bb_pos) : (short)0; } }
		public int PosX { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PosZ { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// The direction is two int components, X and Z, with no Y field in this table.
		/// </summary>
		public int DirX { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DirZ { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	/// <summary>
	/// A hit carries four optional vectors of sub-tables; each Get method allocates a new wrapper
	/// per call, and each Length reads 0 when its vector is absent.
	/// </summary>
	public sealed class FrameUpdateResHit : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResHit __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int CastId { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public short EmiterBaseid { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetShort(o + __p.bb_pos) : (short)0; } }
		public short BulletIndex { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetShort(o + __p.bb_pos) : (short)0; } }
		/// <summary>
		/// Both energy fields are ints that read 0 when absent.
		/// </summary>
		public int EnergyRegain { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int EnergyAfter { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// j must stay below EffectsLength; element j's offset is read from __vector(o) + j*4, so j
		/// = 2 reads the slot 8 bytes after the vector's first element.
		/// </summary>
		public FrameUpdateResHitEffect GetEffects(int j) { int o = __p.__offset(16); return o != 0 ? new FrameUpdateResHitEffect().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int EffectsLength { get { int o = __p.__offset(16); return o != 0 ? __p.__vector_len(o) : 0; } }
		/// <summary>
		/// Same layout as GetEffects, for damage records at vtable slot 18; j must stay below
		/// DamagesLength.
		/// </summary>
		public FrameUpdateResHitDamage GetDamages(int j) { int o = __p.__offset(18); return o != 0 ? new FrameUpdateResHitDamage().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int DamagesLength { get { int o = __p.__offset(18); return o != 0 ? __p.__vector_len(o) : 0; } }
		/// <summary>
		/// Dodge records at slot 20; j must stay below DodgesLength.
		/// </summary>
		public FrameUpdateResHitDodge GetDodges(int j) { int o = __p.__offset(20); return o != 0 ? new FrameUpdateResHitDodge().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int DodgesLength { get { int o = __p.__offset(20); return o != 0 ? __p.__vector_len(o) : 0; } }
		/// <summary>
		/// Shift records at slot 22, the last field of a hit; j must stay below ShiftsLength.
		/// </summary>
		public FrameUpdateResHitShift GetShifts(int j) { int o = __p.__offset(22); return o != 0 ? new FrameUpdateResHitShift().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int ShiftsLength { get { int o = __p.__offset(22); return o != 0 ? __p.__vector_len(o) : 0; } }
	}

	public sealed class FrameUpdateResHitEffect : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResHitEffect __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Both fields are ints at slots 4 and 6 and read 0 when absent.
		/// </summary>
		public int ElemBaseid { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	public sealed class FrameUpdateResHitDamage : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResHitDamage __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Six int fields in slots 4 to 14; an absent HealthAfter reads 0, the same as a stored 0.
		/// </summary>
		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int Dmg1Baseid { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int Dmg1Factor { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int Dmg1Value { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int Abs1Value { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int HealthAfter { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	public sealed class FrameUpdateResHitDodge : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResHitDodge __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// The only field; an empty table reads UnitRefid 0.
		/// </summary>
		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	public sealed class FrameUpdateResHitShift : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResHitShift __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// PosX/PosZ and DstX/DstZ are int coordinate pairs in slots 6 to 12, with no Y component.
		/// </summary>
		public int PosX { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PosZ { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DstX { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DstZ { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	public sealed class FrameUpdateResClose : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResClose __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// An int that reads 0 when the field is absent.
		/// </summary>
		public int Failed { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	public sealed class FrameUpdateResChat : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResChat __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int Refid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Msg reads null when absent; Time is a 4-byte float that reads 0.
		/// </summary>
		public string Msg { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public float Time { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
	}

	public sealed class FrameUpdateResCombatStandby : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResCombatStandby __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Same Refid and Time fields as FrameUpdateResChat, but with Time in slot 6 instead of 8,
		/// since this table has no message.
		/// </summary>
		public int Refid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public float Time { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
	}

	public sealed class FrameUpdateResTowerStatus : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResTowerStatus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int Refid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// A 2-byte short read with GetShort; absent reads 0.
		/// </summary>
		public short Status { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetShort(o + __p.bb_pos) : (short)0; } }
	}

	public sealed class FrameUpdateResAppendBonus : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResAppendBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int BonusRefid { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// AttrType and BonusType are single bytes read with Get and read 0 when absent; BonusValue
		/// between them is a 4-byte int.
		/// </summary>
		public byte AttrType { get { int o = __p.__offset(8); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public int BonusValue { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public byte BonusType { get { int o = __p.__offset(12); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
	}

	public sealed class FrameUpdateResRemoveBonus : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResRemoveBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Same first two fields, in the same slots 4 and 6, as FrameUpdateResAppendBonus.
		/// </summary>
		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int BonusRefid { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}
}
