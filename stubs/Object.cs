// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, ScriptableObject and the inspector attributes): only what the game's
// scripts call. Instantiate clones a hierarchy the way Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Unity's Object.ToString also appends the type in parentheses after the name; this stub
		/// returns the name alone.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone.Of(original, position, rotation); }
		/// <summary>Queued: the object goes at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (!IsNull(obj)) Player.destroyQueue.Add(obj); }
		/// <summary>
		/// Unity keeps only a root object, or a component on a root object, and warns for any
		/// other; this stub instead marks the root of whatever hierarchy the target sits in.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool inScene;
		internal bool keepOnLoad;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			inScene = true;
			Player.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			activeSelfValue = value;
			if (!inScene) return;
			if (value)
			{
				if (activeInHierarchy) Player.AwakeUnder(this);
			}
			else Player.StopInactiveCoroutines();
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T) return c as T;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (inScene && activeInHierarchy) Player.AwakeUnder(this);
			return c;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Player.objects)
			{
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && Player.Call((MonoBehaviour)c, methodName, value)) received = true;
			}
			if (!received) Player.Print("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public virtual bool enabled { get { return enabledValue; } set { enabledValue = value; } }
	}

	public class Transform : Component
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value); } }
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(ps.x == 0f ? 0f : scale.x / ps.x, ps.y == 0f ? 0f : scale.y / ps.y, ps.z == 0f ? 0f : scale.z / ps.z);
			}
			if (gameObject.inScene && wasActive != gameObject.activeInHierarchy)
			{
				if (wasActive) Player.StopInactiveCoroutines();
				else Player.AwakeUnder(gameObject);
			}
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		/// <summary>
		/// Unity's Transform.Find also takes a path such as "a/b" and searches down through
		/// children; this stub matches only the name of a direct child.
		/// </summary>
		public Transform Find(string n)
		{
			foreach (Transform t in children)
			{
				if (t.name == n) return t;
			}
			return null;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, null, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, null, time, repeatRate); }
		public void CancelInvoke() { Player.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		/// <summary>
		/// Unity logs an error and starts nothing when this object is inactive; this stub starts
		/// the coroutine anyway and runs its first step.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Player.coroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) return;
			routine.done = true;
			Player.coroutines.Remove(routine);
		}
	}

	public class ScriptableObject : Object
	{
		public bool isDirty { get; private set; }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
		public void SetDirty() { isDirty = true; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// Unity's RangeAttribute keeps min and max as public fields; this stub drops both
		/// arguments.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName, menuName;
		public int order;
	}

	/// <summary>
	/// Instantiate, as Unity's serializer does it: every object and component of the hierarchy is
	/// made anew (field initialisers run), then only serialized fields are copied. References into
	/// the cloned hierarchy point at the clones; lists, arrays and [Serializable] classes are copied.
	/// </summary>
	static class Clone
	{
		public static Object Of(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) Player.AwakeUnder(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.transform] = go.transform;
			go.activeSelfValue = src.activeSelfValue;
			go.tag = src.tag;
			go.layer = src.layer;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Clone).Assembly; }

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object value = f.GetValue(from);
					if (engine) f.SetValue(to, CopyEngineValue(value, map));
					else if (Serializable(f.FieldType)) f.SetValue(to, CopyValue(value, f.FieldType, map));
				}
			}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false);
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null)) return map.TryGetValue(uo, out Object mapped) ? mapped : uo;
			if (type.IsValueType || value is string) return value;
			if (type.IsArray)
			{
				Array a = (Array)value;
				Array b = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), type.GetElementType(), map), i);
				return b;
			}
			if (value is IList)
			{
				IList list = (IList)Activator.CreateInstance(type);
				Type e = type.GetGenericArguments()[0];
				foreach (object item in (IList)value) list.Add(CopyValue(item, e, map));
				return list;
			}
			object copy = Activator.CreateInstance(type, true);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType))
						f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map));
				}
			}
			return copy;
		}

		static object CopyEngineValue(object value, Dictionary<Object, Object> map)
		{
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null)) return map.TryGetValue(uo, out Object mapped) ? mapped : uo;
			if (value is Array) return ((Array)value).Clone();
			if (value is ICollection) return Activator.CreateInstance(value.GetType(), value);
			return value;
		}
	}
}
