/*
 * Defines an affair whose base_type is 32768 and whose relation masks are all zero.
 */
namespace ComponentEngine
{
	public class EnchainAffair : AffairBase
	{
		public EnchainAffair()
		{
			this.metainfo.base_type = 32768;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = 0;
		}
	}
}
