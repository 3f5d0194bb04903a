/*
 * Holds one knockout event: its tree of MatchNode slots, its state and the player's bet.
 * EnumObjects walks the tree children first, so each participant is listed once. The virtual hooks
 * have empty bodies here and can be overridden.
 */
using System;
using System.Collections.Generic;

// 树状赛事(对阵表+竞猜)
public class MatchEvent
{
	public string gui_title;
	public string gui_tip;
	public MatchState state;
	public byte match_tree_depth;
	public MatchNode match_tree_root;
	public MatchObjectBase bet_object; // 玩家竞猜的对象, null 为未竞猜
	public int bet_value_num;
	public EnumManager.EnumEconomicValue bet_value_type;
	public bool is_got_reward;

	/// <summary>
	/// bet_value_type, gui_title and gui_tip keep their values across a Reset.
	/// </summary>
	public void Reset()
	{
		state = MatchState.None;
		match_tree_depth = 0;
		match_tree_root = null;
		bet_object = null;
		bet_value_num = 0;
		is_got_reward = false;
	}

	// 赛事树中的全部参赛对象, 按首轮从左到右, 每个只列一次
	public List<MatchObjectBase> EnumObjects()
	{
		List<MatchObjectBase> objects = new List<MatchObjectBase>();
		AddObjects(match_tree_root, objects);
		return objects;
	}

	public MatchObjectBase FindObjectInTree(Predicate<MatchObjectBase> match)
	{
		return EnumObjects().Find(match);
	}

	/// <summary>
	/// Post-order walk: both children are added before their node. If A beats B in the only match,
	/// the leaves give A then B, and the root's A is skipped because Contains already finds it.
	/// </summary>
	static void AddObjects(MatchNode node, List<MatchObjectBase> objects)
	{
		if (node == null)
		{
			return;
		}
		AddObjects(node.left, objects);
		AddObjects(node.right, objects);
		if (node.match_object != null && !objects.Contains(node.match_object))
		{
			objects.Add(node.match_object);
		}
	}

	public virtual void OnOpenGUI()
	{
	}

	public virtual void OnCloseGUI()
	{
	}

	public virtual void OnClickBetButton()
	{
	}

	public virtual void OnPickBetReward()
	{
	}

	/// <summary>
	/// Lets a MatchEvent reference be tested directly as a bool, true when it isn't null.
	/// ReferenceEquals is used so the test involves no equality operator.
	/// </summary>
	public static implicit operator bool(MatchEvent exist)
	{
		return !object.ReferenceEquals(exist, null);
	}
}
