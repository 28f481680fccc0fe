// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours.
// Only the members the game scripts call; Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string mName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		internal virtual bool IsDead()
		{
			return destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsDead();
			bool bNull = (object)b == null || b.IsDead();
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Returns only the name, unlike Unity, which adds the type in parentheses, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object o)
		{
			Engine.Destroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject;
			if (o is Component)
			{
				go = ((Component)o).gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.keep = true;
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// A plain field that takes any string, unlike Unity, which rejects a tag not defined in
		/// the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		internal bool keep;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
		}

		internal bool IsLive()
		{
			return !destroyed && !prefab;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			for (int i = 0; i < components.Count; i++)
			{
				T c = components[i] as T;
				if (c != null && !components[i].destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			for (int i = 0; i < components.Count; i++)
			{
				if (components[i].GetType().Name == type && !components[i].destroyed)
				{
					return components[i];
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T c = GetComponent<T>();
			if (c != null)
			{
				return c;
			}
			for (int i = 0; i < transform.children.Count; i++)
			{
				c = transform.children[i].gameObject.GetComponentInChildren<T>();
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public void SendMessage(string method)
		{
			Engine.SendMessage(this, method, null);
		}

		public void SendMessage(string method, object value)
		{
			Engine.SendMessage(this, method, value);
		}

		/// <summary>
		/// Compares whole names, so "a/b" finds only an object named exactly that, unlike Unity,
		/// which reads "/" as a path through parents and children.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that matches no object gives null in this stub, even one never defined, unlike
		/// Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.tag == tag)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.tag == tag)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal override bool IsDead()
		{
			return destroyed || (object)gameObject == null || gameObject.destroyed;
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public void SendMessage(string method)
		{
			gameObject.SendMessage(method);
		}

		// Gives a clone its own copy of state that Instantiate must not share with the original.
		internal virtual void OnCloned()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Engine.StartCoroutine(this, methodName, value);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutine(this, methodName);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool stopped;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get
			{
				if (parentT == null)
				{
					return localPos;
				}
				return parentT.position + parentT.rotation * localPos;
			}
			set
			{
				if (parentT == null)
				{
					localPos = value;
				}
				else
				{
					localPos = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
				}
			}
		}

		public Quaternion rotation
		{
			get
			{
				if (parentT == null)
				{
					return localRot;
				}
				return parentT.rotation * localRot;
			}
			set
			{
				if (parentT == null)
				{
					localRot = value;
				}
				else
				{
					localRot = Quaternion.Inverse(parentT.rotation) * value;
				}
			}
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set
			{
				if (value.sqrMagnitude > 1e-12f)
				{
					rotation = Quaternion.LookRotation(value);
				}
			}
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null)
				{
					parentT.children.Remove(this);
				}
				parentT = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentT != null)
				{
					t = t.parentT;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(Vector3 eulers)
		{
			localRot = localRot * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}
}
