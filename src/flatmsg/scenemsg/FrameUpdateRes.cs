// FlatBuffers tables of the server's frame updates, in the form flatc --csharp gives them.
using Google.FlatBuffers;
using flatmsg.sharemsg;

namespace flatmsg.scenemsg
{
	/// <summary>
	/// Root message of a frame update. Of the classes shown, it is the only one that can be entered
	/// straight from a raw buffer, and its static helpers build such a buffer.
	/// </summary>
	public sealed class FrameUpdateRes : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		/// <summary>
		/// The buffer begins with a 32-bit offset to the root table, relative to the current
		/// Position. Adding Position gives the absolute start; for example, Position 0 holding 12
		/// means the table starts at byte 12.
		/// </summary>
		public static FrameUpdateRes GetRootAsFrameUpdateRes(ByteBuffer _bb) { return new FrameUpdateRes().__assign(_bb.GetInt(_bb.Position) + _bb.Position, _bb); }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateRes __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int Result { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public int Frameno { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		/// <summary>
		/// Each call builds a new FrameUpdateResUnit of this namespace, which exposes fields 0–6.
		/// The battlemsg version uses the same slots and types for those fields and adds more after
		/// them, so the same bytes can be read through either class.
		/// </summary>
		public FrameUpdateResUnit GetUnits(int j) { int o = __p.__offset(8); return o != 0 ? new FrameUpdateResUnit().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int UnitsLength { get { int o = __p.__offset(8); return o != 0 ? __p.__vector_len(o) : 0; } }
		public FrameUpdateResPart GetParts(int j) { int o = __p.__offset(10); return o != 0 ? new FrameUpdateResPart().__assign(__p.__indirect(__p.__vector(o) + j * 4), __p.bb) : null; }
		public int PartsLength { get { int o = __p.__offset(10); return o != 0 ? __p.__vector_len(o) : 0; } }
		/// <summary>
		/// Resolves to the sharemsg game-time table; null when field 4 is absent.
		/// </summary>
		public FrameUpdateResGameTime Gametime { get { int o = __p.__offset(12); return o != 0 ? new FrameUpdateResGameTime().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }

		/// <summary>
		/// Every offset argument must come from objects already finished in the same builder,
		/// because a table cannot be started while another table, vector or string is open. Create
		/// the units, parts and game time first, then call this.
		/// </summary>
		public static int CreateFrameUpdateRes(FlatBufferBuilder builder, int result = 0, int frameno = 0, VectorOffset unitsOffset = default(VectorOffset), VectorOffset partsOffset = default(VectorOffset), int gametimeOffset = 0)
		{
			// 5 is the number of field slots, so the indices passed to the Add calls must stay
			// below it.
			builder.StartTable(5);
			// AddInt writes nothing when the value equals the default 0 unless the builder forces
			// defaults, which is why readers see absent and 0 alike.
			builder.AddInt(0, result, 0);
			builder.AddInt(1, frameno, 0);
			// A default VectorOffset has Value 0, which equals the default and so leaves the field
			// absent. GetUnits then returns null and UnitsLength returns 0.
			builder.AddOffset(2, unitsOffset.Value, 0);
			builder.AddOffset(3, partsOffset.Value, 0);
			builder.AddOffset(4, gametimeOffset, 0);
			// EndTable writes the vtable and returns this table's offset, to be passed to
			// builder.Finish or stored in a parent table.
			return builder.EndTable();
		}
		/// <summary>
		/// The builder fills its buffer from the back toward the front, so elements are added last
		/// to first to land in index order. StartVector(4, n, 4) reserves n 4-byte elements with
		/// 4-byte alignment. An empty array yields a present, zero-length vector, not an absent
		/// one.
		/// </summary>
		public static VectorOffset CreateUnitsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i]); return builder.EndVector(); }
		public static VectorOffset CreatePartsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i]); return builder.EndVector(); }
	}

	/// <summary>
	/// Holds one union: SpecType says which table type the Spec offset points to.
	/// </summary>
	public sealed class FrameUpdateResPart : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResPart __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		/// <summary>
		/// The stored byte is cast to FrameUpdateResAny; NONE when the field is absent.
		/// </summary>
		public FrameUpdateResAny SpecType { get { int o = __p.__offset(4); return o != 0 ? (FrameUpdateResAny)__p.bb.Get(o + __p.bb_pos) : FrameUpdateResAny.NONE; } }
		/// <summary>
		/// The caller passes an instance of the table type that matches SpecType, and GetSpec
		/// re-points it, because the bytes are read with TTable's layout. It returns null and
		/// leaves obj untouched when field 1 is absent.
		/// </summary>
		public TTable GetSpec<TTable>(TTable obj) where TTable : class, IFlatbufferObject { int o = __p.__offset(6); if (o == 0) return null; obj.__init(__p.__indirect(o + __p.bb_pos), __p.bb); return obj; }

		public static int CreateFrameUpdateResPart(FlatBufferBuilder builder, FrameUpdateResAny specType = FrameUpdateResAny.NONE, int specOffset = 0)
		{
			builder.StartTable(2);
			// The 4-byte offset is added before the 1-byte type so larger values come first and
			// padding shrinks. Slot indices, not the order of calls, decide where readers find
			// each field.
			builder.AddOffset(1, specOffset, 0);
			builder.AddByte(0, (byte)specType, 0);
			return builder.EndTable();
		}
	}

	/// <summary>
	/// Reader for the elements of FrameUpdateRes.GetUnits. Any slots beyond field 6 present in the
	/// bytes are simply not read.
	/// </summary>
	public sealed class FrameUpdateResUnit : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResUnit __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public int UnitRefid { get { int o = __p.__offset(4); return o != 0 ? __p.bb.GetInt(o + __p.bb_pos) : (int)0; } }
		public string UnitName { get { int o = __p.__offset(6); return o != 0 ? __p.__string(o + __p.bb_pos) : null; } }
		public FrameUpdateResUnitAttr UnitAttr { get { int o = __p.__offset(8); return o != 0 ? new FrameUpdateResUnitAttr().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitData UnitData { get { int o = __p.__offset(10); return o != 0 ? new FrameUpdateResUnitData().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitPlayer Player { get { int o = __p.__offset(12); return o != 0 ? new FrameUpdateResUnitPlayer().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitPet Pet { get { int o = __p.__offset(14); return o != 0 ? new FrameUpdateResUnitPet().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
		public FrameUpdateResUnitNpc Npc { get { int o = __p.__offset(16); return o != 0 ? new FrameUpdateResUnitNpc().__assign(__p.__indirect(o + __p.bb_pos), __p.bb) : null; } }
	}
}
