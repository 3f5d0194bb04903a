// FlatBuffers tables of the server's frame updates, in the form flatc --csharp gives them.
using Google.FlatBuffers;
using flatmsg.sharemsg;

namespace flatmsg.battlemsg
{
	/// <summary>
	/// Read-only view of one unit table inside a received buffer. Nothing is decoded up front; each
	/// getter reads its field from the ByteBuffer at the moment it is called.
	/// </summary>
	public sealed class FrameUpdateResUnit : IFlatbufferObject
	{
		/// <summary>
		/// Holds this table's start position and the shared buffer. It stays empty until __init
		/// runs, so an instance must be assigned before any getter is used.
		/// </summary>
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		/// <summary>
		/// __init only records where the table starts. __assign does the same and returns this, so
		/// one instance can be re-pointed at another table without a new allocation.
		/// </summary>
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnit __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// __offset(4) asks the vtable for field 0 and yields 0 when the writer left the field out,
		/// so an absent field and a stored 0 both read as 0. Vtable slots go 4 + 2 × field index;
		/// for example, slot 10 is field 3.
		/// </summary>
		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public string UnitName { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		/// <summary>
		/// Sub-table getters follow the stored relative offset with __indirect and wrap the target
		/// in a new object on every call, so cache the result if it is read repeatedly. Null means
		/// the field is absent.
		/// </summary>
		public FrameUpdateResUnitAttr UnitAttr { get { int o = __p.__offset(8); return o != 0 ? new FrameUpdateResUnitAttr().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitData UnitData { get { int o = __p.__offset(10); return o != 0 ? new FrameUpdateResUnitData().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitPlayer Player { get { int o = __p.__offset(12); return o != 0 ? new FrameUpdateResUnitPlayer().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitPet Pet { get { int o = __p.__offset(14); return o != 0 ? new FrameUpdateResUnitPet().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitNpc Npc { get { int o = __p.__offset(16); return o != 0 ? new FrameUpdateResUnitNpc().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitTower Tower { get { int o = __p.__offset(18); return o != 0 ? new FrameUpdateResUnitTower().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		/// <summary>
		/// Vector elements are 4-byte offsets, so element j sits at vector start + j × 4 and is
		/// then dereferenced. Callers keep j below BonusesLength, because the index is used exactly
		/// as given.
		/// </summary>
		public FrameUpdateResUnitBonus GetBonuses(int j) { int o = __p.__offset(20); return o != 0 ? new FrameUpdateResUnitBonus().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int BonusesLength { get { int o = __p.__offset(20); return o != 0 ? __p.__vector_len(o) : 0; } }
		/// <summary>
		/// Skills stores plain ints inline, so GetInt reads at start + j × 4 with no indirection.
		/// An absent vector gives 0 for any j, so check SkillsLength first.
		/// </summary>
		public int GetSkills(int j) { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
		public int SkillsLength { get { int o = __p.__offset(22); return o != 0 ? __p.__vector_len(o) : 0; } }
	}

	public sealed class FrameUpdateResUnitTower : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitTower __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Single-field table; reads 0 when field 0 is absent.
		/// </summary>
		public int PohuaiGuangxiao { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	public sealed class FrameUpdateResUnitBonus : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitBonus __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int BonusRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Byte fields are read with Get as one unsigned byte, range 0–255.
		/// </summary>
		public byte AttrType { get { int o = __p.__offset(6); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public int BonusValue { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public byte BonusType { get { int o = __p.__offset(10); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
	}
}
