// Stand-in for the Unity engine: the player loop, level loading, and what the host program drives (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static int screenWidth = 1280, screenHeight = 720;
		internal static readonly Queue<InputStep> input = new Queue<InputStep>();

		public static void Frame() => PlayerLoop.Frame();

		public static void Click(float x, float y)
		{
			var p = new Vector2(x, y);
			input.Enqueue(new InputStep { mouse = 1, point = p });
			input.Enqueue(new InputStep { mouse = 2, point = p });
		}

		// Holds the mouse button down at a point until Release lets it go there.
		static Vector2 pressedAt;
		public static void Press(float x, float y) => input.Enqueue(new InputStep { mouse = 1, point = pressedAt = new Vector2(x, y) });
		public static void Release() => input.Enqueue(new InputStep { mouse = 2, point = pressedAt });

		// Puts a finger down at a point until TouchUp lifts it there.
		public static void TouchDown(float x, float y) => input.Enqueue(new InputStep { touch = 1, point = pressedAt = new Vector2(x, y) });
		public static void TouchUp() => input.Enqueue(new InputStep { touch = 2, point = pressedAt });

		public static void TypeText(string text) => input.Enqueue(new InputStep { text = text });

		public static void Key(KeyCode key)
		{
			KeyDown(key);
			KeyUp(key);
		}

		// Holds a key down until KeyUp lets it go.
		public static void KeyDown(KeyCode key) => input.Enqueue(new InputStep { key = key });
		public static void KeyUp(KeyCode key) => input.Enqueue(new InputStep { key = key, keyUp = true });

		public static void SetScreen(int width, int height) { screenWidth = width; screenHeight = height; }
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string DataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
	}

	// One frame's worth of host input: mouse 1 = button down, 2 = button up; touch 1 = finger down, 2 = finger up
	// (at point, GUI coordinates).
	sealed class InputStep
	{
		public int mouse, touch;
		public Vector2 point;
		public string text = "";
		public KeyCode key = KeyCode.None;
		public bool keyUp;
	}

	static class PlayerLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly Dictionary<string, int> levels = new Dictionary<string, int>();
		static string pendingLevel;
		static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		internal static bool inFrame, quitPending;

		internal static IEnumerable<Component> LiveComponents()
		{
			foreach (GameObject go in objects.ToArray())
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						yield return c;
		}

		static List<MonoBehaviour> Running() =>
			LiveComponents().OfType<MonoBehaviour>().Where(mb => mb.isOn).ToList();

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.started && mb.isOn) Messages.Send(mb, message);
		}

		internal static void Frame()
		{
			inFrame = true;
			Time.Advance();
			Input.NextFrame(EngineHost.input.Count > 0 ? EngineHost.input.Dequeue() : null);
			for (int round = 0; round < 10; round++)
			{
				var fresh = Running().Where(mb => !mb.started).ToList();
				if (fresh.Count == 0) break;
				foreach (MonoBehaviour mb in fresh)
				{
					if (mb.started || !mb.isOn) continue;
					mb.started = true;
					Messages.Send(mb, "Start");
				}
			}
			for (int n = 0; n < 10 && Time.fixedTime + Time.fixedDeltaTime <= Time.time; n++)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixed = true;
				Each("FixedUpdate");
				Time.inFixed = false;
			}
			Each("Update");
			RunCoroutines(false);
			Each("LateUpdate");
			var calls = new List<Action>();
			foreach (MonoBehaviour mb in Running())
				if (mb.started && Messages.Has(mb, "OnGUI"))
					calls.Add(mb.guiCall ?? (mb.guiCall = () => { if (mb.isOn) Messages.Send(mb, "OnGUI"); }));
			GUIHost.RunOnGUI(calls);
			RunCoroutines(true);
			foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				if (d.obj) d.obj.DestroyNow();
			}
			if (pendingLevel != null) LoadLevelNow();
			inFrame = false;
			if (quitPending) Application.QuitNow();
		}

		internal static void ScheduleDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && which(c)) c.done = true;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			object y;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				y = c.routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); c.done = true; return; }
			if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested);
			c.wait = y;
			if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.time >= c.resumeAt;
				case WWW w: return w.isDone;
				case AsyncOperation op: return op.isDone;
				case Coroutine n: return n.done;
				default: return true;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				bool eof = c.wait is WaitForEndOfFrame;
				if (eof != endOfFrame || (!eof && c.steppedFrame == Time.frameCount)) continue;
				if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void RequestLevel(string name, AsyncOperation op)
		{
			pendingLevel = name;
			if (op != null) pendingOps.Add(op);
			if (!inFrame) LoadLevelNow();
		}

		// Scenes hold what an empty Unity scene holds, its main camera: loading one destroys what is not kept,
		// puts a new camera in place and tells the rest.
		static void LoadLevelNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go && go.transform.parent == null && !go.keepOnLoad) go.DestroyNow();
			var camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.transform.position = new Vector3(0, 1, -10);
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			// Levels are numbered from 1 in the order their names are first loaded, and any name
			// loads, where Unity gives the scene's index in the build settings and refuses a scene
			// that is not in the build.
			if (!levels.TryGetValue(name, out int level)) levels[name] = level = levels.Count + 1;
			Application.loadedLevelName = name;
			Application.loadedLevel = level;
			// An async load is done by the end of the frame it was asked in, or at once outside a
			// frame, where Unity's LoadLevelAsync finishes in a later frame.
			foreach (AsyncOperation op in pendingOps) op.isDone = true;
			pendingOps.Clear();
			foreach (MonoBehaviour mb in LiveComponents().OfType<MonoBehaviour>().ToList())
				Messages.Send(mb, "OnLevelWasLoaded", level);
		}

		internal static void SendAll(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in LiveComponents().OfType<MonoBehaviour>().ToList())
				Messages.Send(mb, message, args);
		}
	}
}
