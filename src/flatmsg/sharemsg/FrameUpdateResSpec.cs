// FlatBuffers tables of the server's frame updates, in the form flatc --csharp gives them.
using Google.FlatBuffers;

namespace flatmsg.sharemsg
{
	/// <summary>
	/// Movement record holding a unit ref id, one type byte and three x/z int pairs, all read in
	/// place.
	/// </summary>
	public sealed class FrameUpdateResMove : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResMove __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Type is field 1 (slot 6), although the builder writes it last.
		/// </summary>
		public byte Type { get { int o = __p.__offset(6); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public int SrcX { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int SrcZ { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PosX { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PosZ { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DirX { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DirZ { get { int o = __p.__offset(18); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

		/// <summary>
		/// Every parameter defaults to 0, matching each field's default, so omitted arguments
		/// produce absent fields rather than stored zeros.
		/// </summary>
		public static int CreateFrameUpdateResMove(FlatBufferBuilder builder, int unitRefid = 0, byte type = 0, int srcX = 0, int srcZ = 0, int posX = 0, int posZ = 0, int dirX = 0, int dirZ = 0)
		{
			// 8 slots, indices 0–7. The seven ints go first and the byte at index 1 last, so the
			// 4-byte values pack without padding between them.
			builder.StartTable(8);
			builder.AddInt(0, unitRefid, 0);
			builder.AddInt(2, srcX, 0);
			builder.AddInt(3, srcZ, 0);
			builder.AddInt(4, posX, 0);
			builder.AddInt(5, posZ, 0);
			builder.AddInt(6, dirX, 0);
			builder.AddInt(7, dirZ, 0);
			builder.AddByte(1, type, 0);
			return builder.EndTable();
		}
	}

	/// <summary>
	/// Three ints keyed by unit ref id; each reads 0 when absent.
	/// </summary>
	public sealed class FrameUpdateResDeath : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResDeath __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DeathType1 { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int DeathType2 { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

		/// <summary>
		/// Takes no offsets, so it can be called whenever the builder has no other object open.
		/// </summary>
		public static int CreateFrameUpdateResDeath(FlatBufferBuilder builder, int unitRefid = 0, int deathType1 = 0, int deathType2 = 0)
		{
			builder.StartTable(3);
			builder.AddInt(0, unitRefid, 0);
			builder.AddInt(1, deathType1, 0);
			builder.AddInt(2, deathType2, 0);
			return builder.EndTable();
		}
	}

	/// <summary>
	/// Carries a plain int vector of unit ref ids.
	/// </summary>
	public sealed class FrameUpdateResUnitsSync : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnitsSync __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// Ints are stored inline at vector start + j × 4; for example, j = 2 reads 8 bytes past
		/// the start. Keep j below RefidsLength.
		/// </summary>
		public int GetRefids(int j) { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(__p.__vector(o) + j * 4) : (int)0; }
		public int RefidsLength { get { int o = __p.__offset(4); return o != 0 ? __p.__vector_len(o) : 0; } }

		/// <summary>
		/// refidsOffset must come from CreateRefidsVector on the same builder, called before this
		/// method.
		/// </summary>
		public static int CreateFrameUpdateResUnitsSync(FlatBufferBuilder builder, VectorOffset refidsOffset = default(VectorOffset))
		{
			builder.StartTable(1);
			builder.AddOffset(0, refidsOffset.Value, 0);
			return builder.EndTable();
		}
		/// <summary>
		/// Uses AddInt rather than AddOffset, so values are stored as they are, not turned into
		/// relative offsets. Iterating from the end keeps data[0] at index 0.
		/// </summary>
		public static VectorOffset CreateRefidsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
	}

	/// <summary>
	/// Reader only: a ref id and level plus two nested tables of the same types the unit record
	/// uses for attributes and player data.
	/// </summary>
	public sealed class FrameUpdateResAttrsSync : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResAttrsSync __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int UnitLevel { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Each access allocates a new wrapper around the same bytes.
		/// </summary>
		public FrameUpdateResUnitAttr UnitAttr { get { int o = __p.__offset(8); return o != 0 ? new FrameUpdateResUnitAttr().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitPlayer Player { get { int o = __p.__offset(10); return o != 0 ? new FrameUpdateResUnitPlayer().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
	}

	public sealed class FrameUpdateResTravel : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResTravel __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int SrcX { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int SrcZ { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PosX { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int PosZ { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int Speed { get { int o = __p.__offset(14); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Scale is field 6, a 4-byte float; ActionFlag, field 7, is a single byte.
		/// </summary>
		public float Scale { get { int o = __p.__offset(16); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
		public byte ActionFlag { get { int o = __p.__offset(18); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		public int StopFrameno { get { int o = __p.__offset(20); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }

		/// <summary>
		/// A scale of 0 equals the default, so it is not written and reads back as 0f.
		/// </summary>
		public static int CreateFrameUpdateResTravel(FlatBufferBuilder builder, int unitRefid = 0, int srcX = 0, int srcZ = 0, int posX = 0, int posZ = 0, int speed = 0, float scale = 0, byte actionFlag = 0, int stopFrameno = 0)
		{
			// 9 slots. stopFrameno (index 8) is added ahead of actionFlag (index 7) so every
			// 4-byte value precedes the single byte. The order of Add calls does not change the
			// slots readers see.
			builder.StartTable(9);
			builder.AddInt(0, unitRefid, 0);
			builder.AddInt(1, srcX, 0);
			builder.AddInt(2, srcZ, 0);
			builder.AddInt(3, posX, 0);
			builder.AddInt(4, posZ, 0);
			builder.AddInt(5, speed, 0);
			builder.AddFloat(6, scale, 0);
			builder.AddInt(8, stopFrameno, 0);
			builder.AddByte(7, actionFlag, 0);
			return builder.EndTable();
		}
	}
}
