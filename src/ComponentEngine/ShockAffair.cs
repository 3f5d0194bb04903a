/*
 * Defines an affair with base_type 4 whose squeeze mask lists the travel, combat, move and agile
 * combat actions.
 */
namespace ComponentEngine
{
	public class ShockAffair : AffairBase
	{
		public ShockAffair()
		{
			this.metainfo.base_type = 4;
			this.metainfo.respect_affairs = 0;
			this.metainfo.respect_actions = 0;
			this.metainfo.squeeze_actions = ActionEnum.kActionTravel | ActionEnum.kActionCombat | ActionEnum.kActionMove |ActionEnum.kActionAgileCombat;
		}
	}
}
