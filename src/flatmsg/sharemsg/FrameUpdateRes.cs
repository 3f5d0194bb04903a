// FlatBuffers tables of the server's frame updates, in the form flatc --csharp gives them.
using Google.FlatBuffers;

namespace flatmsg.sharemsg
{
	/// <summary>
	/// Game-time table referenced by FrameUpdateRes.Gametime; all five fields are scalars read in
	/// place.
	/// </summary>
	public sealed class FrameUpdateResGameTime : IFlatbufferObject
	{
		private Table __p;
		public ByteBuffer ByteBuffer { get { return __p.bb; } }
		public void __init(int _i, ByteBuffer _bb) { __p = new Table(_i, _bb); }
		public FrameUpdateResGameTime __assign(int _i, ByteBuffer _bb) { __init(_i, _bb); return this; }

		public byte Type { get { int o = __p.__offset(4); return o != 0 ? __p.bb.Get(o + __p.bb_pos) : (byte)0; } }
		/// <summary>
		/// Float fields read 4 bytes with GetFloat. An absent field yields 0f, the same as a stored
		/// zero.
		/// </summary>
		public float LeftTime { get { int o = __p.__offset(6); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
		public float Daytime { get { int o = __p.__offset(8); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
		public float Nightfall { get { int o = __p.__offset(10); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
		public float Night { get { int o = __p.__offset(12); return o != 0 ? __p.bb.GetFloat(o + __p.bb_pos) : (float)0; } }
	}
}
