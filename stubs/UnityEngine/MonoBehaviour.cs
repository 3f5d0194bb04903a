// Stand-in for the Unity engine: Behaviour, MonoBehaviour, script messages, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				(this as MonoBehaviour)?.Refresh();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, isOn;
		internal Action guiCall;

		// Brings the script's state in line with its object: Awake once when first active, then OnEnable/OnDisable.
		internal void Refresh()
		{
			if (m_destroyed || m_go == null) return;
			bool active = m_go.activeInHierarchy;
			if (active && !awoken)
			{
				awoken = true;
				Messages.Send(this, "Awake");
				if (m_destroyed) return;
				active = m_go.activeInHierarchy;
			}
			bool on = active && enabled;
			if (on == isOn) return;
			isOn = on;
			Messages.Send(this, on ? "OnEnable" : "OnDisable");
		}

		internal override void ResetCopy() { awoken = started = isOn = false; guiCall = null; }

		internal override void OnDestroyed()
		{
			if (isOn) { isOn = false; Messages.Send(this, "OnDisable"); }
			if (awoken) Messages.Send(this, "OnDestroy");
		}

		public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
		public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopCoroutines(this, c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => PlayerLoop.StopCoroutines(this, c => c == routine);
		public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this, c => true);
	}

	// Unity's script messages: found by name on the script's class or its bases, any access level.
	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			if (cache.TryGetValue((type, name, argc), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == argc) { found = m; break; }
					if (n == 0 && found == null) found = m;
				}
			cache[(type, name, argc)] = found;
			return found;
		}

		internal static bool Has(MonoBehaviour mb, string name) => Find(mb.GetType(), name, 0) != null;

		internal static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			catch (Exception ex) { Debug.LogException(ex); }
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// progress is only ever 0 or 1 in this stub, while Unity's rises through values in between
		/// as the operation runs.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
	}
}
