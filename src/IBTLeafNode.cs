using ComponentEngine;

/// <summary>
/// Implementations update the node status themselves after execute and abort.
/// </summary>
public interface IBTLeafNode
{
	//执行当前节点, 执行完成后的 node status自动进行修改
	void execute(AIComponent obj);
	
	//中断当前节点的执行，主要是修改node status
	void abort(AIComponent obj);
}
