// Stand-in for the NSpeex codec, no real codec: Encode keeps one sample in eight as its high byte, which is the real
// codec's narrowband size (20 bytes for a frame of 160 samples); Decode repeats each byte's sample eight times, so a
// clip comes back with as many samples as were encoded.
namespace NSpeex
{
	public enum BandMode { Narrow, Wide, UltraWide }

	public class SpeexEncoder
	{
		public SpeexEncoder(BandMode mode) { }

		public int Quality { get; set; }

		// Returns the number of bytes written.
		public int Encode(short[] inData, int inOffset, int inCount, byte[] outData, int outOffset, int outCount)
		{
			int n = System.Math.Min((inCount + 7) / 8, outCount);
			for (int i = 0; i < n; i++)
				outData[outOffset + i] = (byte)(inData[inOffset + i * 8] >> 8);
			return n;
		}
	}

	public class SpeexDecoder
	{
		public SpeexDecoder(BandMode mode, bool enhanced) { }

		// Returns the number of samples written.
		public int Decode(byte[] inData, int inOffset, int inCount, short[] outData, int outOffset, bool lostFrame)
		{
			int n = System.Math.Min(inCount * 8, outData.Length - outOffset);
			for (int i = 0; i < n; i++)
				outData[outOffset + i] = (short)((sbyte)inData[inOffset + i / 8] << 8);
			return n;
		}
	}
}
