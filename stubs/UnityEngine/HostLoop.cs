// Stand-in for the Unity engine (UnityEngine), not Unity itself: the player loop that runs the
// scripts, their coroutines and invokes, and loads levels, with the calls the host drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal Coroutine waitFor;
		internal int steppedFrame = -1;
	}

	/// <summary>
	/// For the host alone. Each frame: Start for what has not started, Update, coroutines and
	/// invokes, LateUpdate, then a level load asked for during the frame. Inactive objects get none.
	/// </summary>
	public static class HostLoop
	{
		internal class Repeat
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float next, rate;
		}

		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Repeat> repeats = new List<Repeat>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static float now;
		static int frame;

		public static void RegisterScene(string levelName, Action build)
		{
			scenes[levelName] = build;
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.touches = touches;
			if (touches.Length > 0)
				Input.mousePosition = touches[0].position;
		}

		/// <summary>Destroys every object, kept ones too, and starts the clock again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go)
					Object.Destroy(go);
			}
			routines.Clear();
			repeats.Clear();
			scenes.Clear();
			pendingLevel = null;
			now = 0f;
			frame = 0;
			Application.loadedLevelName = string.Empty;
			SetTouches();
		}

		public static void RunFrame()
		{
			frame++;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && Running(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			CallStarted("Update");
			foreach (Coroutine c in routines.ToArray())
				Step(c);
			routines.RemoveAll(c => c.done);
			foreach (Repeat r in repeats.ToArray())
			{
				if (Running(r.owner) && now >= r.next)
				{
					r.next += r.rate;
					Call(r.owner, r.method, null);
				}
			}
			repeats.RemoveAll(r => !r.owner);
			CallStarted("LateUpdate");
			if (pendingLevel != null)
				LoadLevel();
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
		}

		static bool Running(MonoBehaviour b)
		{
			return b && b.gameObject.activeInHierarchy;
		}

		static void CallStarted(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && Running(b))
					Call(b, method, null);
			}
		}

		/// <summary>An exception in a script is logged, as Unity does, and the frame goes on.</summary>
		internal static bool Call(Component c, string method, object value)
		{
			MethodInfo m = c.GetType().GetMethod(method, Methods);
			if (m == null)
				return false;
			try
			{
				IEnumerator routine = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
				if (routine != null)
					((MonoBehaviour)c).StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs a coroutine to its next yield: null, WaitForSeconds or a Coroutine.</summary>
		static void Step(Coroutine c)
		{
			if (!c.owner)
				c.done = true;
			if (c.done || c.steppedFrame == frame || now < c.resumeAt || (c.waitFor != null && !c.waitFor.done) || !c.owner.gameObject.activeInHierarchy)
				return;
			c.steppedFrame = frame;
			try
			{
				c.done = !c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				c.done = true;
			}
			if (c.done)
				return;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0f : now + wait.seconds;
			c.waitFor = c.routine.Current as Coroutine;
		}

		/// <summary>Objects not kept get OnDisable and are destroyed, then the level is built.</summary>
		static void LoadLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
			{
				Transform root = go.transform;
				while (root.parent != null)
					root = root.parent;
				if (go && !root.gameObject.kept)
					Object.Destroy(go);
			}
			Application.loadedLevelName = level;
			Debug.Log("Loaded level " + level);
			Action build;
			if (scenes.TryGetValue(level, out build))
				build();
		}
	}
}
