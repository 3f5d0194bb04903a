// Stand-in for the NSpeex codec: Encode stores the 16-bit samples as little-endian PCM and Decode reads them back.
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
			int n = System.Math.Min(inCount, outCount / 2);
			for (int i = 0; i < n; i++)
			{
				short s = inData[inOffset + i];
				outData[outOffset + i * 2] = (byte)s;
				outData[outOffset + i * 2 + 1] = (byte)(s >> 8);
			}
			return n * 2;
		}
	}

	public class SpeexDecoder
	{
		public SpeexDecoder(BandMode mode, bool enhanced) { }

		// Returns the number of samples written.
		public int Decode(byte[] inData, int inOffset, int inCount, short[] outData, int outOffset, bool lostFrame)
		{
			int n = System.Math.Min(inCount / 2, outData.Length - outOffset);
			for (int i = 0; i < n; i++)
				outData[outOffset + i] = (short)(inData[inOffset + i * 2] | inData[inOffset + i * 2 + 1] << 8);
			return n;
		}
	}
}
