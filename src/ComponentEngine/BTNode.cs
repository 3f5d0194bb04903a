/*
 * Declares the kinds of behaviour-tree node, a callback that takes an AIComponent and a BTNode and
 * returns a bool, and the kinds of operand.
 */
using System;

using ComponentEngine;

namespace ComponentEngine
{
	public enum EBehaviorNodeType
	{
	    Root = 0,
	    Select = 1,
	    SelectRandom = 2,
	    SelectWeight = 3,
	    Sequence = 4,
	    SequenceRandom = 5,
	    Parallel = 6,
	    ParallelAllTrue = 7,
	    ParallelWeight = 8,
	    Decorate = 9,
	    Cooldown = 10,
	    Condition = 11,
	    Action = 12,
	}

	public interface IBTCallFunction
	{
		bool CallFunction(AIComponent obj, BTNode node);
	}

	public enum OperandType
	{
	    FUNC = 1,
	    NUMBER = 2,
	    STRING = 3,
	}
}
