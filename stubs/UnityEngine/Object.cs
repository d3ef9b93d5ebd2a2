// Stand-in of the engine's object model: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) { Player.destroyQueue.Add(o); }

		public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).keep = true; }

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			// Only components are searched, so asking for GameObject gives an empty array here.
			// Unity returns the active game objects.
			foreach (GameObject go in Player.objects.ToArray())
				if (go.activeInHierarchy) result.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			return result.ToArray();
		}

		/// <summary>
		/// Clones the object with its children and components; references to things inside the
		/// original point at their copies.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// An original that is neither a Component nor a GameObject throws InvalidCastException
			// here. Unity also clones other objects, such as materials.
			GameObject source = (original as Component)?.gameObject ?? (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			source.copy(map);
			foreach (Object o in map.Values) {
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(o);
						if (value is Object v && map.ContainsKey(v)) f.SetValue(o, map[v]);
						else if (value is Object[] array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) {
							Array remapped = (Array)array.Clone();
							for (int i = 0; i < array.Length; i++)
								if (array[i] != null && map.ContainsKey(array[i])) remapped.SetValue(map[array[i]], i);
							f.SetValue(o, remapped);
						}
					}
				}
			}
			return map[original];
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, inScene = true;
		public bool activeSelf = true;
		public int layer;
		public string tag = "";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && inScene && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component { return (T)add(typeof(T)); }

		Component add(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T && !c.destroyed); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> result = new List<T>();
			if (includeInactive || activeInHierarchy || !inScene) {
				foreach (Component c in components) if (c is T t && !c.destroyed) result.Add(t);
				foreach (Transform child in transform.children) result.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Sets this object and all its children active or inactive, calling OnEnable/OnDisable.
		/// </summary>
		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
			foreach (Component c in components.ToArray()) if (c is Behaviour b) Player.sync(b);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) received |= Player.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		internal GameObject copy(Dictionary<Object, Object> map)
		{
			// Every copy, the root included, keeps its source name. Unity appends (Clone) to the
			// name of the instantiated root.
			GameObject go = new GameObject(name) { activeSelf = activeSelf, layer = layer, tag = tag };
			map[this] = go;
			map[transform] = go.transform;
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			foreach (Component c in components) {
				if (c == transform) continue;
				Component clone = c.clone();
				clone.gameObject = go;
				go.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in transform.children) {
				Transform copy = child.gameObject.copy(map).transform;
				copy.parentTransform = go.transform;
				go.transform.children.Add(copy);
			}
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored and every level is sent with DontRequireReceiver, so
			// a missing receiver is never reported. Under RequireReceiver, Unity reports an error
			// when no object up the chain has the method.
			for (Transform t = transform; t; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		internal virtual Component clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool started, wasOn;

		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; Player.sync(this); }
		}

		public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }

		internal override Component clone()
		{
			Behaviour b = (Behaviour)base.clone();
			b.started = b.wasOn = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public void StartCoroutine(IEnumerator routine) { Player.StartRoutine(this, routine, null, 0); }
		public void Invoke(string methodName, float time) { Player.StartRoutine(this, null, methodName, time); }
		public static void print(object message) { Console.WriteLine(message); }
	}
}
