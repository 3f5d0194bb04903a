/*
 * Holds a BuffManager whose constructor does nothing and which has no other members.
 */
namespace ComponentEngine
{
	public class BuffManager
	{
		public BuffManager()
		{

		}
	}
}
