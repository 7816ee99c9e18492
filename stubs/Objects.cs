// Stand-in for Unity's object model (UnityEngine is not here): objects, components, behaviours and
// transforms, with only the members the game's scripts call. Engine.cs runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives only the name; Unity's Object.ToString adds the type's full name in brackets after
		/// it, as in NAME (UnityEngine.GameObject).
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Copies the object's whole GameObject, names the copy NAME(Clone) and wakes it.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var copy = Engine.CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Activate(copy);
			return map[original];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live, keep;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>Adds a component; public fields of [Serializable] classes get an instance, as
		/// Unity's serialiser gives them.</summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			foreach (var f in type.GetFields())
			{
				var t = f.FieldType;
				if (!f.IsStatic && f.GetValue(c) == null && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
					&& !t.IsArray && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t))
					f.SetValue(c, System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t));
			}
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>Itself first, then its children in order.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			return transform.Tree().SelectMany(t => t.gameObject.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		/// <summary>
		/// Compares the whole name only; Unity's GameObject.Find also reads a name that contains
		/// '/' as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here (and an empty array from the next method),
		/// unlike Unity, which throws for a tag missing from its tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Transform transform { get { return owner.transform; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public GUIText guiText { get { return owner.guiText; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (!(parentT is null)) parentT.children.Remove(this);
				parentT = value;
				if (!(value is null)) value.children.Add(this);
				position = p; rotation = r;
			}
		}

		public Transform root { get { return parentT is null ? this : parentT.root; } }

		public Vector3 position
		{
			get { return parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return parentT is null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 InverseTransformPoint(Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (var c in children.ToList())
				foreach (var t in c.Tree())
					yield return t;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
