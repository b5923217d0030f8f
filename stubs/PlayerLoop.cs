// Stand-in for the Unity engine's player (UnityEngine): the live objects, the scene build list and the
// frame loop that sends the scripts' messages, resumes coroutines and runs Invoke in scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		sealed class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public double due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<Timer> timers = new List<Timer>();
		static int pendingScene = -1, frame;
		static bool building;
		static double clock;

		/// <summary>The live objects, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>Set by Application.Quit.</summary>
		public static bool Quitting { get; internal set; }

		/// <summary>Adds the next scene of the build list, with the code that fills it.</summary>
		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Destroys every object and clears the scenes, timers and engine settings.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray())
				Object.Destroy(o);
			scenes.Clear();
			timers.Clear();
			pendingScene = -1;
			frame = 0;
			clock = 0;
			Quitting = false;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Monetization.Monetization.isInitialized = false;
			Monetization.Monetization.viewerResult = Monetization.ShowResult.Finished;
		}

		/// <summary>One frame: Start where due, Update, then due Invokes and coroutines, then a pending scene load.</summary>
		public static void Run(float step)
		{
			frame++;
			Time.unscaledDeltaTime = step;
			Time.deltaTime = step * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts())
				if (Runs(script) && !script.started)
				{
					script.started = true;
					Send(script, "Start");
				}
			foreach (MonoBehaviour script in Scripts())
				if (Runs(script) && script.started)
					Send(script, "Update");
			foreach (Timer timer in timers.ToArray())
			{
				if (timer.frame >= frame || clock + 1e-4 < timer.due || !timers.Remove(timer))
					continue;
				if (timer.routine == null)
					Send(timer.owner, timer.method);
				else
					Resume(timer.owner, timer.routine);
			}
			if (pendingScene >= 0)
				LoadNow();
		}

		internal static void Load(int index) => pendingScene = index;
		internal static int SceneIndex(string name) => scenes.FindIndex(scene => scene.name == name);

		static MonoBehaviour[] Scripts() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
		static bool Runs(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

		static void LoadNow()
		{
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null && !o.kept)
					Object.Destroy(o);
			building = true;
			try
			{
				scenes[index].build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject o in objects.ToArray())
				foreach (Component component in o.GetComponents<Component>())
					if (!component.destroyed && o.activeInHierarchy)
						Wake(component);
		}

		/// <summary>Awake, once, when the script is first active in the hierarchy; a scene wakes its objects once built.</summary>
		internal static void Wake(Component component)
		{
			if (building || !(component is MonoBehaviour script) || script.awoken)
				return;
			script.awoken = true;
			Send(script, "Awake");
		}

		/// <summary>After an object's activity or parent changed: wakes what became active, stops coroutines of what went inactive.</summary>
		internal static void Moved(GameObject o, bool wasActive)
		{
			if (o.activeInHierarchy == wasActive)
				return;
			var tree = new List<GameObject> { o };
			for (int i = 0; i < tree.Count; i++)
				tree.AddRange(tree[i].transform.children.Select(child => child.gameObject));
			foreach (GameObject member in tree)
			{
				if (wasActive)
					timers.RemoveAll(timer => timer.routine != null && (object)timer.owner.gameObject == member);
				else if (member.activeInHierarchy)
					foreach (Component component in member.GetComponents<Component>())
						Wake(component);
			}
		}

		internal static void Forget(Component component)
		{
			component.destroyed = true;
			timers.RemoveAll(timer => (object)timer.owner == component);
		}

		internal static void Schedule(MonoBehaviour owner, IEnumerator routine, string method, double delay)
		{
			timers.Add(new Timer { owner = owner, routine = routine, method = method, frame = frame, due = clock + delay });
		}

		/// <summary>Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					Schedule(owner, routine, null, (routine.Current as WaitForSeconds)?.seconds ?? 0);
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message);
			}
		}

		/// <summary>Calls a message method by name, public or private; an exception is logged as the engine does.</summary>
		internal static object Send(MonoBehaviour script, string name, params object[] args)
		{
			for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
					continue;
				try
				{
					return method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
					return null;
				}
			}
			return null;
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour script in Scripts())
				Send(script, "OnApplicationQuit");
			Quitting = true;
		}
	}
}
