using UnityEngine;
using System.Collections.Generic;



namespace ComponentEngine
{
	/// <summary>
	/// 播放动作回调
	/// </summary>
	public delegate void PlayActionDelegate(ActionHelper action_helper, DomeUnitCore curr_target);
	/// <summary>
	/// 播放移动回调
	/// </summary>
	public delegate void PlayMoveDelegate();
	/// <summary>
	/// 播放受击回调
	/// </summary>
	public delegate void PlayHitDelegate(HitHelper hit_helper);
	/// <summary>
	/// 播放技能回调
	/// </summary>
	public delegate void PlaySkillDelegate(SkillHelper skill_helper);
	/// <summary>
	/// 播放一个动作结束时的回调，带出下一个动作
	/// </summary>
	/// <param name="action_helper"></param>
	/// <param name="next_action"></param>
	public delegate void PlayActionEndDelegate(ActionHelper action_helper, ActionHelper next_action);

	/// <summary>
	/// Takes no arguments and is raised when a specified animation ends.
	/// </summary>
	public delegate void PlaySpecifiedAnimationEndDelegate();

	/// <summary>
	/// A skill being played: its caster, its attack number and its actions, with the one now playing.
	/// </summary>
	public class SkillHelper
	{
		public DomeUnitCore master;
		public int skill_id;
		public int attack_id;
		public LinkedList<ActionHelper> action_list;
		public ActionHelper current_action_pointer;
	}
}
