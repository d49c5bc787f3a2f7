// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events) and for what its
// editor does to prefabs (UnityEditor): only the members this project calls. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class Object
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Destruction here happens at once: the flag is set and components are removed during the
		/// call, unlike Unity, which defers the destruction until the end of the current frame.
		/// </summary>
		public static void Destroy(Object target)
		{
			if (target is GameObject gameObject)
			{
				foreach (Transform child in gameObject.transform)
				{
					Destroy(child.gameObject);
				}
				gameObject.transform.SetParent(null);
				gameObject.components.ForEach(component => component.destroyed = true);
			}
			else if (target is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			target.destroyed = true;
		}

		/// <summary>
		/// Copies the GameObject of original with its components and children, points the copied
		/// serialized references within it at the copies, and wakes the copy's behaviours.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var copies = new Dictionary<Object, Object>();
			// The copy keeps the original's name, unlike Unity, which adds "(Clone)" to the name
			// of the instantiated root.
			var root = Copy(original as GameObject ?? ((Component)(Object)original).gameObject, copies);
			foreach (var (from, to) in copies.Where(pair => pair.Key is Component).ToList())
			{
				for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (var field in type.GetFields(Fields).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
					{
						var value = field.GetValue(from);
						field.SetValue(to, value is Object o && copies.TryGetValue(o, out var copy) ? copy : value is UnityEventBase e ? e.Copy(copies) : value);
					}
				}
			}
			// Every copied behaviour is woken, including those on inactive objects, unlike Unity,
			// which calls Awake only on active objects, and whose GetComponentsInChildren skips
			// inactive ones by default.
			foreach (var behaviour in root.transform.GetComponentsInChildren<MonoBehaviour>())
			{
				behaviour.Awaken();
			}
			return (T)copies[original];
		}

		private static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name) { active = original.active };
			copies[original] = copy;
			foreach (var component in original.components)
			{
				copies[component] = component is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(component.GetType()));
			}
			foreach (Transform child in original.transform)
			{
				Copy(child.gameObject, copies).transform.SetParent(copy.transform);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool asset = UnityEditor.Editor.building;
		internal bool active = true;

		public GameObject(string name = null)
		{
			this.name = name;
			transform = Attach(new RectTransform());
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes, unlike Unity, which also calls OnEnable or OnDisable on the
		/// object's behaviours.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = Attach(new T());
			if (!asset && component is MonoBehaviour behaviour)
			{
				behaviour.Awaken();
			}
			return component;
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponents<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public int childCount => children.Count;

		/// <summary>
		/// worldPositionStays is ignored and position is not relative to the parent, unlike Unity,
		/// which adjusts the local transform so the world pose stays the same.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
	}

	public class MonoBehaviour : Component
	{
		private static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		private readonly List<IEnumerator> routines = new List<IEnumerator>();
		private bool started;

		internal void Awaken()
		{
			live.Add(this);
			Call("Awake");
		}

		private void Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

		/// <summary>Runs the routine to its first yield, then one step a frame; yield null waits a frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				routines.Add(routine);
			}
		}

		internal static void Frame()
		{
			foreach (var behaviour in live.ToArray())
			{
				if (!behaviour || !behaviour.gameObject.activeInHierarchy)
				{
					continue;
				}
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
				behaviour.Call("Update");
				foreach (var routine in behaviour.routines.ToArray())
				{
					// Each value yielded waits exactly one frame, unlike Unity, which honours
					// yield instructions such as WaitForSeconds.
					if (!routine.MoveNext())
					{
						behaviour.routines.Remove(routine);
					}
				}
			}
			live.RemoveAll(behaviour => !behaviour);
		}
	}

	/// <summary>The host's one call into the engine: a frame that lasts deltaTime seconds.</summary>
	public static class Engine
	{
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			MonoBehaviour.Frame();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public class Camera : Component
	{
		public float orthographicSize;
	}

	public class Sprite : Object
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The asset under path, or its component T when it is a GameObject.</summary>
		public static T Load<T>(string path) where T : Object =>
			assets.TryGetValue(path, out var asset) ? asset as T ?? (asset as GameObject)?.GetComponent<T>() : null;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class InputField : Component
	{
		public string text = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T>(T arg);

	/// <summary>Persistent listeners are the ones the editor wires; only they survive Instantiate.</summary>
	public abstract class UnityEventBase
	{
		internal List<Delegate> persistent = new List<Delegate>();
		internal List<Delegate> runtime = new List<Delegate>();

		protected Delegate[] Listeners => persistent.Concat(runtime).ToArray();

		public void RemoveAllListeners() => runtime.Clear();

		internal UnityEventBase Copy(Dictionary<Object, Object> copies)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy.runtime = new List<Delegate>();
			copy.persistent = persistent.Select(call => call.Target is Object target && copies.TryGetValue(target, out var moved)
				? Delegate.CreateDelegate(call.GetType(), moved, call.Method) : call).ToList();
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => runtime.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in Listeners)
			{
				call();
			}
		}
	}

	public class UnityEvent<T> : UnityEventBase
	{
		public void AddListener(UnityAction<T> call) => runtime.Add(call);

		public void Invoke(T arg)
		{
			foreach (UnityAction<T> call in Listeners)
			{
				call(arg);
			}
		}
	}
}

namespace UnityEditor
{
	/// <summary>
	/// What the editor and its prefab files do: builds prefab assets, which get no Awake, Start or
	/// Update; sets their serialized private fields; wires events to methods; registers assets under
	/// their resource paths.
	/// </summary>
	public static class Editor
	{
		internal static bool building;

		public static void Build(Action build)
		{
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
		}

		public static void Register(string path, UnityEngine.Object asset) => UnityEngine.Resources.assets[path] = asset;

		public static void Set(UnityEngine.Object target, string field, object value) =>
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

		public static void Wire(UnityEvent unityEvent, UnityAction call) => unityEvent.persistent.Add(call);
	}
}
