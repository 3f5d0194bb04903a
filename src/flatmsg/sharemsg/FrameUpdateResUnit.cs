// FlatBuffers tables of the server's frame updates, in the form flatc --csharp gives them.
using Google.FlatBuffers;

namespace flatmsg.sharemsg
{
	/// <summary>
	/// Core unit record, reached through FrameUpdateResUnit.UnitData. Its fields are 1, 2, 4 or 8
	/// bytes wide, and each is read with the ByteBuffer getter of that width and sign.
	/// </summary>
	public sealed class FrameUpdateResUnitData : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitData __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int Baseid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Unsigned: GetUint returns values above int.MaxValue as positive numbers instead of
		/// wrapping them negative.
		/// </summary>
		public uint Baseseed { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetUint(o + __p.bb_pos) : (uint)0; } }
		/// <summary>
		/// Unsigned 2-byte value, range 0–65535.
		/// </summary>
		public ushort Basetype { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetUshort(o + __p.bb_pos) : (ushort)0; } }
		public byte Abilitytype { get { int o = __p.__offset(10); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		/// <summary>
		/// Signed 16-bit value, range -32768 to 32767.
		/// </summary>
		public short Campid { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetShort(o + __p.bb_pos) : (short)0; } }
		public int Level { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// 8-byte value read with GetLong; FlatBuffers aligns such fields to 8 bytes in the buffer.
		/// </summary>
		public long Teamid { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
		public byte Classid { get { int o = __p.__offset(18); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		/// <summary>
		/// Absent gives 0f, so a reader cannot tell a written 0 from a missing value.
		/// </summary>
		public float Scale { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
		public int Avatarid { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ModelJichu { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ModelToubu { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ModelShenti { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ModelWuqi { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Booleans occupy one byte and any non-zero byte reads true, so 1 and 255 both give true.
		/// An absent field gives false.
		/// </summary>
		public bool IsNewborn { get { int o = __p.__offset(32); return o != 0 ? 0 != __p.bb.Get(o + __p.bb_pos) : false; } }
		public bool IsDead { get { int o = __p.__offset(34); return o != 0 ? 0 != __p.bb.Get(o + __p.bb_pos) : false; } }
		/// <summary>
		/// PosX, PosZ, DirX and DirZ are ints in slots 36–42, fields 16–19; this reader applies no
		/// scaling to them.
		/// </summary>
		public int PosX { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PosZ { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DirX { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DirZ { get { int o = __p.__offset(42); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	/// <summary>
	/// Player extension of a unit: scalars, strings, a guild sub-table, two vectors of sub-tables
	/// and a mount sub-table.
	/// </summary>
	public sealed class FrameUpdateResUnitPlayer : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitPlayer __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public byte Freshman { get { int o = __p.__offset(4); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public byte VipLevel { get { int o = __p.__offset(6); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public byte Camp { get { int o = __p.__offset(8); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		/// <summary>
		/// String getters decode the UTF-8 bytes into a new .NET string on every call and return
		/// null when the field is absent.
		/// </summary>
		public string CampPos { get { int o = __p.__offset(10); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public string FabaoMoxing { get { int o = __p.__offset(12); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		/// <summary>
		/// Signed 2-byte value.
		/// </summary>
		public short FabaoPinjie { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetShort(o + __p.bb_pos) : (short)0; } }
		public int WeaponStarLevel { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int EquipStarLevel { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Follows one indirection to the guild table; null when no guild field was written.
		/// </summary>
		public FrameUpdateResUnitGuild Guild { get { int o = __p.__offset(20); return o != 0 ? new FrameUpdateResUnitGuild().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		/// <summary>
		/// Titles and dresses are vectors of table offsets. Element j is found at start + j × 4 and
		/// then dereferenced; for example, j = 3 reads the offset 12 bytes past the start.
		/// </summary>
		public FrameUpdateResUnitTitle GetTitles(int j) { int o = __p.__offset(22); return o != 0 ? new FrameUpdateResUnitTitle().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		/// <summary>
		/// 0 when the vector is absent, so a loop from 0 to TitlesLength - 1 runs zero times and
		/// never calls GetTitles.
		/// </summary>
		public int TitlesLength { get { int o = __p.__offset(22); return o != 0 ? __p.__vector_len(o) : 0; } }
		public FrameUpdateResUnitDress GetDresses(int j) { int o = __p.__offset(24); return o != 0 ? new FrameUpdateResUnitDress().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int DressesLength { get { int o = __p.__offset(24); return o != 0 ? __p.__vector_len(o) : 0; } }
		/// <summary>
		/// Mount is slot 26, field 11, following the two vectors.
		/// </summary>
		public FrameUpdateResUnitMount Mount { get { int o = __p.__offset(26); return o != 0 ? new FrameUpdateResUnitMount().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
	}

	/// <summary>
	/// Every field is optional: the 64-bit id reads 0 and the three strings read null when absent.
	/// </summary>
	public sealed class FrameUpdateResUnitGuild : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitGuild __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public long GuildId { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetLong(o + __p.bb_pos) : (long)0; } }
		public string GuildName { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public string ZhiweiName { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public int ZhanqiId { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public string ZhanqiIcon { get { int o = __p.__offset(12); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
	}

	/// <summary>
	/// Two strings per title; each GetTitles call returns a fresh instance.
	/// </summary>
	public sealed class FrameUpdateResUnitTitle : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitTitle __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public string Name { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public string Icon { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
	}

	/// <summary>
	/// One byte and one string per dress entry.
	/// </summary>
	public sealed class FrameUpdateResUnitDress : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitDress __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public byte BuWei { get { int o = __p.__offset(4); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public string Model { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
	}

	/// <summary>
	/// Two ints, three strings and a vector of effect tables.
	/// </summary>
	public sealed class FrameUpdateResUnitMount : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitMount __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int Guid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int Level { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public string Model { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public string Texture { get { int o = __p.__offset(10); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public string OpenEffect { get { int o = __p.__offset(12); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		/// <summary>
		/// Works like the player's title vector: 4-byte offsets dereferenced per element, with the
		/// index kept below EffectsLength.
		/// </summary>
		public FrameUpdateResUnitMountEffect GetEffects(int j) { int o = __p.__offset(14); return o != 0 ? new FrameUpdateResUnitMountEffect().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int EffectsLength { get { int o = __p.__offset(14); return o != 0 ? __p.__vector_len(o) : 0; } }
	}

	/// <summary>
	/// Two strings per effect, both null when absent.
	/// </summary>
	public sealed class FrameUpdateResUnitMountEffect : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitMountEffect __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public string Name { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public string Pos { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
	}

	/// <summary>
	/// One int followed by five single-byte fields.
	/// </summary>
	public sealed class FrameUpdateResUnitPet : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitPet __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int MasterId { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public byte Variation { get { int o = __p.__offset(6); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		/// <summary>
		/// ColorR, ColorG, ColorB and ColorA are separate byte fields, each 0–255; an absent one
		/// reads 0.
		/// </summary>
		public byte ColorR { get { int o = __p.__offset(8); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public byte ColorG { get { int o = __p.__offset(10); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public byte ColorB { get { int o = __p.__offset(12); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public byte ColorA { get { int o = __p.__offset(14); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
	}

	/// <summary>
	/// Three string fields; each is null when absent.
	/// </summary>
	public sealed class FrameUpdateResUnitNpc : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitNpc __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public string Talk { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public string Function { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public string FuncArgs { get { int o = __p.__offset(8); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
	}

	/// <summary>
	/// Largest table here, reached from both FrameUpdateResUnit.UnitAttr and
	/// FrameUpdateResAttrsSync.UnitAttr. It has 43 int fields in slots 4 through 88, all read the
	/// same way.
	/// </summary>
	public sealed class FrameUpdateResUnitAttr : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitAttr __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Field i lives at vtable slot 4 + 2i: ShengMing is field 0 at slot 4, and GongJi is field
		/// 5 at slot 14.
		/// </summary>
		public int ShengMing { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int MaxShengming { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int NengLiang { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int MaxNengliang { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ShengmingHuifu { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int GongJi { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int FangYu { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PoFang { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int BaoJi { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int RenXing { get { int o = __p.__offset(22); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int MingZhong { get { int o = __p.__offset(24); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ShanBi { get { int o = __p.__offset(26); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int YidongSudu { get { int o = __p.__offset(28); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int NengliangHuifu { get { int o = __p.__offset(30); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int GongjiXixue { get { int o = __p.__offset(32); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int GongjiJuneng { get { int o = __p.__offset(34); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int BaojiShanghai { get { int o = __p.__offset(36); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ShanghaiJiacheng { get { int o = __p.__offset(38); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ShanghaiJianmian { get { int o = __p.__offset(40); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JinengLengque { get { int o = __p.__offset(42); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int GongjiPinlv { get { int o = __p.__offset(44); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int FangyuXuqiu { get { int o = __p.__offset(46); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int BaojiXuqiu { get { int o = __p.__offset(48); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int ShanbiXuqiu { get { int o = __p.__offset(50); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// JichuShengming is field 24, since 4 + 2 × 24 = 52.
		/// </summary>
		public int JichuShengming { get { int o = __p.__offset(52); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuNengliang { get { int o = __p.__offset(54); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuShengmingHuifu { get { int o = __p.__offset(56); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuGongji { get { int o = __p.__offset(58); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuFangyu { get { int o = __p.__offset(60); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuPofang { get { int o = __p.__offset(62); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuBaoji { get { int o = __p.__offset(64); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuRenxing { get { int o = __p.__offset(66); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuMingzhong { get { int o = __p.__offset(68); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuShanbi { get { int o = __p.__offset(70); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuYidongSudu { get { int o = __p.__offset(72); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuNengliangHuifu { get { int o = __p.__offset(74); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuGongjiXixue { get { int o = __p.__offset(76); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuGongjiJuneng { get { int o = __p.__offset(78); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuBaojiShanghai { get { int o = __p.__offset(80); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuShanghaiJiacheng { get { int o = __p.__offset(82); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuShanghaiJianmian { get { int o = __p.__offset(84); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int JichuJinengLengque { get { int o = __p.__offset(86); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Last field, index 42 at slot 88. A buffer written with fewer fields has a shorter
		/// vtable, and __offset returns 0 for slots past its end, so such fields read 0 here.
		/// </summary>
		public int JichuGongjiPinlv { get { int o = __p.__offset(88); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}
}
