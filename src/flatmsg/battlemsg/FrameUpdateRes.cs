// FlatBuffers tables of the server's frame updates, in the form flatc --csharp gives them.
using Google.FlatBuffers;
using flatmsg.sharemsg;

namespace flatmsg.battlemsg
{
	/// <summary>
	/// Root table of one frame update: a frame number, vectors of units, parts, blocks and ranks,
	/// and optional countdown and game-time tables, each read from the buffer at the moment its
	/// accessor is called.
	/// </summary>
	public sealed class FrameUpdateRes : IFlatbufferObject
	{
		/// <summary>
		/// Holds the buffer and this table's absolute position; every accessor looks its field up
		/// through the table's vtable.
		/// </summary>
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		/// <summary>
		/// The int at Position is the root table's offset from Position, so the table starts at
		/// their sum; with Position 0 and a stored 12, the table begins at byte 12.
		/// </summary>
		public static FrameUpdateRes GetRootAsFrameUpdateRes(ByteBuffer _bb) { return new FrameUpdateRes().__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb); }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		/// <summary>
		/// Returns this, so an accessor can create and position a wrapper in one expression.
		/// </summary>
		public FrameUpdateRes __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// __offset reads vtable slot 4 + 2 × field index, here field 0; it returns 0 when the
		/// field was not written, and the getter then gives the default 0.
		/// </summary>
		public int Frameno { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// The vector holds 4-byte offsets: element j's slot is at __vector(o) + j*4, and
		/// __indirect follows it to the unit table. j must stay below UnitsLength, and each call
		/// allocates a new wrapper.
		/// </summary>
		public FrameUpdateResUnit GetUnits(int j) { int o = __p.__offset(6); return o != 0 ? new FrameUpdateResUnit().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		/// <summary>
		/// An absent vector reads as length 0, so a loop up to UnitsLength runs zero times.
		/// </summary>
		public int UnitsLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
		public FrameUpdateResPart GetParts(int j) { int o = __p.__offset(8); return o != 0 ? new FrameUpdateResPart().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int PartsLength { get { int o = __p.__offset(8); return o != 0 ? __p.__vector_len(o) : 0; } }
		public FrameUpdateResBlock GetBlocks(int j) { int o = __p.__offset(10); return o != 0 ? new FrameUpdateResBlock().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int BlocksLength { get { int o = __p.__offset(10); return o != 0 ? __p.__vector_len(o) : 0; } }
		/// <summary>
		/// A single sub-table: __indirect turns the stored relative offset into an absolute
		/// position, and the result is null when the field is absent, so callers must check it.
		/// </summary>
		public FrameUpdateResCountDown Countdown { get { int o = __p.__offset(12); return o != 0 ? new FrameUpdateResCountDown().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResRank GetRanks(int j) { int o = __p.__offset(14); return o != 0 ? new FrameUpdateResRank().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int RanksLength { get { int o = __p.__offset(14); return o != 0 ? __p.__vector_len(o) : 0; } }
		public FrameUpdateResGameTime Gametime { get { int o = __p.__offset(16); return o != 0 ? new FrameUpdateResGameTime().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }

		/// <summary>
		/// Children must already be finished in the same builder before this table starts, because
		/// a FlatBufferBuilder cannot build two tables at once; the arguments are their offsets.
		/// </summary>
		public static int CreateFrameUpdateRes(FlatBufferBuilder builder, int frameno = 0, VectorOffset unitsOffset = default(VectorOffset), VectorOffset partsOffset = default(VectorOffset), VectorOffset blocksOffset = default(VectorOffset), int countdownOffset = 0, VectorOffset ranksOffset = default(VectorOffset), int gametimeOffset = 0)
		{
			builder.StartTable(7);
			// Field index i fills vtable slot 4 + 2i, matching the getters: countdown's index 4
			// gives slot 12 and ranks' index 5 gives slot 14. A value equal to the last argument,
			// the default, is left out unless the builder forces defaults.
			builder.AddInt(0, frameno, 0);
			// default(VectorOffset) has Value 0, which AddOffset skips, so an omitted vector reads
			// back as absent with length 0.
			builder.AddOffset(1, unitsOffset.Value, 0);
			builder.AddOffset(2, partsOffset.Value, 0);
			builder.AddOffset(3, blocksOffset.Value, 0);
			// countdownOffset and gametimeOffset are plain int table offsets, while the four
			// vectors arrive as VectorOffset and pass their Value.
			builder.AddOffset(4, countdownOffset, 0);
			builder.AddOffset(5, ranksOffset.Value, 0);
			builder.AddOffset(6, gametimeOffset, 0);
			return builder.EndTable();
		}
		/// <summary>
		/// The builder writes back to front, so elements are added in reverse to come out in data
		/// order; StartVector(4, n, 4) reserves n 4-byte offset slots with 4-byte alignment.
		/// </summary>
		public static VectorOffset CreateUnitsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i]); return builder.EndVector(); }
		public static VectorOffset CreatePartsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i]); return builder.EndVector(); }
	}

	public sealed class FrameUpdateResPart : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResPart __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// A one-byte union tag; an absent tag reads NONE. The caller picks the TTable it passes to
		/// GetSpec from this tag, and nothing here checks that they match.
		/// </summary>
		public FrameUpdateResAny SpecType { get { int o = __p.__offset(4); return o != 0 ? (FrameUpdateResAny)__p.bb.Get(o + __p.bb_pos) : FrameUpdateResAny.NONE; } }
		/// <summary>
		/// Re-points the caller's obj and returns it, so one object can be reused across parts; the
		/// result is null only when the spec field is absent.
		/// </summary>
		public TTable GetSpec<TTable>(TTable obj) where TTable : class, IFlatbufferObject { int o = __p.__offset(6); if (o == 0) return null; obj.__init(__p.__indirect(o + __p.bb_pos), __p.bb); return obj; }

		public static int CreateFrameUpdateResPart(FlatBufferBuilder builder, FrameUpdateResAny specType = FrameUpdateResAny.NONE, int specOffset = 0)
		{
			builder.StartTable(2);
			// The 4-byte offset is added before the 1-byte tag; the field indices, not the order
			// of the calls, decide which vtable slot each one fills.
			builder.AddOffset(1, specOffset, 0);
			builder.AddByte(0, (byte)specType, 0);
			return builder.EndTable();
		}
	}

