// Stand-in for the Unity engine (not Unity's code): EngineHost holds the calls that Unity's player
// makes and the game never does: loading scenes from builders, running frames, setting input,
// reporting contacts and pauses, registering resources. The example host and the tests use it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		class Contact
		{
			public GameObject a, b;
			public bool trigger;
		}

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly List<Contact> contacts = new List<Contact>();
		static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int buildDepth;
		static int pendingLoad = -1;
		static AsyncOperation pendingAsync;
		static int pendingAsyncLevel;

		/// <summary>Where the stand-ins print (URLs, ad calls, scene loads, logs); null prints nowhere.</summary>
		public static TextWriter Output = Console.Out;
		/// <summary>Every line printed, for a test to read.</summary>
		public static readonly List<string> Printed = new List<string>();
		/// <summary>Exceptions thrown by scripts; like Unity, the engine logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;
		public static int FrameCount;
		public static int LoadedLevel = -1;
		/// <summary>Frames that LoadLevelAsync takes before the new scene is there.</summary>
		const int AsyncLoadFrames = 30;

		internal static double time;
		/// <summary>Scaled time up to which the physics steps have run.</summary>
		static double fixedTime;
		internal static double realtime;

		public static void Print(string line)
		{
			Printed.Add(line);
			if (Output != null)
				Output.WriteLine(line);
		}

		/// <summary>Clears the scene, time, input, physics settings and registrations.</summary>
		public static void Reset()
		{
			scene.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			contacts.Clear();
			sceneBuilders.Clear();
			resources.Clear();
			Printed.Clear();
			Errors.Clear();
			buildDepth = 0;
			pendingLoad = -1;
			pendingAsync = null;
			QuitRequested = false;
			FrameCount = 0;
			LoadedLevel = -1;
			time = 0;
			fixedTime = 0;
			realtime = 0;
			Time.timeScale = 1f;
			SetScreen(960, 640);
			Time.deltaTime = 0f;
			AudioListener.pause = false;
			Input.Clear();
			Physics.Clear();
		}

		public static string PrefsPath
		{
			get { return PlayerPrefs.path; }
			set { PlayerPrefs.Open(value); }
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void RegisterScene(int index, Action builder)
		{
			sceneBuilders[index] = builder;
		}

		public static void RegisterResource(string path, Object asset)
		{
			resources[path] = asset;
		}

		internal static Object LoadResource(string path)
		{
			Object found;
			return resources.TryGetValue(path, out found) ? found : null;
		}

		/// <summary>Makes a GameObject tree an asset (a prefab): out of the scene, sent nothing.</summary>
		public static GameObject Prefab(GameObject root)
		{
			MarkAsset(root.transform);
			return root;
		}

		static void MarkAsset(Transform t)
		{
			t.gameObject.isAsset = true;
			scene.Remove(t.gameObject);
			foreach (Transform c in t.children)
				MarkAsset(c);
		}

		/// <summary>Builds objects as a scene file would: Awake comes after the whole build.</summary>
		public static void Build(Action build)
		{
			buildDepth++;
			try
			{
				build();
			}
			finally
			{
				buildDepth--;
			}
			if (buildDepth == 0)
			{
				foreach (GameObject g in scene.ToArray())
					AwakeObject(g);
			}
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject g in scene.ToArray())
			{
				if (g.transform.parentTransform == null)
					DestroyNow(g);
			}
			scene.Clear();
			coroutines.Clear();
			contacts.Clear();
			pendingDestroy.Clear();
			LoadedLevel = index;
			Print("scene " + index + " loaded");
			Build(sceneBuilders[index]);
		}

		internal static void RequestLoad(int index)
		{
			pendingLoad = index;
		}

		internal static AsyncOperation RequestLoadAsync(int index)
		{
			pendingAsync = new AsyncOperation();
			// The load here always ends after a fixed 30 frames, whatever the scene, while in
			// Unity the wait depends on the load itself.
			pendingAsync.framesLeft = AsyncLoadFrames;
			pendingAsyncLevel = index;
			return pendingAsync;
		}

		public static GameObject[] AllSceneObjects()
		{
			return scene.ToArray();
		}

		internal static void Register(GameObject g)
		{
			scene.Add(g);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			mb.bornFrame = FrameCount;
			if (buildDepth == 0 && !c.gameObject.isAsset)
				AwakeObject(c.gameObject);
		}

		internal static void ActiveChanged(GameObject g)
		{
			// Here activation wakes scripts that have not woken and deactivation ends their
			// coroutines, but no OnEnable or OnDisable is sent, unlike Unity.
			if (g.isAsset || g.destroyed)
				return;
			foreach (GameObject o in Tree(g.transform))
			{
				if (o.activeInHierarchy)
				{
					if (buildDepth == 0)
						AwakeObject(o);
				}
				else
				{
					foreach (Coroutine co in coroutines)
					{
						if (co.owner.gameObject == o)
							co.done = true;
					}
				}
			}
		}

		static List<GameObject> Tree(Transform root)
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(root.gameObject);
			for (int i = 0; i < list.Count; i++)
			{
				foreach (Transform c in list[i].transform.children)
					list.Add(c.gameObject);
			}
			return list;
		}

		static void AwakeObject(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken && !mb.destroyed && !g.destroyed && !g.isAsset && g.activeInHierarchy)
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
			}
		}

		// ---- messages ----

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == name && candidate.GetParameters().Length <= 1)
					{
						m = candidate;
						break;
					}
				}
			}
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message on one behaviour, if it has it; a script's exception is logged.</summary>
		static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null)
				return;
			object result;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Print("exception: " + e.InnerException);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine(mb, routine);
		}

		/// <summary>Sends a message to every behaviour of an object.</summary>
		static void Send(GameObject g, string name, object arg = null)
		{
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && !g.destroyed)
					Call(mb, name, arg);
			}
		}

		// ---- frames ----

		/// <summary>Runs one frame of dt seconds (unscaled).</summary>
		public static void Step(float dt = 1f / 60f)
		{
			// Unity runs FixedUpdate, the physics step and its trigger and collision callbacks
			// before Update. This frame instead sends Stay messages after Update and the
			// coroutines, and it calls no FixedUpdate or LateUpdate at all.
			FrameCount++;
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			realtime += dt;
			foreach (MonoBehaviour mb in Running())
			{
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			// What a frame's updates activate or add first updates in the next frame.
			foreach (MonoBehaviour mb in Running())
			{
				if (mb.started && Runs(mb))
					Call(mb, "Update");
			}
			StepCoroutines();
			// Stay goes once for each whole fixed step of scaled time that the frame covers.
			for (; fixedTime + Time.fixedDeltaTime <= time + 1e-9; fixedTime += Time.fixedDeltaTime)
			{
				foreach (Contact c in contacts.ToArray())
				{
					if (!Alive(c.a) || !Alive(c.b))
						contacts.Remove(c);
					else
						SendContact(c, "Stay");
				}
			}
			foreach (MonoBehaviour mb in Running())
			{
				// OnGUI is called once a frame here, while Unity calls it for each GUI event,
				// which means at least a layout pass and a repaint pass every frame.
				if (mb.started)
					Call(mb, "OnGUI");
			}
			foreach (KeyValuePair<Object, double> d in pendingDestroy.ToArray())
			{
				if (d.Value <= time + 1e-9)
				{
					pendingDestroy.Remove(d);
					DestroyNow(d.Key);
				}
			}
			if (pendingAsync != null && --pendingAsync.framesLeft <= 0)
			{
				AsyncOperation op = pendingAsync;
				pendingAsync = null;
				pendingLoad = pendingAsyncLevel;
				op.isDone = true;
			}
			if (pendingLoad >= 0)
			{
				int index = pendingLoad;
				pendingLoad = -1;
				LoadScene(index);
			}
			Input.EndFrame();
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in scene)
			{
				foreach (Component c in g.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && Runs(mb))
						list.Add(mb);
				}
			}
			return list;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy && mb.bornFrame < FrameCount;
		}

		/// <summary>Runs frames of 1/60 s for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Step();
		}

		static bool Alive(GameObject g)
		{
			return g && g.activeInHierarchy;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			coroutines.Add(co);
			co.lastStep = FrameCount;
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName = null)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == owner && (methodName == null || co.methodName == methodName))
					co.done = true;
			}
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Errors.Add(e);
					Print("exception: " + e);
					co.done = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
						co.done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					co.stack.Push((IEnumerator)current);
					continue;
				}
				co.waitFor = current;
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null)
					co.resumeAt = time + wait.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.waitFor is WaitForSeconds)
				return time + 1e-6 >= co.resumeAt;
			if (co.waitFor is AsyncOperation)
				return ((AsyncOperation)co.waitFor).isDone;
			if (co.waitFor is Coroutine)
				return ((Coroutine)co.waitFor).done;
			return true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.lastStep == FrameCount)
					continue;
				if (co.owner.destroyed || co.owner.gameObject.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				if (Ready(co))
				{
					co.lastStep = FrameCount;
					Advance(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		// ---- Instantiate and Destroy ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : original as GameObject;
			if (source == null)
				return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			GameObject root = CloneTree(source.transform, null, map, copies);
			foreach (Component copy in copies)
				Remap(copy, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			if (buildDepth == 0)
			{
				foreach (GameObject g in Tree(root.transform))
					AwakeObject(g);
			}
			return component != null ? map[component] : root;
		}

		static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject s = source.gameObject;
			GameObject g = new GameObject(s.name);
			g.tag = s.tag;
			g.layer = s.layer;
			g.activeSelfFlag = s.activeSelfFlag;
			Transform t = g.transform;
			t.localPosition = source.localPosition;
			t.localRotation = source.localRotation;
			t.localScale = source.localScale;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			map[s] = g;
			map[source] = t;
			for (int i = 1; i < s.components.Count; i++)
			{
				Component c = s.components[i];
				if (c.destroyed)
					continue;
				Component copy = c.CloneShallow();
				copy.go = g;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null)
				{
					mb.awoken = false;
					mb.started = false;
					mb.bornFrame = FrameCount;
				}
				g.components.Add(copy);
				map[c] = copy;
				copies.Add(copy);
			}
			foreach (Transform child in source.children)
				CloneTree(child, t, map, copies);
			return g;
		}

		static void Remap(Component copy, Dictionary<Object, Object> map)
		{
			for (Type type = copy.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(copy);
					if (value == null || f.FieldType.IsValueType || value is string)
						continue;
					if (value is Material && copy is Renderer)
						f.SetValue(copy, ((Material)value).Copy());
					else if (value is Object)
					{
						Object mapped;
						if (map.TryGetValue((Object)value, out mapped))
							f.SetValue(copy, mapped);
					}
					else if (value is Array)
					{
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
						{
							Object element = array.GetValue(i) as Object;
							Object mapped;
							if (element != null && map.TryGetValue(element, out mapped))
								array.SetValue(mapped, i);
						}
						f.SetValue(copy, array);
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		static void DestroyNow(Object obj)
		{
			// Destroyed behaviours get no OnDisable or OnDestroy message here, unlike Unity, which
			// sends them.
			if (obj.destroyed)
				return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = obj as Component;
				if (c == null || c is Transform)
				{
					obj.destroyed = true;
					return;
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour)
					StopCoroutines((MonoBehaviour)c);
				return;
			}
			Transform parent = g.transform.parentTransform;
			if (parent != null)
				parent.children.Remove(g.transform);
			foreach (GameObject o in Tree(g.transform))
			{
				o.destroyed = true;
				foreach (Component c in o.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour)
						StopCoroutines((MonoBehaviour)c);
				}
				scene.Remove(o);
			}
		}

		// ---- contacts, pause and input ----

		/// <summary>The physics outcome that two objects touched: Enter now, Stay each fixed step until Part.</summary>
		public static void Touch(GameObject a, GameObject b)
		{
			// Here a contact exists only when the host reports one, and neither side needs a
			// Rigidbody. Unity finds contacts from colliders in its physics steps and sends
			// trigger and collision messages only when at least one side has a Rigidbody.
			if (!Alive(a) || !Alive(b) || Find(a, b) != null)
				return;
			Collider ca = a.collider;
			Collider cb = b.collider;
			if (Physics.GetIgnoreLayerCollision(a.layer, b.layer) || ca != null && cb != null && Physics.IsIgnored(ca, cb))
				return;
			Contact c = new Contact();
			c.a = a;
			c.b = b;
			c.trigger = ca != null && ca.isTrigger || cb != null && cb.isTrigger;
			contacts.Add(c);
			SendContact(c, "Enter");
		}

		/// <summary>The two objects parted: Exit to both.</summary>
		public static void Part(GameObject a, GameObject b)
		{
			Contact c = Find(a, b);
			if (c == null)
				return;
			contacts.Remove(c);
			if (Alive(a) && Alive(b))
				SendContact(c, "Exit");
		}

		static Contact Find(GameObject a, GameObject b)
		{
			foreach (Contact c in contacts)
			{
				if (c.a == a && c.b == b || c.a == b && c.b == a)
					return c;
			}
			return null;
		}

		static void SendContact(Contact c, string phase)
		{
			if (c.trigger)
			{
				Send(c.a, "OnTrigger" + phase, c.b.collider);
				Send(c.b, "OnTrigger" + phase, c.a.collider);
			}
			else
			{
				Send(c.a, "OnCollision" + phase, new Collision(c.b));
				Send(c.b, "OnCollision" + phase, new Collision(c.a));
			}
		}

		/// <summary>The app went to the background (true) or came back (false).</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (GameObject g in scene.ToArray())
			{
				if (g.activeInHierarchy)
					Send(g, "OnApplicationPause", paused);
			}
		}

		public static void SetMouse(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
		}

		public static void MouseButton(int button, bool down)
		{
			Input.SetButton(button, down);
		}

		/// <summary>A tap: button 0 goes down at (x, y) for one frame and comes up the next.</summary>
		public static void Click(float x, float y)
		{
			SetMouse(x, y);
			MouseButton(0, true);
			Step();
			MouseButton(0, false);
			Step();
		}

		/// <summary>A press at one point, a move in steps, and a release at another.</summary>
		public static void Drag(float x1, float y1, float x2, float y2, int steps = 10)
		{
			SetMouse(x1, y1);
			MouseButton(0, true);
			Step();
			for (int i = 1; i <= steps; i++)
			{
				SetMouse(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
				Step();
			}
			MouseButton(0, false);
			Step();
		}

		/// <summary>A key pressed for one frame and released the next.</summary>
		public static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			Step();
			Input.SetKey(key, false);
			Step();
		}
	}
}
