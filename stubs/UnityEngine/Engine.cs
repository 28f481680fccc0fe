// Stand-in for the Unity engine (UnityEngine): the frame loop, object lifetime, Instantiate,
// messages by name, coroutines, level loading and plain sphere physics, plus Host, the small
// interface through which a host program (the player, the tests) builds levels and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static Queue<string[]> posted = new Queue<string[]>();
		internal static Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();
		internal static List<HostTouch> hostTouches = new List<HostTouch>();
		internal static List<GUIRecord> lastScreen = new List<GUIRecord>();
		internal static string pendingLevel;
		internal static string currentLevel;
		internal static bool quitting;
		internal static int frameCount;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal class HostTouch
		{
			public int id;
			public Vector2 position;
			public int frames;
			public bool began;
		}

		static Engine()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		/// <summary>
		/// Behaviours are only queued here and get Awake later, in AwakeQueued at the start of a
		/// frame or after a level build, whereas Unity calls Awake as soon as a component is added
		/// to an active object.
		/// </summary>
		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				toAwake.Add(b);
			}
		}

		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> live = new List<GameObject>();
			for (int i = 0; i < objects.Count; i++)
			{
				if (objects[i].IsLive())
				{
					live.Add(objects[i]);
				}
			}
			return live;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				for (int i = 0; i < go.components.Count; i++)
				{
					MonoBehaviour b = go.components[i] as MonoBehaviour;
					if (b != null && !b.destroyed)
					{
						list.Add(b);
					}
				}
			}
			return list;
		}

		// Messages by name

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object value)
		{
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				args = new object[] { value };
			}
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + b.GetType().Name + "." + m.Name + ": " + e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.Log("Bad argument for " + b.GetType().Name + "." + m.Name + ": " + e.Message);
			}
			return null;
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = FindMethod(b.GetType(), method);
			if (m != null)
			{
				Invoke(b, m, null);
			}
		}

		internal static bool Broadcast(GameObject go, string method, object value)
		{
			bool received = false;
			List<Component> list = new List<Component>(go.components);
			for (int i = 0; i < list.Count; i++)
			{
				MonoBehaviour b = list[i] as MonoBehaviour;
				if (b == null)
				{
					continue;
				}
				MethodInfo m = FindMethod(b.GetType(), method);
				if (m != null)
				{
					received = true;
					Invoke(b, m, value);
				}
			}
			return received;
		}

		internal static void SendMessage(GameObject go, string method, object value)
		{
			if (!Broadcast(go, method, value))
			{
				Debug.Log("SendMessage " + method + " has no receiver on " + go.name);
			}
		}

		// Lifetime

		internal static void Destroy(Object o)
		{
			if ((object)o != null)
			{
				toDestroy.Add(o);
			}
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			for (int i = 0; i < go.transform.children.Count; i++)
			{
				DestroyTree(go.transform.children[i].gameObject);
			}
		}

		static void RemoveDestroyed()
		{
			List<GameObject> kept = new List<GameObject>();
			for (int i = 0; i < objects.Count; i++)
			{
				if (!objects[i].destroyed)
				{
					kept.Add(objects[i]);
				}
			}
			objects = kept;
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent to the behaviours of destroyed objects or to
		/// destroyed components, whereas Unity sends both before an object or component goes away.
		/// </summary>
		static void DestroyPending()
		{
			List<Object> list = new List<Object>(toDestroy);
			toDestroy.Clear();
			for (int i = 0; i < list.Count; i++)
			{
				GameObject go = list[i] as GameObject;
				if (go == null)
				{
					if (list[i] is Component)
					{
						list[i].destroyed = true;
					}
					continue;
				}
				Transform parent = go.transform.parentT;
				if ((object)parent != null)
				{
					parent.children.Remove(go.transform);
				}
				DestroyTree(go);
			}
			RemoveDestroyed();
		}

		internal static void MarkPrefab(GameObject go)
		{
			go.prefab = true;
			for (int i = 0; i < go.transform.children.Count; i++)
			{
				MarkPrefab(go.transform.children[i].gameObject);
			}
		}

		static void AwakeQueued()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>(toAwake);
			toAwake.Clear();
			for (int i = 0; i < list.Count; i++)
			{
				MonoBehaviour b = list[i];
				if (!b.awoken && b.gameObject.IsLive())
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}

		// Instantiate

		static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPos = source.transform.localPos;
			copy.transform.localRot = source.transform.localRot;
			if (parent != null)
			{
				copy.transform.parentT = parent.transform;
				parent.transform.children.Add(copy.transform);
			}
			for (int i = 0; i < source.components.Count; i++)
			{
				Component c = source.components[i];
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component cc = (Component)memberwiseClone.Invoke(c, null);
				cc.gameObject = copy;
				MonoBehaviour b = cc as MonoBehaviour;
				if (b != null)
				{
					b.awoken = false;
					b.started = false;
				}
				copy.components.Add(cc);
				map[c] = cc;
				made.Add(cc);
			}
			for (int i = 0; i < source.transform.children.Count; i++)
			{
				CloneTree(source.transform.children[i].gameObject, copy, map, made);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if ((object)o != null && map.TryGetValue(o, out mapped))
			{
				return mapped;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (!copy.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < copy.Length; i++)
					{
						copy.SetValue(Remap(copy.GetValue(i), map), i);
					}
				}
				return copy;
			}
			return value;
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if (source == null)
			{
				source = ((Component)original).gameObject;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject clone = CloneTree(source, null, map, made);
			clone.name = source.name + "(Clone)";
			clone.transform.localPos = position;
			clone.transform.localRot = rotation;
			for (int i = 0; i < made.Count; i++)
			{
				for (Type t = made[i].GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(made[i]);
						object fixedValue = Remap(value, map);
						if (!ReferenceEquals(value, fixedValue))
						{
							f.SetValue(made[i], fixedValue);
						}
					}
				}
				made[i].OnCloned();
			}
			// Only Awake is called on the new behaviours here; Unity also calls OnEnable right
			// after Awake on an active clone, which is not done here.
			for (int i = 0; i < made.Count; i++)
			{
				MonoBehaviour b = made[i] as MonoBehaviour;
				if (b != null && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			return map[original];
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string method, object value)
		{
			MethodInfo m = FindMethod(owner.GetType(), method);
			if (m == null)
			{
				Debug.Log("Coroutine " + method + " not found on " + owner.GetType().Name);
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.method = method;
			c.routine = Invoke(owner, m, value) as IEnumerator;
			if (c.routine == null)
			{
				return null;
			}
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string method)
		{
			for (int i = 0; i < routines.Count; i++)
			{
				if (ReferenceEquals(routines[i].owner, owner) && routines[i].method == method)
				{
					routines[i].stopped = true;
				}
			}
		}

		/// <summary>
		/// Only WaitForSeconds is waited on. Any other yielded value, including a nested
		/// IEnumerator or Coroutine, resumes the routine on the next frame, whereas Unity waits
		/// until the nested coroutine has finished.
		/// </summary>
		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.stopped = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.Log("Exception in coroutine " + c.method + ": " + e);
				c.stopped = true;
				return;
			}
			c.resumeFrame = frameCount + 1;
			c.resumeAt = Time.now;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			if (wait != null)
			{
				c.resumeAt = Time.now + wait.seconds;
			}
		}

		static void RunCoroutines()
		{
			List<Coroutine> list = new List<Coroutine>(routines);
			for (int i = 0; i < list.Count; i++)
			{
				Coroutine c = list[i];
				if (c.stopped || c.owner.IsDead())
				{
					c.stopped = true;
					continue;
				}
				if (frameCount >= c.resumeFrame && Time.now >= c.resumeAt)
				{
					Step(c);
				}
			}
			List<Coroutine> running = new List<Coroutine>();
			for (int i = 0; i < routines.Count; i++)
			{
				if (!routines[i].stopped)
				{
					running.Add(routines[i]);
				}
			}
			routines = running;
		}

		// Physics

		static bool HasBody(GameObject go)
		{
			for (Transform t = go.transform; (object)t != null; t = t.parentT)
			{
				if (t.gameObject.GetComponent<Rigidbody>() != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// There is no FixedUpdate phase: bodies step once per frame by Time.delta, before Update,
		/// while Unity steps physics at its own fixed timestep. Bodies move only by their velocity,
		/// with no gravity and no collision response, and only sphere colliders are tested.
		/// </summary>
		static void Physics()
		{
			List<GameObject> live = LiveObjects();
			List<SphereCollider> colliders = new List<SphereCollider>();
			for (int i = 0; i < live.Count; i++)
			{
				Rigidbody body = live[i].GetComponent<Rigidbody>();
				if (body != null)
				{
					live[i].transform.position = live[i].transform.position + body.velocity * Time.delta;
				}
				for (int j = 0; j < live[i].components.Count; j++)
				{
					SphereCollider c = live[i].components[j] as SphereCollider;
					if (c != null && !c.destroyed)
					{
						colliders.Add(c);
					}
				}
			}
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> events = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					SphereCollider a = colliders[i];
					SphereCollider b = colliders[j];
					if (ReferenceEquals(a.gameObject, b.gameObject) || (!HasBody(a.gameObject) && !HasBody(b.gameObject)))
					{
						continue;
					}
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
					{
						continue;
					}
					Tuple<Collider, Collider> pair = new Tuple<Collider, Collider>(a, b);
					now.Add(pair);
					events.Add(pair);
				}
			}
			// Only Enter messages and OnTriggerStay are sent. There is no OnCollisionStay,
			// OnTriggerExit or OnCollisionExit, which Unity sends while contact lasts and when it
			// ends.
			for (int i = 0; i < events.Count; i++)
			{
				Collider a = events[i].Item1;
				Collider b = events[i].Item2;
				bool trigger = a.isTrigger || b.isTrigger;
				if (!touching.Contains(events[i]))
				{
					if (trigger)
					{
						Broadcast(a.gameObject, "OnTriggerEnter", b);
						Broadcast(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Broadcast(a.gameObject, "OnCollisionEnter", Hit(b));
						Broadcast(b.gameObject, "OnCollisionEnter", Hit(a));
					}
				}
				else if (trigger)
				{
					Broadcast(a.gameObject, "OnTriggerStay", b);
					Broadcast(b.gameObject, "OnTriggerStay", a);
				}
			}
			touching = now;
		}

		/// <summary>
		/// Only gameObject is set on this Collision, while Unity also fills in contact points and
		/// relative velocity.
		/// </summary>
		static Collision Hit(Collider other)
		{
			Collision c = new Collision();
			c.gameObject = other.gameObject;
			return c;
		}

		// Input from the host

		static void ReadInput()
		{
			Input.down.Clear();
			HashSet<KeyCode> held = new HashSet<KeyCode>();
			foreach (KeyCode key in new List<KeyCode>(keyFrames.Keys))
			{
				held.Add(key);
				if (!Input.held.Contains(key))
				{
					Input.down.Add(key);
				}
				keyFrames[key] = keyFrames[key] - 1;
				if (keyFrames[key] <= 0)
				{
					keyFrames.Remove(key);
				}
			}
			Input.held = held;
			Input.touches.Clear();
			List<HostTouch> list = new List<HostTouch>(hostTouches);
			for (int i = 0; i < list.Count; i++)
			{
				Touch t = new Touch();
				t.fingerId = list[i].id;
				t.position = list[i].position;
				t.phase = TouchPhase.Stationary;
				if (!list[i].began)
				{
					t.phase = TouchPhase.Began;
					list[i].began = true;
				}
				else if (list[i].frames <= 0)
				{
					t.phase = TouchPhase.Ended;
					hostTouches.Remove(list[i]);
				}
				list[i].frames--;
				Input.touches.Add(t);
			}
		}

		// Frames and levels

		static void LoadPending()
		{
			string name = pendingLevel;
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (!go.transform.root.gameObject.keep)
				{
					go.destroyed = true;
				}
			}
			RemoveDestroyed();
			currentLevel = name;
			Action build;
			if (levels.TryGetValue(name, out build))
			{
				build();
			}
			else
			{
				Debug.Log("Level " + name + " is not registered");
			}
			if (pendingLevel == name)
			{
				pendingLevel = null;
			}
			AwakeQueued();
		}

		internal static void Frame()
		{
			frameCount++;
			Time.delta = Host.FrameTime * Time.scale;
			if (frameCount > 1)
			{
				Time.now += Time.delta;
			}
			DeliverPosts();
			if (pendingLevel != null)
			{
				LoadPending();
			}
			AwakeQueued();
			List<MonoBehaviour> list = Behaviours();
			for (int i = 0; i < list.Count; i++)
			{
				if (!list[i].started && list[i].enabled && !list[i].IsDead())
				{
					list[i].started = true;
					Call(list[i], "Start");
				}
			}
			ReadInput();
			Physics();
			RunPhase("Update");
			RunCoroutines();
			RunPhase("LateUpdate");
			GUI.records = new List<GUIRecord>();
			list = Behaviours();
			// OnGUI runs once per frame here. Unity calls it several times per frame, once for
			// each GUI event such as layout, repaint and input.
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].started && list[i].enabled)
				{
					GUI.ResetMatrix();
					Call(list[i], "OnGUI");
				}
			}
			GUI.clickPending = false;
			lastScreen = GUI.records;
			DestroyPending();
		}

		static void RunPhase(string method)
		{
			List<MonoBehaviour> list = Behaviours();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].started && list[i].enabled && !list[i].IsDead())
				{
					Call(list[i], method);
				}
			}
		}

		static void DeliverPosts()
		{
			List<string[]> list = new List<string[]>();
			lock (posted)
			{
				while (posted.Count > 0)
				{
					list.Add(posted.Dequeue());
				}
			}
			for (int i = 0; i < list.Count; i++)
			{
				GameObject go = GameObject.Find(list[i][0]);
				if (go == null)
				{
					Debug.Log("No object " + list[i][0] + " for " + list[i][1]);
					continue;
				}
				go.SendMessage(list[i][1], list[i][2]);
			}
		}

		internal static void Quit()
		{
			List<MonoBehaviour> list = Behaviours();
			for (int i = 0; i < list.Count; i++)
			{
				Call(list[i], "OnApplicationQuit");
			}
			quitting = true;
		}
	}

	/// <summary>
	/// What a host program (the player, the tests) uses to run the engine stand-in.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 1f / 30f;
		static int touchIds;

		public static void RegisterLevel(string name, Action build)
		{
			Engine.levels[name] = build;
		}

		/// <summary>Asks for a level; it is built at the start of the next frame.</summary>
		public static void StartLevel(string name)
		{
			Application.LoadLevelAsync(name);
		}

		public static void Frame()
		{
			Engine.Frame();
		}

		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame();
			}
		}

		/// <summary>A click at a point of the 960x640 GUI, origin top-left, taken by the next frame's OnGUI.</summary>
		public static void Click(float x, float y)
		{
			GUI.clickPending = true;
			GUI.click = new Vector2(x, y);
		}

		public static void HoldKey(KeyCode key, float seconds)
		{
			Engine.keyFrames[key] = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		}

		/// <summary>A touch held at a screen point, origin bottom-left, for that many seconds.</summary>
		public static void Touch(float x, float y, float seconds)
		{
			Engine.HostTouch t = new Engine.HostTouch();
			t.id = touchIds++;
			t.position = new Vector2(x, y);
			t.frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			Engine.hostTouches.Add(t);
		}

		public static void Seed(int seed)
		{
			Random.generator = new System.Random(seed);
		}

		/// <summary>Makes a template object: not live, no callbacks, never found; Instantiate copies it.</summary>
		public static void MarkPrefab(GameObject go)
		{
			Engine.MarkPrefab(go);
		}

		/// <summary>What the last frame's OnGUI drew.</summary>
		public static List<GUIRecord> Screen
		{
			get { return Engine.lastScreen; }
		}

		public static List<GameObject> Objects()
		{
			return Engine.LiveObjects();
		}

		public static bool Quitting
		{
			get { return Engine.quitting; }
		}

		/// <summary>Thread-safe: the message reaches the named object on the main thread next frame.</summary>
		public static void Post(string objectName, string method, string value)
		{
			lock (Engine.posted)
			{
				Engine.posted.Enqueue(new string[] { objectName, method, value });
			}
		}

		/// <summary>Drops every object, input and timer, so that a new run starts from nothing.</summary>
		public static void Reset()
		{
			for (int i = 0; i < Engine.objects.Count; i++)
			{
				Engine.objects[i].destroyed = true;
			}
			Engine.objects.Clear();
			Engine.toAwake.Clear();
			Engine.toDestroy.Clear();
			Engine.routines.Clear();
			Engine.touching.Clear();
			Engine.keyFrames.Clear();
			Engine.hostTouches.Clear();
			Engine.lastScreen = new List<GUIRecord>();
			lock (Engine.posted)
			{
				Engine.posted.Clear();
			}
			Engine.pendingLevel = null;
			Engine.quitting = false;
			BluetoothActivity.Reset();
			Engine.frameCount = 0;
			Time.now = 0f;
			Time.scale = 1f;
			Input.held.Clear();
			Input.down.Clear();
			Input.touches.Clear();
			GUI.clickPending = false;
		}

		/// <summary>The screen as text: the last frame's GUI records, then the live objects.</summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("screen (time " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + "):");
			for (int i = 0; i < Engine.lastScreen.Count; i++)
			{
				sb.AppendLine("  " + Engine.lastScreen[i]);
			}
			sb.AppendLine("objects:");
			foreach (GameObject go in Engine.LiveObjects())
			{
				if ((object)go.transform.parentT == null)
				{
					ShowTree(sb, go, 2);
				}
			}
			return sb.ToString();
		}

		static void ShowTree(StringBuilder sb, GameObject go, int indent)
		{
			sb.AppendLine(new string(' ', indent) + go.name + " [" + go.tag + "] " + go.transform.position);
			for (int i = 0; i < go.transform.children.Count; i++)
			{
				ShowTree(sb, go.transform.children[i].gameObject, indent + 2);
			}
		}
	}
}
