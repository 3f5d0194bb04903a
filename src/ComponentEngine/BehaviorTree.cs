using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace ComponentEngine
{
	/// <summary>
	/// One node of an AI script. Condition and Action nodes name an AIComponent method (func) and
	/// its leading arguments (args); missing arguments take the method's defaults. Decorate nodes
	/// let their children pass at most count times, Cooldown nodes once per cdTime seconds.
	/// Weighted selects and parallels use each child's weight.
	/// </summary>
	public class BTNode
	{
		public int id;
		public EBehaviorNodeType type;
		public string func;
		public List<string> args = new List<string>();
		public float cdTime;
		public int count;
		public int weight;
		public List<BTNode> children = new List<BTNode>();
	}

	/// <summary>
	/// A condition's outcome in one run of the tree.
	/// </summary>
	public class ConditionNode
	{
		public int iNodeId;
		public bool result;

		public ConditionNode(int node_id, bool result)
		{
			this.iNodeId = node_id;
			this.result = result;
		}
	}

	/// <summary>
	/// Calls the AIComponent method a node names.
	/// </summary>
	public static class BTInterface
	{
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static bool CallFunction(AIComponent obj, BTNode node)
		{
			MethodInfo method;
			if (!methods.TryGetValue(node.func ?? string.Empty, out method))
			{
				foreach (MethodInfo m in typeof(AIComponent).GetMethods(BindingFlags.Public | BindingFlags.Instance))
				{
					if (m.Name == node.func && m.ReturnType == typeof(bool) && m.GetParameters().Length >= node.args.Count)
					{
						method = m;
						break;
					}
				}
				methods[node.func ?? string.Empty] = method;
			}
			if (method == null)
			{
				Debuger.LogError("AI function not found: " + node.func);
				return false;
			}
			ParameterInfo[] ps = method.GetParameters();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (ps[i].ParameterType == typeof(BTNode))
					values[i] = node;
				else if (i < node.args.Count)
					values[i] = Convert.ChangeType(node.args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
				else
					values[i] = ps[i].DefaultValue;
			}
			return (bool)method.Invoke(obj, values);
		}
	}

	/// <summary>
	/// Plans one step of a unit's AI: conditions are called at once, the actions of the branch
	/// that succeeds are queued for the AIComponent to run, and the Decorate and Cooldown nodes on
	/// that branch are returned to be charged once it has run. A failed branch leaves nothing queued.
	/// </summary>
	public class BehaviorTree
	{
		public BTNode root;

		public BehaviorTree(BTNode root)
		{
			this.root = root;
		}

		public void Run(AIComponent ai, ref Queue<BTNode> nodes, ref List<ConditionNode> conditions, ref List<BTNode> cold_nodes)
		{
			nodes.Clear();
			conditions.Clear();
			cold_nodes.Clear();
			List<BTNode> plan = new List<BTNode>();
			if (root != null)
				Try(ai, root, plan, conditions, cold_nodes);
			foreach (BTNode node in plan)
				nodes.Enqueue(node);
		}

		private bool Try(AIComponent ai, BTNode node, List<BTNode> plan, List<ConditionNode> conditions, List<BTNode> cold)
		{
			int planned = plan.Count, charged = cold.Count;
			if (Visit(ai, node, plan, conditions, cold))
				return true;
			plan.RemoveRange(planned, plan.Count - planned);
			cold.RemoveRange(charged, cold.Count - charged);
			return false;
		}

		private bool Visit(AIComponent ai, BTNode node, List<BTNode> plan, List<ConditionNode> conditions, List<BTNode> cold)
		{
			switch (node.type)
			{
				case EBehaviorNodeType.Root:
				case EBehaviorNodeType.Select:
					foreach (BTNode child in node.children)
					{
						if (Try(ai, child, plan, conditions, cold))
							return true;
					}
					return false;
				case EBehaviorNodeType.SelectRandom:
					foreach (BTNode child in Shuffled(node.children))
					{
						if (Try(ai, child, plan, conditions, cold))
							return true;
					}
					return false;
				case EBehaviorNodeType.SelectWeight:
					{
						BTNode child = PickByWeight(node.children);
						return child != null && Try(ai, child, plan, conditions, cold);
					}
				case EBehaviorNodeType.Sequence:
					return Sequence(ai, node.children, plan, conditions, cold);
				case EBehaviorNodeType.SequenceRandom:
					return Sequence(ai, Shuffled(node.children), plan, conditions, cold);
				case EBehaviorNodeType.Parallel:
				case EBehaviorNodeType.ParallelWeight:
					{
						bool any = false;
						foreach (BTNode child in node.children)
						{
							if (node.type == EBehaviorNodeType.ParallelWeight && UnityEngine.Random.value * 100 >= child.weight)
								continue;
							any |= Try(ai, child, plan, conditions, cold);
						}
						return any;
					}
				case EBehaviorNodeType.ParallelAllTrue:
					{
						bool all = true;
						foreach (BTNode child in node.children)
							all &= Visit(ai, child, plan, conditions, cold);
						return all;
					}
				case EBehaviorNodeType.Decorate:
					if (!ai.Counter(node.id, node.count) || !Sequence(ai, node.children, plan, conditions, cold))
						return false;
					cold.Add(node);
					return true;
				case EBehaviorNodeType.Cooldown:
					if (!ai.Cooldown(node) || !Sequence(ai, node.children, plan, conditions, cold))
						return false;
					cold.Add(node);
					return true;
				case EBehaviorNodeType.Condition:
					{
						bool result = BTInterface.CallFunction(ai, node);
						conditions.Add(new ConditionNode(node.id, result));
						return result;
					}
				case EBehaviorNodeType.Action:
					plan.Add(node);
					return true;
			}
			return false;
		}

		private bool Sequence(AIComponent ai, List<BTNode> children, List<BTNode> plan, List<ConditionNode> conditions, List<BTNode> cold)
		{
			foreach (BTNode child in children)
			{
				if (!Visit(ai, child, plan, conditions, cold))
					return false;
			}
			return true;
		}

		private static List<BTNode> Shuffled(List<BTNode> nodes)
		{
			List<BTNode> list = new List<BTNode>(nodes);
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				BTNode t = list[i];
				list[i] = list[j];
				list[j] = t;
			}
			return list;
		}

		private static BTNode PickByWeight(List<BTNode> nodes)
		{
			int total = 0;
			foreach (BTNode n in nodes)
				total += Math.Max(0, n.weight);
			if (total <= 0)
				return null;
			float roll = UnityEngine.Random.value * total;
			foreach (BTNode n in nodes)
			{
				roll -= Math.Max(0, n.weight);
				if (roll < 0)
					return n;
			}
			return nodes[nodes.Count - 1];
		}
	}

	/// <summary>
	/// Loads AI scripts (a JSON BTNode tree) by name, once each: from Resource.AI_DIR when the
	/// resources are external, otherwise from Resources/bt/. A missing script gives no tree.
	/// </summary>
	public class BehaviorTreeManager
	{
		/// <summary>
		/// Shortest real time in seconds between two runs of a unit's tree.
		/// </summary>
		public static float LIMIT_TIME = 0.3f;

		private bool external;
		private Dictionary<string, BehaviorTree> trees = new Dictionary<string, BehaviorTree>();

		public BehaviorTreeManager(bool external)
		{
			this.external = external;
		}

		public BehaviorTree GetBT(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			BehaviorTree bt;
			if (trees.TryGetValue(name, out bt))
				return bt;
			string text = null;
			if (external)
			{
				string path = Resource.AI_DIR + name;
				if (File.Exists(path))
					text = File.ReadAllText(path);
			}
			else
			{
				UnityEngine.TextAsset asset = UnityEngine.Resources.Load("bt/" + name, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
				if (asset != null)
					text = asset.text;
			}
			if (text != null)
				bt = new BehaviorTree(JsonConvert.DeserializeObject<BTNode>(text));
			trees.Add(name, bt);
			return bt;
		}
	}
}
