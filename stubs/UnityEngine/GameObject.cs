// Stand-in for the Unity engine: GameObject, Component and Transform (the scene hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool m_active = true;
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(m_transform = new Transform());
			PlayerLoop.objects.Add(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted here; Unity throws when the tag is not defined in the tag
		/// manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			RefreshTree();
		}

		// Runs Awake/OnEnable/OnDisable on every behaviour below whose state changed.
		internal void RefreshTree()
		{
			foreach (Component c in components.ToArray())
				(c as MonoBehaviour)?.Refresh();
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.RefreshTree();
		}

		internal void ActivateTree() => RefreshTree();

		void Attach(Component c)
		{
			c.m_go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			// Only the first type of each RequireComponent is added; Unity also adds the second
			// and third.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			(c as MonoBehaviour)?.Refresh();
			return c;
		}

		public Component AddComponent(string className)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null);
			return t == null ? null : AddComponent(t);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.components.OfType<T>());
			foreach (Transform t in go.transform.children) Collect(t.gameObject, includeInactive, list);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) Messages.Send(mb, methodName, value == null ? Array.Empty<object>() : new[] { value });
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) =>
			PlayerLoop.objects.FirstOrDefault(g => g && g.tag == tag && g.activeInHierarchy);

		// Unity 4 shortcuts to common components.
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Light light => GetComponent<Light>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		internal override void DestroyNow()
		{
			if (m_destroyed) return;
			foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyNow();
			for (int i = components.Count - 1; i >= 0; i--) components[i].DestroyNow();
			transform.DetachFromParent();
			PlayerLoop.objects.Remove(this);
			m_destroyed = true;
		}

		// Copies this object, its components (fields copied as they are) and its children, inactive until placed.
		internal GameObject CloneTree(Transform parent)
		{
			var go = (GameObject)MemberwiseClone();
			go.components = new List<Component>();
			go.keepOnLoad = false;
			foreach (Component c in components)
			{
				var copy = (Component)c.Clone();
				copy.ResetCopy();
				go.Attach(copy);
			}
			var tr = go.m_transform = (Transform)go.components[0];
			tr.children = new List<Transform>();
			tr.m_parent = null;
			if (parent != null) { tr.m_parent = parent; parent.children.Add(tr); }
			PlayerLoop.objects.Add(go);
			foreach (Transform child in transform.children) child.gameObject.CloneTree(tr);
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject => m_go;
		public Transform transform => m_go?.transform;
		public override string name { get => m_go.name; set => m_go.name = value; }
		public string tag { get => m_go.tag; set => m_go.tag = value; }

		public T GetComponent<T>() => m_go.GetComponent<T>();
		public Component GetComponent(Type type) => m_go.GetComponent(type);
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => m_go.SendMessage(methodName, null);
		public void SendMessage(string methodName, object value) => m_go.SendMessage(methodName, value);

		public Renderer renderer => m_go.renderer;
		public Collider collider => m_go.collider;
		public Camera camera => m_go.camera;
		public Animation animation => m_go.animation;
		public AudioSource audio => m_go.audio;
		public Rigidbody rigidbody => m_go.rigidbody;
		public Light light => m_go.light;
		public ParticleSystem particleSystem => m_go.particleSystem;

		internal virtual void ResetCopy() { }

		internal override void DestroyNow()
		{
			if (m_destroyed) return;
			OnDestroyed();
			m_go?.components.Remove(this);
			m_destroyed = true;
		}

		internal virtual void OnDestroyed() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 m_pos;
		Quaternion m_rot = Quaternion.identity;
		Vector3 m_scale = Vector3.one;

		public Transform parent { get => m_parent; set => SetParent(value); }

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			DetachFromParent();
			m_parent = p;
			p?.children.Add(this);
			// Only position and rotation are kept; Unity also adjusts the local scale so that the
			// world scale stays the same.
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (wasActive != gameObject.activeInHierarchy) gameObject.RefreshTree();
		}

		internal void DetachFromParent()
		{
			m_parent?.children.Remove(this);
			m_parent = null;
		}

		public Transform root => m_parent == null ? this : m_parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) => Find(name);

		public Vector3 localPosition { get => m_pos; set => m_pos = value; }
		public Quaternion localRotation { get => m_rot; set => m_rot = value; }
		public Vector3 localScale { get => m_scale; set => m_scale = value; }
		public Vector3 lossyScale => m_parent == null ? m_scale : Vector3.Scale(m_parent.lossyScale, m_scale);

		public Vector3 position
		{
			get => m_parent == null ? m_pos : m_parent.TransformPoint(m_pos);
			set => m_pos = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_parent == null ? m_rot : m_parent.rotation * m_rot;
			set => m_rot = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(Vector3 axis, float angle) => m_rot = m_rot * Quaternion.AngleAxis(angle, axis);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
