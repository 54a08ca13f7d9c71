// Stand-in for the Unity engine's UI (UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement): the UI components keep their state and nothing is drawn. Not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		// Listeners set in the editor are copied with the object, runtime listeners are not.
		[SerializeField] List<UnityAction> mPersistent = new List<UnityAction>();
		List<UnityAction> mRuntime = new List<UnityAction>();

		public void AddListener(UnityAction call) { mRuntime.Add(call); }

		/// <summary>
		/// As the editor sets a listener in the inspector.
		/// </summary>
		public void AddPersistentListener(UnityAction call) { mPersistent.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in mPersistent.ToArray())
				call();
			foreach (UnityAction call in mRuntime.ToArray())
				call();
		}

		internal UnityEvent Copy(Dictionary<Object, Object> map)
		{
			UnityEvent e = (UnityEvent)MemberwiseClone();
			e.mRuntime = new List<UnityAction>();
			e.mPersistent = mPersistent.ConvertAll(call =>
			{
				Object target;
				return call.Target is Object && map.TryGetValue((Object)call.Target, out target)
					? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call;
			});
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		[SerializeField] float mfValue;

		public float value { get { return mfValue; } set { mfValue = Mathf.Clamp01(value); } }
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public float verticalNormalizedPosition = 1f;
		public float horizontalNormalizedPosition;
		public Vector2 velocity;

		void LateUpdate()
		{
			if (content != null)
				content.anchoredPosition = content.anchoredPosition + velocity * Time.deltaTime;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// At the frame's end, as in Unity.
		/// </summary>
		public static void LoadScene(string sceneName) { Player.LoadScene(sceneName); }
	}
}
