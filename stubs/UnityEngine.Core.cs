// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, messages' helpers,
// time, input, prefs and the console, as the game's scripts call them. Not Unity's code; the player
// loop that runs it all is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Object
	{
		static int siLastId;
		internal int miId = ++siLastId;
		internal string mName = "";
		internal bool mbDestroyed;

		public string name
		{
			get { Component c = this as Component; return c is Component ? c.mGameObject.mName : mName; }
			set { Component c = this as Component; if (c is Component) c.mGameObject.mName = value; else mName = value; }
		}

		internal void Check()
		{
			if (mbDestroyed)
				throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
		}

		static bool IsNull(Object o) { return (object)o == null || o.mbDestroyed; }

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && mbDestroyed); }

		public override int GetHashCode() { return miId; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Player.Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Player.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			(go is GameObject ? go : ((Component)target).mGameObject).mbKeep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mbActive = true;
		internal bool mbKeep;
		internal bool mbAsset;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			mName = name;
			Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			Player.Add(this);
			foreach (Type t in components)
			{
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
			}
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
		}

		public Transform transform { get { Check(); return (Transform)mComponents[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return mbActive; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = ((Transform)mComponents[0]).mParent;
				return mbActive && ((object)p == null || p.mGameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			mbActive = value;
			// Activating awakes behaviours that have not yet awoken, but no OnEnable or OnDisable
			// is ever sent in this stub, unlike Unity.
			if (value)
				Player.AwakeTree(this);
		}

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			Player.Created(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in mComponents)
			{
				if (!c.mbDestroyed && t.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; (object)t != null; t = t.mParent)
			{
				object c = t.mGameObject.GetComponent(typeof(T));
				if (c != null)
					return (T)c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.mbActive)
				return;
			foreach (Component c in go.mComponents)
			{
				if (!c.mbDestroyed && c is T)
					list.Add((T)(object)c);
			}
			foreach (Transform child in go.transform.mChildren)
				Collect(child.mGameObject, list, includeInactive);
		}

		public static GameObject Find(string name) { return Player.Find(name, 1); }
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }

		public Transform transform { get { return mGameObject.transform; } }

		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() { return mGameObject.mComponents.FindAll(c => !c.mbDestroyed && c is T).ConvertAll(c => (T)(object)c).ToArray(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool mbAwoken;
		internal bool mbStarted;

		public void Invoke(string methodName, float time) { Player.Invoke(this, methodName, time); }

		public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mfSeconds;

		public WaitForSeconds(float seconds) { mfSeconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 mvLocalPosition;
		[SerializeField] Quaternion mLocalRotation = Quaternion.identity;
		[SerializeField] Vector3 mvLocalScale = Vector3.one;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get { Check(); return mvLocalPosition; } set { Check(); mvLocalPosition = value; } }

		public Quaternion localRotation { get { Check(); return mLocalRotation; } set { Check(); mLocalRotation = value; } }

		public Vector3 localScale { get { Check(); return mvLocalScale; } set { Check(); mvLocalScale = value; } }

		public Vector3 position
		{
			get { return (object)mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = (object)mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = (object)mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return (object)mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }

		public Transform root { get { return (object)mParent == null ? this : mParent.root; } }

		public Transform GetChild(int index) { return mChildren[index]; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.mChildren.Find(c => !c.mbDestroyed && c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return (object)mParent == null ? v : mParent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * (((object)mParent == null ? p : mParent.InverseTransformPoint(p)) - localPosition);
			Vector3 s = localScale;
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 vPosition = position;
			Quaternion qRotation = rotation;
			Vector3 vScale = lossyScale;
			if ((object)mParent != null)
				mParent.mChildren.Remove(this);
			mParent = p;
			if ((object)p != null)
				p.mChildren.Add(this);
			if (worldPositionStays)
			{
				position = vPosition;
				rotation = qRotation;
				Vector3 s = (object)p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(s.x == 0 ? 0 : vScale.x / s.x, s.y == 0 ? 0 : vScale.y / s.y, s.z == 0 ? 0 : vScale.z / s.z);
			}
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(mChildren).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// anchoredPosition is just the local x and y, with anchors and pivot ignored, unlike
			// Unity, where it is measured from the anchor reference point.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Print(message == null ? "Null" : message.ToString()); }

		public static void LogWarning(object message) { Player.Print("Warning: " + message); }

		/// <summary>
		/// Prints the line instead of drawing it in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { Player.Print("DrawLine " + start + " -> " + end); }
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		LinuxPlayer = 13,
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>
		/// Always Linux, whatever machine runs the program.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>
		/// Only prints the address; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Player.Print("OpenURL: " + url); }

		/// <summary>
		/// Only sets Player.IsQuit, which ends Player.Run's loop, instead of closing the
		/// application.
		/// </summary>
		public static void Quit() { Player.IsQuit = true; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1080 by 1920 portrait screen, where Unity reports the device's size.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
		/// <summary>
		/// Only stored; no device sleep setting changes.
		/// </summary>
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		A = 97,
	}

	public static class Input
	{
		internal static bool sbMouseDown;
		internal static List<KeyCode> sKeys = new List<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only the left button (0) can report a press, and only in the frame after a Click.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && sbMouseDown; }

		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }
	}

	/// <summary>
	/// Kept in PlayerPrefs.json in the working folder.
	/// </summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		const string FileName = "PlayerPrefs.json";
		static Store sStore;

		static Store Prefs
		{
			get
			{
				if (sStore == null)
					sStore = File.Exists(FileName) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FileName)) : new Store();
				return sStore;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int i;
			return Prefs.Ints.TryGetValue(key, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs.Strings.Remove(key); Prefs.Ints[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return Prefs.Strings.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetString(string key, string value) { Prefs.Ints.Remove(key); Prefs.Strings[key] = value; }

		public static bool HasKey(string key) { return Prefs.Ints.ContainsKey(key) || Prefs.Strings.ContainsKey(key); }

		public static void DeleteAll() { sStore = new Store(); Save(); }

		/// <summary>
		/// Values reach the file only through Save or DeleteAll, unlike Unity, which also writes
		/// them when the application quits.
		/// </summary>
		public static void Save() { File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs)); }
	}
}
