/*
 * Defines an affair whose base_type is 1024 and whose relation masks are all zero.
 */
namespace ComponentEngine
{
	public class FreshmanAffair : AffairBase
	{
		public FreshmanAffair()
		{
			this.metainfo.base_type = 1024;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = 0;
		}
	}
}
