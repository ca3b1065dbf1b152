// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members this project calls. Not a rebuild of Unity: a plain scene list that the
// host in Engine.cs builds and runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }
		internal bool destroyed;

		/// <summary>A destroyed object, or one of a scene that has been unloaded, compares equal to null.</summary>
		internal virtual bool Alive => !destroyed;
		static bool IsAlive(Object o) => !ReferenceEquals(o, null) && o.Alive;
		public static bool operator ==(Object a, Object b)
		{
			bool al = IsAlive(a), bl = IsAlive(b);
			return al && bl ? ReferenceEquals(a, b) : al == bl;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => IsAlive(o);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>
		/// Only a GameObject can be copied here: any other Object fails the cast. Unity instead
		/// clones the object that owns a component and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = go.CloneTree(map, null);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.name = go.name + "(Clone)";
			return copy;
		}

		/// <summary>Field values copied; references into the original remapped to the copy.</summary>
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Every instance field is copied, private ones included, while Unity's Instantiate
			// copies only serialized fields. Arrays are cloned one level deep.
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Array a)
					{
						var n = (Array)a.Clone();
						for (int i = 0; i < n.Length; i++)
							if (n.GetValue(i) is object e && map.TryGetValue(e, out var m)) n.SetValue(m, i);
						v = n;
					}
					else if (v is Dictionary<string, object> d) v = new Dictionary<string, object>(d);
					else if (v != null && map.TryGetValue(v, out var m)) v = m;
					f.SetValue(to, v);
				}
		}

		/// <summary>
		/// Destroy acts at once here, while Unity waits until the end of the current update. A
		/// component passed here is ignored, where Unity removes it from its object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) go.DestroyTree();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal int scene;
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			scene = Engine.SceneNumber;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.Objects.Add(this);
		}

		internal override bool Alive => !destroyed && scene == Engine.SceneNumber;
		internal bool InScene => !transform.Root.gameObject.prefab && Alive;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// As Unity's serializer does, a public style field starts as an empty style, not null.
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (var c in components.OfType<MonoBehaviour>().ToList())
			{
				var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (value == null ? 0 : 1)
						&& (value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value) || value is IConvertible && x.GetParameters()[0].ParameterType.IsPrimitive));
				if (m == null) continue;
				received = true;
				object[] args = value == null ? null : new[] { value is IConvertible && m.GetParameters()[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, m.GetParameters()[0].ParameterType) : value };
				Engine.Invoke(c, m, args);
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag nobody has defined simply matches nothing and gives null here, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

		internal GameObject CloneTree(Dictionary<object, object> map, Transform parent)
		{
			var copy = new GameObject(name) { tag = tag, active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (var c in components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (var child in transform.children.ToList()) child.gameObject.CloneTree(map, copy.transform);
			return copy;
		}

		internal void DestroyTree()
		{
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			foreach (var child in transform.children.ToList()) child.gameObject.DestroyTree();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		internal override bool Alive => !destroyed && gameObject != null;
		public Transform transform => gameObject.transform;
		/// <summary>A component goes by its object's name, as in Unity.</summary>
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;

		internal Transform Root => parentT == null ? this : parentT.Root;

		public Quaternion localRotation { get => localRot; set => localRot = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value; }

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
			set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRot : parentT.rotation * localRot;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 localEulerAngles => localRot.eulerAngles;
		public Transform GetChild(int index) => children[index];

		/// <summary>Rotations are in local space, as Unity's default Space.Self.</summary>
		public void Rotate(Vector3 axis, float angle) => localRot = localRot * Quaternion.AngleAxis(angle, axis);
		public void Rotate(float x, float y, float z) => localRot = localRot * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-6f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}
}