	public sealed class FrameUpdateResBlock : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResBlock __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int Baseid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public byte BlockState { get { int o = __p.__offset(6); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public float DurationTime { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
		public int ActivateTime { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// The centre position is its own table, reached through __indirect, and reads null when
		/// absent.
		/// </summary>
		public FrameUpdateResBlockCenterPos CenterPos { get { int o = __p.__offset(12); return o != 0 ? new FrameUpdateResBlockCenterPos().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
	}

	public sealed class FrameUpdateResBlockCenterPos : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResBlockCenterPos __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// A coordinate missing from the buffer reads as 0, just like a stored 0.
		/// </summary>
		public float PosX { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
		public float PosY { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
		public float PosZ { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
	}

	public sealed class FrameUpdateResCountDown : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResCountDown __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int FrameNo { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public byte ShowType { get { int o = __p.__offset(6); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public int Period { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
	}

	public sealed class FrameUpdateResRank : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResRank __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Strings read null, not empty, when absent; each access decodes the UTF-8 bytes into a
		/// new string.
		/// </summary>
		public string RankTitle { get { int o = __p.__offset(4); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public FrameUpdateResRankItem GetRank(int j) { int o = __p.__offset(6); return o != 0 ? new FrameUpdateResRankItem().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int RankLength { get { int o = __p.__offset(6); return o != 0 ? __p.__vector_len(o) : 0; } }
	}

	public sealed class FrameUpdateResRankItem : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResRankItem __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Stored as a 2-byte short, so ranks are limited to 32767.
		/// </summary>
		public short Rank { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetShort(o + __p.bb_pos) : (short)0; } }
		public string RoleName { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public float Output { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
	}
}
