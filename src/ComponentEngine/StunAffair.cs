/*
 * Defines an affair whose base_type is 8192 and whose relation masks are zero.
 */
namespace ComponentEngine
{
	public class StunAffair : AffairBase
	{
		public StunAffair()
		{
			this.metainfo.base_type = 8192;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = 0;
		}
	}
}
