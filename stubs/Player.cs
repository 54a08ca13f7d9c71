// Stand-in for Unity's player (not part of Unity's API): builds the scenes that the game registers,
// sends the messages of each frame, copies objects as Instantiate does, and takes the typed commands
// that the start (host/) and the tests share.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Player
	{
		class Timer
		{
			public MonoBehaviour mTarget;
			public string mMethod;
			public Object mDestroy;
			public float mfDue;
			public int miFrame;
		}

		class Routine
		{
			public MonoBehaviour mOwner;
			public IEnumerator mBody;
			public float mfResume;
		}

		static List<GameObject> sObjects = new List<GameObject>();
		static List<Component> sComponents = new List<Component>();
		static List<Timer> sTimers = new List<Timer>();
		static List<Routine> sRoutines = new List<Routine>();
		static List<Object> sDestroyQueue = new List<Object>();
		static List<Action> sEvents = new List<Action>();
		static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		static string sFirstScene;
		static string sPendingScene;
		static bool sbLoading;
		static int siFrame;
		internal static List<string> sEffects = new List<string>();

		/// <summary>
		/// Every line written to the console since Start.
		/// </summary>
		public static List<string> Output = new List<string>();

		public static bool IsQuit { get; internal set; }

		public static void AddScene(string name, Action build)
		{
			if (sFirstScene == null)
				sFirstScene = name;
			sScenes[name] = build;
		}

		/// <summary>
		/// Marks an object built with a scene as a prefab: it gets no messages and Find does not see it.
		/// </summary>
		public static GameObject Prefab(GameObject go)
		{
			go.mbAsset = true;
			return go;
		}

		/// <summary>
		/// Loads the first scene that was added, as the player does at launch.
		/// </summary>
		public static void Start()
		{
			Application.targetFrameRate = -1;
			Build(sFirstScene);
		}

		internal static void Print(string line)
		{
			Output.Add(line);
			Console.WriteLine(line);
		}

		internal static void Add(GameObject go) { sObjects.Add(go); }

		static bool InScene(GameObject go) { return !go.mbDestroyed && !go.transform.root.mGameObject.mbAsset; }

		static bool Runs(MonoBehaviour mb) { return !mb.mbDestroyed && mb.mbAwoken && mb.mGameObject.activeInHierarchy && InScene(mb.mGameObject); }

		internal static void Created(Component c)
		{
			sComponents.Add(c);
			if (!sbLoading)
				Awake(c);
		}

		static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.mbAwoken && !mb.mbDestroyed && mb.mGameObject.activeInHierarchy && InScene(mb.mGameObject))
			{
				mb.mbAwoken = true;
				Send(mb, "Awake");
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (sbLoading)
				return;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
				Awake(mb);
		}

		internal static GameObject Find(string name, int n)
		{
			foreach (GameObject go in sObjects)
			{
				if (go.mName == name && InScene(go) && go.activeInHierarchy && --n == 0)
					return go;
			}
			return null;
		}

		internal static GameObject FindTagged(string tag)
		{
			return sObjects.Find(go => go.tag == tag && InScene(go) && go.activeInHierarchy);
		}

		internal static List<Collider> Colliders()
		{
			return sComponents.OfType<Collider>().Where(c => !c.mbDestroyed && c.mGameObject.activeInHierarchy && InScene(c.mGameObject)).ToList();
		}

		// Messages -------------------------------------------------------------------------------

		static MethodInfo Method(Type type, string name, Type arg)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (sMethods.TryGetValue(key, out m))
				return m;
			// The most derived type first, whatever the access, as Unity looks it up.
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, arg == null ? Type.EmptyTypes : new[] { arg }, null);
			sMethods[key] = m;
			return m;
		}

		static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = Method(mb.GetType(), message, arg == null ? null : arg.GetType());
			if (m != null)
				Guard(() => m.Invoke(mb, arg == null ? null : new[] { arg }));
		}

		/// <summary>
		/// As in Unity, an exception is logged and the frame goes on.
		/// </summary>
		static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Print(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}

		internal static void Send(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToArray())
			{
				if (Runs(mb))
					Send(mb, message, arg);
			}
		}

		internal static void Invoke(MonoBehaviour mb, string method, float time)
		{
			sTimers.Add(new Timer { mTarget = mb, mMethod = method, mfDue = Time.time + time, miFrame = siFrame });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			sTimers.RemoveAll(t => t.mTarget == mb && t.mMethod == method);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator body)
		{
			Routine r = new Routine { mOwner = mb, mBody = body };
			sRoutines.Add(r);
			Guard(() => { if (!Resume(r)) sRoutines.Remove(r); });
			return new Coroutine();
		}

		static bool Resume(Routine r)
		{
			if (!r.mBody.MoveNext())
				return false;
			WaitForSeconds wait = r.mBody.Current as WaitForSeconds;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, null or a
			// Coroutine, resumes it in the next frame's pass, unlike Unity, where yielding a
			// Coroutine waits for that routine to finish.
			r.mfResume = Time.time + (wait == null ? 0 : wait.mfSeconds);
			return true;
		}

		// Objects --------------------------------------------------------------------------------

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null)
				return;
			if (t > 0)
				sTimers.Add(new Timer { mDestroy = obj, mfDue = Time.time + t, miFrame = siFrame });
			else
				sDestroyQueue.Add(obj);
		}

		static void FlushDestroys()
		{
			while (sDestroyQueue.Count > 0)
			{
				Object o = sDestroyQueue[0];
				sDestroyQueue.RemoveAt(0);
				if (o.mbDestroyed)
					continue;
				GameObject go = o as GameObject;
				bool bObject = go is GameObject;
				List<Component> dead = bObject ? go.GetComponentsInChildren<Component>(true).ToList() : new List<Component> { (Component)o };
				foreach (MonoBehaviour mb in dead.OfType<MonoBehaviour>())
				{
					// Only OnDestroy is sent, with no OnDisable before it as Unity sends.
					if (mb.mbAwoken)
						Send(mb, "OnDestroy");
				}
				foreach (Component c in dead)
				{
					c.mbDestroyed = true;
					c.mGameObject.mbDestroyed |= bObject;
				}
				Transform parent = bObject ? ((Transform)go.mComponents[0]).mParent : null;
				if (parent is Transform)
					parent.mChildren.Remove((Transform)go.mComponents[0]);
				// A Transform destroyed on its own is marked destroyed and left in its object's
				// list, unlike Unity, which refuses to destroy a Transform component and logs an
				// error.
				if (!bObject && !(o is Transform))
					((Component)o).mGameObject.mComponents.Remove((Component)o);
			}
			sObjects.RemoveAll(go => go.mbDestroyed);
			sComponents.RemoveAll(c => c.mbDestroyed);
		}

		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject;
			if (src == null)
				src = ((Component)original).mGameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.mName = src.mName + "(Clone)";
			// Components are made in the order the originals were, so they start in that order.
			List<Component> originals = src.GetComponentsInChildren<Component>(true).Where(c => !(c is Transform)).OrderBy(c => c.miId).ToList();
			foreach (Component c in originals)
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				((GameObject)map[c.mGameObject]).Attach(n);
				sComponents.Add(n);
				map[c] = n;
			}
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			}
			foreach (Component c in originals)
				Awake((Component)map[c]);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = src.transform is RectTransform ? new GameObject(src.mName, typeof(RectTransform)) : new GameObject(src.mName);
			go.tag = src.tag;
			go.layer = src.layer;
			go.mbActive = src.mbActive;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.mParent = parent;
			if (parent != null)
				parent.mChildren.Add(go.transform);
			foreach (Transform child in src.transform.mChildren)
				CopyTree(child.mGameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// What Unity serializes: public or [SerializeField] fields that are not delegates.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Array array = value as Array;
			IList list = value as IList;
			Events.UnityEvent e = value as Events.UnityEvent;
			Object mapped;
			if (o != null)
				return map.TryGetValue(o, out mapped) ? mapped : o;
			if (array != null)
			{
				Array a = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					a.SetValue(CopyValue(array.GetValue(i), map), i);
				return a;
			}
			if (list != null)
			{
				IList l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					l.Add(CopyValue(item, map));
				return l;
			}
			return e != null ? e.Copy(map) : value;
		}

		// The frame ------------------------------------------------------------------------------

		internal static void LoadScene(string name) { sPendingScene = name; }

		static void Build(string name)
		{
			sbLoading = true;
			try
			{
				sScenes[name]();
			}
			finally
			{
				sbLoading = false;
			}
			foreach (Component c in sComponents.ToArray())
				Awake(c);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in sComponents.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.mbStarted && Runs(mb))
					Send(mb, message);
			}
		}

		/// <summary>
		/// One frame: Start, FixedUpdate and physics, input events and Update, coroutines and Invoke
		/// timers, LateUpdate, then destroys and a pending scene load.
		/// </summary>
		public static void Frame()
		{
			siFrame++;
			// Each frame advances time by a fixed step, 1/60 s while targetFrameRate is -1, unlike
			// Unity, where deltaTime is the real time the last frame took; so Run(1) gives 60
			// frames.
			Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in sComponents.OfType<MonoBehaviour>().ToArray())
			{
				if (!mb.mbStarted && Runs(mb))
				{
					mb.mbStarted = true;
					Send(mb, "Start");
				}
			}
			// FixedUpdate and the physics step run exactly once per frame here, unlike Unity,
			// which runs them on its fixed timestep, zero or several times in one frame.
			Each("FixedUpdate");
			List<Collider> colliders = Colliders();
			foreach (Rigidbody rb in sComponents.OfType<Rigidbody>().ToArray())
			{
				if (!rb.mbDestroyed && !rb.isKinematic && !rb.mbSleeping && rb.mGameObject.activeInHierarchy && InScene(rb.mGameObject))
					Guard(() => rb.Step(Time.deltaTime, colliders));
			}
			Action[] events = sEvents.ToArray();
			sEvents.Clear();
			foreach (Action a in events)
				Guard(a);
			Each("Update");
			foreach (Routine r in sRoutines.ToArray())
			{
				if (!Runs(r.mOwner))
					sRoutines.Remove(r);
				else if (r.mfResume <= Time.time)
					Guard(() => { if (!Resume(r)) sRoutines.Remove(r); });
			}
			foreach (Timer t in sTimers.ToArray())
			{
				if (t.mfDue > Time.time || t.miFrame >= siFrame)
					continue;
				sTimers.Remove(t);
				if ((object)t.mDestroy != null)
					sDestroyQueue.Add(t.mDestroy);
				else if (Runs(t.mTarget))
					Guard(() => Method(t.mTarget.GetType(), t.mMethod, null).Invoke(t.mTarget, null));
			}
			Each("LateUpdate");
			Input.sbMouseDown = false;
			Input.sKeys.Clear();
			FlushDestroys();
			if (sPendingScene != null)
			{
				string scene = sPendingScene;
				sPendingScene = null;
				foreach (GameObject go in sObjects.ToArray())
				{
					if ((object)go.transform.mParent == null && !go.mbKeep && InScene(go))
						Destroy(go, 0);
				}
				FlushDestroys();
				Build(scene);
			}
		}

		public static void Run(float seconds)
		{
			float fEnd = Time.time + seconds;
			do
			{
				Frame();
			}
			while (Time.time < fEnd - 1e-4f && !IsQuit);
		}

		// Input ----------------------------------------------------------------------------------

		static bool Shown(GameObject go)
		{
			Vector3 s = go.transform.lossyScale;
			return InScene(go) && go.activeInHierarchy && s.x != 0 && s.y != 0;
		}

		static T Named<T>(string name) where T : Component
		{
			GameObject go = sObjects.Find(o => o.mName == name && Shown(o) && o.GetComponent<T>() != null);
			return go == null ? null : go.GetComponent<T>();
		}

		/// <summary>
		/// Taps the shown, interactable Button on the object of that name, in the next frame's input.
		/// </summary>
		public static bool Tap(string name)
		{
			Button button = Named<Button>(name);
			if (button == null || !button.interactable)
				return false;
			sEvents.Add(() => button.onClick.Invoke());
			return true;
		}

		public static bool Slide(string name, float value)
		{
			Slider slider = Named<Slider>(name);
			if (slider == null)
				return false;
			sEvents.Add(() => slider.value = value);
			return true;
		}

		/// <summary>
		/// Runs an answer from the device in the next frame's input.
		/// </summary>
		public static void Post(Action action) { sEvents.Add(action); }

		public static void Click(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.sbMouseDown = true;
		}

		/// <summary>
		/// A click at the Nth (from 1) active world object of that name.
		/// </summary>
		public static bool Click(string name, int n)
		{
			GameObject go = Find(name, n);
			if (go == null || Camera.main == null)
				return false;
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			Click(p.x, p.y);
			return true;
		}

		public static void Key(KeyCode key) { Input.sKeys.Add(key); }

		/// <summary>
		/// Each open screen with its active texts and buttons, the world objects that can be clicked,
		/// the tune that plays and the effects played since the last call.
		/// </summary>
		public static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in sObjects)
			{
				Transform p = go.transform.mParent;
				if (!(go.transform is RectTransform) || p is RectTransform || !Shown(go))
					continue;
				sb.AppendLine("[" + go.mName + "]");
				foreach (Component c in go.GetComponentsInChildren<Component>())
				{
					if (!Shown(c.mGameObject))
						continue;
					Text text = c as Text;
					Button button = c as Button;
					if (text != null && text.text != "")
						sb.AppendLine("  " + c.name + ": " + text.text.Replace("\n", " "));
					else if (button != null)
						sb.AppendLine("  <" + c.name + ">" + (button.interactable ? "" : " (off)"));
				}
			}
			IEnumerable<string> world = Colliders().Select(c => c.name + " " + (Vector2)c.transform.position);
			sb.AppendLine("[world] " + string.Join(", ", world));
			IEnumerable<string> music = sComponents.OfType<AudioSource>().Where(a => !a.mbDestroyed && a.loop && a.isPlaying).Select(a => a.clip.name + (a.volume < 1f ? " at " + a.volume.ToString("F2") : ""));
			sb.AppendLine("[music] " + string.Join(", ", music));
			sb.AppendLine("[effects] " + string.Join(", ", sEffects));
			sEffects.Clear();
			return sb.ToString();
		}

		/// <summary>
		/// One typed command of the start; each runs at least one frame. Returns what it prints.
		/// </summary>
		public static string Command(string line)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string result = null;
			bool bDone = true;
			CultureInfo inv = CultureInfo.InvariantCulture;
			switch (w.Length == 0 ? "" : w[0])
			{
				case "":
					break;
				case "tap":
					bDone = w.Length == 2 && Tap(w[1]);
					break;
				case "click":
					float x, y;
					if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, inv, out x) && float.TryParse(w[2], NumberStyles.Float, inv, out y))
						Click(x, y);
					else
						bDone = w.Length > 1 && Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
					break;
				case "key":
					KeyCode key = KeyCode.None;
					bDone = w.Length == 2 && Enum.TryParse(w[1], true, out key);
					if (bDone)
						Key(key);
					break;
				case "slide":
					bDone = w.Length == 3 && Slide(w[1], float.Parse(w[2], inv));
					break;
				case "answer":
					bDone = w.Length == 2 && AndroidNativeDialogue.Answer(w[1] == "yes");
					break;
				case "seed":
					Random.InitState(int.Parse(w[1]));
					break;
				case "wait":
					Run(float.Parse(w[1], inv));
					return null;
				case "show":
					result = Describe();
					break;
				case "quit":
					IsQuit = true;
					return null;
				default:
					result = "unknown command: " + line + "\n";
					break;
			}
			if (!bDone)
				result = "nothing to " + line + "\n";
			Frame();
			return result;
		}
	}
}
