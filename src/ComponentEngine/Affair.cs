/*
 * Defines the affair base, which holds a YarnMeta, an actor, frame numbers and fork ids, plus
 * AegisAffair, which sets base_type 1 and zeroes the three relation masks.
 */
namespace ComponentEngine
{
	public class AegisAffair : AffairBase
	{
		public AegisAffair()
		{
			this.metainfo.base_type = 1;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = 0;
		}
	}

	class AffairEnum
	{
	}

	public class AffairBase
	{
		public YarnMeta metainfo = new YarnMeta();
		public int iRefid;
		public DomeUnitCore actor;
		public uint iEndFrameno;
		public uint iBeginFrameno;
		public uint iExpectedFrameno;
		public int expectedForkid;
		public int updatingForkid;

		/// <summary>
		/// Start, Squeeze and Finish do nothing here; subclasses override the ones they need.
		/// </summary>
		public virtual void Start(DomeSceneCore scene, uint now)
		{ }
		public virtual void Squeeze(DomeSceneCore scene, uint now, bool delayed)
		{ }
		public virtual void Finish(DomeSceneCore scene, uint now, bool delayed)
		{ }
	}
}
