// Stand-in for the Unity engine (UnityEngine), not Unity itself: the scene objects and components
// that the game's scripts call, with only the members they, the engine code and the host use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// As in Unity, a destroyed object compares equal to null and is false.
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T FindObjectOfType<T>() where T : Object
		{
			// Unlike Unity, which skips inactive objects, this stub also returns components on
			// inactive objects.
			return HostLoop.objects.SelectMany(go => go.components).OfType<T>().FirstOrDefault();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		/// <summary>
		/// Destruction takes effect at once here, where Unity waits for the end of the frame. A
		/// removed component gets no OnDisable, and nothing gets OnDestroy, which Unity calls.
		/// </summary>
		public static void Destroy(Object target)
		{
			Component component = target as Component;
			if (!ReferenceEquals(component, null))
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)target;
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (go.activeInHierarchy)
					HostLoop.Call(c, "OnDisable", null);
				c.destroyed = true;
			}
			go.destroyed = true;
			HostLoop.objects.Remove(go);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public readonly Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			components.Add(transform);
			HostLoop.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity would also run OnEnable or OnDisable on the
			// components.
			activeSelf = value;
		}

		/// <summary>Awake, then OnEnable, run at once.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// OnEnable runs here even on an inactive object, where Unity runs it only when the
			// object is active.
			HostLoop.Call(component, "Awake", null);
			HostLoop.Call(component, "OnEnable", null);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>A name, or a path from a root object: "Root/Child/Grandchild".</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			// Inactive objects are found too, unlike Unity's Find, which returns only active ones.
			foreach (GameObject go in HostLoop.objects.ToArray())
			{
				if (go.name != names[0] || (names.Length > 1 && go.transform.parent != null))
					continue;
				Transform found = go.transform;
				for (int i = 1; i < names.Length && found != null; i++)
					found = found.children.FirstOrDefault(child => child.gameObject.name == names[i]);
				if (found != null)
					return found.gameObject;
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name on every component: with the value when it takes one
		/// parameter, without when it takes none; a method returning IEnumerator runs as a coroutine.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
					received |= HostLoop.Call(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return HostLoop.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)GetType().GetMethod(methodName, HostLoop.Methods).Invoke(this, null));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			HostLoop.repeats.Add(new HostLoop.Repeat { owner = this, method = methodName, next = HostLoop.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			HostLoop.repeats.RemoveAll(r => r.owner == this && r.method == methodName);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		/// <summary>Parents only translate their children here.</summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	/// <summary>A unit quad at the object's position, scaled by its scale.</summary>
	public class Renderer : Component
	{
		public Material material = new Material();

		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class Material
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Texture mainTexture;

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float value;
			floats.TryGetValue(propertyName, out value);
			return value;
		}
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Animation : Component
	{
		string playing;

		public bool Play(string animationName)
		{
			playing = animationName;
			// Always true here, even for an unknown name, where Unity returns false when the
			// animation cannot be played.
			return true;
		}

		public bool IsPlaying(string animationName)
		{
			return playing == animationName;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	/// <summary>Orthographic, looking down the z axis; screen origin at the bottom left.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5f;

		/// <summary>
		/// The first camera found, not the one tagged MainCamera as in Unity.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, (s.y - Screen.height / 2f) / PixelsPerUnit + c.y, s.z + c.z);
		}
	}
}
