/*
 * Defines an affair whose base_type is 65536 and whose relation masks are all zero.
 */
namespace ComponentEngine
{
	public class SilenceAffair : AffairBase
	{
		public SilenceAffair()
		{
			this.metainfo.base_type = 65536;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = 0;
		}
	}
}
