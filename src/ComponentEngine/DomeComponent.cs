using System;
using System.Collections.Generic;

namespace ComponentEngine
{
	/// <summary>
	/// Marker of every interface through which the scene calls its registered components.
	/// </summary>
	public interface DomeInterface
	{
	}

	public interface DomeSceneUnitAddedEvent : DomeInterface
	{
		void UnitAdded(DomeUnitCore unit, DomeSceneCore unitManager);
	}

	/// <summary>
	/// Listening keys: the scene looks listeners up by these and calls them through DomeUnitRemovedEvent,
	/// DomeUnitDiedEvent and DomeUnitReliveEvent.
	/// </summary>
	public interface DomeSceneUnitRemovedEvent : DomeInterface
	{
	}

	public interface DomeSceneUnitDiedEvent : DomeInterface
	{
	}

	public interface DomeSceneUnitReliveEvent : DomeInterface
	{
	}

	/// <summary>
	/// Describes a sub-fork of the scene timeline; forks are an extension point the scene does not use yet.
	/// </summary>
	public class DomeTinyBacon
	{
	}

	/// <summary>
	/// A part of a unit or of the scene. Entity is the unit that owns it, null for scene components.
	/// </summary>
	public class DomeComponent
	{
		public DomeUnitCore Entity { get; internal set; }

		public virtual void Activated()
		{
		}

		public virtual void Deactivated()
		{
		}

		public static implicit operator bool(DomeComponent exists)
		{
			return exists != null;
		}
	}

	/// <summary>
	/// Registry of the components that listen to scene events, in registration order.
	/// </summary>
	public static class DomeComponentMeta
	{
		static List<DomeComponent> listeners = new List<DomeComponent>();

		public static void RegistryObject(DomeComponent com)
		{
			if (!listeners.Contains(com))
				listeners.Add(com);
		}

		public static void UnRegistryObject(DomeComponent com)
		{
			listeners.Remove(com);
		}

		/// <summary>
		/// A new list of the registered components implementing the interface; forks other than 0
		/// have no listeners, as the scene has no forks.
		/// </summary>
		public static List<DomeComponent> GetListenComponent(Type type, int forkid = 0)
		{
			List<DomeComponent> result = new List<DomeComponent>();
			if (forkid != 0)
				return result;
			foreach (DomeComponent com in listeners)
			{
				if (type.IsInstanceOfType(com))
					result.Add(com);
			}
			return result;
		}
	}

	/// <summary>
	/// Holds at most one component per type; the base of units and of the scene.
	/// </summary>
	public class DomeComponentManager
	{
		public int iRealId;
		public EUnitType uType;

		private Dictionary<Type, DomeComponent> components = new Dictionary<Type, DomeComponent>();

		/// <summary>
		/// Adding a type already present returns the existing component.
		/// </summary>
		public T AddComponent<T>() where T : DomeComponent, new()
		{
			DomeComponent com;
			if (components.TryGetValue(typeof(T), out com))
				return (T)com;
			T added = new T();
			added.Entity = this as DomeUnitCore;
			components.Add(typeof(T), added);
			added.Activated();
			return added;
		}

		public T GetComponent<T>() where T : DomeComponent
		{
			DomeComponent com;
			components.TryGetValue(typeof(T), out com);
			return com as T;
		}

		public void RemoveComponent(Type type)
		{
			DomeComponent com;
			if (!components.TryGetValue(type, out com))
				return;
			components.Remove(type);
			com.Deactivated();
		}

		public List<DomeComponent> GetAllComponents()
		{
			return new List<DomeComponent>(components.Values);
		}

		public virtual void Del()
		{
			foreach (DomeComponent com in GetAllComponents())
				RemoveComponent(com.GetType());
		}

		public ActionComponent Action { get { return GetComponent<ActionComponent>(); } }
		public DrawComponent Draw { get { return GetComponent<DrawComponent>(); } }
		public PositionComponent Position { get { return GetComponent<PositionComponent>(); } }
		public CombatPartComponent CombatPart { get { return GetComponent<CombatPartComponent>(); } }
		public AIComponent AI { get { return GetComponent<AIComponent>(); } }
		public StatusComponent Status { get { return GetComponent<StatusComponent>(); } }
		public MountComponent Mount { get { return GetComponent<MountComponent>(); } }
		public WingComponent Wing { get { return GetComponent<WingComponent>(); } }
		public AroundPosComponent AroundPos { get { return GetComponent<AroundPosComponent>(); } }
		public AttackQueueComponent AttackQueue { get { return GetComponent<AttackQueueComponent>(); } }
		public FindMonsterComponent FindMonster { get { return GetComponent<FindMonsterComponent>(); } }
		public RoleTransparentComponent RoleTransparent { get { return GetComponent<RoleTransparentComponent>(); } }
		public PosSignComponent PosSign { get { return GetComponent<PosSignComponent>(); } }

		public static implicit operator bool(DomeComponentManager exists)
		{
			return exists != null;
		}
	}
}
