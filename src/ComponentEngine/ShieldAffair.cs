/*
 * Defines an affair whose base_type is 16 and whose relation masks are zero.
 */
namespace ComponentEngine
{
	public class ShieldAffair : AffairBase
	{
		public ShieldAffair()
		{
			this.metainfo.base_type =16;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = 0;
		}
	}
}
