/*
 * Defines an affair whose constructor sets nothing, leaving metainfo at YarnMeta defaults.
 */
namespace ComponentEngine
{
	public class ShiftAffair : AffairBase
	{
		public ShiftAffair()
		{

		}
	}
}
