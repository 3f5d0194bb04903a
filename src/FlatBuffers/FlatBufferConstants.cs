/*
 * Holds the FlatBuffers file identifier length, which is four bytes.
 */
namespace FlatBuffers
{
	public static class FlatBufferConstants
	{
		public const int FileIdentifierLength = 4;
	}
}
