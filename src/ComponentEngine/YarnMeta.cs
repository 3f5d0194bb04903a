/*
 * An attach result enum and YarnMeta, a value struct of five uint fields: a base type plus respect
 * and squeeze affairs and actions.
 */
namespace ComponentEngine
{
	public enum EYarnAttachStatus
	{
	    kAttachFailure = 0,
	    kAttachSuccess = 1,
	    kAttachSqueeze = 2,
	}

	public struct YarnMeta
	{
	    public uint base_type;
		// 是否有游戏性的线
	    public uint respect_affairs;
		// 是否有表演性的线
	    public uint squeeze_affairs;

		// 受控制的动作
	    public uint respect_actions;
		// 被别人控制的动作
	    public uint squeeze_actions;
	}
}
