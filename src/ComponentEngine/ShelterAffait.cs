	/*
	 * Defines an affair whose base_type is 2 and whose relation masks are all zero.
	 */
	namespace ComponentEngine
	{
		public class ShelterAffait : AffairBase
		{
			public ShelterAffait()
			{
				this.metainfo.base_type = 2;
				this.metainfo.respect_affairs = 0;
				this.metainfo.respect_actions = 0;
				this.metainfo.squeeze_actions = 0;
			}
		}
	}
