// Stand-in for the Unity engine's player loop: what the host program does in Unity's place.
// One call to Frame runs one frame; NewScene starts a new, empty scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		// The game time in seconds since the scene started.
		public static double time { get; private set; }
		// The level that Application.LoadLevel asked for last; no scene is loaded.
		public static string levelAsked { get; internal set; }

		public static void NewScene()
		{
			scene.Clear();
			invokes.Clear();
			started.Clear();
			time = 0;
			levelAsked = null;
		}

		// An object kept out of the scene, such as a prefab: it neither updates nor is found, its clones are.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		// Start once before a behaviour's first Update, Update on each enabled behaviour of each active
		// object, then the Invokes that are due; keysDown are down in this frame only.
		public static void Frame(float deltaTime = 1 / 60f, params KeyCode[] keysDown)
		{
			Time.deltaTime = deltaTime;
			Input.down = keysDown;
			foreach (MonoBehaviour behaviour in Running().Where(started.Add).ToList())
				Call(behaviour, "Start");
			foreach (MonoBehaviour behaviour in Running().Where(started.Contains))
				Call(behaviour, "Update");
			foreach (var due in invokes.Where(i => i.due <= time).ToList())
			{
				invokes.Remove(due);
				Call(due.behaviour, due.method);
			}
			Input.down = new KeyCode[0];
			time += deltaTime;
		}

		internal static T Find<T>() where T : Component
		{
			return scene.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		static List<MonoBehaviour> Running()
		{
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled).ToList();
		}

		static void Call(MonoBehaviour behaviour, string method)
		{
			for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (found != null)
				{
					found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
